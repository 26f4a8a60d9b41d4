// Stand-in for the app's web API server: the state of the "Pocket" jobs (pocket value waiting for a
// card, online orders paid from the balance, partner-store links, balance refunds, card cancellation
// with a bank refund), seeded from data/pocket.json. Kept in memory for the life of the process.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>The seed data file of the Pocket jobs (data/pocket.json).</summary>
public class PocketData
{
    /// <summary>Pocket value sent to a card by a merchant (NASPPR01/02).</summary>
    [JsonProperty("suicaPockets")] public List<SuicaPocket> SuicaPockets { get; set; } = new();
    /// <summary>Online orders to be paid from a card's balance (NASPSE01/02).</summary>
    [JsonProperty("settlements")] public List<Settlement> Settlements { get; set; } = new();
    /// <summary>Cards linked to partner stores (NACMSB15/16).</summary>
    [JsonProperty("storeLinks")] public List<StoreLink> StoreLinks { get; set; } = new();
    /// <summary>Balances the operator offers to refund (NAIQCI01 sfRepayment banner, NASRRI01/02).</summary>
    [JsonProperty("repayments")] public List<Repayment> Repayments { get; set; } = new();
    /// <summary>Banks and their branches a refund can go to (NAKAQT04/05/06).</summary>
    [JsonProperty("banks")] public List<Bank> Banks { get; set; } = new();
    /// <summary>The fee kept back when a card's balance is refunded on cancellation (NAKAQT02/07).</summary>
    [JsonProperty("quitRefundFee")] public int QuitRefundFee { get; set; }
    /// <summary>Refunds requested on cancelling a card (NAKAQT03/08).</summary>
    [JsonProperty("quitRefunds")] public List<QuitRefund> QuitRefunds { get; set; } = new();
}

public class SuicaPocket
{
    [JsonProperty("suicaPocketID")] public int SuicaPocketID { get; set; }
    [JsonProperty("idm")] public string IDm { get; set; } = "";
    [JsonProperty("requestID")] public string RequestID { get; set; } = "";
    [JsonProperty("serviceName")] public string ServiceName { get; set; } = "";
    [JsonProperty("shopName")] public string ShopName { get; set; } = "";
    [JsonProperty("amount")] public int Amount { get; set; }
    [JsonProperty("limitDate")] public DateTime LimitDate { get; set; }
    [JsonProperty("addInfo")] public string? AddInfo { get; set; }
    /// <summary>The store's page its completion screen returns to, offering to link the card to the store; none when null.</summary>
    [JsonProperty("returnUrl")] public string? ReturnUrl { get; set; }
    /// <summary>Set when the value has been written to the card.</summary>
    [JsonProperty("completeDate")] public DateTime? CompleteDate { get; set; }
}

public class Settlement
{
    [JsonProperty("settlementID")] public int SettlementID { get; set; }
    [JsonProperty("idm")] public string IDm { get; set; } = "";
    [JsonProperty("requestID")] public string RequestID { get; set; } = "";
    [JsonProperty("serviceName")] public string ServiceName { get; set; } = "";
    [JsonProperty("shopName")] public string ShopName { get; set; } = "";
    [JsonProperty("amount")] public int Amount { get; set; }
    [JsonProperty("limitDate")] public DateTime LimitDate { get; set; }
    [JsonProperty("addInfo")] public string? AddInfo { get; set; }
    /// <summary>The store's page its completion screen returns to, offering to link the card to the store; none when null.</summary>
    [JsonProperty("returnUrl")] public string? ReturnUrl { get; set; }
    /// <summary>Set when the order has been paid from the card.</summary>
    [JsonProperty("completeDate")] public DateTime? CompleteDate { get; set; }
}

public class StoreLink
{
    [JsonProperty("idm")] public string IDm { get; set; } = "";
    [JsonProperty("transactionID")] public string TransactionID { get; set; } = "";
    [JsonProperty("linkageName")] public string LinkageName { get; set; } = "";
}

