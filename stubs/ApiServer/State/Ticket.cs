// Stand-in for the app's web API server: the ticket state it keeps (green tickets, favourite
// sections, gifted and point-exchanged green tickets, event tickets, refunds), seeded from
// data/ticket.json beside the program.
using Newtonsoft.Json;

namespace ApiServer;

/// <summary>The ticket data file (data/ticket.json).</summary>
public class TicketData
{
    /// <summary>Stations that sell green tickets, with their distance along the line.</summary>
    [JsonProperty("greenStations")] public List<GreenStation> GreenStations { get; set; } = new();
    /// <summary>Fares by distance: the first tier whose upToKm covers the section.</summary>
    [JsonProperty("greenFares")] public List<GreenFare> GreenFares { get; set; } = new();
    [JsonProperty("greenRefundFee")] public int GreenRefundFee { get; set; }
    /// <summary>A card may buy again only this long after its last green purchase or refund.</summary>
    [JsonProperty("greenRepurchaseIntervalSeconds")] public int GreenRepurchaseIntervalSeconds { get; set; }
    [JsonProperty("events")] public List<EventItem> Events { get; set; } = new();
    /// <summary>The tickets of the members' cards, by IDm.</summary>
    [JsonProperty("cards")] public List<TicketCard> Cards { get; set; } = new();
}

public class GreenStation
{
    [JsonProperty("name")] public string Name { get; set; } = "";
    /// <summary>The line the station is on; empty for the terminal all lines start from.</summary>
    [JsonProperty("line")] public string Line { get; set; } = "";
    /// <summary>Distance from the terminal along its line.</summary>
    [JsonProperty("km")] public double Km { get; set; }
}

public class GreenFare
{
    [JsonProperty("upToKm")] public double UpToKm { get; set; }
    [JsonProperty("weekday")] public int Weekday { get; set; }
    [JsonProperty("holiday")] public int Holiday { get; set; }
}

public class EventItem
{
    [JsonProperty("eventCode")] public int EventCode { get; set; }
    [JsonProperty("eventCommodityName")] public string EventCommodityName { get; set; } = "";
    [JsonProperty("imageUrl")] public string? ImageUrl { get; set; }
    [JsonProperty("notes")] public string? Notes { get; set; }
    [JsonProperty("eventUrl")] public string? EventUrl { get; set; }
    [JsonProperty("amount")] public int Amount { get; set; }
    [JsonProperty("refundFee")] public int RefundFee { get; set; }
    /// <summary>The days the ticket is sold.</summary>
    [JsonProperty("saleFrom")] public DateTime SaleFrom { get; set; }
    [JsonProperty("saleTo")] public DateTime SaleTo { get; set; }
    /// <summary>The days a ticket bought on that day can be used (a ticket is for its day of purchase).</summary>
    [JsonProperty("targetFrom")] public DateTime TargetFrom { get; set; }
    [JsonProperty("targetTo")] public DateTime TargetTo { get; set; }
}

/// <summary>One card's tickets.</summary>
public class TicketCard
{
    [JsonProperty("idm")] public string IDm { get; set; } = "";
    [JsonProperty("greenTicket")] public HeldGreenTicket? GreenTicket { get; set; }
    [JsonProperty("greenHistory")] public List<GreenHistory> GreenHistory { get; set; } = new();
    [JsonProperty("favoriteSections")] public List<FavoriteSection> FavoriteSections { get; set; } = new();
    [JsonProperty("presents")] public List<GreenPresent> Presents { get; set; } = new();
    [JsonProperty("pointExchanges")] public List<GreenPointExchange> PointExchanges { get; set; } = new();
    /// <summary>When the card last bought or refunded a green ticket (NAKHGR01 lackOfElapsedTime).</summary>
    [JsonProperty("lastGreenChange")] public DateTime? LastGreenChange { get; set; }
    [JsonProperty("eventTicket")] public HeldEventTicket? EventTicket { get; set; }
    /// <summary>Set while the card's event ticket is held here but not written to its chip (NAKHEV06/07).</summary>
    [JsonProperty("eventIcChipPending")] public bool EventIcChipPending { get; set; }
    [JsonProperty("refunds")] public List<TicketRefund> Refunds { get; set; } = new();
}

/// <summary>How a ticket was paid, as RecordPayment records a pass's payment.</summary>
public abstract class PaidTicket : IPaid
{
    /// <summary>creditCard or the wallet's mode (googlePay, applePay; an event ticket's GooglePay, anyToken): how it was paid.</summary>
    [JsonProperty("settlementMode")] public string SettlementMode { get; set; } = "creditCard";
    string IPaid.PaidBy { get => SettlementMode; set => SettlementMode = value; }
    /// <summary>The paying credit card's last four digits and brand (VISA, MASTER, ...).</summary>
    [JsonProperty("creditCardNumber")] public string? CreditCardNumber { get; set; }
    [JsonProperty("cardType")] public string? CardType { get; set; }
}

public class HeldGreenTicket : PaidTicket
{
    [JsonProperty("departureStation")] public string DepartureStation { get; set; } = "";
    [JsonProperty("arrivalStation")] public string ArrivalStation { get; set; } = "";
    [JsonProperty("purchaseDate")] public DateTime PurchaseDate { get; set; }
    [JsonProperty("fare")] public int Fare { get; set; }
    /// <summary>weekday, holiday, present or exchange.</summary>
    [JsonProperty("fareType")] public string FareType { get; set; } = "weekday";
    /// <summary>none, creditCard or bankAccount: how a refund the member asked for is to be paid.</summary>
    [JsonProperty("refundReservationState")] public string RefundReservationState { get; set; } = "none";
}

