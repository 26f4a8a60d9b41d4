// Stand-in for the web pages the app opens or GETs outside the API: the common-ID site (a sign-in
// service; its plain stand-in sends the browser straight back to the app with the launch URL the
// app expects for the flow; its inquiry page, OKBizBaseURL, shows the account) and the check
// whether sign-ups are open (MemberLimitURL).
using System.Net;
using System.Text;

namespace ApiServer;

public partial class ServerState
{
    /// <summary>
    /// Where the common-ID site sends the browser back to the app, or an error text: a link (the
    /// member whose link code, NAKAMD05 business type 07, was confirmed last) and a logout return
    /// to a plain start; a login returns a one-time key (otp) of the account's member, a sign-up
    /// the account's state. The app's session is encrypted for that system alone, so the site's
    /// user is the file's first account.
    /// </summary>
    public (string? location, string? error) CommonIdReturn(string page)
    {
        var account = Account.EvdenexAccounts.FirstOrDefault();
        if (account == null) return (null, "共通IDのアカウントがありません。");
        Member? OwnerOf(EvdenexAccount a) =>
            Data.Members.FirstOrDefault(m => m.GroupUserNumber == a.GroupUserNumber)
            ?? FindMemberByMail(a.MailAddress);
        var launch = Account.AppLaunchUrl;
        if (page == "RequestCommonIdLogout.aspx") return (launch, null);
        var link = _confirmCodes.LastOrDefault(c => c.Value is { Confirmed: true, BusinessType: "07", Member: not null });
        if (link.Value != null)
        {
            var owner = OwnerOf(account);
            if (owner != null && owner != link.Value.Member) return (null, "この共通IDは他の会員と連携しています。");
            _confirmCodes.Remove(link.Key);
            account.GroupUserNumber = link.Value.Member!.GroupUserNumber;
            return (launch, null);
        }
        if (page != "RequestIdpAuthentication.aspx") return (null, "連携の確認コードが確認されていません。");
        return OwnerOf(account) is { } member
            ? ($"{launch}?otp={NewOneTimeKey(member)}", null)
            : ($"{launch}?state={account.State}", null);
    }
}

public static class SitePages
{
    private const string CommonIdPages = "/evdenex/frjida/ka/lg/";

    /// <summary>Answers a GET for one of the pages; false leaves the request to the files.</summary>
    public static bool Answer(ServerState state, HttpListenerContext context)
    {
        var path = context.Request.Url!.AbsolutePath;
        var response = context.Response;
        if (path == "/memberlimit")
        {
            // Sign-ups pause while the file gives a wait: 503 with Retry-After, as the app reads it.
            var wait = state.Account.SignUpPausedSeconds;
            response.StatusCode = wait > 0 ? 503 : 200;
            if (wait > 0) response.Headers["Retry-After"] = wait.ToString();
            return true;
        }
        if (path == "/okbiz/frjida/ka/kc/RequestCommonIdInquiryInfo.aspx")
        {
            // The site's user's account, as its inquiry page shows it.
            var account = state.Locked(() => state.Account.EvdenexAccounts.FirstOrDefault());
            Html(response, 200, account == null ? "共通IDのアカウントがありません。"
                : $"共通ID: {account.MailAddress}（{account.LastNameKana} {account.FirstNameKana}）");
            return true;
        }
        var page = path.StartsWith(CommonIdPages, StringComparison.Ordinal) ? path.Substring(CommonIdPages.Length) : "";
        if (page is not ("RequestIdpAuthentication.aspx" or "StartCommonIdAssociate.aspx" or "RequestCommonIdLogout.aspx")) return false;
        var (location, error) = state.Locked(() => state.CommonIdReturn(page));
        if (location != null)
        {
            Console.WriteLine($"[ApiServer] common ID: back to the app at {location}");
            response.Redirect(location);
            return true;
        }
        Html(response, 409, error!);
        return true;
    }

    private static void Html(HttpListenerResponse response, int status, string text)
    {
        response.StatusCode = status;
        response.ContentType = "text/html; charset=utf-8";
        response.OutputStream.Write(Encoding.UTF8.GetBytes($"<html><body><p>{WebUtility.HtmlEncode(text)}</p></body></html>"));
    }
}
