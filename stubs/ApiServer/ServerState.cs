// Stand-in for the app's web API server: the state it keeps (members, their cards and balances,
// agreements, sessions), seeded from a data file. Kept in memory for the life of the process.
using Newtonsoft.Json;

namespace ApiServer;

/// <summary>The seed data file (data/seed.json).</summary>
public class SeedData
{
    [JsonProperty("members")] public List<Member> Members { get; set; } = new();
    /// <summary>Cards issued by another operator: NAVASP01 lists them back so the app leaves them alone.</summary>
    [JsonProperty("otherIssuerCards")] public List<CardKey> OtherIssuerCards { get; set; } = new();
    /// <summary>Terms the members must agree to (NAVASP01 articlesInformation, NACMSB20).</summary>
    [JsonProperty("articles")] public List<Article> Articles { get; set; } = new();
    /// <summary>The app's signing certificate as the server knows it (NACMSB19).</summary>
    [JsonProperty("derFile")] public DerFile DerFile { get; set; } = new();
}

public class CardKey
{
    [JsonProperty("idm")] public string IDm { get; set; } = "";
    [JsonProperty("cid")] public string Cid { get; set; } = "";
}

public class Member
{
    [JsonProperty("groupUserNumber")] public int GroupUserNumber { get; set; }
    [JsonProperty("mailAddress")] public string MailAddress { get; set; } = "";
    [JsonProperty("password")] public string Password { get; set; } = "";
    /// <summary>True sends the member to set a new password after logging in.</summary>
    [JsonProperty("nonPasswordFlg")] public bool NonPasswordFlg { get; set; }
    [JsonProperty("lastNameKana")] public string? LastNameKana { get; set; }
    [JsonProperty("firstNameKana")] public string? FirstNameKana { get; set; }
    [JsonProperty("birthday")] public DateTime? Birthday { get; set; }
    [JsonProperty("sex")] public string? Sex { get; set; }
    [JsonProperty("zipCode")] public string? ZipCode { get; set; }
    [JsonProperty("phoneNumber")] public string? PhoneNumber { get; set; }
    [JsonProperty("cards")] public List<MemberCard> Cards { get; set; } = new();
    /// <summary>Article id to the update date the member agreed to.</summary>
    [JsonProperty("agreedArticles")] public Dictionary<int, DateTime> AgreedArticles { get; set; } = new();
    [JsonProperty("pnsId")] public string? PnsId { get; set; }
}

public class MemberCard
{
    [JsonProperty("idm")] public string IDm { get; set; } = "";
    [JsonProperty("cid")] public string Cid { get; set; } = "";
    [JsonProperty("userNumber")] public int UserNumber { get; set; }
    [JsonProperty("suicaCardID")] public string SuicaCardID { get; set; } = "";
    [JsonProperty("suicaCardName")] public string? SuicaCardName { get; set; }
    [JsonProperty("suicaType")] public string SuicaType { get; set; } = "personalized";
    /// <summary>The stored-fare balance the server last recorded for the card.</summary>
    [JsonProperty("balance")] public int Balance { get; set; }
    [JsonProperty("creditCardRegistered")] public bool CreditCardRegistered { get; set; }
    [JsonProperty("autoChargeStatus")] public bool AutoChargeStatus { get; set; }
    /// <summary>Concurrency counter: goes up on every change the server makes to the card.</summary>
    [JsonProperty("optimist")] public int Optimist { get; set; } = 1;
    /// <summary>available, reissue, modelChange, ... (NAIQCI01 cardCondition).</summary>
    [JsonProperty("cardCondition")] public string CardCondition { get; set; } = "available";
    /// <summary>Set by NAVASP05 when a card's move onto this phone has started; cleared by the next login.</summary>
    [JsonProperty("migrationPending")] public bool MigrationPending { get; set; }
}

public class Article
{
    [JsonProperty("articlesId")] public int ArticlesId { get; set; }
    [JsonProperty("articlesTitle")] public string ArticlesTitle { get; set; } = "";
    [JsonProperty("articlesUrl")] public string ArticlesUrl { get; set; } = "";
    [JsonProperty("updateDate")] public DateTime UpdateDate { get; set; }
    [JsonProperty("articlesCheckBoxList")] public List<string>? ArticlesCheckBoxList { get; set; }
}

public class DerFile
{
    [JsonProperty("fingerprint")] public string Fingerprint { get; set; } = "";
    [JsonProperty("serialNumber")] public string SerialNumber { get; set; } = "";
    [JsonProperty("derFile")] public string Content { get; set; } = "";
}

/// <summary>
/// Members, cards and sessions. Every method locks, so the listener may answer requests on
/// several threads.
/// </summary>
public partial class ServerState
{
    private readonly object _lock = new();
    private readonly Dictionary<string, Member> _accessTokens = new();
    private readonly Dictionary<string, Member> _refreshTokens = new();

    public SeedData Data { get; }

    public ServerState(SeedData data)
    {
        Data = data;
    }

    public static ServerState Load(string seedFilePath)
    {
        var data = JsonConvert.DeserializeObject<SeedData>(File.ReadAllText(seedFilePath))
                   ?? throw new InvalidDataException($"{seedFilePath} holds no seed data.");
        return new ServerState(data);
    }

    public T Locked<T>(Func<T> action)
    {
        lock (_lock)
        {
            return action();
        }
    }

    /// <summary>The member holding a card with this IDm, and that card.</summary>
    public (Member member, MemberCard card)? FindCardByIDm(string? idm)
    {
        if (string.IsNullOrEmpty(idm)) return null;
        foreach (var member in Data.Members)
        {
            var card = member.Cards.FirstOrDefault(c => string.Equals(c.IDm, idm, StringComparison.OrdinalIgnoreCase));
            if (card != null) return (member, card);
        }
        return null;
    }

    public Member? FindMemberByMail(string? mailAddress) =>
        Data.Members.FirstOrDefault(m => string.Equals(m.MailAddress, mailAddress, StringComparison.OrdinalIgnoreCase));

    public bool IsOtherIssuerCard(string? idm, string? cid) =>
        Data.OtherIssuerCards.Any(c => c.IDm == idm && c.Cid == cid);

    /// <summary>Articles the member has not agreed to in their latest version.</summary>
    public List<Article> PendingArticles(Member member) =>
        Data.Articles.Where(a => !member.AgreedArticles.TryGetValue(a.ArticlesId, out var agreed) || agreed < a.UpdateDate).ToList();

    /// <summary>Starts a session: a new access token and a new refresh token for the member.</summary>
    public (string accessToken, string refreshToken) StartSession(Member member)
    {
        var access = NewToken();
        var refresh = NewToken();
        _accessTokens[access] = member;
        _refreshTokens[refresh] = member;
        return (access, refresh);
    }

    /// <summary>Swaps a refresh token for a new pair; the old refresh token stops working.</summary>
    public (Member member, string accessToken, string refreshToken)? Refresh(string? refreshToken)
    {
        if (string.IsNullOrEmpty(refreshToken) || !_refreshTokens.Remove(refreshToken, out var member)) return null;
        var (access, refresh) = StartSession(member);
        return (member, access, refresh);
    }

    public Member? MemberOfAccessToken(string? accessToken) =>
        !string.IsNullOrEmpty(accessToken) && _accessTokens.TryGetValue(accessToken, out var member) ? member : null;

    private static string NewToken() => Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(24));
}