public class GreenHistory
{
    [JsonProperty("departureStation")] public string DepartureStation { get; set; } = "";
    [JsonProperty("arrivalStation")] public string ArrivalStation { get; set; } = "";
    [JsonProperty("purchasedDateTime")] public DateTime PurchasedDateTime { get; set; }
}

public class FavoriteSection
{
    [JsonProperty("departureStation")] public string DepartureStation { get; set; } = "";
    [JsonProperty("arrivalStation")] public string ArrivalStation { get; set; } = "";
    [JsonProperty("registeredDateTime")] public DateTime RegisteredDateTime { get; set; }
}

public class GreenPresent
{
    [JsonProperty("presentNumber")] public string PresentNumber { get; set; } = "";
    [JsonProperty("presentUserNumber")] public int PresentUserNumber { get; set; }
    [JsonProperty("presentUserNumberSeq")] public int PresentUserNumberSeq { get; set; }
    [JsonProperty("presentName")] public string PresentName { get; set; } = "";
    [JsonProperty("notes")] public string? Notes { get; set; }
    [JsonProperty("availableDateFrom")] public DateTime AvailableDateFrom { get; set; }
    [JsonProperty("availableDateTo")] public DateTime AvailableDateTo { get; set; }
    [JsonProperty("limitDateTime")] public DateTime LimitDateTime { get; set; }
}

public class GreenPointExchange
{
    [JsonProperty("greenExchangeId")] public int GreenExchangeId { get; set; }
    [JsonProperty("greenExchangeIdSeq")] public int GreenExchangeIdSeq { get; set; }
    [JsonProperty("exchangeRequestId")] public string ExchangeRequestId { get; set; } = "";
    [JsonProperty("requestDateTime")] public DateTime RequestDateTime { get; set; }
    [JsonProperty("limitDateTime")] public DateTime LimitDateTime { get; set; }
}

public class HeldEventTicket : PaidTicket
{
    [JsonProperty("eventCode")] public int EventCode { get; set; }
    /// <summary>The day the ticket is for (its day of purchase).</summary>
    [JsonProperty("startDate")] public DateTime StartDate { get; set; }
    /// <summary>When it was bought; a purchase from history names it.</summary>
    [JsonProperty("originalDate")] public string OriginalDate { get; set; } = "";
    [JsonProperty("amount")] public int Amount { get; set; }
}

public class TicketRefund
{
    /// <summary>green or event.</summary>
    [JsonProperty("kind")] public string Kind { get; set; } = "";
    [JsonProperty("amount")] public int Amount { get; set; }
    [JsonProperty("fee")] public int Fee { get; set; }
    /// <summary>CreditCard, BankAccount, or the wallet's mode (a green ticket paid back to the wallet).</summary>
    [JsonProperty("refundType")] public string RefundType { get; set; } = "";
    [JsonProperty("bankCode")] public string? BankCode { get; set; }
    [JsonProperty("branchCode")] public string? BranchCode { get; set; }
    [JsonProperty("accountNumber")] public string? AccountNumber { get; set; }
    [JsonProperty("refundedAt")] public DateTime RefundedAt { get; set; }
}

public partial class ServerState
{
    private TicketData? _tickets;

    /// <summary>The ticket state, loaded from data/ticket.json on first use.</summary>
    public TicketData Tickets => _tickets ??= LoadTickets(Path.Combine(AppContext.BaseDirectory, "data", "ticket.json"));

    private static TicketData LoadTickets(string path) =>
        File.Exists(path)
            ? JsonConvert.DeserializeObject<TicketData>(File.ReadAllText(path)) ?? throw new InvalidDataException($"{path} holds no ticket data.")
            : new TicketData();

    /// <summary>The tickets of a member's card (an empty record on first use).</summary>
    public TicketCard TicketsOf(MemberCard card)
    {
        var tickets = Tickets.Cards.FirstOrDefault(c => string.Equals(c.IDm, card.IDm, StringComparison.OrdinalIgnoreCase));
        if (tickets == null)
        {
            tickets = new TicketCard { IDm = card.IDm };
            Tickets.Cards.Add(tickets);
        }
        return tickets;
    }

    public GreenStation? FindGreenStation(string? name) =>
        Tickets.GreenStations.FirstOrDefault(s => s.Name == name);

    /// <summary>
    /// The fare of a section on a day (Saturdays and Sundays at the holiday fare), or null when the
    /// section is not sold: an unknown station, the same station twice, or farther than every tier.
    /// Two stations on one line are their difference apart; on two lines, the way through the terminal.
    /// </summary>
    public (int fare, string fareType)? GreenFare(string? departure, string? arrival, DateTime day)
    {
        var from = FindGreenStation(departure);
        var to = FindGreenStation(arrival);
        if (from == null || to == null || from == to) return null;
        var distance = from.Line == to.Line || from.Line == "" || to.Line == "" ? Math.Abs(from.Km - to.Km) : from.Km + to.Km;
        var tier = Tickets.GreenFares.OrderBy(f => f.UpToKm).FirstOrDefault(f => distance <= f.UpToKm);
        if (tier == null) return null;
        var holiday = day.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday;
        return holiday ? (tier.Holiday, "holiday") : (tier.Weekday, "weekday");
    }
}
