// Stand-in for the app's web API server: the commuter-pass APIs (NAKHTK) and the chip-write result
// they wait for (NACMSB10), answered from the pass state (State/Pass.cs).
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer;

public partial class ApiHandlers
{
    /// <summary>NAKHTK02/03/04 business types.</summary>
    private const string PassNew = "01";
    private const string PassContinue = "03";
    private const string PassChange = "04";
    private const string PassReserved = "05";
    private const string PassRedelivery = "06";
    private const string PassRefund = "07";
    private const string PassHistory = "08";
    /// <summary>A new pass on a card issued with it (NAKHTK02/04/05 10, then NAKAEN01 12).</summary>
    private const string PassNewIssue = "10";

    /// <summary>NAKHTK08 business types besides 01 new and 05 the application under review.</summary>
    private const string SchoolPassContinue = "04";
    private const string SchoolPassCheck = "20";

    /// <summary>A new or reserved pass may start from today up to this many days ahead.</summary>
    private const int PassStartDaysAhead = 14;

    /// <summary>NAKHTK01 reDelivery: 1 the waiting pass is already within its validity, 2 not yet.</summary>
    private const int RedeliveryIsInside = 1;
    private const int RedeliveryNotInside = 2;

    /// <summary>NAKHTK01 reservationNewPass: 1 the reserved pass is approved and may be bought.</summary>
    private const int ReservationConfirmed = 1;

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
            var reservation = _state.PassesOf(key.IDm).Reservation;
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
                        ["continuePassPurchaseFlag"] = ContinuablePass(_state.PassesOf(key.IDm)) != null,
                        ["historyPurchase"] = pass != null && !valid ? 3 : 0,
                        ["changeSectionFlag"] = onCard,
                        ["refundFlag"] = onCard,
                        ["reDelivery"] = waiting ? (pass!.StartDate.Date <= today ? RedeliveryIsInside : RedeliveryNotInside) : 0,
                        ["reservationNewPass"] = reservation?.Status == PassReservation.Approved ? ReservationConfirmed : 0,
                        ["refundReservationFlag"] = false,
                        ["reservationChangeSectionFlag"] = false,
                        ["reservationSchoolPassUnApprovedFlag"] = reservation?.Status == PassReservation.UnApproved,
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
    /// (06), the refund of the card's pass (07, with the bank when it is refunded to an account),
    /// or the pass a purchase business sells (and for a section change, 04, the refund of the old one).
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
                    card["commuterPassInfo"] = new JObject { ["ticketFace"] = PassFace(pass) };
                    card["refundInfo"] = PassRefundInfo(pass);
                    break;
                case PassNew or PassHistory or PassNewIssue or PassContinue or PassReserved or PassChange:
                    var (sale, refusal) = PassSaleOf(businessType, item.SelectToken("after.ticketFace"), item.SelectToken("after.passRouteInfoList"), passes, member);
                    if (refusal != null) return refusal;
                    var saleFace = PassFace(sale!);
                    saleFace["routedStationSummaryDisplay"] = RouteSummary(sale!);
                    card["commuterPassInfo"] = new JObject
                    {
                        ["condition"] = new JObject
                        {
                            ["schoolPassCertificateConfirmFlag"] = false,
                            ["otherCompanyTermDisplayFlag"] = false,
                            // A student pass asks for the graduation year: the years offered, and a
                            // confirmation when the last one is chosen.
                            ["optionFrom"] = DateTime.Today.Year.ToString(),
                            ["optionTo"] = (DateTime.Today.Year + GraduationYearsAhead).ToString(),
                            ["optionPopUpControl"] = "1",
                        },
                        ["ticketFace"] = saleFace,
                    };
                    if (businessType == PassChange)
                    {
                        // A change refunds the pass on the card for the new one.
                        var before = RefundablePass(passes)!;
                        card["commuterPassInfo"]!["ticketFaceBefore"] = PassFace(before);
                        card["refundInfo"] = PassRefundInfo(before);
                    }
                    break;
                default:
                    return Reply(ServiceParameterError, null, "MNAKHTKE0009", "この業務には対応していません。");
            }
            list.Add(card);
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>
    /// NAKHTK03: hands out the chip write of a pass: the waiting pass (06), or a pass sold and
    /// paid for now (01/08 new, 03 continuation, 05 reserved pass, 04 a new section for the pass on
    /// the card, which is refunded).
    /// </summary>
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
            PassRefund? changeRefund = null;
            switch (businessType)
            {
                case PassRedelivery:
                    if (WaitingPass(passes) is not { } waiting)
                    {
                        return Reply(ServiceError, null, "MNAKHTKE0002", "受け取り待ちの定期券はありません。");
                    }
                    pass = waiting;
                    break;
                case PassNew or PassHistory or PassContinue or PassReserved or PassChange:
                    var (sale, refusal) = PassSaleOf(businessType, item.SelectToken("requestPassPurchaseCommon.ticketFace"), item.SelectToken("requestPassPurchaseCommon.passRouteInfoList"), passes, member);
                    if (refusal != null) return refusal;
                    if (businessType == PassChange)
                    {
                        var (changeRefusal, refund) = PassRefundAsked(RefundablePass(passes)!, item["refundInfo"]);
                        if (changeRefusal != null) return changeRefusal;
                        changeRefund = refund;
                    }
                    if (PaymentRefusal(item["settlementInfo"], MemberCardOf(member, idm)!) is { } unpaid) return unpaid;
                    if (changeRefund != null) passes.Refunds.Add(changeRefund);
                    pass = sale!;
                    RecordPayment(pass, item["settlementInfo"], _state.CreditCardOf(MemberCardOf(member, idm)!));
                    passes.Purchases.Add(pass);
                    if (businessType == PassReserved) passes.Reservation = null;
                    // A new, reserved or changed pass is the card's from now on, waiting to be
                    // written (re-deliverable if the write fails); a continuation replaces the pass
                    // on the card only once written. A change's refund completes with the write.
                    if (businessType != PassContinue) passes.Pass = pass;
                    break;
                default:
                    return Reply(ServiceParameterError, null, "MNAKHTKE0009", "この業務には対応していません。");
            }
            var businessID = _state.AddPendingPassWrite(passes, new PendingPassWrite { Kind = PendingPassWrite.Deliver, Pass = pass, Refund = changeRefund });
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
            var (refusal, refund) = PassRefundAsked(pass, item["refundInfo"]);
            if (refusal != null) return refusal;
            if (passes.PendingWrites.Values.Any(w => w.Kind == PendingPassWrite.Remove && w.Pass == pass))
            {
                return Reply(ServiceError, null, "MNAKHTKE0004", "この定期券は払い戻し手続き中です。");
            }
            passes.Refunds.Add(refund!);
            var businessID = _state.AddPendingPassWrite(passes, new PendingPassWrite { Kind = PendingPassWrite.Remove, Pass = pass, Refund = refund });
            list.Add(PassChipAccess(idm, (string?)item["cid"], businessID, PendingPassWrite.Remove, pass));
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>
    /// NAKHTK05: the routes sold between the stations asked for (either way round), for the pass
    /// type and through the via stations given.
    /// </summary>
    [Api("NAKHTK05")]
    private ApiReply GetPassRouteInfo(JObject request, string? accessToken)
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
            var face = item.SelectToken("commuterPassInfo.ticketFace");
            var departure = (string?)face?["departureStationName1"];
            var arrival = (string?)face?["arrivalStationName1"];
            var via = (face?["connectionStationMeisho"] as JArray)?.Select(v => (string?)v ?? "").ToList() ?? new List<string>();
            var routes = _state.PassRoutesBetween(departure, arrival, (int?)face?["passType"], via);
            if (routes.Count == 0)
            {
                return Reply(ServiceWarning, null, "MNAKHTKW0008", "この区間の定期券は発売していません。");
            }
            list.Add(new JObject
            {
                ["idm"] = idm,
                ["cid"] = item["cid"],
                ["commuterPassInfo"] = new JObject
                {
                    ["ticketFace"] = new JObject
                    {
                        ["departureStationName1"] = departure,
                        ["arrivalStationName1"] = arrival,
                        ["departureStationName1NoLine"] = departure,
                        ["arrivalStationName1NoLine"] = arrival,
                    },
                    ["routeList"] = new JArray(routes.Select(RouteItem)),
                },
            });
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>
    /// NAKHTK04: the fares by term and the days a pass may start: for a new pass on the route
    /// chosen (01/08; 10 on a card to be issued), the continuation of the card's pass (03), the card's
    /// reserved pass (05) or a new section for the card's pass (04).
    /// </summary>
    [Api("NAKHTK04")]
    private ApiReply GetPassFareInfo(JObject request, string? accessToken)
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
            var face = item.SelectToken("commuterPassInfo.ticketFace");
            var offer = PassOfferOf(businessType, face, item.SelectToken("commuterPassInfo.routeList"), passes);
            if (offer.Refusal != null) return offer.Refusal;
            var (route, departure, arrival, passType) = (offer.Route!, offer.Departure!, offer.Arrival!, offer.PassType);
            var fares = route.Fares.GetValueOrDefault(passType) ?? new Dictionary<int, int>();
            var info = new JObject
            {
                ["condition"] = new JObject
                {
                    ["selectDateOperationFlg"] = offer.Earliest != offer.Latest,
                    ["transitionConfirmationFlg"] = false,
                    ["reservationSchoolPassUnApprovedFlag"] = false,
                    ["reservationNonPurchaseFlag"] = false,
                },
                ["fareInfo"] = new JObject
                {
                    ["ticketFace"] = new JObject
                    {
                        ["departureStationName1"] = departure,
                        ["arrivalStationName1"] = arrival,
                        ["departureStationName1NoLine"] = departure,
                        ["arrivalStationName1NoLine"] = arrival,
                        ["passType"] = passType,
                        ["routedStationSummaryDisplay"] = string.Join("・", route.Via),
                    },
                    ["startDateForUsing"] = new JArray(Enumerable.Range(0, (offer.Latest - offer.Earliest).Days + 1).Select(d => (object)offer.Earliest.AddDays(d))),
                    ["fareList"] = new JArray(fares.OrderBy(f => f.Key).Select(f => new JObject { ["termOfValidity"] = f.Key.ToString(), ["fare"] = f.Value })),
                    ["offpeakDisplayFlg"] = false,
                    ["offpeakFlg"] = false,
                },
            };
            if (businessType == PassReserved)
            {
                info["routeList"] = new JArray(RouteItem(route));
            }
            list.Add(new JObject { ["idm"] = idm, ["cid"] = item["cid"], ["commuterPassInfo"] = info });
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>NAKHTK07: deletes the card's reserved pass.</summary>
    [Api("NAKHTK07")]
    private ApiReply DeletePassReservation(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        foreach (var item in PassCardItems(request))
        {
            var idm = (string?)item["idm"] ?? "";
            if (MemberCardOf(member, idm) == null)
            {
                return Reply(ServiceError, null, "MNAKHTKE0001", "このカードは会員登録されていません。");
            }
            var passes = _state.PassesOf(idm);
            if (passes.Reservation == null)
            {
                return Reply(ServiceError, null, "MNAKHTKE0008", "予約中の定期券はありません。");
            }
            passes.Reservation = null;
        }
        return Reply(Succeeded, null);
    }

    /// <summary>
    /// NAKHTK08: student passes. 20 checks the school details typed in; 01 applies for a student
    /// pass on a route sold for its type (04: the continuation of the card's student pass), with the
    /// school details and both sides of the student ID, to wait for review (unapproved); 05 corrects
    /// the application under review.
    /// </summary>
    [Api("NAKHTK08")]
    private ApiReply RequestSchoolPassReservation(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var businessType = (string?)request.SelectToken("header.businessType");
        foreach (var item in PassCardItems(request))
        {
            var idm = (string?)item["idm"] ?? "";
            if (MemberCardOf(member, idm) == null)
            {
                return Reply(ServiceError, null, "MNAKHTKE0001", "このカードは会員登録されていません。");
            }
            var passes = _state.PassesOf(idm);
            var tags = item["_tags"] ?? item;
            var student = tags["studentInfo"];
            var front = (string?)tags.SelectToken("studentCardInfo.studentCardFront");
            var back = (string?)tags.SelectToken("studentCardInfo.studentCardBack");
            switch (businessType)
            {
                case SchoolPassCheck:
                    if (SchoolInfoRefusal(student) is { } wrong) return wrong;
                    break;
                case PassNew or SchoolPassContinue:
                {
                    if (businessType == PassNew && SchoolInfoRefusal(student) is { } missing) return missing;
                    if (passes.Reservation != null)
                    {
                        return Reply(ServiceError, null, "MNAKHTKE0011", "すでに予約中の定期券があります。");
                    }
                    var (sale, refusal) = PassSaleOf(businessType == PassNew ? PassNew : PassContinue, tags["ticketFace"], tags["passRouteInfoList"], passes, member);
                    if (refusal != null) return refusal;
                    if (!StudentPassTypes.Contains(sale!.PassType))
                    {
                        return Reply(ServiceParameterError, null, "MNAKHTKE0012", "通学定期券ではありません。");
                    }
                    if (string.IsNullOrEmpty(front) || string.IsNullOrEmpty(back))
                    {
                        return Reply(ServiceWarning, null, "MNAKHTKW0005", "学生証の表と裏を撮影してください。");
                    }
                    passes.Reservation = new PassReservation { Pass = sale, StudentCardReceived = true };
                    SetSchool(passes.Reservation, student);
                    break;
                }
                case PassReserved:
                    if (passes.Reservation is not { Status: PassReservation.UnApproved } underReview)
                    {
                        return Reply(ServiceError, null, "MNAKHTKE0008", "予約中の定期券はありません。");
                    }
                    if (SchoolInfoRefusal(student) is { } invalid) return invalid;
                    SetSchool(underReview, student);
                    underReview.StudentCardReceived |= !string.IsNullOrEmpty(front) && !string.IsNullOrEmpty(back);
                    break;
                default:
                    return Reply(ServiceParameterError, null, "MNAKHTKE0009", "この業務には対応していません。");
            }
        }
        return Reply(Succeeded, null);
    }

    #endregion

    /// <summary>Student pass type codes (通学).</summary>
    private static readonly int[] StudentPassTypes = { 13, 14, 16, 17, 23, 25, 27, 28 };

    /// <summary>
    /// The school details a student pass needs: the school, its address and the member's address,
    /// and a graduation month (yyyyMM) not yet past. Null when they will do; the warning otherwise.
    /// </summary>
    private static ApiReply? SchoolInfoRefusal(JToken? student)
    {
        if (new[] { "schoolName", "schoolAddress", "userAddress" }.Any(key => string.IsNullOrWhiteSpace((string?)student?[key])))
        {
            return Reply(ServiceWarning, null, "MNAKHTKW0004", "学校と住所を入力してください。");
        }
        var graduation = (string?)student!["graduationYM"];
        if (!DateTime.TryParseExact(graduation + "01", "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out var month)
            || month.AddMonths(1) <= DateTime.Today)
        {
            return Reply(ServiceWarning, null, "MNAKHTKW0007", "卒業予定年月を選んでください。");
        }
        return null;
    }

    /// <summary>Graduation years offered for a student pass (NAKHTK02 optionFrom/optionTo): from this year up to this many years ahead.</summary>
    private const int GraduationYearsAhead = 6;

    private static void SetSchool(PassReservation reservation, JToken? student)
    {
        reservation.SchoolName = (string?)student?["schoolName"] ?? reservation.SchoolName;
        reservation.SchoolAddress = (string?)student?["schoolAddress"] ?? reservation.SchoolAddress;
        reservation.UserAddress = (string?)student?["userAddress"] ?? reservation.UserAddress;
        reservation.GraduationYM = (string?)student?["graduationYM"] ?? reservation.GraduationYM;
    }

    private static JObject RouteItem(PassRoute route) => new()
    {
        ["passRouteInfo"] = route.PassRouteInfo,
        ["guideStationName"] = new JArray(route.Via),
        ["guideCompanyLineName"] = new JArray(route.RouteName),
    };

    private string RouteSummary(CommuterPass pass) =>
        string.Join("・", _state.FindPassRoute(pass.PassRouteInfo)?.Via ?? new List<string>());

    /// <summary>What a purchase business offers: the route and ends, the pass type, and the first and last day the pass may start.</summary>
    private sealed record PassOffer(PassRoute? Route, string? Departure, string? Arrival, int PassType, DateTime Earliest, DateTime Latest, ApiReply? Refusal);

    private static PassOffer Refused(ApiReply refusal) => new(null, null, null, 0, default, default, refusal);

    /// <summary>
    /// The offer of a purchase business: a new pass on the route asked for (01/08; the card must
    /// hold no valid pass; 10 for a card issued with it, which holds none yet), the continuation
    /// of the card's pass (03; from the day after it ends), the card's approved reservation (05), or a
    /// new section for the pass on the card (04; another route or type, from today, when the old pass
    /// is refunded).
    /// </summary>
    private PassOffer PassOfferOf(string? businessType, JToken? face, JToken? routeList, CardPasses passes)
    {
        var today = DateTime.Today;
        switch (businessType)
        {
            case PassNew or PassHistory or PassNewIssue or PassChange:
            {
                var current = RefundablePass(passes);
                if (businessType == PassChange && (current == null || passes.PendingWrites.Count > 0))
                {
                    return Refused(Reply(ServiceError, null, "MNAKHTKE0013", "区間変更できる定期券はありません。"));
                }
                if (businessType != PassChange && businessType != PassNewIssue && passes.Pass is { } held && held.EndDate.Date >= today)
                {
                    return Refused(Reply(ServiceError, null, "MNAKHTKE0006", "有効な定期券をお持ちです。"));
                }
                var departure = (string?)face?["departureStationName1"];
                var arrival = (string?)face?["arrivalStationName1"];
                var passType = (int?)face?["passType"];
                var route = _state.FindPassRoute((string?)routeList?.FirstOrDefault()?["passRouteInfo"]);
                if (route == null || !route.Joins(departure, arrival) || passType == null || !route.Fares.ContainsKey(passType.Value))
                {
                    return Refused(Reply(ServiceWarning, null, "MNAKHTKW0008", "この区間の定期券は発売していません。"));
                }
                if (businessType == PassChange)
                {
                    if (route.PassRouteInfo == current!.PassRouteInfo && passType == current.PassType)
                    {
                        return Refused(Reply(ServiceWarning, null, "MNAKHTKW0009", "お持ちの定期券と同じ区間です。"));
                    }
                    return new PassOffer(route, departure, arrival, passType.Value, today, today, null);
                }
                return new PassOffer(route, departure, arrival, passType.Value, today, today.AddDays(PassStartDaysAhead), null);
            }
            case PassContinue:
            {
                if (ContinuablePass(passes) is not { } current || _state.FindPassRoute(current.PassRouteInfo) is not { } route)
                {
                    return Refused(Reply(ServiceError, null, "MNAKHTKE0007", "継続購入できる定期券はありません。"));
                }
                var next = current.EndDate.Date.AddDays(1);
                return new PassOffer(route, current.Departure, current.Arrival, current.PassType, next, next, null);
            }
            case PassReserved:
            {
                if (passes.Reservation is not { Status: PassReservation.Approved } reservation
                    || _state.FindPassRoute(reservation.Pass.PassRouteInfo) is not { } route)
                {
                    return Refused(Reply(ServiceError, null, "MNAKHTKE0008", "購入できる予約はありません。"));
                }
                var pass = reservation.Pass;
                return new PassOffer(route, pass.Departure, pass.Arrival, pass.PassType, today, today.AddDays(PassStartDaysAhead), null);
            }
            default:
                return Refused(Reply(ServiceParameterError, null, "MNAKHTKE0009", "この業務には対応していません。"));
        }
    }

    /// <summary>
    /// The pass a purchase business sells, from the face the client confirmed: its term and start
    /// day must be on offer and its fare the fare due (a changed fare is a warning to confirm again).
    /// </summary>
    private (CommuterPass? sale, ApiReply? refusal) PassSaleOf(string? businessType, JToken? face, JToken? routeList, CardPasses passes, Member member)
    {
        var offer = PassOfferOf(businessType, face, routeList, passes);
        if (offer.Refusal != null) return (null, offer.Refusal);
        var passType = (int?)face?["passType"] ?? offer.PassType;
        var term = (int?)face?["termOfValidity"];
        var start = (DateTime?)face?["startDate"];
        if (passType != offer.PassType)
        {
            return (null, Reply(ServiceError, null, "MNAKHTKE0005", "この区間の定期券は発売していません。"));
        }
        if (term == null || start == null || offer.Route!.FareOf(passType, term.Value) is not { } due)
        {
            return (null, Reply(ServiceWarning, null, "MNAKHTKW0010", "有効期間と利用開始日を選んでください。"));
        }
        if (start.Value.Date < offer.Earliest || start.Value.Date > offer.Latest)
        {
            return (null, Reply(ServiceWarning, null, "MNAKHTKW0010", "この日からは利用を開始できません。"));
        }
        if ((int?)face?["fare"] != due)
        {
            return (null, Reply(ServiceWarning, null, "MNAKHTKW0003", "運賃が変わりました。もう一度お確かめください。"));
        }
        return (new CommuterPass
        {
            PassType = passType,
            PassRouteInfo = offer.Route.PassRouteInfo,
            Departure = offer.Departure!,
            Arrival = offer.Arrival!,
            TermOfValidity = term.Value,
            StartDate = start.Value.Date,
            EndDate = start.Value.Date.AddMonths(term.Value).AddDays(-1),
            Fare = due,
            LastNameKana = member.LastNameKana,
            FirstNameKana = member.FirstNameKana,
            PaidBy = "creditCard",
            Delivery = PassDelivery.AwaitingDelivery,
        }, null);
    }

    /// <summary>
    /// How a pass is paid: by the member's registered credit card, a one-time card (its token and
    /// period), or a wallet token. Null when the payment can be taken; the refusal otherwise.
    /// </summary>
    private static ApiReply? PaymentRefusal(JToken? settlement, MemberCard card)
    {
        var mode = (string?)settlement?["mode"];
        var oneShotCard = settlement?["creditCard"];
        var paid = mode switch
        {
            "creditCard" when (bool?)settlement!["oneshotKessaiFlag"] == true =>
                !string.IsNullOrEmpty((string?)oneShotCard?["cardNumber"]) && !string.IsNullOrEmpty((string?)oneShotCard?["cardPeriod"]),
            "creditCard" => card.CreditCardRegistered,
            "GooglePay" or "anyToken" => !string.IsNullOrEmpty((string?)settlement!["token"]),
            _ => false,
        };
        return paid ? null : Reply(ServiceWarning, null, "MNAKHTKW0006", "お支払いに使えるカードがありません。");
    }

    /// <summary>Records how a pass or ticket was paid: the wallet's mode, or the paying card's (one-time, else registered) last four digits and brand.</summary>
    private void RecordPayment(IPaid pass, JToken? settlement, RegisteredCreditCard? registered)
    {
        var number = (string?)settlement?.SelectToken("creditCard.cardNumber") ?? registered?.CardNumber;
        pass.PaidBy = (string?)settlement?["mode"] ?? "creditCard";
        pass.CreditCardNumber = pass.PaidBy == "creditCard" ? MaskedCardNumber(number) : null;
        pass.CardType = pass.PaidBy == "creditCard" ? CardTypeOf(number) : null;
    }

    /// <summary>The card's pass that may be continued: on the chip, ending within the continuation days, with no continuation being written.</summary>
    private static CommuterPass? ContinuablePass(CardPasses passes) =>
        RefundablePass(passes) is { } pass
        && pass.EndDate.Date <= DateTime.Today.AddDays(PassContinueDays)
        && !passes.PendingWrites.Values.Any(w => w.Kind == PendingPassWrite.Deliver)
            ? pass : null;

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

    /// <summary>NAKHTK02 refundInfo: what refunding the pass pays back, and where: the way it was paid, a wallet's payment by bank transfer as NAKHEV03's.</summary>
    private JObject PassRefundInfo(CommuterPass pass)
    {
        var (fee, amount) = RefundOf(pass);
        var refundType = pass.PaidBy == "creditCard" ? "creditCard" : "bankAccount";
        return new JObject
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
                ["creditCard"] = refundType == "creditCard" ? CreditCardRefund(pass) : null,
                ["lastDate"] = DateTime.Today,
                ["transferAccountFlg"] = refundType == "bankAccount",
            },
        };
    }

    /// <summary>
    /// The refund of a pass as the member confirmed it (refundInfo.pass.contents, and the bank
    /// account when paid back to one): refused when the amount is no longer the amount due (the
    /// pass aged a day) or an amount to pay to a bank has no account.
    /// </summary>
    private (ApiReply? refusal, PassRefund? refund) PassRefundAsked(CommuterPass pass, JToken? refundInfo)
    {
        var (fee, amount) = RefundOf(pass);
        var contents = refundInfo?.SelectToken("pass.contents");
        if ((int?)contents?["refundAmount"] != amount)
        {
            return (Reply(ServiceWarning, null, "MNAKHTKW0001", "払戻額が変わりました。もう一度お確かめください。"), null);
        }
        var bank = refundInfo?["bankAccount"];
        var refundType = (string?)contents?["refundType"] ?? "";
        if (amount > 0 && refundType == "bankAccount" && string.IsNullOrEmpty((string?)bank?["accountNumber"]))
        {
            return (Reply(ServiceWarning, null, "MNAKHTKW0002", "払戻先の口座を入力してください。"), null);
        }
        return (null, new PassRefund
        {
            Pass = pass,
            RefundType = refundType,
            RefundFee = fee,
            RefundAmount = amount,
            BankCode = (string?)bank?["bankCode"],
            BranchCode = (string?)bank?["branchCode"],
            AccountNumber = (string?)bank?["accountNumber"],
        });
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
