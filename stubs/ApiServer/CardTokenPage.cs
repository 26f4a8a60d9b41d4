// Stand-in for the card-number tokenization page the app opens in its web view (Property.json
// Environment.CreditCardNumberTokenURL). GET gives the form, which the web view fills with the card
// number typed in the app and the one-time password NACMSB11 gave; the POST checks both, and the
// answer's script hands the token to the app's web view interface (SetTokenedResult) as the JSON the
// app reads: tokenObject.tokenMemberNum, tokenVersion and resultObject.result_1 (the card's brand).
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ApiServer;

public partial class ApiHandlers
{
    public const string CardTokenPagePath = "/token/CreditCardNumberToken";

    public async Task AnswerCardTokenPage(HttpListenerContext context)
    {
        string html;
        if (context.Request.HttpMethod != "POST")
        {
            html = $"<form method=\"post\" action=\"{CardTokenPagePath}\">カード番号 <input name=\"InputCreditCardNumber\">"
                   + "<input name=\"OneTimePassword\"><input type=\"submit\" value=\"送信\"></form>";
        }
        else
        {
            using var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8);
            var form = (await reader.ReadToEndAsync()).Split('&').Select(p => p.Split('=', 2))
                .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
            var number = form.GetValueOrDefault("InputCreditCardNumber", "");
            var (token, brand, message) = _state.Locked(() =>
                !_state.UseTokenOneTimePassword(form.GetValueOrDefault("OneTimePassword")) ? ("", "", "ワンタイムパスワードが正しくありません。")
                : !IsCardNumber(number) ? ("", "", "カード番号が正しくありません。")
                : (Tokenize(number), CardTypeOf(number), "カード番号を確認しました。"));
            var result = new JObject
            {
                ["tokenObject"] = new JObject
                {
                    ["tokenMemberNum"] = token,
                    ["tokenVersion"] = token.Length > 0 ? "1" : "",
                    ["resultObject"] = new JObject { ["result_1"] = brand, ["result_2"] = token.Length > 0 ? "OK" : "NG" },
                },
            };
            html = $"<p>{message}</p><script>app.SetTokenedResult('{result.ToString(Newtonsoft.Json.Formatting.None)}');</script>";
        }
        var bytes = Encoding.UTF8.GetBytes($"<html><head><title>カード番号の確認</title></head><body>{html}</body></html>");
        context.Response.ContentType = "text/html; charset=utf-8";
        context.Response.ContentLength64 = bytes.Length;
        await context.Response.OutputStream.WriteAsync(bytes);
    }

    /// <summary>14 to 16 digits that pass the Luhn check.</summary>
    private static bool IsCardNumber(string number) =>
        number.Length is >= 14 and <= 16 && number.All(char.IsAsciiDigit)
        && number.Reverse().Select((c, i) => (c - '0') * (i % 2 == 1 ? 2 : 1)).Sum(d => d > 9 ? d - 9 : d) % 10 == 0;

    /// <summary>The token keeps the number's first six digits (its brand) and last four; the digits between are random.</summary>
    private static string Tokenize(string number) =>
        number[..6] + string.Concat(Enumerable.Range(0, number.Length - 10).Select(_ => (char)('0' + Random.Shared.Next(10)))) + number[^4..];
}
