// Stand-in for the app's web API server: the commuter-pass state it keeps (each card's pass, the
// routes and fares it sells, chip writes waiting for their result, refunds and purchases made),
// seeded from data/pass.json.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>The pass seed data file (data/pass.json).</summary>
public class PassData
{
    /// <summary>The routes the server sells passes for, with their fares.</summary>
    [JsonProperty("routes")] public List<PassRoute> Routes { get; set; } = new();
    /// <summary>Each card's pass, by the card's IDm.</summary>
    [JsonProperty("cards")] public List<CardPasses> Cards { get; set; } = new();
    /// <summary>The fee kept back on every refund (払戻手数料).</summary>
    [JsonProperty("refundFee")] public int RefundFee { get; set; }
}

/// <summary>One sellable route: its two ends, the route key the client sends back (passRouteInfo), and fares by months.</summary>
public class PassRoute
{
    [JsonProperty("passRouteInfo")] public string PassRouteInfo { get; set; } = "";
    [JsonProperty("departure")] public string Departure { get; set; } = "";
    [JsonProperty("arrival")] public string Arrival { get; set; } = "";
    /// <summary>Station names the route passes, shown as its summary.</summary>
    [JsonProperty("via")] public List<string> Via { get; set; } = new();
    [JsonProperty("routeName")] public string RouteName { get; set; } = "";
    /// <summary>Pass type code (10 commuter, 13 student ...) to fares by term in months ("1", "3", "6").</summary>
    [JsonProperty("fares")] public Dictionary<int, Dictionary<int, int>> Fares { get; set; } = new();

    /// <summary>Whether the route runs between the two stations, in either direction.</summary>
    public bool Joins(string? departure, string? arrival) =>
        (Departure == departure && Arrival == arrival) || (Departure == arrival && Arrival == departure);

    /// <summary>The fare of a pass of this type and term on the route; null when not sold.</summary>
    public int? FareOf(int passType, int term) =>
        Fares.TryGetValue(passType, out var byTerm) && byTerm.TryGetValue(term, out var fare) ? fare : null;
}

public class CardPasses
{
    [JsonProperty("idm")] public string IDm { get; set; } = "";
    /// <summary>The card's pass; null when it has none.</summary>
    [JsonProperty("pass")] public CommuterPass? Pass { get; set; }
    [JsonProperty("purchases")] public List<CommuterPass> Purchases { get; set; } = new();
    [JsonProperty("refunds")] public List<PassRefund> Refunds { get; set; } = new();
    /// <summary>Chip writes handed out (NAKHTK03, NAKHTK06) and not yet confirmed (NACMSB10), by businessID.</summary>
    [JsonProperty("pendingWrites")] public Dictionary<int, PendingPassWrite> PendingWrites { get; set; } = new();
    /// <summary>The card's reserved pass (a student pass under review, or one approved and waiting to be bought); null when none.</summary>
    [JsonProperty("reservation")] public PassReservation? Reservation { get; set; }
}

/// <summary>A reserved pass: the pass applied for, whether it is approved, and the school details sent with it.</summary>
public class PassReservation
{
    public const string UnApproved = "unApproved";
    public const string Approved = "approved";

    [JsonProperty("pass")] public CommuterPass Pass { get; set; } = new();
    [JsonProperty("status")] public string Status { get; set; } = UnApproved;
    [JsonProperty("schoolName")] public string? SchoolName { get; set; }
    [JsonProperty("schoolAddress")] public string? SchoolAddress { get; set; }
    [JsonProperty("userAddress")] public string? UserAddress { get; set; }
    [JsonProperty("graduationYM")] public string? GraduationYM { get; set; }
    /// <summary>Whether both sides of the student ID came with the application.</summary>
    [JsonProperty("studentCardReceived")] public bool StudentCardReceived { get; set; }
}

/// <summary>How a purchase was paid (RecordPayment): a pass, a green or an event ticket.</summary>
public interface IPaid
{
    string PaidBy { get; set; }
    string? CreditCardNumber { get; set; }
    string? CardType { get; set; }
}

public class CommuterPass : IPaid
{
    [JsonProperty("passType")] public int PassType { get; set; }
    [JsonProperty("passRouteInfo")] public string PassRouteInfo { get; set; } = "";
    [JsonProperty("departure")] public string Departure { get; set; } = "";
    [JsonProperty("arrival")] public string Arrival { get; set; } = "";
    [JsonProperty("termOfValidity")] public int TermOfValidity { get; set; }
    [JsonProperty("startDate")] public DateTime StartDate { get; set; }
    /// <summary>Seed only: the pass starts this many days from the day the server starts (its end follows from the term).</summary>
    [JsonProperty("startInDays")] public int? StartInDays { get; set; }
    [JsonProperty("endDate")] public DateTime EndDate { get; set; }
    [JsonProperty("fare")] public int Fare { get; set; }
    [JsonProperty("lastNameKana")] public string? LastNameKana { get; set; }
    [JsonProperty("firstNameKana")] public string? FirstNameKana { get; set; }
    /// <summary>creditCard, bankAccount or the wallet's mode (GooglePay, anyToken): how it was paid, so how it is refunded.</summary>
    [JsonProperty("paidBy")] public string PaidBy { get; set; } = "creditCard";
    /// <summary>The paying credit card's last four digits and brand (VISA, MASTER, ...).</summary>
    [JsonProperty("creditCardNumber")] public string? CreditCardNumber { get; set; }
    [JsonProperty("cardType")] public string? CardType { get; set; }
    /// <summary>onCard, or awaitingDelivery when paid but not (yet, or no longer) written to the chip.</summary>
    [JsonProperty("delivery")] public string Delivery { get; set; } = PassDelivery.OnCard;
}

