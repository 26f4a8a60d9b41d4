// Stand-in for the app's web API server: the "Pocket" jobs. Pocket value received onto a card
// (NASPPR), online orders paid from the balance (NASPSE), the result of the chip's part (NACMSB10),
// partner-store links (NACMSB15/16), balance refunds (NASRRI), cancelling a card with a bank
// refund (NAKAQT01-08, NAVASP02). Answers come from ServerState.Pocket and the members' cards.
using Newtonsoft.Json.Linq;

namespace ApiServer;

public partial class ApiHandlers
{
    /// <summary>The most a card may hold (stored-fare limit).</summary>
    private const int MaxCardBalance = 20000;

    #region 共通

    /// <summary>The logged-in member and the card of the request's first cardList entry, which must be theirs.</summary>
    private (Member member, MemberCard card, JToken entry)? SessionCard(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        var entry = (request.SelectToken("payload.cardList") as JArray)?.FirstOrDefault();
        var card = member == null ? null : _state.CardOf(member, (string?)entry?["idm"]);
        return card == null ? null : (member!, card, entry!);
    }

    private static ApiReply NoSession(string? accessToken) => new(401, null);

    private static ApiReply UnknownCard() => Reply(ServiceError, null, "MNACMSBE0001", "対象のSuicaが見つかりません。");

    /// <summary>
    /// The linkage data of a chip write (format in the README): which card, the business, and what
    /// the chip holds afterwards: its balance when the business changes it, and the chip values given.
    /// </summary>
    private static string ChipLinkage(MemberCard card, int? balance, string operation, JObject? chip = null)
    {
        var linkage = new JObject { ["idm"] = card.IDm, ["cid"] = card.Cid, ["operation"] = operation };
        if (balance != null) linkage["balance"] = balance;
        if (chip != null) linkage.Merge(chip);
        return linkage.ToString(Newtonsoft.Json.Formatting.None);
    }

    private static JObject ChipAccess(MemberCard card, int businessID, string linkageData) => new()
    {
        ["idm"] = card.IDm,
        ["cid"] = card.Cid,
        ["icChipAccess"] = new JObject { ["businessID"] = businessID, ["linkageData"] = linkageData },
    };

