using System.Net;
using System.Text.RegularExpressions;

namespace Suica.Start;

/// <summary>
/// The phone's browser and web view, for the pages the app opens (LaunchGoogleCustomTabs,
/// OpenMessageUrlOnBrowser, a web view's URL): gets a page as a browser does, keeping cookies and
/// following http redirects, and reads its text, forms, links and script calls. A redirect to a URL
/// that is not http(s) (the app's own scheme) ends there: the phone hands that URL to the app.
/// </summary>
public sealed class Browser
{
    private readonly HttpClient _http = new(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });

    /// <summary>The page shown last.</summary>
    public WebPage? Last { get; private set; }

    public async Task<WebPage> OpenAsync(string url, string method = "GET", IDictionary<string, string>? form = null)
    {
        var uri = new Uri(url);
        for (var redirects = 0; redirects < 10; redirects++)
        {
            using var request = new HttpRequestMessage(new HttpMethod(method), uri);
            if (form != null) request.Content = new FormUrlEncodedContent(form);
            using var response = await _http.SendAsync(request);
            var location = response.Headers.Location;
            if ((int)response.StatusCode is >= 300 and < 400 && location != null)
            {
                uri = location.IsAbsoluteUri ? location : new Uri(uri, location);
                if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                {
                    return Last = new WebPage(uri, (int)response.StatusCode, "") { AppUrl = uri.OriginalString };
                }
                (method, form) = ("GET", null);
                continue;
            }
            return Last = new WebPage(uri, (int)response.StatusCode, await response.Content.ReadAsStringAsync());
        }
        throw new InvalidOperationException($"Too many redirects from {url}");
    }
}

/// <summary>A page as the browser got it: its text lines, forms, links and the calls its scripts make.</summary>
public sealed record WebPage(Uri Url, int Status, string Html)
{
    private static readonly RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

    /// <summary>Where the page sends the phone when that is the app's own scheme.</summary>
    public string? AppUrl { get; init; }

    public IReadOnlyList<string> Text =>
        WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(Regex.Replace(Html, "<(script|style)\\b.*?</\\1>", "", Options),
                "<br\\s*/?>|</(p|div|h\\d|li|tr|title)>", "\n", Options), "<[^>]*>", "", Options))
            .Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToList();

    public IReadOnlyList<WebForm> Forms =>
        Regex.Matches(Html, "<form\\b([^>]*)>(.*?)</form>", Options).Select(f => new WebForm(
            new Uri(Url, Attribute(f.Groups[1].Value, "action") ?? Url.ToString()),
            (Attribute(f.Groups[1].Value, "method") ?? "GET").ToUpperInvariant(),
            Regex.Matches(f.Groups[2].Value, "<input\\b([^>]*)>", Options)
                .Select(i => (Name: Attribute(i.Groups[1].Value, "name"), Type: Attribute(i.Groups[1].Value, "type") ?? "text", Value: Attribute(i.Groups[1].Value, "value") ?? ""))
                .Where(i => i.Name != null && i.Type != "submit").Select(i => (i.Name!, i.Type, i.Value)).ToList())).ToList();

    public IReadOnlyList<(string Text, Uri Url)> Links =>
        Regex.Matches(Html, "<a\\b([^>]*)>(.*?)</a>", Options).Where(a => Attribute(a.Groups[1].Value, "href") != null)
            .Select(a => (WebUtility.HtmlDecode(Regex.Replace(a.Groups[2].Value, "<[^>]*>", "")).Trim(), new Uri(Url, Attribute(a.Groups[1].Value, "href")!))).ToList();

    /// <summary>The calls its scripts make with one text argument (name('text')), as to the app's web view interface.</summary>
    public IReadOnlyList<(string Method, string Argument)> ScriptCalls =>
        Regex.Matches(Html, "<script\\b[^>]*>(.*?)</script>", Options)
            .SelectMany(s => Regex.Matches(s.Groups[1].Value, @"(\w+)\(\s*'((?:[^'\\]|\\.)*)'\s*\)"))
            .Select(c => (c.Groups[1].Value, Regex.Replace(c.Groups[2].Value, @"\\(.)", "$1"))).ToList();

    private static string? Attribute(string attributes, string name) =>
        Regex.Match(attributes, $"\\b{name}\\s*=\\s*(\"([^\"]*)\"|'([^']*)')", Options) is { Success: true } m
            ? WebUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value)
            : null;
}

public sealed record WebForm(Uri Action, string Method, IReadOnlyList<(string Name, string Type, string Value)> Inputs);
