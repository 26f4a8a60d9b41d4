/*
 * Converts between strings and Shift-JIS (code page 932) bytes for URL encoding and query strings,
 * and parses text into ints, enums and dates with fallbacks. The SJIS property is looked up again
 * on each use. UrlEncode, UrlDecode, QueryString and FromSJIS all go through it, so the code-pages
 * provider is registered by the first call that needs it.
 */
using System.Net;
using System.Text;
using Suica.Debug.Utility;

namespace Suica.Model.Utils;

public static class TextUtil
{
    /// <summary>
    /// Where code page 932 is unavailable, the first failing lookup registers
    /// CodePagesEncodingProvider and retries once. Only an ArgumentException is logged. A failure
    /// on the retry propagates to the caller.
    /// </summary>
    public static Encoding SJIS
    {
        get
        {
            try { return Encoding.GetEncoding(932); }
            catch(ArgumentException e)
            {
                Logger.Error(e, "例外がスローされました。");
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            }
            catch(NotSupportedException)
            {
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            }
            return Encoding.GetEncoding(932);
        }
    }

    /// <summary>
    /// Encodes the text as Shift-JIS bytes, percent-encodes them and reads the result back as
    /// ASCII. Each non-ASCII character becomes one %XX per Shift-JIS byte, and a space becomes "+".
    /// </summary>
    public static string UrlEncode(string text)
    {
        var textBytes = SJIS.GetBytes(text);
        var textBytes_encoded = WebUtility.UrlEncodeToBytes(textBytes, 0, textBytes.Length);
        using(var stream = new StreamReader(new MemoryStream(textBytes_encoded), Encoding.ASCII))
        {
            return stream.ReadToEnd();
        }
    }

    /// <summary>
    /// Reverses UrlEncode: the input's ASCII bytes are percent-decoded and the resulting bytes are
    /// read as Shift-JIS.
    /// </summary>
    public static string UrlDecode(string text)
    {
        var textBytes = Encoding.ASCII.GetBytes(text);
        var textBytes_decoded = WebUtility.UrlDecodeToBytes(textBytes, 0, textBytes.Length);
        using(var stream = new StreamReader(new MemoryStream(textBytes_decoded), SJIS))
        {
            return stream.ReadToEnd();
        }
    }

    /// <summary>
    /// Splits on '&amp;' with no URL decoding. Empty tokens are skipped, a token without '=' maps
    /// to an empty value, and a repeated key keeps its last value. For example,
    /// "a=1&amp;b&amp;&amp;a=2" gives a = "2" and b = "". A null input throws.
    /// </summary>
    public static Dictionary<string, string> ParseQueryString(string queryString)
    {
        var queries = new Dictionary<string, string>();
        queryString.Split('&').ToList().ForEach( token =>
        {
            if (!string.IsNullOrEmpty(token))
            {
                var eqIndex = token.IndexOf('=');
                if (eqIndex != -1)
                {
                    var key = token.Substring(0, eqIndex);
                    var value = token.Substring(eqIndex + 1);
                    queries[key] = value;
                }
                else
                {
                    var key = token;
                    var value = string.Empty;
                    queries[key] = value;
                }
            }
        });

        return queries;
    }

    /// <summary>
    /// A null dictionary gives an empty string. Keys and values are Shift-JIS URL-encoded, and a
    /// null or empty value is written as "key=" so the key is kept.
    /// </summary>
    public static string QueryString(Dictionary<string, string>? queries)
    {
        var queryString = string.Empty;
        if (queries != null)
        {
            queryString = string.Join("&", queries.Select(pair =>
            {
                if (string.IsNullOrEmpty(pair.Value))
                {
                    return $"{UrlEncode(pair.Key)}=";
                }

                return $"{UrlEncode(pair.Key)}={UrlEncode(pair.Value)}";
            }));
        }
        return queryString;
    }

    public static string FromSJIS(byte[] sjis)
    {
        using(var stream = new StreamReader(new MemoryStream(sjis), SJIS))
        {
            return stream.ReadToEnd();
        }
    }

    public static string FromUTF8(byte[] utf8)
    {
        using (var stream = new StreamReader(new MemoryStream(utf8), Encoding.UTF8))
        {
            return stream.ReadToEnd();
        }
    }

    /// <summary>
    /// Returns defaultValue for null, empty or non-integer text. For example, "12" gives 12 and
    /// "1.5" gives the default.
    /// </summary>
    public static int IntegerOrDefault(string? text, int defaultValue)
    {
        int number;
        if (!string.IsNullOrEmpty(text) &&
            int.TryParse(text, out number))
        {
            return number;
        }
        return defaultValue;
    }

    public static TEnum EnumOrDefault<TEnum>(string? value, TEnum defaultValue)
        where TEnum : struct
    {
        return EnumOrNull<TEnum>(value) ?? defaultValue;
    }

    /// <summary>
    /// Only numeric text is accepted, not member names. Enum.ToObject does not check that the
    /// number is a defined member, so "99" still yields a value. If TEnum is not an enum, ToObject
    /// throws; this is logged and gives null.
    /// </summary>
    public static TEnum? EnumOrNull<TEnum>(string? value)
        where TEnum: struct
    {
        TEnum? result = null;
        int number;
        if (!string.IsNullOrEmpty(value) &&
            int.TryParse(value, out number))
        {
            try
            {
                result = (TEnum)System.Enum.ToObject(typeof(TEnum), number);
            }
            catch (Exception e)
            {
                Logger.Error(e, "例外がスローされました。");
            }
        }
        return result;
    }

    /// <summary>
    /// Accepts exactly eight digits in year-month-day order. An impossible date or any other layout
    /// gives null, and the result has no time part.
    /// </summary>
    public static DateTime? FromYYYYMMDD(string? text)
    {
        DateTime? result = null;
        DateTime dateTime;
        if (!string.IsNullOrEmpty(text) &&
            DateTime.TryParseExact(text, "yyyyMMdd", new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out dateTime))
        {
            result = dateTime.Date;
        }
        return result;
    }

    /// <summary>
    /// Null passes through as null.
    /// </summary>
    public static string? ReplaceYenToBackSlash(this string? src)
    {
        return src?.Replace("¥", "\\");
    }

    public static string? ReplaceBackSlashToYen(this string? src)
    {
        return src?.Replace("\\", "¥");
    }
}