    /// <summary>NACMSB10: the result of a piece of business the chip has carried out.</summary>
    [Api("NACMSB10")]
    private ApiReply CheckSSSResultProcess(JObject request, string? accessToken)
    {
        if (_state.MemberOfAccessToken(accessToken) == null) return NoSession(accessToken);
        var list = new JArray();
        foreach (var entry in (request.SelectToken("payload.cardList") as JArray) ?? new JArray())
        {
            var done = _state.CompleteBusiness((int?)entry.SelectToken("processInfo.businessID"));
            if (done is not { } d || !ServerState.SameIDm(d.card.IDm, (string?)entry["idm"]))
            {
                return Reply(ServiceError, null, "MNACMSBE0010", "処理結果が見つかりません。");
            }
            var item = new JObject { ["idm"] = d.card.IDm, ["cid"] = d.card.Cid };
            item.Merge(d.result);
            list.Add(item);
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>
    /// A completion info's return to the store: its return URL, if it has one, and whether the
    /// completion screen offers to link the card to the store (DisplayFirst) or, linked already,
    /// only the way back (NonDisplay).
    /// </summary>
    private JObject LinkOffer(JObject completeInfo, MemberCard card, string shopName, string? returnUrl)
    {
        completeInfo["isLinkButtonDisplay"] = false;
        if (returnUrl == null) return completeInfo;
        completeInfo["returnUrl"] = returnUrl;
        var linked = _state.Pocket.StoreLinks.Any(l => ServerState.SameIDm(l.IDm, card.IDm) && l.LinkageName == shopName);
        completeInfo["createTransactionID"] = linked ? "NonDisplay" : "DisplayFirst";
        return completeInfo;
    }

    #endregion

    #region NASPPR Suicaポケット

    /// <summary>
    /// NAVASP01: the start a merchant's link asks for by its startupInfoList (the launch URL's query):
    /// `suicaPocketID` pocket value sent to one of the member's cards (NS2001, to receive it), or
    /// `settlementID` an online order of one of them (NS2006, to pay it); the ID goes back as screenParam.
    /// Null when the link names neither, or one that no card of the member has.
    /// </summary>
    private (string screenID, string screenParam)? MerchantStart(JObject request, Member member)
    {
        string? Asked(string key) => (string?)request.SelectTokens("payload.startupInfoList[*]").LastOrDefault(i => (string?)i["key"] == key)?["value"];
        if (int.TryParse(Asked("suicaPocketID"), out var pocketID) && _state.Pocket.SuicaPockets.Any(p => p.SuicaPocketID == pocketID && _state.CardOf(member, p.IDm) != null))
        {
            return ("NS2001", pocketID.ToString());
        }
        if (int.TryParse(Asked("settlementID"), out var settlementID) && _state.Pocket.Settlements.Any(s => s.SettlementID == settlementID && _state.CardOf(member, s.IDm) != null))
        {
            return ("NS2006", settlementID.ToString());
        }
        return null;
    }

    private static JObject PocketItem(SuicaPocket p)
    {
        var item = new JObject
        {
            ["suicaPocketID"] = p.SuicaPocketID,
            ["requestID"] = p.RequestID,
            ["serviceName"] = p.ServiceName,
            ["shopName"] = p.ShopName,
            ["amount"] = p.Amount,
            ["limitDate"] = p.LimitDate,
            ["addInfo"] = p.AddInfo,
        };
        if (p.CompleteDate != null) item["completeDate"] = p.CompleteDate;
        return item;
    }

    /// <summary>NASPPR01: the pocket value waiting for the card, received and expired.</summary>
    [Api("NASPPR01")]
    private ApiReply GetSuicaPocketInfo(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        var now = DateTime.Now;
        var pockets = _state.Pocket.SuicaPockets.Where(p => ServerState.SameIDm(p.IDm, found.card.IDm)).ToList();
        return Reply(Succeeded, new JObject
        {
            ["cardList"] = new JArray(new JObject
            {
                ["idm"] = found.card.IDm,
                ["cid"] = found.card.Cid,
                ["suicaPocketInfo"] = new JObject
                {
                    ["unreceivedList"] = new JArray(pockets.Where(p => p.CompleteDate == null && p.LimitDate >= now).Select(PocketItem)),
                    ["receivedList"] = new JArray(pockets.Where(p => p.CompleteDate != null).Select(PocketItem)),
                    ["expiredList"] = new JArray(pockets.Where(p => p.CompleteDate == null && p.LimitDate < now).Select(PocketItem)),
                },
            }),
        });
    }

    /// <summary>
    /// NASPPR02: starts receiving one pocket value onto the card. The chip writes the new balance;
    /// NACMSB10 then records the value as received and the card's new balance.
    /// </summary>
    [Api("NASPPR02")]
    private ApiReply RequestSuicaPocketReceive(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        var pocketID = (int?)found.entry.SelectToken("suicaPocketInfo.suicaPocketID");
        var sfBalance = (int?)found.entry.SelectToken("icChipAccess.linkageData.sfBalance") ?? found.card.Balance;
        var pocket = _state.Pocket.SuicaPockets.FirstOrDefault(p => p.SuicaPocketID == pocketID && ServerState.SameIDm(p.IDm, found.card.IDm));
        if (pocket == null || pocket.CompleteDate != null || pocket.LimitDate < DateTime.Now)
        {
            return Reply(ServiceWarning, null, "MNASPPRW0001", "このSuicaポケットは受け取れません。");
        }
        if (sfBalance + pocket.Amount > MaxCardBalance)
        {
            return Reply(ServiceWarning, null, "MNASPPRW0002", "受け取るとSuicaの残額の上限を超えるため、受け取れません。");
        }

        var card = found.card;
        var businessID = _state.StartBusiness(() =>
        {
            pocket.CompleteDate = DateTime.Now;
            card.Balance = sfBalance + pocket.Amount;
            card.Optimist++;
            var completeInfo = LinkOffer(PocketItem(pocket), card, pocket.ShopName, pocket.ReturnUrl);
            return (card, new JObject { ["suicaPocketInfo"] = new JObject { ["completeInfo"] = completeInfo } });
        });
        return Reply(Succeeded, new JObject
        {
            ["cardList"] = new JArray(ChipAccess(card, businessID, ChipLinkage(card, sfBalance + pocket.Amount, "suicaPocket"))),
        });
    }

    #endregion

    #region NASPSE ネット決済

    private static JObject SettlementItem(Settlement s)
    {
        var item = new JObject
        {
            ["settlementID"] = s.SettlementID,
            ["requestID"] = s.RequestID,
            ["serviceName"] = s.ServiceName,
            ["shopName"] = s.ShopName,
            ["amount"] = s.Amount,
            ["limitDate"] = s.LimitDate,
            ["addInfo"] = s.AddInfo,
        };
        if (s.CompleteDate != null) item["completeDate"] = s.CompleteDate;
        return item;
    }

    /// <summary>NASPSE01: the card's online orders, unpaid, paid and expired.</summary>
    [Api("NASPSE01")]
    private ApiReply GetSfSettlementInfo(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        var now = DateTime.Now;
        var orders = _state.Pocket.Settlements.Where(s => ServerState.SameIDm(s.IDm, found.card.IDm)).ToList();
        return Reply(Succeeded, new JObject
        {
            ["cardList"] = new JArray(new JObject
            {
                ["idm"] = found.card.IDm,
                ["cid"] = found.card.Cid,
                ["sfSettlementInfo"] = new JObject
                {
                    ["unpaidList"] = new JArray(orders.Where(s => s.CompleteDate == null && s.LimitDate >= now).Select(SettlementItem)),
                    ["paidList"] = new JArray(orders.Where(s => s.CompleteDate != null).Select(SettlementItem)),
                    ["expiredList"] = new JArray(orders.Where(s => s.CompleteDate == null && s.LimitDate < now).Select(SettlementItem)),
                },
            }),
        });
    }

    /// <summary>
    /// NASPSE02: starts paying one order from the card's balance. The chip writes the new balance;
    /// NACMSB10 then marks the order paid and records the card's new balance.
    /// </summary>
    [Api("NASPSE02")]
    private ApiReply RequestSfSettlement(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        var settlementID = (int?)found.entry.SelectToken("settlementInfo.settlementID");
        var sfBalance = (int?)found.entry.SelectToken("sfPayInfo.sfInfo.sfBalance") ?? found.card.Balance;
        var order = _state.Pocket.Settlements.FirstOrDefault(s => s.SettlementID == settlementID && ServerState.SameIDm(s.IDm, found.card.IDm));
        if (order == null || order.CompleteDate != null || order.LimitDate < DateTime.Now)
        {
            return Reply(ServiceWarning, null, "MNASPSEW0001", "このご注文はお支払いできません。");
        }
        if (sfBalance < order.Amount)
        {
            return Reply(ServiceWarning, null, "MNASPSEW0002", "Suicaの残額が不足しています。チャージしてからお支払いください。");
        }

        var card = found.card;
        var businessID = _state.StartBusiness(() =>
        {
            order.CompleteDate = DateTime.Now;
            card.Balance = sfBalance - order.Amount;
            card.Optimist++;
            var completeInfo = LinkOffer(SettlementItem(order), card, order.ShopName, order.ReturnUrl);
            return (card, new JObject { ["sfSettlementInfo"] = new JObject { ["completeInfo"] = completeInfo } });
        });
        return Reply(Succeeded, new JObject
        {
            ["cardList"] = new JArray(ChipAccess(card, businessID, ChipLinkage(card, sfBalance - order.Amount, "sfSettlement"))),
        });
    }

    #endregion

    #region NACMSB15/16 取引ID(加盟店連携)

    /// <summary>NACMSB15: the partner stores each asked card is linked to.</summary>
    [Api("NACMSB15")]
    private ApiReply GetTransactionID(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return NoSession(accessToken);
        var list = new JArray();
        foreach (var asked in Cards(request))
        {
            var card = _state.CardOf(member, asked.IDm);
            if (card == null) continue;
            var item = new JObject { ["idm"] = card.IDm, ["cid"] = card.Cid };
            var links = _state.Pocket.StoreLinks.Where(l => ServerState.SameIDm(l.IDm, card.IDm)).ToList();
            if (links.Count > 0)
            {
                item["coordinationInfoList"] = new JArray(links.Select(l => new JObject { ["transactionID"] = l.TransactionID, ["linkageName"] = l.LinkageName }));
            }
            list.Add(item);
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>
    /// NACMSB16: links the card to the store of a paid order or a received pocket value (answering
    /// the link's transaction ID), or, given a transaction ID, removes that link.
    /// </summary>
    [Api("NACMSB16")]
    private ApiReply SetTransactionID(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        var card = found.card;
        var links = _state.Pocket.StoreLinks;

        string? shopName = null;
        if (found.entry.SelectToken("settlementInformation.settlementID") is { } settlementID)
        {
            shopName = _state.Pocket.Settlements.FirstOrDefault(s => s.SettlementID == (int)settlementID && ServerState.SameIDm(s.IDm, card.IDm))?.ShopName;
        }
        else if (found.entry.SelectToken("suicaPocketInformation.suicaPocketID") is { } suicaPocketID)
        {
            shopName = _state.Pocket.SuicaPockets.FirstOrDefault(p => p.SuicaPocketID == (int)suicaPocketID && ServerState.SameIDm(p.IDm, card.IDm))?.ShopName;
        }
        else if ((string?)found.entry.SelectToken("coordinationInfoList[0].transactionID") is { } transactionID)
        {
            var removed = links.RemoveAll(l => ServerState.SameIDm(l.IDm, card.IDm) && l.TransactionID == transactionID);
            return removed == 0
                ? Reply(ServiceError, null, "MNACMSBE0016", "この連携は登録されていません。")
                : Reply(Succeeded, new JObject { ["cardList"] = new JArray(new JObject { ["idm"] = card.IDm, ["cid"] = card.Cid }) });
        }
        else
        {
            return Reply(ServiceParameterError, null, "MNACMSBE0017", "この連携には対応していません。");
        }

        if (shopName == null)
        {
            return Reply(ServiceError, null, "MNACMSBE0018", "連携するお店が見つかりません。");
        }
        var link = links.FirstOrDefault(l => ServerState.SameIDm(l.IDm, card.IDm) && l.LinkageName == shopName);
        if (link == null)
        {
            link = new StoreLink { IDm = card.IDm, LinkageName = shopName, TransactionID = Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(8)) };
            links.Add(link);
        }
        return Reply(Succeeded, new JObject
        {
            ["cardList"] = new JArray(new JObject
            {
                ["idm"] = card.IDm,
                ["cid"] = card.Cid,
                ["coordinationInfoList"] = new JArray(new JObject { ["transactionID"] = link.TransactionID }),
            }),
        });
    }

    #endregion

    #region NASRRI 残額払いもどし

    private Repayment? RepaymentOf(MemberCard card, JToken entry)
    {
        var requestKey = (string?)entry.SelectToken("sfRepayInfo.requestKey");
        return _state.Pocket.Repayments.FirstOrDefault(r => r.RequestKey == requestKey && ServerState.SameIDm(r.IDm, card.IDm));
    }

    /// <summary>NASRRI01: the balance refund the operator offers for the card.</summary>
    [Api("NASRRI01")]
    private ApiReply GetRepayInfo(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        if (RepaymentOf(found.card, found.entry) is not { RepaymentType: null } repayment)
        {
            return Reply(ServiceError, null, "MNASRRIE0001", "払いもどしのお申込みはありません。");
        }
        return Reply(Succeeded, new JObject
        {
            ["cardList"] = new JArray(new JObject
            {
                ["idm"] = found.card.IDm,
                ["cid"] = found.card.Cid,
                ["sfRepayInfo"] = new JObject
                {
                    ["refundAmount"] = repayment.RefundAmount,
                    ["screenControl"] = new JObject
                    {
                        ["title"] = "残額の払いもどし",
                        ["notes"] = $"{repayment.RefundAmount:#,0}円を払いもどします。払いもどし先の口座を入力してください。",
                        ["bankAccountButton"] = new JObject { ["isDisplay"] = true, ["text"] = "口座に払いもどす" },
                        ["noRepayButton"] = new JObject { ["isDisplay"] = true, ["text"] = "払いもどしを受けない" },
                    },
                },
            }),
        });
    }

    /// <summary>NASRRI02: records the member's answer to the refund offer: to a bank account, or none.</summary>
    [Api("NASRRI02")]
    private ApiReply RequestRepayRegist(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        if (RepaymentOf(found.card, found.entry) is not { RepaymentType: null } repayment)
        {
            return Reply(ServiceError, null, "MNASRRIE0001", "払いもどしのお申込みはありません。");
        }
        var repaymentType = (string?)found.entry.SelectToken("sfRepayInfo.repaymentType");
        var bankAccount = found.entry.SelectToken("bankAccountInfo.bankAccount") as JObject;
        switch (repaymentType)
        {
            case "bankAccount":
                if (BankAccountError(bankAccount, needBranch: true) is { } error) return error;
                break;
            case "none":
                bankAccount = null;
                break;
            default:
                return Reply(ServiceParameterError, null, "MNASRRIE0002", "払いもどし方法が正しくありません。");
        }
        repayment.RepaymentType = repaymentType;
        repayment.BankAccount = bankAccount;
        found.card.Optimist++;
        return Reply(Succeeded, new JObject { ["cardList"] = new JArray(new JObject { ["idm"] = found.card.IDm, ["cid"] = found.card.Cid }) });
    }

    #endregion

    #region NAKAQT 退会・払いもどし口座

    /// <summary>
    /// Why a refund account cannot be used (ServiceWarning with the message to show), or null.
    /// Account type 1 (普通) or 2 (当座), a 7-digit number and the holder's family name are needed;
    /// with needBranch, also a bank and branch this server knows.
    /// </summary>
    private ApiReply? BankAccountError(JObject? account, bool needBranch)
    {
        var type = (int?)account?["accountType"];
        var number = (string?)account?["accountNumber"];
        if (type is not (1 or 2))
        {
            return Reply(ServiceWarning, null, "MNAKAQTW0001", "口座種別を選択してください。");
        }
        if (number is not { Length: 7 } || !number.All(char.IsAsciiDigit))
        {
            return Reply(ServiceWarning, null, "MNAKAQTW0002", "口座番号は7桁の数字で入力してください。");
        }
        if (string.IsNullOrWhiteSpace((string?)account?["accountLastName"]))
        {
            return Reply(ServiceWarning, null, "MNAKAQTW0003", "口座名義（セイ）を入力してください。");
        }
        if (needBranch)
        {
            var bank = _state.Pocket.Banks.FirstOrDefault(b => b.BankCode == (string?)account?["bankCode"]);
            if (bank == null || bank.Branches.All(b => b.BranchCode != (string?)account?["branchCode"]))
            {
                return Reply(ServiceWarning, null, "MNAKAQTW0004", "金融機関・支店を選択してください。");
            }
        }
        return null;
    }

    /// <summary>What cancelling the card leaves open: unpaid orders, pocket value not received, the last card.</summary>
    private JObject QuitStatus(Member member, MemberCard card)
    {
        var now = DateTime.Now;
        return new JObject
        {
            ["hasSFSettlementInfo"] = _state.Pocket.Settlements.Any(s => ServerState.SameIDm(s.IDm, card.IDm) && s.CompleteDate == null && s.LimitDate >= now),
            ["hasSuicaPocket"] = _state.Pocket.SuicaPockets.Any(p => ServerState.SameIDm(p.IDm, card.IDm) && p.CompleteDate == null && p.LimitDate >= now),
            ["hasGreenTicketExchange"] = false,
            ["hasGreenTicketPresent"] = false,
            ["viewExpressStatus"] = false,
            ["lastSuicaFlg"] = member.Cards.Count(c => c.CardCondition != "quit") == 1,
        };
    }

    /// <summary>The balance refunded on cancelling: the balance less the fee, never below 0.</summary>
    private JObject SfRefund(int sfBalance) => new()
    {
        ["contents"] = new JObject
        {
            ["refundType"] = "bankAccount",
            ["refundFee"] = Math.Min(sfBalance, _state.Pocket.QuitRefundFee),
            ["refundAmount"] = Math.Max(sfBalance - _state.Pocket.QuitRefundFee, 0),
        },
        ["sfBalance"] = sfBalance,
    };

    /// <summary>
    /// What cancelling the card refunds (refundInfo): the balance, and the card's pass and green
    /// ticket where it holds them, as their own refunds answer them (NAKHTK02 07, NAKHGR04).
    /// </summary>
    private JObject QuitRefundInfo(MemberCard card, int sfBalance, bool? greenPunched)
    {
        var refundInfo = new JObject { ["sf"] = SfRefund(sfBalance) };
        if (RefundablePass(_state.PassesOf(card.IDm)) is { } pass)
        {
            refundInfo["pass"] = PassRefundInfo(pass)["pass"];
            refundInfo["pass"]!["passFare"] = pass.Fare;
        }
        var tickets = _state.TicketsOf(card);
        if (GreenRefundRefusal(tickets, greenPunched) == null) refundInfo["green"] = GreenRefundInfo(tickets.GreenTicket!, null);
        return refundInfo;
    }

    /// <summary>Whether a refund (one part of refundInfo) is paid to a bank account.</summary>
    private static bool ToBank(JToken? refund) => string.Equals((string?)refund?.SelectToken("contents.refundType"), "bankAccount", StringComparison.OrdinalIgnoreCase);

    /// <summary>Whether any of the refunds pays an amount to a bank account, which must then be given.</summary>
    private static bool ToBankAccount(JObject refundInfo) => refundInfo.Properties().Any(p => ToBank(p.Value) && (int?)p.Value.SelectToken("contents.refundAmount") > 0);

    /// <summary>
    /// The refunds of the card's pass and green ticket in refundInfo, recorded as their own refunds
    /// record them (NAKHTK06, NAKHGR10) and taken off the card when the returned action runs.
    /// </summary>
    private Action QuitTicketRefunds(MemberCard card, JObject refundInfo, JObject? bankAccount)
    {
        var passes = _state.PassesOf(card.IDm);
        var asked = new JObject { ["pass"] = refundInfo["pass"] };
        if (ToBank(refundInfo["pass"]) && bankAccount != null) asked["bankAccount"] = bankAccount;
        var passRefund = refundInfo["pass"] != null && RefundablePass(passes) is { } pass ? PassRefundAsked(pass, asked).refund : null;
        var green = refundInfo["green"];
        return () =>
        {
            if (passRefund != null)
            {
                passRefund.Completed = true;
                passes.Refunds.Add(passRefund);
                passes.Pass = null;
            }
            if (green == null) return;
            var tickets = _state.TicketsOf(card);
            tickets.Refunds.Add(Refund("green", (int)green["contents"]!["refundAmount"]!, (int)green["contents"]!["refundFee"]!, ToBank(green), bankAccount, DateTime.Now));
            tickets.GreenTicket = null;
        };
    }

    /// <summary>NAKAQT01: what cancelling the card would leave open.</summary>
    [Api("NAKAQT01")]
    private ApiReply CheckQuitRefundUserStatus(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        return Reply(Succeeded, new JObject
        {
            ["cardList"] = new JArray(new JObject
            {
                ["idm"] = found.card.IDm,
                ["cid"] = found.card.Cid,
                ["userInfo"] = new JObject { ["status"] = QuitStatus(found.member, found.card) },
            }),
        });
    }

    /// <summary>NAKAQT02: what cancelling the card refunds, from the balance the chip reports.</summary>
    [Api("NAKAQT02")]
    private ApiReply GetQuitRefundInfo(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        var sfBalance = (int?)found.entry.SelectToken("icSpecificReadContents.sf.balance") ?? found.card.Balance;
        var refundInfo = QuitRefundInfo(found.card, sfBalance, (bool?)found.entry.SelectToken("icSpecificReadContents.greenLog.punched"));
        return Reply(Succeeded, new JObject
        {
            ["cardList"] = new JArray(new JObject
            {
                ["idm"] = found.card.IDm,
                ["cid"] = found.card.Cid,
                ["userInfo"] = new JObject { ["status"] = new JObject { ["bankAccountInput"] = ToBankAccount(refundInfo) } },
                ["refundInfo"] = refundInfo,
            }),
        });
    }

    /// <summary>
    /// NAKAQT03: starts cancelling the card with its refund (the balance, and its pass and green ticket).
    /// The chip takes the value off the card; NACMSB10 then records the refunds and marks the card
    /// cancelled (quit); NAVASP02 removes it.
    /// </summary>
    [Api("NAKAQT03")]
    private ApiReply RequestQuitRefundInfo(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        var card = found.card;
        var sfBalance = (int?)found.entry.SelectToken("icChipInfo.sf.sfBalance") ?? card.Balance;
        var refundAmount = Math.Max(sfBalance - _state.Pocket.QuitRefundFee, 0);
        var bankAccount = found.entry.SelectToken("refundInfo.bankAccount") as JObject;
        var refundInfo = QuitRefundInfo(card, sfBalance, (bool?)found.entry.SelectToken("icChipInfo.grn.greenPunched"));
        if (ToBankAccount(refundInfo) && BankAccountError(bankAccount, needBranch: true) is { } error) return error;

        var refund = new QuitRefund { IDm = card.IDm, SfBalance = sfBalance, RefundAmount = refundAmount, BankAccount = bankAccount };
        _state.Pocket.QuitRefunds.Add(refund);
        var ticketRefunds = QuitTicketRefunds(card, refundInfo, bankAccount);
        var businessID = _state.StartBusiness(() =>
        {
            refund.Done = true;
            ticketRefunds();
            _state.CloseRepayments(card);
            card.Balance = 0;
            card.CardCondition = "quit";
            card.Optimist++;
            return (card, new JObject());
        });
        return Reply(Succeeded, new JObject
        {
            ["cardList"] = new JArray(ChipAccess(card, businessID, ChipLinkage(card, 0, "quitRefund"))),
        }, optimist: card.Optimist);
    }

    /// <summary>NAKAQT04: banks whose name holds the searched text.</summary>
    [Api("NAKAQT04")]
    private ApiReply GetBankList(JObject request, string? accessToken)
    {
        var name = (string?)request.SelectToken("payload.cardList[0].refundInfo.bankList.bankName") ?? "";
        var banks = _state.Pocket.Banks.Where(b => b.BankName.Contains(name, StringComparison.OrdinalIgnoreCase));
        return Reply(Succeeded, new JObject
        {
            ["cardList"] = new JArray(new JObject
            {
                ["refundInfo"] = new JObject
                {
                    ["bankList"] = new JArray(banks.Select(b => new JObject { ["bankCode"] = b.BankCode, ["bankName"] = b.BankName })),
                },
            }),
        });
    }

    /// <summary>NAKAQT05: a bank's branches whose name holds the searched text.</summary>
    [Api("NAKAQT05")]
    private ApiReply GetBranchList(JObject request, string? accessToken)
    {
        var asked = request.SelectToken("payload.cardList[0].refundInfo.bankList");
        var bank = _state.Pocket.Banks.FirstOrDefault(b => b.BankCode == (string?)asked?["bankCode"]);
        if (bank == null)
        {
            return Reply(ServiceWarning, null, "MNAKAQTW0004", "金融機関・支店を選択してください。");
        }
        var name = (string?)asked?["branchName"] ?? "";
        return Reply(Succeeded, new JObject
        {
            ["cardList"] = new JArray(new JObject
            {
                ["refundInfo"] = new JObject
                {
                    ["bankList"] = new JArray(bank.Branches.Where(b => b.BranchName.Contains(name, StringComparison.OrdinalIgnoreCase))
                        .Select(b => new JObject { ["branchCode"] = b.BranchCode, ["branchName"] = b.BranchName })),
                },
            }),
        });
    }

    /// <summary>NAKAQT06: checks a refund account's entries and answers the holder's name as the bank holds it.</summary>
    [Api("NAKAQT06")]
    private ApiReply CheckAccountInput(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        var account = found.entry.SelectToken("refundInfo.bankAccount") as JObject;
        if (BankAccountError(account, needBranch: false) is { } error) return error;
        return Reply(Succeeded, new JObject
        {
            ["cardList"] = new JArray(new JObject
            {
                ["idm"] = found.card.IDm,
                ["cid"] = found.card.Cid,
                ["refundInfo"] = new JObject
                {
                    ["bankAccount"] = new JObject
                    {
                        ["accountLastName"] = ((string)account!["accountLastName"]!).Trim(),
                        ["accountFirstName"] = ((string?)account["accountFirstName"])?.Trim(),
                    },
                },
            }),
        });
    }

    /// <summary>NAKAQT07: what cancelling a card this phone never received refunds.</summary>
    [Api("NAKAQT07")]
    private ApiReply GetQuitRefundInfoUpload(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        if (found.card.CardCondition == "quit")
        {
            return Reply(ServiceError, null, "MNAKAQTE0007", "このSuicaは払いもどし済みです。");
        }
        var status = QuitStatus(found.member, found.card);
        status["hasTodayGreenTicket"] = false;
        status["sfValueDisplayStatus"] = "SfNotice";
        var refundInfo = QuitRefundInfo(found.card, found.card.Balance, null);
        status["bankAccountInput"] = ToBankAccount(refundInfo);
        return Reply(Succeeded, new JObject
        {
            ["cardList"] = new JArray(new JObject
            {
                ["idm"] = found.card.IDm,
                ["cid"] = found.card.Cid,
                ["userInfo"] = new JObject { ["status"] = status },
                ["refundInfo"] = refundInfo,
            }),
        });
    }

    /// <summary>NAKAQT08: cancels a card this phone never received, refunding its balance (as the server holds it) to the account, and its pass and green ticket.</summary>
    [Api("NAKAQT08")]
    private ApiReply RequestQuitRefundInfoUpload(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        var card = found.card;
        if (card.CardCondition == "quit")
        {
            return Reply(ServiceError, null, "MNAKAQTE0007", "このSuicaは払いもどし済みです。");
        }
        var refundAmount = Math.Max(card.Balance - _state.Pocket.QuitRefundFee, 0);
        var bankAccount = found.entry.SelectToken("refundInfo.bankAccount") as JObject;
        var refundInfo = QuitRefundInfo(card, card.Balance, null);
        if (ToBankAccount(refundInfo) && BankAccountError(bankAccount, needBranch: true) is { } error) return error;

        QuitTicketRefunds(card, refundInfo, bankAccount)();
        _state.CloseRepayments(card);
        _state.Pocket.QuitRefunds.Add(new QuitRefund { IDm = card.IDm, SfBalance = card.Balance, RefundAmount = refundAmount, BankAccount = bankAccount, Done = true });
        card.Balance = 0;
        card.CardCondition = "quit";
        card.Optimist++;
        return Reply(Succeeded, new JObject { ["cardList"] = new JArray(new JObject { ["idm"] = card.IDm, ["cid"] = card.Cid }) }, optimist: card.Optimist);
    }

    #endregion

    #region NAVASP02 カード削除

    /// <summary>NAVASP02: removes a cancelled card from the member; answers the data the chip needs to delete it.</summary>
    [Api("NAVASP02")]
    private ApiReply DeleteCard(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        if (found.card.CardCondition != "quit")
        {
            return Reply(ServiceError, null, "MNAVASPE0002", "払いもどしが済んでいないSuicaは削除できません。");
        }
        found.member.Cards.Remove(found.card);
        return Reply(Succeeded, new JObject
        {
            ["issueData"] = new JObject { ["linkageData"] = ChipLinkage(found.card, null, "delete") },
        });
    }

    #endregion
}
