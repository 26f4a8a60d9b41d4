// Stand-in for the app's web API server: the state behind stored-fare charges and their history,
// auto-charge, the card's face design and service switches, and express
// entry. Seeded from
// data/money.json beside the program; kept in memory for the life of the process.
using Newtonsoft.Json;

namespace ApiServer;

/// <summary>The money data file (data/money.json).</summary>
public class MoneyData
{
    /// <summary>Balance at or below which auto-charge tops up: the amounts offered (NAKHOC01 judgement).</summary>
    [JsonProperty("autoChargeJudgement")] public AmountRange AutoChargeJudgement { get; set; } = new();
    /// <summary>Amount auto-charge tops up by (NAKHOC01 payment).</summary>
    [JsonProperty("autoChargePayment")] public AmountRange AutoChargePayment { get; set; } = new();
    /// <summary>Card number prefixes of the operator's own credit cards (card type VIEW).</summary>
    [JsonProperty("viewCardPrefixes")] public List<string> ViewCardPrefixes { get; set; } = new();
    /// <summary>Card types for which 3-D Secure is offered (NACMSB12 type 3x); others check the security code.</summary>
    [JsonProperty("threeDSecureCardTypes")] public List<string> ThreeDSecureCardTypes { get; set; } = new();
    /// <summary>Station names by "line-station" code (two hex bytes each), for the history records.</summary>
    [JsonProperty("stations")] public Dictionary<string, string> Stations { get; set; } = new();
    /// <summary>Card face designs a member may choose (NAIQCI01 cardFaceInfoCandidate); the first is a card's own until one is chosen.</summary>
    [JsonProperty("cardFaces")] public List<CardFace> CardFaces { get; set; } = new();
    /// <summary>Per card (by IDm) what the money APIs keep.</summary>
    [JsonProperty("cards")] public List<MoneyCard> Cards { get; set; } = new();
}

public class CardFace
{
    [JsonProperty("campaignCode")] public string CampaignCode { get; set; } = "";
    [JsonProperty("campaignName")] public string CampaignName { get; set; } = "";
    /// <summary>The image's file name under the resource root (data/files), which the app downloads.</summary>
    [JsonProperty("cardFaceImage")] public string CardFaceImage { get; set; } = "";
    /// <summary>The last day the design may be chosen; empty for no end.</summary>
    [JsonProperty("displayPeriod")] public string DisplayPeriod { get; set; } = "";
}

public class AmountRange
{
    [JsonProperty("minAmount")] public int MinAmount { get; set; } = 1000;
    [JsonProperty("maxAmount")] public int MaxAmount { get; set; } = 10000;
    [JsonProperty("chargeUnit")] public int ChargeUnit { get; set; } = 1000;

    public bool Allows(int amount) =>
        amount >= MinAmount && amount <= MaxAmount && ChargeUnit > 0 && (amount - MinAmount) % ChargeUnit == 0;
}

public class MoneyCard
{
    [JsonProperty("idm")] public string IDm { get; set; } = "";
    [JsonProperty("autoChargeJudgementAmount")] public int AutoChargeJudgementAmount { get; set; }
    [JsonProperty("autoChargeAmount")] public int AutoChargeAmount { get; set; }
    /// <summary>Operations the server made on the card (charges), newest last.</summary>
    [JsonProperty("history")] public List<SfRecord> History { get; set; } = new();
    /// <summary>The chosen card face design (NACMSB21).</summary>
    [JsonProperty("campaignCode")] public string? CampaignCode { get; set; }
    [JsonProperty("sfUsable")] public bool SfUsable { get; set; } = true;
    [JsonProperty("voiceGuidance")] public bool VoiceGuidance { get; set; }
    [JsonProperty("shinkansenBySF")] public bool ShinkansenBySF { get; set; }
    /// <summary>Express entry registered for this card (NAEXVI02/03).</summary>
    [JsonProperty("viewExpressStatus")] public bool ViewExpressStatus { get; set; }
}

/// <summary>One stored-fare history record.</summary>
public class SfRecord
{
    [JsonProperty("date")] public DateTime Date { get; set; }
    [JsonProperty("type1")] public string Type1 { get; set; } = "";
    [JsonProperty("type2")] public string? Type2 { get; set; }
    [JsonProperty("place1")] public string? Place1 { get; set; }
    [JsonProperty("place2")] public string? Place2 { get; set; }
    [JsonProperty("balance")] public int Balance { get; set; }
    [JsonProperty("amount")] public int? Amount { get; set; }
}

public partial class ServerState
{
    private MoneyData? _money;
    private readonly HashSet<string> _tdsrTransIds = new();
    private readonly HashSet<string> _tokenOneTimePasswords = new();

    /// <summary>The money state, read from data/money.json beside the program on first use.</summary>
    public MoneyData Money => _money ??= LoadMoney(Path.Combine(AppContext.BaseDirectory, "data", "money.json"));

    private static MoneyData LoadMoney(string path) =>
        File.Exists(path)
            ? JsonConvert.DeserializeObject<MoneyData>(File.ReadAllText(path)) ?? new MoneyData()
            : new MoneyData();

    /// <summary>The money record of a card, made on first use.</summary>
    public MoneyCard MoneyCardOf(MemberCard card)
    {
        var found = Money.Cards.FirstOrDefault(c => string.Equals(c.IDm, card.IDm, StringComparison.OrdinalIgnoreCase));
        if (found == null)
        {
            found = new MoneyCard { IDm = card.IDm };
            Money.Cards.Add(found);
        }
        return found;
    }

    /// <summary>A one-time password for the card-number tokenizer (NACMSB11).</summary>
    public string IssueTokenOneTimePassword()
    {
        var password = Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(8));
        _tokenOneTimePasswords.Add(password);
        return password;
    }

    /// <summary>Whether the tokenizer was given a password NACMSB11 issued; each works once.</summary>
    public bool UseTokenOneTimePassword(string? password) => password != null && _tokenOneTimePasswords.Remove(password);

    /// <summary>A 3-D Secure transaction the card holder authenticates in (NACMSB17).</summary>
    public string StartThreeDSecure()
    {
        var id = Guid.NewGuid().ToString("N");
        _tdsrTransIds.Add(id);
        return id;
    }

    public bool IsThreeDSecureTransaction(string? tdsrTransId) => tdsrTransId != null && _tdsrTransIds.Contains(tdsrTransId);
}
