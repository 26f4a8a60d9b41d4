// Stand-in for the app's web API server: the ticket APIs (NAKHGR green tickets, NAKHEV event
// tickets), answered from ServerState.Tickets. Refund accounts are checked as NAKAQT06 checks them.
using Newtonsoft.Json.Linq;

namespace ApiServer;

public partial class ApiHandlers
{
    #region NAKHGR グリーン券

    /// <summary>
    /// NAKHGR01: whether the card may buy a green ticket now: not while its ticket waits for a
    /// reserved refund, nor within the repurchase interval after its last purchase or refund.
    /// </summary>
    [Api("NAKHGR01")]
    private ApiReply CheckGreenCondition(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out var card, out var tickets, out _, out var refusal)) return refusal;
        var (state, message) = GreenPurchaseState(tickets);
        return CardReply(Succeeded, card, new JObject
        {
            ["greenTicketInfo"] = new JObject
            {
                ["condition"] = new JObject { ["purchaseState"] = state, ["message"] = message },
            },
        });
    }

    /// <summary>NAKHGR02: the card's purchase history, favourite sections, presents and point exchanges, as the targets ask.</summary>
    [Api("NAKHGR02")]
    private ApiReply GetGreenTicketInfo(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out var card, out var tickets, out _, out var refusal)) return refusal;
        var targets = (request.SelectToken("payload.target") as JArray)?.Select(t => (string?)t).ToHashSet() ?? new HashSet<string?>();
        bool Wants(string target) => targets.Count == 0 || targets.Contains("*") || targets.Contains(target);

        var info = new JObject();
        if (Wants("history"))
        {
            info["historyList"] = JArray.FromObject(tickets.GreenHistory.OrderByDescending(h => h.PurchasedDateTime));
        }
        if (Wants("favoriteSection"))
        {
            info["favoriteSectionList"] = JArray.FromObject(tickets.FavoriteSections);
        }
        var now = DateTime.Now;
        if (Wants("present"))
        {
            info["presentList"] = new JArray(tickets.Presents.Where(p => now <= p.LimitDateTime).Select(p => new JObject
            {
                ["presentName"] = p.PresentName,
                ["availableDateFrom"] = p.AvailableDateFrom,
                ["availableDateTo"] = p.AvailableDateTo,
                ["limitDateTime"] = p.LimitDateTime,
                ["notes"] = p.Notes,
                ["presentNumber"] = p.PresentNumber,
                ["presentUserNumber"] = p.PresentUserNumber,
                ["presentUserNumberSeq"] = p.PresentUserNumberSeq,
            }));
        }
        if (Wants("pointExchange"))
        {
            info["pointExchangeList"] = new JArray(tickets.PointExchanges.Where(x => now <= x.LimitDateTime).Select(x => new JObject
            {
                ["exchangeRequestId"] = x.ExchangeRequestId,
                ["requestDateTime"] = x.RequestDateTime,
                ["limitDateTime"] = x.LimitDateTime,
                ["greenExchangeId"] = x.GreenExchangeId,
                ["greenExchangeIdSeq"] = x.GreenExchangeIdSeq,
            }));
        }
        return CardReply(Succeeded, card, new JObject { ["greenTicketInfo"] = info });
    }

    /// <summary>
    /// NAKHGR03: the ticket face of a section bought today (business types 01-03: a new, a
    /// favourite or a history purchase) or received today (04: the present the reason names, else a
    /// point exchange).
    /// </summary>
    [Api("NAKHGR03")]
    private ApiReply GetGreenFare(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out var card, out var tickets, out var cardRequest, out var refusal)) return refusal;
        var departure = (string?)cardRequest.SelectToken("greenTicketItems.section.departureStation");
        var arrival = (string?)cardRequest.SelectToken("greenTicketItems.section.arrivalStation");
        var today = DateTime.Today;
        if (_state.GreenFare(departure, arrival, today) is not { } fare)
        {
            return Reply(ServiceWarning, null, "MNAKHGRW0003", "この区間のグリーン券は発売していません。");
        }

        var fareType = fare.fareType;
        var receipt = (string?)request.SelectToken("header.businessType") == "04";
        if (receipt)
        {
            var presentNumber = (string?)cardRequest.SelectToken("greenTicketItems.reason.presentNumber");
            if (presentNumber != null ? FindPresent(tickets, presentNumber, null) == null : !tickets.PointExchanges.Any(x => DateTime.Now <= x.LimitDateTime))
            {
                return Reply(ServiceWarning, null, "MNAKHGRW0004", "受け取れるグリーン券がありません。");
            }
            fareType = presentNumber != null ? "present" : "exchange";
        }
        return CardReply(Succeeded, card, new JObject
        {
            ["greenTicketInfo"] = new JObject
            {
                ["ticketFace"] = new JObject { ["purchaseDate"] = today, ["fare"] = fare.fare, ["fareType"] = fareType },
                ["condition"] = new JObject { ["isReversible"] = !receipt },
            },
        });
    }

    /// <summary>
    /// NAKHGR07: buys the section's green ticket for today (in check mode only checks it). The card
    /// must be allowed to buy (NAKHGR01), the fare must be today's, and the payment must be possible:
    /// a registered credit card, or a wallet token. The new ticket replaces the one the card held.
    /// </summary>
    [Api("NAKHGR07")]
    private ApiReply RequestGreenPurchase(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out var card, out var tickets, out var cardRequest, out var refusal)) return refusal;
        var (state, message) = GreenPurchaseState(tickets);
        if (state != "purchasable")
        {
            return Reply(ServiceWarning, null, "MNAKHGRW0007", message ?? "");
        }
        var departure = (string?)cardRequest.SelectToken("greenTicketInfo.ticketFace.departureStation");
        var arrival = (string?)cardRequest.SelectToken("greenTicketInfo.ticketFace.arrivalStation");
        var now = DateTime.Now;
        if (_state.GreenFare(departure, arrival, now) is not { } fare)
        {
            return Reply(ServiceWarning, null, "MNAKHGRW0003", "この区間のグリーン券は発売していません。");
        }
        if ((int?)cardRequest.SelectToken("greenTicketInfo.ticketFace.fare") != fare.fare)
        {
            return Reply(ServiceParameterError, null, "MNAKHGRE0007", "発売額が変わりました。もう一度お試しください。");
        }
        var settlement = cardRequest.SelectToken("settlementInfo");
        if (SettlementRefusal(card, settlement) is { } paymentRefusal)
        {
            return paymentRefusal;
        }
        if ((bool?)request.SelectToken("payload.checkMode") == true)
        {
            return Reply(Succeeded, null);
        }

        tickets.GreenTicket = new HeldGreenTicket
        {
            DepartureStation = departure!,
            ArrivalStation = arrival!,
            PurchaseDate = now,
            Fare = fare.fare,
            FareType = fare.fareType,
        };
        RecordPayment(tickets.GreenTicket, settlement, _state.CreditCardOf(card));
        tickets.GreenHistory.Add(new GreenHistory { DepartureStation = departure!, ArrivalStation = arrival!, PurchasedDateTime = now });
        tickets.LastGreenChange = now;
        return ChipWriteReply(card, "greenTicket", JObject.FromObject(tickets.GreenTicket));
    }

    /// <summary>
    /// NAKHGR04: what refunding the card's green ticket returns (its fare less the refund fee) and,
    /// for a credit-card payment, the paying credit card as NAKHEV03 gives it; a wallet's payment
    /// names no card (it goes back to the wallet: the screens read a bank transfer only for a
    /// refund reserved to one).
    /// </summary>
    [Api("NAKHGR04")]
    private ApiReply GetGreenRefundInfo(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out var card, out var tickets, out var cardRequest, out var refusal)) return refusal;
        if (GreenRefundRefusal(tickets, (bool?)cardRequest.SelectToken("ticketItem.greenCarTicket.punched")) is { } notRefundable)
        {
            return notRefundable;
        }
        var green = GreenRefundInfo(tickets.GreenTicket!, (string?)cardRequest.SelectToken("refundType.types.type"));
        return CardReply(Succeeded, card, new JObject { ["refundInfo"] = new JObject { ["green"] = green } });
    }

    /// <summary>NAKHGR04 refundInfo.green: the ticket, what its refund pays back and, paid by credit card and not to a bank, to which card.</summary>
    private JObject GreenRefundInfo(HeldGreenTicket ticket, string? refundType)
    {
        var green = new JObject
        {
            ["ticketFace"] = new JObject
            {
                ["departureStation"] = ticket.DepartureStation,
                ["arrivalStation"] = ticket.ArrivalStation,
                ["purchaseDate"] = ticket.PurchaseDate,
                ["fare"] = ticket.Fare,
                ["fareType"] = ticket.FareType,
            },
            ["contents"] = new JObject { ["refundFee"] = GreenRefundFee(ticket), ["refundAmount"] = ticket.Fare - GreenRefundFee(ticket) },
        };
        if (!string.Equals(refundType, "BankAccount", StringComparison.OrdinalIgnoreCase) && string.Equals(ticket.SettlementMode, "creditCard", StringComparison.OrdinalIgnoreCase))
        {
            green["contents"]!["refundType"] = "creditCard";
            green["creditCard"] = CreditCardRefund(ticket);
        }
        return green;
    }

    /// <summary>A refund back to the credit card that paid, as the purchase recorded it: its brand and last four digits.</summary>
    private static JObject CreditCardRefund(IPaid paid) =>
        new() { ["refundName"] = "CreditCard", ["cardNumber"] = paid.CreditCardNumber, ["cardType"] = paid.CardType };

    /// <summary>
    /// NAKHGR10: refunds the card's green ticket, for the amounts NAKHGR04 gave, to the credit card
    /// (a wallet's payment back to the wallet) or (refund type bankAccount) to the account sent.
    /// </summary>
    [Api("NAKHGR10")]
    private ApiReply RequestGreenRefund(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out var card, out var tickets, out var cardRequest, out var refusal)) return refusal;
        if (GreenRefundRefusal(tickets, (bool?)cardRequest.SelectToken("physicalCard.icChipAccess.punched")) is { } notRefundable)
        {
            return notRefundable;
        }
        var ticket = tickets.GreenTicket!;
        var refundInfo = cardRequest.SelectToken("refund.payment.refundInfo");
        var fee = GreenRefundFee(ticket);
        if ((int?)refundInfo?["refundFee"] != fee || (int?)refundInfo?["refundAmount"] != ticket.Fare - fee)
        {
            return Reply(ServiceParameterError, null, "MNAKHGRE0010", "払いもどし額が変わりました。もう一度お試しください。");
        }
        var refundType = (string?)refundInfo?["refundType"];
        var bankAccount = cardRequest.SelectToken("refund.bankAccount");
        var toBank = string.Equals(refundType, "bankAccount", StringComparison.OrdinalIgnoreCase);
        if (toBank && BankAccountError(bankAccount as JObject, needBranch: true) is { } accountRefusal)
        {
            return accountRefusal;
        }

        var now = DateTime.Now;
        var record = Refund("green", ticket.Fare - fee, fee, toBank, bankAccount, now);
        if (!toBank && !string.Equals(ticket.SettlementMode, "creditCard", StringComparison.OrdinalIgnoreCase)) record.RefundType = ticket.SettlementMode;
        tickets.Refunds.Add(record);
        tickets.GreenTicket = null;
        tickets.LastGreenChange = now;
        return ChipWriteReply(card, "greenTicket", null);
    }

    /// <summary>NAKHGR05: adds sections to the card's favourites (five at most, each once).</summary>
    [Api("NAKHGR05")]
    private ApiReply RegistFavoriteSection(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out var card, out var tickets, out var cardRequest, out var refusal)) return refusal;
        var sections = Sections(cardRequest);
        if (sections.Count == 0 || sections.Any(s => _state.GreenFare(s.departure, s.arrival, DateTime.Today) == null))
        {
            return Reply(ServiceWarning, null, "MNAKHGRW0003", "この区間のグリーン券は発売していません。");
        }
        if (sections.Any(s => tickets.FavoriteSections.Any(f => f.DepartureStation == s.departure && f.ArrivalStation == s.arrival)))
        {
            return Reply(ServiceWarning, null, "MNAKHGRW0005", "この区間は登録済みです。");
        }
        if (tickets.FavoriteSections.Count + sections.Count > FavoriteSectionLimit)
        {
            return Reply(ServiceWarning, null, "MNAKHGRW0006", $"よく使う区間は{FavoriteSectionLimit}件まで登録できます。");
        }
        var now = DateTime.Now;
        tickets.FavoriteSections.AddRange(sections.Select(s => new FavoriteSection { DepartureStation = s.departure!, ArrivalStation = s.arrival!, RegisteredDateTime = now }));
        return Reply(Succeeded, null);
    }

    /// <summary>NAKHGR06: removes sections from the card's favourites; each must be one of them.</summary>
    [Api("NAKHGR06")]
    private ApiReply DeleteFavoriteSection(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out var card, out var tickets, out var cardRequest, out var refusal)) return refusal;
        var sections = Sections(cardRequest);
        var found = sections.Select(s => tickets.FavoriteSections.FirstOrDefault(f => f.DepartureStation == s.departure && f.ArrivalStation == s.arrival)).ToList();
        if (sections.Count == 0 || found.Any(f => f == null))
        {
            return Reply(ServiceError, null, "MNAKHGRE0006", "削除する区間が登録されていません。");
        }
        foreach (var section in found)
        {
            tickets.FavoriteSections.Remove(section!);
        }
        return Reply(Succeeded, null);
    }

    /// <summary>NAKHGR08: receives a present (in its receiving period) as today's ticket for the section sent.</summary>
    [Api("NAKHGR08")]
    private ApiReply RequestPresentAccept(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out var card, out var tickets, out var cardRequest, out var refusal)) return refusal;
        var present = FindPresent(tickets, (string?)cardRequest.SelectToken("payload.present.presentNumber"), (int?)cardRequest.SelectToken("payload.present.presentUserNumber"));
        if (present == null)
        {
            return Reply(ServiceWarning, null, "MNAKHGRW0008", "このプレゼントは受け取れません。");
        }
        if (ReceivedTicket(cardRequest, "present") is not { } ticket)
        {
            return Reply(ServiceWarning, null, "MNAKHGRW0003", "この区間のグリーン券は発売していません。");
        }
        tickets.Presents.Remove(present);
        tickets.GreenTicket = ticket;
        return ChipWriteReply(card, "greenTicket", JObject.FromObject(ticket));
    }

    /// <summary>NAKHGR09: receives a point exchange (before its limit) as today's ticket for the section sent.</summary>
    [Api("NAKHGR09")]
    private ApiReply RequestPointExchange(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out var card, out var tickets, out var cardRequest, out var refusal)) return refusal;
        var id = (int?)cardRequest.SelectToken("payload.pointExchange.greenExchangeId");
        var exchange = tickets.PointExchanges.FirstOrDefault(x => x.GreenExchangeId == id && DateTime.Now <= x.LimitDateTime);
        if (exchange == null)
        {
            return Reply(ServiceWarning, null, "MNAKHGRW0009", "このポイント交換は受け取れません。");
        }
        if (ReceivedTicket(cardRequest, "exchange") is not { } ticket)
        {
            return Reply(ServiceWarning, null, "MNAKHGRW0003", "この区間のグリーン券は発売していません。");
        }
        tickets.PointExchanges.Remove(exchange);
        tickets.GreenTicket = ticket;
        return ChipWriteReply(card, "greenTicket", JObject.FromObject(ticket));
    }

    private const int FavoriteSectionLimit = 5;

    private (string state, string? message) GreenPurchaseState(TicketCard tickets)
    {
        var ticket = tickets.GreenTicket;
        if (ticket != null && ticket.PurchaseDate.Date == DateTime.Today && ticket.RefundReservationState != "none")
        {
            return ("refundReservation", "グリーン券の払いもどしのご予約を承っています。払いもどしの後にお求めください。");
        }
        if (tickets.LastGreenChange is { } last && DateTime.Now - last < TimeSpan.FromSeconds(_state.Tickets.GreenRepurchaseIntervalSeconds))
        {
            return ("lackOfElapsedTime", "前回の購入または払いもどしから時間をおいてお求めください。");
        }
        return ("purchasable", null);
    }

    /// <summary>Only a bought ticket of today that has not been used can be refunded.</summary>
    private static ApiReply? GreenRefundRefusal(TicketCard tickets, bool? punched)
    {
        var ticket = tickets.GreenTicket;
        if (ticket == null)
        {
            return Reply(ServiceWarning, null, "MNAKHGRW0010", "払いもどしできるグリーン券がありません。");
        }
        if (punched == true || ticket.PurchaseDate.Date != DateTime.Today || ticket.FareType is "present" or "exchange")
        {
            return Reply(ServiceWarning, null, "MNAKHGRW0011", "このグリーン券は払いもどしできません。");
        }
        return null;
    }

    private int GreenRefundFee(HeldGreenTicket ticket) => Math.Min(_state.Tickets.GreenRefundFee, ticket.Fare);

    private static GreenPresent? FindPresent(TicketCard tickets, string? presentNumber, int? presentUserNumber)
    {
        var now = DateTime.Now;
        return tickets.Presents.FirstOrDefault(p => p.PresentNumber == presentNumber
                                                    && (presentUserNumber == null || p.PresentUserNumber == presentUserNumber)
                                                    && p.AvailableDateFrom <= now && now <= p.AvailableDateTo && now <= p.LimitDateTime);
    }

    /// <summary>Today's ticket for the section a receipt names; null when the section is not sold.</summary>
    private HeldGreenTicket? ReceivedTicket(JToken cardRequest, string fareType)
    {
        var departure = (string?)cardRequest.SelectToken("payload.ticketFace.departureStation");
        var arrival = (string?)cardRequest.SelectToken("payload.ticketFace.arrivalStation");
        var now = DateTime.Now;
        return _state.GreenFare(departure, arrival, now) is { } fare
            ? new HeldGreenTicket { DepartureStation = departure!, ArrivalStation = arrival!, PurchaseDate = now, Fare = fare.fare, FareType = fareType }
            : null;
    }

    /// <summary>The sections of NAKHGR05/06 (sent under greenTicketItems.favoriteSecton).</summary>
    private static List<(string? departure, string? arrival)> Sections(JToken cardRequest) =>
        (cardRequest.SelectToken("greenTicketItems.favoriteSecton") as JArray)?
            .Select(s => ((string?)s["departureStation"], (string?)s["arrivalStation"])).ToList()
        ?? new List<(string?, string?)>();

    #endregion

    #region NAKHEV イベントチケット

    /// <summary>
    /// NAKHEV01: the tickets on sale today, the card's ticket and what it may do with it: buy it
    /// again once its day has passed (while it is on sale), refund it until its day is over.
    /// Status 1: no longer on sale; 2: its day has passed (no refund).
    /// </summary>
    [Api("NAKHEV01")]
    private ApiReply GetEventMenuInfo(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out var card, out var tickets, out _, out var refusal)) return refusal;
        var now = DateTime.Now;
        var info = new JObject
        {
            ["eventTicketInfos"] = new JArray(_state.Tickets.Events.Where(e => OnSale(e, now)).Select(e => new JObject
            {
                ["eventCode"] = e.EventCode,
                ["eventCommodityName"] = e.EventCommodityName,
                ["imageUrl"] = e.ImageUrl,
                ["notes"] = e.Notes,
                ["eventUrl"] = e.EventUrl,
            })),
        };
        var held = tickets.EventTicket;
        var item = held == null ? null : FindEvent(held.EventCode);
        if (held != null && item != null)
        {
            var dayPassed = held.StartDate.Date < now.Date;
            info["ticketFace"] = new JObject
            {
                ["eventCode"] = held.EventCode,
                ["eventCommodityName"] = item.EventCommodityName,
                ["startDate"] = held.StartDate,
                ["originalDate"] = held.OriginalDate,
                ["amount"] = held.Amount,
                ["imageUrl"] = item.ImageUrl,
                ["notes"] = item.Notes,
                ["eventUrl"] = item.EventUrl,
                ["status"] = !OnSale(item, now) ? "1" : dayPassed ? "2" : "0",
            };
            info["condition"] = new JObject
            {
                ["historyPurchaseFlag"] = dayPassed && OnSale(item, now),
                ["refundFlag"] = !dayPassed,
                ["refundReservationFlag"] = false,
            };
        }
        else
        {
            info["condition"] = new JObject { ["historyPurchaseFlag"] = false, ["refundFlag"] = false, ["refundReservationFlag"] = false };
        }
        return CardReply(Succeeded, card, new JObject { ["eventTicketInfo"] = info });
    }

    /// <summary>
    /// NAKHEV02: today's ticket face of an event and why the card may not buy it, if so (not on
    /// sale, not a day of the event, or the card still holds a ticket for today or later). A
    /// purchase from history (02) names the card's ticket by when it was bought.
    /// </summary>
    [Api("NAKHEV02")]
    private ApiReply GetEventPurchaseInfo(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out var card, out var tickets, out var cardRequest, out var refusal)) return refusal;
        var item = FindEvent((int?)cardRequest.SelectToken("eventTicketCond.eventCode"));
        if (item == null || (string?)request.SelectToken("header.businessType") == "02"
            && tickets.EventTicket?.OriginalDate != (string?)cardRequest.SelectToken("eventTicketCond.originalDate"))
        {
            return Reply(ServiceParameterError, null, "MNAKHEVE0002", "このイベントチケットは見つかりません。");
        }
        var now = DateTime.Now;
        var condition = new JObject();
        if (EventDisableReason(tickets, item, now) is { } reason)
        {
            condition["disableReason"] = reason;
        }
        return CardReply(Succeeded, card, new JObject
        {
            ["eventTicketInfo"] = new JObject
            {
                ["ticketFace"] = new JObject
                {
                    ["eventCommodityName"] = item.EventCommodityName,
                    ["startDate"] = now.Date,
                    ["amount"] = item.Amount,
                    ["refundFee"] = item.RefundFee.ToString(),
                    ["eventUrl"] = item.EventUrl,
                },
                ["condition"] = condition,
            },
        });
    }

    /// <summary>NAKHEV04: buys today's ticket of an event (as NAKHEV02 allows, at its price, paid as sent).</summary>
    [Api("NAKHEV04")]
    private ApiReply RequestEventPurchase(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out var card, out var tickets, out var cardRequest, out var refusal)) return refusal;
        var item = FindEvent((int?)cardRequest.SelectToken("eventTicketInfo.eventCode"));
        if (item == null)
        {
            return Reply(ServiceParameterError, null, "MNAKHEVE0002", "このイベントチケットは見つかりません。");
        }
        var now = DateTime.Now;
        if (EventDisableReason(tickets, item, now) is { } reason)
        {
            return Reply(ServiceWarning, null, "MNAKHEVW0004", reason switch
            {
                "SaleEnd" => "このイベントチケットの販売は終了しました。",
                "NotTargetDay" => "本日はこのイベントチケットをご利用いただけません。",
                _ => "ご利用中のイベントチケットがあるため購入できません。",
            });
        }
        if ((int?)cardRequest.SelectToken("eventTicketInfo.amount") != item.Amount)
        {
            return Reply(ServiceParameterError, null, "MNAKHEVE0004", "発売額が変わりました。もう一度お試しください。");
        }
        var settlement = cardRequest.SelectToken("settlementInfo");
        if (SettlementRefusal(card, settlement) is { } paymentRefusal)
        {
            return paymentRefusal;
        }

        tickets.EventTicket = new HeldEventTicket
        {
            EventCode = item.EventCode,
            StartDate = now.Date,
            OriginalDate = now.ToString("yyyyMMddHHmmss"),
            Amount = item.Amount,
        };
        RecordPayment(tickets.EventTicket, settlement, _state.CreditCardOf(card));
        return ChipWriteReply(card, "eventTicket", JObject.FromObject(tickets.EventTicket));
    }

    /// <summary>
    /// NAKHEV03: what refunding the card's ticket returns (its price less the refund fee) and
    /// where: back to the credit card it was paid with, or by bank transfer when paid by token.
    /// </summary>
    [Api("NAKHEV03")]
    private ApiReply GetEventRefundInfo(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out var card, out var tickets, out _, out var refusal)) return refusal;
        if (EventRefundRefusal(tickets) is { } notRefundable) return notRefundable;
        var held = tickets.EventTicket!;
        var item = FindEvent(held.EventCode)!;
        var transfer = held.SettlementMode != "creditCard";
        var refund = new JObject
        {
            ["transferAccountFlg"] = transfer,
            ["ticketFace"] = new JObject { ["eventCommodityName"] = item.EventCommodityName, ["startDate"] = held.StartDate, ["amount"] = held.Amount },
            ["contents"] = new JObject { ["refundFee"] = EventRefundFee(held), ["refundAmount"] = held.Amount - EventRefundFee(held) },
        };
        if (!transfer) refund["creditCard"] = CreditCardRefund(held);
        return CardReply(Succeeded, card, new JObject { ["refundInfo"] = new JObject { ["event"] = refund } });
    }

    /// <summary>NAKHEV05: refunds the card's ticket for the amounts NAKHEV03 gave, the way it said.</summary>
    [Api("NAKHEV05")]
    private ApiReply RequestEventRefund(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out var card, out var tickets, out var cardRequest, out var refusal)) return refusal;
        if (EventRefundRefusal(tickets) is { } notRefundable) return notRefundable;
        var held = tickets.EventTicket!;
        var contents = cardRequest.SelectToken("refundInfo.event.contents");
        var fee = EventRefundFee(held);
        var transfer = held.SettlementMode != "creditCard";
        if ((int?)contents?["refundFee"] != fee || (int?)contents?["refundAmount"] != held.Amount - fee
            || !string.Equals((string?)contents?["refundType"], transfer ? "bankAccount" : "creditCard", StringComparison.OrdinalIgnoreCase))
        {
            return Reply(ServiceParameterError, null, "MNAKHEVE0005", "払いもどし内容が変わりました。もう一度お試しください。");
        }
        var bankAccount = cardRequest.SelectToken("refundInfo.bankAccount");
        if (transfer && BankAccountError(bankAccount as JObject, needBranch: true) is { } accountRefusal)
        {
            return accountRefusal;
        }

        tickets.Refunds.Add(Refund("event", held.Amount - fee, fee, transfer, bankAccount, DateTime.Now));
        tickets.EventTicket = null;
        tickets.EventIcChipPending = false;
        return ChipWriteReply(card, "eventTicket", null);
    }

    /// <summary>NAKHEV06: the card's ticket, when the server holds it but the chip does not yet.</summary>
    [Api("NAKHEV06")]
    private ApiReply GetEventIcChipInfo(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out var card, out var tickets, out _, out var refusal)) return refusal;
        if (tickets.EventIcChipPending && tickets.EventTicket != null)
        {
            return CardReply(Succeeded, card, new JObject
            {
                ["icChipAccess"] = new JObject { ["linkageData"] = TicketLinkageData(card, "eventTicket", JObject.FromObject(tickets.EventTicket)) },
            });
        }
        return CardReply(Succeeded, card, new JObject());
    }

    /// <summary>NAKHEV07: the chip now holds the card's ticket.</summary>
    [Api("NAKHEV07")]
    private ApiReply GetEventIcChipInfoComplete(JObject request, string? accessToken)
    {
        if (!TryTicketCard(request, accessToken, out _, out var tickets, out _, out var refusal)) return refusal;
        tickets.EventIcChipPending = false;
        return Reply(Succeeded, null);
    }

    private EventItem? FindEvent(int? eventCode) => _state.Tickets.Events.FirstOrDefault(e => e.EventCode == eventCode);

    private static bool OnSale(EventItem item, DateTime now) => item.SaleFrom <= now && now <= item.SaleTo;

    private static string? EventDisableReason(TicketCard tickets, EventItem item, DateTime now)
    {
        if (!OnSale(item, now)) return "SaleEnd";
        if (now < item.TargetFrom || item.TargetTo < now) return "NotTargetDay";
        if (tickets.EventTicket != null && tickets.EventTicket.StartDate.Date >= now.Date) return "ValidPassPurchaseAndNotPackage";
        return null;
    }

    /// <summary>A ticket can be refunded until its day is over.</summary>
    private ApiReply? EventRefundRefusal(TicketCard tickets)
    {
        var held = tickets.EventTicket;
        if (held == null || FindEvent(held.EventCode) == null || held.StartDate.Date < DateTime.Today)
        {
            return Reply(ServiceWarning, null, "MNAKHEVW0003", "払いもどしできるイベントチケットがありません。");
        }
        return null;
    }

    private int EventRefundFee(HeldEventTicket held) => Math.Min(FindEvent(held.EventCode)?.RefundFee ?? 0, held.Amount);

    #endregion

    #region 共通 (tickets)

    /// <summary>
    /// The session's card that the request's first card names, and its tickets. No session answers
    /// 401; a card the member does not hold, ServiceError.
    /// </summary>
    private bool TryTicketCard(JObject request, string? accessToken, out MemberCard card, out TicketCard tickets, out JToken cardRequest, out ApiReply refusal)
    {
        card = null!;
        tickets = null!;
        cardRequest = (request.SelectToken("payload.cardList") as JArray)?.FirstOrDefault() ?? new JObject();
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null)
        {
            refusal = new ApiReply(401, null);
            return false;
        }
        var idm = (string?)cardRequest["idm"];
        var found = member.Cards.FirstOrDefault(c => string.Equals(c.IDm, idm, StringComparison.OrdinalIgnoreCase));
        if (found == null)
        {
            refusal = Reply(ServiceError, null, "MNAKHGRE0001", "このカードは会員登録されていません。");
            return false;
        }
        card = found;
        tickets = _state.TicketsOf(found);
        refusal = null!;
        return true;
    }

    /// <summary>
    /// A payment the card cannot make: by credit card without one registered, or by wallet
    /// without a token.
    /// </summary>
    private static ApiReply? SettlementRefusal(MemberCard card, JToken? settlement)
    {
        var mode = (string?)settlement?["mode"];
        if (string.Equals(mode, "creditCard", StringComparison.OrdinalIgnoreCase))
        {
            return card.CreditCardRegistered ? null : Reply(ServiceWarning, null, "MNAKHGRW0012", "クレジットカードが登録されていません。");
        }
        return mode != null && !string.IsNullOrEmpty((string?)settlement?["token"])
            ? null
            : Reply(ServiceParameterError, null, "MNAKHGRE0012", "お支払い方法を確認してください。");
    }

    private static TicketRefund Refund(string kind, int amount, int fee, bool toBank, JToken? bankAccount, DateTime now) => new()
    {
        Kind = kind,
        Amount = amount,
        Fee = fee,
        RefundType = toBank ? "BankAccount" : "CreditCard",
        BankCode = toBank ? (string?)bankAccount?["bankCode"] : null,
        BranchCode = toBank ? (string?)bankAccount?["branchCode"] : null,
        AccountNumber = toBank ? (string?)bankAccount?["accountNumber"] : null,
        RefundedAt = now,
    };

    /// <summary>One card's answer: its idm and cid with the given parts.</summary>
    private static ApiReply CardReply(string resultCode, MemberCard card, JObject parts)
    {
        var item = new JObject { ["idm"] = card.IDm, ["cid"] = card.Cid };
        item.Merge(parts);
        return Reply(resultCode, new JObject { ["cardList"] = new JArray(item) }, optimist: card.Optimist);
    }

    /// <summary>A change to the card's tickets: the card's counter goes up and the chip gets what to write.</summary>
    private static ApiReply ChipWriteReply(MemberCard card, string kind, JObject? ticket)
    {
        card.Optimist++;
        return CardReply(Succeeded, card, new JObject
        {
            ["icChipAccess"] = new JObject { ["businessID"] = card.Optimist, ["linkageData"] = TicketLinkageData(card, kind, ticket) },
        });
    }

    /// <summary>
    /// What the chip is to hold (format in the README): the card, and the ticket of that kind (null:
    /// none). A green ticket is also written into the chip's green ticket block, unused.
    /// </summary>
    private static string TicketLinkageData(MemberCard card, string kind, JObject? ticket)
    {
        var linkage = new JObject { ["idm"] = card.IDm, ["cid"] = card.Cid, [kind] = ticket ?? (JToken)JValue.CreateNull() };
        if (kind == "greenTicket") AddGreenBlock(linkage, ticket);
        return linkage.ToString(Newtonsoft.Json.Formatting.None);
    }

    /// <summary>The chip's green ticket block for the ticket (null: none), unused.</summary>
    private static void AddGreenBlock(JObject linkage, JObject? ticket)
    {
        linkage["greenSaleInfo"] = GreenSaleInfo(ticket);
        linkage["punchingStateGreen"] = false;
    }

    /// <summary>
    /// The chip's green sale information (10 bytes in hex): bytes 0-1 the purchase date (7 bits
    /// year since 2000, 4 month, 5 day, as in the history blocks), 2-3 the fare (little-endian),
    /// the rest 0; all zeros when the card holds no green ticket.
    /// </summary>
    private static string GreenSaleInfo(JObject? ticket)
    {
        var block = new byte[10];
        if (ticket != null)
        {
            var date = (DateTime)ticket["purchaseDate"]!;
            var fare = (int)ticket["fare"]!;
            var packed = ((date.Year - 2000) << 9) | (date.Month << 5) | date.Day;
            (block[0], block[1], block[2], block[3]) = ((byte)(packed >> 8), (byte)packed, (byte)fare, (byte)(fare >> 8));
        }
        return Convert.ToHexString(block);
    }

    /// <summary>The card's green and event tickets as NAIQCI01 shows them.</summary>
    partial void AddCardTickets(JObject item, MemberCard card)
    {
        var tickets = _state.TicketsOf(card);
        var today = DateTime.Today;
        if (tickets.GreenTicket is { } green)
        {
            item["greenTicketInfo"] = new JObject
            {
                ["ticketFace"] = new JObject
                {
                    ["departureStation"] = green.DepartureStation,
                    ["arrivalStation"] = green.ArrivalStation,
                    ["purchaseDate"] = green.PurchaseDate,
                    ["expired"] = green.PurchaseDate.Date < today ? 1 : 0,
                    ["fare"] = green.Fare,
                    ["fareType"] = green.FareType,
                },
                ["condition"] = new JObject { ["isReversible"] = true, ["refundReservationState"] = green.RefundReservationState },
            };
        }
        if (tickets.EventTicket is { } held && FindEvent(held.EventCode) is { } item2)
        {
            item["eventTicketInfo"] = new JObject
            {
                ["ticketFace"] = new JObject
                {
                    ["eventCode"] = held.EventCode,
                    ["eventCommodityName"] = item2.EventCommodityName,
                    ["startDate"] = held.StartDate,
                    ["expired"] = held.StartDate.Date < today ? 1 : 0,
                    ["amount"] = held.Amount,
                    ["eventUrl"] = item2.EventUrl,
                },
            };
        }
    }

    #endregion
}
