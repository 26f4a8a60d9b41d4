// Stand-in for the app's web API server: the commuter-pass APIs (NAKHTK) and the chip-write result
// they wait for (NACMSB10), answered from the pass state (State/Pass.cs).
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer;

public partial class ApiHandlers
{
    /// <summary>NAKHTK02/03 business types.</summary>
    private const string PassRedelivery = "06";
    private const string PassRefund = "07";

    /// <summary>NAKHTK01 reDelivery: 1 the waiting pass is already within its validity, 2 not yet.</summary>
    private const int RedeliveryIsInside = 1;
    private const int RedeliveryNotInside = 2;

    /// <summary>A continuation is sold from this many days before the pass ends.</summary>
    private const int PassContinueDays = 14;

    #region NAKHTK 定期券

    /// <summary>NAKHTK01: the menu of what each asked card can do with passes, and its pass's face.</summary>
    [Api("NAKHTK01")]
    private ApiReply GetPassMenuInfo(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var list = new JArray();
        foreach (var key in Cards(request))
        {
            if (MemberCardOf(member, key.IDm) == null)
            {
                return Reply(ServiceError, null, "MNAKHTKE0001", "このカードは会員登録されていません。");
            }
            var pass = _state.PassesOf(key.IDm).Pass;
            var today = DateTime.Today;
            var valid = pass != null && pass.EndDate.Date >= today;
            var onCard = valid && pass!.Delivery == PassDelivery.OnCard;
            var waiting = valid && pass!.Delivery == PassDelivery.AwaitingDelivery;
            list.Add(new JObject
            {
                ["idm"] = key.IDm,
                ["cid"] = key.Cid,
                ["commuterPassInfo"] = new JObject
                {
                    ["ticketFace"] = pass == null ? null : PassMenuFace(pass),
                    ["condition"] = new JObject
                    {
                        ["newPassPurchase"] = valid ? 0 : 1,
                        ["continuePassPurchaseFlag"] = onCard && pass!.EndDate.Date <= today.AddDays(PassContinueDays),
                        ["historyPurchase"] = pass != null && !valid ? 3 : 0,
                        ["changeSectionFlag"] = onCard,
                        ["refundFlag"] = onCard,
                        ["reDelivery"] = waiting ? (pass!.StartDate.Date <= today ? RedeliveryIsInside : RedeliveryNotInside) : 0,
                        ["reservationNewPass"] = 0,
                        ["refundReservationFlag"] = false,
                        ["reservationChangeSectionFlag"] = false,
                        ["reservationSchoolPassUnApprovedFlag"] = false,
                        ["reservationNonPurchaseFlag"] = false,
                        ["reservationSchoolPassModifiableFlag"] = false,
                        ["schoolPassServiceBlockageFlag"] = false,
                    },
                    ["menuControlCondition"] = new JObject { ["otherCompanyValidPassFlag"] = false },
                },
            });
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>
    /// NAKHTK02: what a pass business would do before it is done: the waiting pass to re-deliver
    /// (06), or the refund of the card's pass (07, with the bank when it is refunded to an account).
    /// </summary>
    [Api("NAKHTK02")]
    private ApiReply GetPurchaseRefundPassInfo(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var businessType = (string?)request.SelectToken("header.businessType");
        var list = new JArray();
        foreach (var item in PassCardItems(request))
        {
            var idm = (string?)item["idm"] ?? "";
            if (MemberCardOf(member, idm) == null)
            {
                return Reply(ServiceError, null, "MNAKHTKE0001", "このカードは会員登録されていません。");
            }
            var passes = _state.PassesOf(idm);
            var card = new JObject { ["idm"] = idm, ["cid"] = item["cid"] };
            switch (businessType)
            {
                case PassRedelivery:
                    if (WaitingPass(passes) is not { } waiting)
                    {
                        return Reply(ServiceError, null, "MNAKHTKE0002", "受け取り待ちの定期券はありません。");
                    }
                    card["commuterPassInfo"] = new JObject { ["ticketFace"] = PassFace(waiting) };
                    break;
                case PassRefund:
                    if (RefundablePass(passes) is not { } pass)
                    {
                        return Reply(ServiceError, null, "MNAKHTKE0003", "払い戻しできる定期券はありません。");
                    }
                    var (fee, amount) = RefundOf(pass);
                    var refundType = pass.PaidBy == "bankAccount" ? "bankAccount" : "creditCard";
                    card["commuterPassInfo"] = new JObject { ["ticketFace"] = PassFace(pass) };
                    card["refundInfo"] = new JObject
                    {
                        ["pass"] = new JObject
                        {
                            ["contents"] = new JObject
                            {
                                ["refundType"] = refundType,
                                ["refundPassFare"] = pass.Fare,
                                ["refundFee"] = fee,
                                ["refundAmount"] = amount,
                            },
                            ["creditCard"] = refundType == "creditCard"
                                ? new JObject { ["refundName"] = "CreditCard", ["cardNumber"] = pass.CreditCardNumber }
                                : null,
                            ["lastDate"] = DateTime.Today,
                            ["transferAccountFlg"] = refundType == "bankAccount",
                        },
                    };
                    break;
                default:
                    return Reply(ServiceParameterError, null, "MNAKHTKE0009", "この業務には対応していません。");
            }
            list.Add(card);
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>NAKHTK03: hands out the chip write of a pass: the waiting pass (06).</summary>
    [Api("NAKHTK03")]
    private ApiReply RequestPassPurchase(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var businessType = (string?)request.SelectToken("header.businessType");
        var list = new JArray();
        foreach (var item in PassCardItems(request))
        {
            var idm = (string?)item["idm"] ?? "";
            var cid = (string?)item["cid"];
            if (MemberCardOf(member, idm) == null)
            {
                return Reply(ServiceError, null, "MNAKHTKE0001", "このカードは会員登録されていません。");
            }
            var passes = _state.PassesOf(idm);
            CommuterPass pass;
            switch (businessType)
            {
                case PassRedelivery:
                    if (WaitingPass(passes) is not { } waiting)
                    {
                        return Reply(ServiceError, null, "MNAKHTKE0002", "受け取り待ちの定期券はありません。");
                    }
                    pass = waiting;
                    break;
                default:
                    return Reply(ServiceParameterError, null, "MNAKHTKE0009", "この業務には対応していません。");
            }
            var businessID = _state.AddPendingPassWrite(passes, new PendingPassWrite { Kind = PendingPassWrite.Deliver, Pass = pass });
            list.Add(PassChipAccess(idm, cid, businessID, PendingPassWrite.Deliver, pass));
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>
    /// NAKHTK06: refunds the card's pass: records the refund (to the card that paid, or to the bank
    /// account given) and hands out the chip write that takes the pass off.
    /// </summary>
    [Api("NAKHTK06")]
    private ApiReply RequestPassRefund(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var list = new JArray();
        foreach (var item in PassCardItems(request))
        {
            var idm = (string?)item["idm"] ?? "";
            if (MemberCardOf(member, idm) == null)
            {
                return Reply(ServiceError, null, "MNAKHTKE0001", "このカードは会員登録されていません。");
            }
            var passes = _state.PassesOf(idm);
            if (RefundablePass(passes) is not { } pass)
            {
                return Reply(ServiceError, null, "MNAKHTKE0003", "払い戻しできる定期券はありません。");
            }
            var (fee, amount) = RefundOf(pass);
            var contents = item.SelectToken("refundInfo.pass.contents");
            if ((int?)contents?["refundAmount"] != amount)
            {
                // The amount the member confirmed is no longer the amount due (the pass aged a day).
                return Reply(ServiceWarning, null, "MNAKHTKW0001", "払戻額が変わりました。もう一度お確かめください。");
            }
            var bank = item.SelectToken("refundInfo.bankAccount");
            var refundType = (string?)contents?["refundType"] ?? "";
            if (amount > 0 && refundType == "bankAccount" && string.IsNullOrEmpty((string?)bank?["accountNumber"]))
            {
                return Reply(ServiceWarning, null, "MNAKHTKW0002", "払戻先の口座を入力してください。");
            }
            if (passes.PendingWrites.Values.Any(w => w.Kind == PendingPassWrite.Remove && w.Pass == pass))
            {
                return Reply(ServiceError, null, "MNAKHTKE0004", "この定期券は払い戻し手続き中です。");
            }

            var refund = new PassRefund
            {
                Pass = pass,
                RefundType = refundType,
                RefundFee = fee,
                RefundAmount = amount,
                BankCode = (string?)bank?["bankCode"],
                BranchCode = (string?)bank?["branchCode"],
                AccountNumber = (string?)bank?["accountNumber"],
            };
            passes.Refunds.Add(refund);
            var businessID = _state.AddPendingPassWrite(passes, new PendingPassWrite { Kind = PendingPassWrite.Remove, Pass = pass, Refund = refund });
            list.Add(PassChipAccess(idm, (string?)item["cid"], businessID, PendingPassWrite.Remove, pass));
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    #endregion

    /// <summary>NAIQCI01 commuterPassInfo: the face of the pass on the card (expired: days past its end, negative before), or null.</summary>
    private JObject? CardCommuterPassInfo(string idm)
    {
        if (_state.PassesOf(idm).Pass is not { Delivery: PassDelivery.OnCard } pass) return null;
        var face = PassFace(pass);
        face["expired"] = (DateTime.Today - pass.EndDate.Date).Days;
        return new JObject { ["ticketFace"] = face };
    }

    private static IEnumerable<JToken> PassCardItems(JObject request) =>
        (request.SelectToken("payload.cardList") as JArray)?.Children() ?? Enumerable.Empty<JToken>();

    private static MemberCard? MemberCardOf(Member member, string? idm) =>
        member.Cards.FirstOrDefault(c => string.Equals(c.IDm, idm, StringComparison.OrdinalIgnoreCase));

    /// <summary>The card's paid pass that is not on the chip and still valid.</summary>
    private static CommuterPass? WaitingPass(CardPasses passes) =>
        passes.Pass is { Delivery: PassDelivery.AwaitingDelivery } pass && pass.EndDate.Date >= DateTime.Today ? pass : null;

    /// <summary>The card's pass that is on the chip and still valid.</summary>
    private static CommuterPass? RefundablePass(CardPasses passes) =>
        passes.Pass is { Delivery: PassDelivery.OnCard } pass && pass.EndDate.Date >= DateTime.Today ? pass : null;

    /// <summary>
    /// The refund of a pass: its fare less a month's fare for every month begun and the fee, never
    /// below nothing.
    /// </summary>
    private (int fee, int amount) RefundOf(CommuterPass pass)
    {
        var today = DateTime.Today;
        var monthsBegun = 0;
        while (monthsBegun < pass.TermOfValidity && pass.StartDate.Date.AddMonths(monthsBegun) <= today)
        {
            monthsBegun++;
        }
        var monthly = _state.FindPassRoute(pass.PassRouteInfo)?.Fares.GetValueOrDefault(pass.PassType)?.GetValueOrDefault(1)
                      ?? pass.Fare / Math.Max(1, pass.TermOfValidity);
        var fee = _state.Passes.RefundFee;
        return (fee, Math.Max(0, pass.Fare - monthsBegun * monthly - fee));
    }

    private static JObject PassFace(CommuterPass pass) => new()
    {
        ["departureStationName1"] = pass.Departure,
        ["arrivalStationName1"] = pass.Arrival,
        ["departureStationName1NoLine"] = pass.Departure,
        ["arrivalStationName1NoLine"] = pass.Arrival,
        ["passType"] = pass.PassType,
        ["termOfValidity"] = pass.TermOfValidity,
        ["startDate"] = pass.StartDate,
        ["endDate"] = pass.EndDate,
        ["fare"] = pass.Fare,
        ["continuedPassFlag"] = false,
        ["lastNameKana"] = pass.LastNameKana,
        ["firstNameKana"] = pass.FirstNameKana,
    };

    /// <summary>The NAKHTK01 face: the pass face with its use state (0 not begun, 1 in use, 9 ended).</summary>
    private static JObject PassMenuFace(CommuterPass pass)
    {
        var face = PassFace(pass);
        var today = DateTime.Today;
        face["status"] = pass.EndDate.Date < today ? 9 : pass.StartDate.Date > today ? 0 : 1;
        return face;
    }

    /// <summary>The chip write handed to the client: what to write (linkageData) and the id its result is reported under.</summary>
    private static JObject PassChipAccess(string idm, string? cid, int businessID, string kind, CommuterPass pass) => new()
    {
        ["idm"] = idm,
        ["cid"] = cid,
        ["icChipAccess"] = new JObject
        {
            ["businessID"] = businessID,
            ["linkageData"] = new JObject
            {
                ["idm"] = idm,
                ["cid"] = cid,
                ["commuterPass"] = kind,
                ["passRouteInfo"] = pass.PassRouteInfo,
                ["startDate"] = pass.StartDate,
                ["endDate"] = pass.EndDate,
            }.ToString(Formatting.None),
        },
    };
}