public static class PassDelivery
{
    public const string OnCard = "onCard";
    public const string AwaitingDelivery = "awaitingDelivery";
}

public class PassRefund
{
    [JsonProperty("pass")] public CommuterPass Pass { get; set; } = new();
    [JsonProperty("refundType")] public string RefundType { get; set; } = "";
    [JsonProperty("refundFee")] public int RefundFee { get; set; }
    [JsonProperty("refundAmount")] public int RefundAmount { get; set; }
    [JsonProperty("bankCode")] public string? BankCode { get; set; }
    [JsonProperty("branchCode")] public string? BranchCode { get; set; }
    [JsonProperty("accountNumber")] public string? AccountNumber { get; set; }
    /// <summary>False until the chip confirms the pass was taken off.</summary>
    [JsonProperty("completed")] public bool Completed { get; set; }
}

/// <summary>A chip write the server has handed out: writing a pass on (purchase, re-delivery, section change) or taking it off (refund).</summary>
public class PendingPassWrite
{
    public const string Deliver = "deliver";
    public const string Remove = "remove";

    [JsonProperty("kind")] public string Kind { get; set; } = Deliver;
    [JsonProperty("pass")] public CommuterPass Pass { get; set; } = new();
    [JsonProperty("refund")] public PassRefund? Refund { get; set; }
}

public partial class ServerState
{
    private PassData? _passData;

    /// <summary>The pass state, read from data/pass.json beside the program the first time it is needed.</summary>
    public PassData Passes => _passData ??= LoadPassData(Path.Combine(AppContext.BaseDirectory, "data", "pass.json"));

    public static PassData LoadPassData(string path)
    {
        var data = File.Exists(path)
            ? JsonConvert.DeserializeObject<PassData>(File.ReadAllText(path)) ?? new PassData()
            : new PassData();
        DateSeedPasses(data.Cards.Select(c => c.Pass));
        return data;
    }

    /// <summary>Dates the seed's passes given in days from today.</summary>
    private static void DateSeedPasses(IEnumerable<CommuterPass?> passes)
    {
        foreach (var pass in passes.Where(p => p?.StartInDays != null))
        {
            pass!.StartDate = DateTime.Today.AddDays(pass.StartInDays!.Value);
            pass.EndDate = pass.StartDate.AddMonths(pass.TermOfValidity).AddDays(-1);
            pass.StartInDays = null;
        }
    }

    /// <summary>Passes sold with a card the server issued, until the chip shows the card's IDm.</summary>
    private readonly Dictionary<MemberCard, CommuterPass> _issuedCardPasses = new();

    public void AwaitIssuedCardPass(MemberCard card, CommuterPass pass) => _issuedCardPasses[card] = pass;

    /// <summary>The chip wrote the issued card, and the pass with it: the pass is the card's, on the chip.</summary>
    public void DeliverIssuedCardPass(MemberCard card)
    {
        if (!_issuedCardPasses.Remove(card, out var pass)) return;
        pass.Delivery = PassDelivery.OnCard;
        var passes = PassesOf(card.IDm);
        passes.Purchases.Add(pass);
        passes.Pass = pass;
    }

    /// <summary>The pass record of a card, made empty on first use.</summary>
    public CardPasses PassesOf(string idm)
    {
        var card = Passes.Cards.FirstOrDefault(c => string.Equals(c.IDm, idm, StringComparison.OrdinalIgnoreCase));
        if (card == null)
        {
            card = new CardPasses { IDm = idm };
            Passes.Cards.Add(card);
        }
        return card;
    }

    public PassRoute? FindPassRoute(string? passRouteInfo) =>
        Passes.Routes.FirstOrDefault(r => r.PassRouteInfo == passRouteInfo);

    /// <summary>
    /// The routes sold between two stations (either way round) for a pass type, passing every
    /// via station asked for.
    /// </summary>
    public List<PassRoute> PassRoutesBetween(string? departure, string? arrival, int? passType, IEnumerable<string> via) =>
        Passes.Routes.Where(r => r.Joins(departure, arrival)
                                 && (passType == null || r.Fares.ContainsKey(passType.Value))
                                 && via.All(v => r.Via.Contains(v)))
            .ToList();

    /// <summary>
    /// Hands out a chip write for the card, as a piece of business (StartBusiness) that NACMSB10
    /// completes when the chip's result comes back.
    /// </summary>
    public int AddPendingPassWrite(CardPasses card, PendingPassWrite write)
    {
        var businessID = 0;
        businessID = StartBusiness(() =>
        {
            CompletePassWrite(card.IDm, businessID);
            return (FindCardByIDm(card.IDm)!.Value.card, new JObject());
        });
        card.PendingWrites[businessID] = write;
        return businessID;
    }

    /// <summary>
    /// The chip reports a write done: a delivered pass is now on the card, a removed one is gone; the
    /// refund made with it (a refund, or a section change's) is complete. False when no such write is waiting.
    /// </summary>
    public bool CompletePassWrite(string idm, int businessID)
    {
        var card = PassesOf(idm);
        if (!card.PendingWrites.Remove(businessID, out var write)) return false;
        if (write.Refund != null) write.Refund.Completed = true;
        if (write.Kind == PendingPassWrite.Remove)
        {
            if (card.Pass == write.Pass) card.Pass = null;
        }
        else
        {
            write.Pass.Delivery = PassDelivery.OnCard;
            card.Pass = write.Pass;
        }
        return true;
    }
}
