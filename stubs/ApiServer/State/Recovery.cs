// Stand-in for the app's web API server: the state of the "Recovery" jobs (card processes the chip
// has not finished: an interrupted process, a charge waiting to be written the next day, a lock the
// support center released; and the cards the chip reports as stopped by the negative list), seeded
// from data/recovery.json. Kept in memory for the life of the process.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>The seed data file of the Recovery jobs (data/recovery.json).</summary>
public class RecoveryData
{
    /// <summary>Card processes the server holds open until the chip carries them out (NACMSB01, NAVARI01, NAVAUR01).</summary>
    [JsonProperty("processes")] public List<CardProcess> Processes { get; set; } = new();
    /// <summary>IDms of the cards the chip reported as stopped by the negative list (NACMSB13).</summary>
    [JsonProperty("negaCards")] public List<string> NegaCards { get; set; } = new();
}

public class CardProcess
{
    public const string Unfinished = "unfinished";
    public const string SfDownload = "sfDownload";
    public const string UseDateRenew = "useDateRenew";

    [JsonProperty("idm")] public string IDm { get; set; } = "";
    /// <summary>unfinished, sfDownload or useDateRenew (NAIQCI01 unfinishedState and banner noticeContents).</summary>
    [JsonProperty("kind")] public string Kind { get; set; } = Unfinished;
    /// <summary>The value the process adds to the card (a charge); for an order, what it takes off.</summary>
    [JsonProperty("amount")] public int Amount { get; set; }
    /// <summary>An interrupted receipt of this pocket value (data/pocket.json).</summary>
    [JsonProperty("suicaPocketID")] public int? SuicaPocketID { get; set; }
    /// <summary>An interrupted payment of this online order (data/pocket.json).</summary>
    [JsonProperty("settlementID")] public int? SettlementID { get; set; }
    /// <summary>Set when the chip has carried the process out.</summary>
    [JsonProperty("completeDate")] public DateTime? CompleteDate { get; set; }
}

public partial class ServerState
{
    private RecoveryData? _recovery;

    /// <summary>The order of the kinds: an interrupted process comes first, then a waiting charge, then a lock.</summary>
    private static readonly string[] ProcessKinds = { CardProcess.Unfinished, CardProcess.SfDownload, CardProcess.UseDateRenew };

    /// <summary>The Recovery jobs' state, read from data/recovery.json beside the server on first use.</summary>
    public RecoveryData Recovery => _recovery ??= File.Exists(RecoveryDataPath)
        ? JsonConvert.DeserializeObject<RecoveryData>(File.ReadAllText(RecoveryDataPath)) ?? new RecoveryData()
        : new RecoveryData();

    public static string RecoveryDataPath => Path.Combine(AppContext.BaseDirectory, "data", "recovery.json");

    /// <summary>The card's open processes, in the order of their kinds.</summary>
    public List<CardProcess> OpenProcesses(MemberCard card) =>
        Recovery.Processes.Where(p => p.CompleteDate == null && SameIDm(p.IDm, card.IDm))
            .OrderBy(p => Array.IndexOf(ProcessKinds, p.Kind)).ToList();

    /// <summary>The card's first open process of this kind.</summary>
    public CardProcess? OpenProcess(MemberCard card, string kind) => OpenProcesses(card).FirstOrDefault(p => p.Kind == kind);

    /// <summary>NAIQCI01 unfinishedState: the kind of the card's first open process, or normal.</summary>
    public string UnfinishedStateOf(MemberCard card) => OpenProcesses(card).FirstOrDefault()?.Kind ?? "normal";

    /// <summary>The notices shown on a card's banner (NAIQCI01 bannerList): one per kind of open process.</summary>
    public List<JObject> RecoveryBannersOf(MemberCard card) =>
        OpenProcesses(card).Select(p => p.Kind).Distinct()
            .Select(kind => new JObject
            {
                ["noticeContents"] = kind,
                ["noticeUnit"] = "suica",
                ["order"] = Array.IndexOf(ProcessKinds, kind),
            }).ToList();
}
