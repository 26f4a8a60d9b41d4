// Stand-in for the app's web API server: the HTTP side. POSTs to <base>/<apiID> carry the API
// requests (answered by header.apiID; the access token comes as "Authorization: Bearer"), GETs fetch the files the app downloads (notices, station master, text resources),
// with Last-Modified and If-Modified-Since, or the pages of SitePages.
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ApiServer;

public sealed class ApiServerHost : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly ServerState _state;
    private readonly ApiHandlers _handlers;
    private readonly string _filesDirectory;
    private Task? _loop;
    /// <summary>Set before the listener stops: its pending wait may fail before IsListening turns false.</summary>
    private volatile bool _stopping;

    public int Port { get; }

    /// <summary>http://127.0.0.1:port/</summary>
    public string BaseUrl => $"http://127.0.0.1:{Port}/";

    public ApiServerHost(ServerState state, int port, string filesDirectory)
    {
        _state = state;
        _handlers = new ApiHandlers(state);
        _filesDirectory = Path.GetFullPath(filesDirectory);
        Port = port;
        _listener.Prefixes.Add(BaseUrl);
    }

    public void Start()
    {
        _listener.Start();
        _loop = Task.Run(AcceptLoop);
    }

    private async Task AcceptLoop()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception) when (_stopping || !_listener.IsListening)
            {
                return;
            }
            _ = Task.Run(() => Answer(context));
        }
    }

    private async Task Answer(HttpListenerContext context)
    {
        var response = context.Response;
        try
        {
            if (context.Request.Url!.AbsolutePath == ApiHandlers.CardTokenPagePath)
            {
                await _handlers.AnswerCardTokenPage(context);
                return;
            }
            switch (context.Request.HttpMethod)
            {
                case "POST":
                    await AnswerApi(context);
                    break;
                case "GET":
                    if (!SitePages.Answer(_state, context)) await AnswerFile(context);
                    break;
                default:
                    response.StatusCode = 405;
                    break;
            }
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine($"[ApiServer] {context.Request.HttpMethod} {context.Request.Url}: {ex.Message}");
            response.StatusCode = 500;
        }
        finally
        {
            response.Close();
        }
    }

    private async Task AnswerApi(HttpListenerContext context)
    {
        string body;
        using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
        {
            body = await reader.ReadToEndAsync();
        }

        JObject request;
        try
        {
            request = JObject.Parse(body);
        }
        catch (Newtonsoft.Json.JsonException)
        {
            context.Response.StatusCode = 400;
            return;
        }

        // The client posts each API to <base>/<apiID>: the path's last segment must name the API the body is for.
        var apiId = (string?)request.SelectToken("header.apiID");
        var lastSegment = context.Request.Url!.AbsolutePath.TrimEnd('/').Split('/').Last();
        if (apiId == null || lastSegment != apiId)
        {
            context.Response.StatusCode = 404;
            return;
        }

        var reply = _handlers.Handle(request, AccessToken(context.Request));
        Console.WriteLine($"[ApiServer] {request.SelectToken("header.apiID")} -> {reply.StatusCode} {reply.Body?.SelectToken("header.resultCode")}");
        context.Response.StatusCode = reply.StatusCode;
        if (reply.Body != null)
        {
            var bytes = Encoding.UTF8.GetBytes(reply.Body.ToString());
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            await context.Response.OutputStream.WriteAsync(bytes);
        }
    }

    /// <summary>The session the client sent, as "Authorization: Bearer token".</summary>
    private static string? AccessToken(HttpListenerRequest http)
    {
        var authorization = http.Headers["Authorization"];
        return authorization != null && authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
            ? authorization.Substring("Bearer ".Length).Trim()
            : null;
    }

    private async Task AnswerFile(HttpListenerContext context)
    {
        var relative = Uri.UnescapeDataString(context.Request.Url!.AbsolutePath).TrimStart('/');
        var path = Path.GetFullPath(Path.Combine(_filesDirectory, relative));
        if (!path.StartsWith(_filesDirectory + Path.DirectorySeparatorChar, StringComparison.Ordinal) || !File.Exists(path))
        {
            context.Response.StatusCode = 404;
            return;
        }

        // HTTP dates carry whole seconds, so the file time is compared at that precision.
        var modified = File.GetLastWriteTimeUtc(path);
        modified = new DateTime(modified.Ticks - modified.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc);
        context.Response.Headers["Last-Modified"] = modified.ToString("R");
        if (DateTimeOffset.TryParse(context.Request.Headers["If-Modified-Since"], out var since) && since.UtcDateTime >= modified)
        {
            context.Response.StatusCode = 304;
            return;
        }

        var bytes = await File.ReadAllBytesAsync(path);
        context.Response.StatusCode = 200;
        context.Response.ContentType = path.EndsWith(".json", StringComparison.OrdinalIgnoreCase) ? "application/json; charset=utf-8"
            : path.EndsWith(".html", StringComparison.OrdinalIgnoreCase) ? "text/html; charset=utf-8" : "application/octet-stream";
        context.Response.ContentLength64 = bytes.Length;
        await context.Response.OutputStream.WriteAsync(bytes);
    }

    public void Dispose()
    {
        _stopping = true;
        if (_listener.IsListening)
        {
            _listener.Stop();
        }
        // The loop ends on Stop; it must end before Close, or its check of IsListening meets a
        // disposed listener and the wait rethrows that.
        _loop?.Wait(TimeSpan.FromSeconds(2));
        _listener.Close();
    }
}