public class Repayment
{
    [JsonProperty("idm")] public string IDm { get; set; } = "";
    [JsonProperty("requestKey")] public string RequestKey { get; set; } = "";
    [JsonProperty("refundAmount")] public int RefundAmount { get; set; }
    /// <summary>bankAccount or none once the member has answered (none too once the card's cancel closed it); null while the offer stands.</summary>
    [JsonProperty("repaymentType")] public string? RepaymentType { get; set; }
    [JsonProperty("bankAccount")] public JObject? BankAccount { get; set; }
}

public class Bank
{
    [JsonProperty("bankCode")] public string BankCode { get; set; } = "";
    [JsonProperty("bankName")] public string BankName { get; set; } = "";
    [JsonProperty("branches")] public List<Branch> Branches { get; set; } = new();
}

public class Branch
{
    [JsonProperty("branchCode")] public string BranchCode { get; set; } = "";
    [JsonProperty("branchName")] public string BranchName { get; set; } = "";
}

public class QuitRefund
{
    [JsonProperty("idm")] public string IDm { get; set; } = "";
    [JsonProperty("sfBalance")] public int SfBalance { get; set; }
    [JsonProperty("refundAmount")] public int RefundAmount { get; set; }
    [JsonProperty("bankAccount")] public JObject? BankAccount { get; set; }
    /// <summary>True once the refund took effect (the card is cancelled).</summary>
    [JsonProperty("done")] public bool Done { get; set; }
}

public partial class ServerState
{
    private PocketData? _pocket;
    private readonly Dictionary<int, Func<(MemberCard card, JObject result)>> _businesses = new();
    private int _nextBusinessID = 5000;

    /// <summary>The Pocket jobs' state, read from data/pocket.json beside the server on first use.</summary>
    public PocketData Pocket => _pocket ??= File.Exists(PocketDataPath)
        ? JsonConvert.DeserializeObject<PocketData>(File.ReadAllText(PocketDataPath)) ?? new PocketData()
        : new PocketData();

    public static string PocketDataPath => Path.Combine(AppContext.BaseDirectory, "data", "pocket.json");

    /// <summary>
    /// Opens a piece of business that the chip carries out (the app writes the card, then asks
    /// NACMSB10 for the result). complete runs once, when the result is asked for, applies the
    /// change to the server's state and gives the card's part of the NACMSB10 answer.
    /// </summary>
    public int StartBusiness(Func<(MemberCard card, JObject result)> complete)
    {
        var businessID = _nextBusinessID++;
        _businesses[businessID] = complete;
        return businessID;
    }

    /// <summary>Completes an open piece of business; null when the ID names none.</summary>
    public (MemberCard card, JObject result)? CompleteBusiness(int? businessID)
    {
        if (businessID == null || !_businesses.Remove(businessID.Value, out var complete)) return null;
        return complete();
    }

    /// <summary>The member's card with this IDm.</summary>
    public MemberCard? CardOf(Member member, string? idm) =>
        member.Cards.FirstOrDefault(c => string.Equals(c.IDm, idm, StringComparison.OrdinalIgnoreCase));

    /// <summary>The notices shown on a card's banner (NAIQCI01 bannerList): an open balance refund.</summary>
    public List<JObject> BannersOf(MemberCard card) =>
        Pocket.Repayments.Where(r => r.RepaymentType == null && SameIDm(r.IDm, card.IDm))
            .Select(r => new JObject
            {
                ["noticeContents"] = "sfRepayment",
                ["noticeUnit"] = "suica",
                ["order"] = 1,
                ["bannerTitle"] = "残額の払いもどしのお知らせ",
                ["requestKey"] = r.RequestKey,
            }).ToList();

    /// <summary>Closes the card's open balance-refund offers: its cancel refunds the balance.</summary>
    public void CloseRepayments(MemberCard card) =>
        Pocket.Repayments.Where(r => r.RepaymentType == null && SameIDm(r.IDm, card.IDm)).ToList().ForEach(r => r.RepaymentType = "none");

    public static bool SameIDm(string? a, string? b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
}
