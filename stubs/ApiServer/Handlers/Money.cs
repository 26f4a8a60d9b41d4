// Stand-in for the app's web API server: stored-fare charge (NAKHSF01), auto-charge
// (NAKHOC01-03), payment credit cards (NAKAMD03, NACMSB11/12/17; kept in ServerState.Account's
// CreditCards), stored-fare history (NAIQIR01), card face and service switches (NACMSB21,
// NAKASI01) and express entry (NAEXVI01-03).
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace ApiServer;

public partial class ApiHandlers
{
    /// <summary>The cardList entries of the request.</summary>
    private static IEnumerable<JObject> CardEntries(JObject request) =>
        (request.SelectToken("payload.cardList") as JArray)?.OfType<JObject>() ?? Enumerable.Empty<JObject>();

    /// <summary>The session member's card named by a cardList entry.</summary>
    private MemberCard? MemberCardOf(Member member, JObject entry) => _state.CardOf(member, (string?)entry["idm"]);

    private static JObject CardEntry(MemberCard card, JObject? content = null)
    {
        var entry = new JObject { ["idm"] = card.IDm, ["cid"] = card.Cid };
        if (content != null)
        {
            entry.Merge(content);
        }
        return entry;
    }

    /// <summary>
    /// Opens a chip write (confirmed by NACMSB10) that applies change then; the card's entry of the
    /// reply, with the linkage data the chip writes: the balance (null: unchanged) and the chip values given.
    /// </summary>
    private JObject ChipWrite(MemberCard card, int? balance, string operation, Action change, JObject? chip = null)
    {
        var businessID = _state.StartBusiness(() =>
        {
            change();
            card.Optimist++;
            return (card, new JObject());
        });
        return ChipAccess(card, businessID, ChipLinkage(card, balance, operation, chip));
    }

    #region NAKHSF チャージ

    /// <summary>
    /// NAKHSF01: charges the stored fare, paid by the card's registered credit card, a card given
    /// for this payment only, or a wallet token. With checkFlag it only checks. The balance goes up
    /// when the app asks for the chip write's result (NACMSB10).
    /// </summary>
    [Api("NAKHSF01")]
    private ApiReply RequestSFCharge(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);
        var checkOnly = (bool?)request.SelectToken("payload.checkFlag") ?? false;

        var charges = new List<(MemberCard card, int amount, int balance, string mode)>();
        foreach (var entry in CardEntries(request))
        {
            var card = MemberCardOf(member, entry);
            if (card == null) return UnknownCard();
            var amount = (int?)entry.SelectToken("preFareInfo.chargedAmount") ?? 0;
            var balance = (int?)entry.SelectToken("paymentSetting.iCHoSFSetting.sfBalance") ?? card.Balance;
            var mode = (string?)entry.SelectToken("payInfo.mode") ?? "";
            if (amount <= 0)
            {
                return Reply(ServiceWarning, null, "MNAKHSFW0004", "チャージ金額が正しくありません。");
            }
            if (balance + amount > MaxCardBalance)
            {
                return Reply(ServiceWarning, null, "MNAKHSFW0001",
                    $"チャージ後の残高が上限（{MaxCardBalance.ToString("N0", CultureInfo.InvariantCulture)}円）を超えます。");
            }
            switch (mode)
            {
                case "creditCard":
                    var given = entry.SelectToken("payInfo.creditCard")?.ToObject<RegisteredCreditCard>();
                    var payment = !string.IsNullOrEmpty(given?.CardNumber) ? given : _state.CreditCardOf(card);
                    if (payment == null)
                    {
                        return Reply(ServiceWarning, null, "MNAKHSFW0002", "お支払いに使うクレジットカードが登録されていません。");
                    }
                    if (IsExpired(payment.CardPeriod))
                    {
                        return Reply(ServiceWarning, null, "MNAKHSFW0003", "クレジットカードの有効期限が切れています。");
                    }
                    break;
                case "GooglePay":
                    if (string.IsNullOrEmpty((string?)entry.SelectToken("payInfo.token")) && !checkOnly)
                    {
                        return Reply(ServiceParameterError, null, "MNAKHSFE0003", "決済トークンがありません。");
                    }
                    break;
                case "anyToken":
                    break;
                default:
                    return Reply(ServiceParameterError, null, "MNAKHSFE0004", "この決済手段には対応していません。");
            }
            charges.Add((card, amount, balance, mode));
        }

        var list = new JArray();
        foreach (var (card, amount, balance, mode) in charges)
        {
            if (checkOnly)
            {
                list.Add(CardEntry(card));
                continue;
            }
            var money = _state.MoneyCardOf(card);
            list.Add(ChipWrite(card, balance + amount, "charge", () =>
            {
                card.Balance = balance + amount;
                money.History.Add(new SfRecord
                {
                    Date = DateTime.Now,
                    Type1 = "チャージ",
                    Type2 = mode == "creditCard" ? "クレジットカード" : "モバイル決済",
                    Balance = card.Balance,
                    Amount = amount,
                });
            }));
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>yyyyMM before this month.</summary>
    private static bool IsExpired(string? cardPeriod) =>
        !DateTime.TryParseExact(cardPeriod, "yyyyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out var period)
        || period.AddMonths(1) <= DateTime.Today;

    #endregion

    #region NAKHOC オートチャージ

    /// <summary>NAKHOC01: the card's auto-charge switch and amounts, and the amounts it may take.</summary>
    [Api("NAKHOC01")]
    private ApiReply GetAChargeInfo(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var list = new JArray();
        foreach (var entry in CardEntries(request))
        {
            var card = MemberCardOf(member, entry);
            if (card == null) return UnknownCard();
            var money = _state.MoneyCardOf(card);
            list.Add(CardEntry(card, new JObject
            {
                ["userInfo"] = new JObject { ["status"] = new JObject { ["autoChargeStatus"] = card.AutoChargeStatus } },
                ["autoChargeInfo"] = new JObject
                {
                    ["setting"] = new JObject
                    {
                        ["judgementAmount"] = card.AutoChargeStatus ? money.AutoChargeJudgementAmount : 0,
                        ["chargeAmount"] = card.AutoChargeStatus ? money.AutoChargeAmount : 0,
                    },
                    ["judgement"] = JObject.FromObject(_state.Money.AutoChargeJudgement),
                    ["payment"] = JObject.FromObject(_state.Money.AutoChargePayment),
                },
            }));
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>
    /// NAKHOC02: turns auto-charge on (or changes its amounts); it pays by the registered credit
    /// card, so one must be registered. Takes effect when the chip write is confirmed.
    /// </summary>
    [Api("NAKHOC02")]
    private ApiReply RequestAChargeApply(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var list = new JArray();
        foreach (var entry in CardEntries(request))
        {
            var card = MemberCardOf(member, entry);
            if (card == null) return UnknownCard();
            var judgement = (int?)entry.SelectToken("autoChargeInfo.setting.judgementAmount") ?? 0;
            var charge = (int?)entry.SelectToken("autoChargeInfo.setting.chargeAmount") ?? 0;
            if (!_state.Money.AutoChargeJudgement.Allows(judgement) || !_state.Money.AutoChargePayment.Allows(charge))
            {
                return Reply(ServiceWarning, null, "MNAKHOCW0003", "オートチャージの金額が正しくありません。");
            }
            var money = _state.MoneyCardOf(card);
            if (_state.CreditCardOf(card) == null)
            {
                return Reply(ServiceWarning, null, "MNAKHOCW0001", "オートチャージのご利用にはクレジットカードの登録が必要です。");
            }
            list.Add(ChipWrite(card, null, "autoChargeApply", () =>
            {
                card.AutoChargeStatus = true;
                money.AutoChargeJudgementAmount = judgement;
                money.AutoChargeAmount = charge;
            }));
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>NAKHOC03: turns auto-charge off once the chip write is confirmed.</summary>
    [Api("NAKHOC03")]
    private ApiReply RequestAChargeStop(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var list = new JArray();
        foreach (var entry in CardEntries(request))
        {
            var card = MemberCardOf(member, entry);
            if (card == null) return UnknownCard();
            if (!card.AutoChargeStatus)
            {
                return Reply(ServiceWarning, null, "MNAKHOCW0002", "オートチャージは設定されていません。");
            }
            list.Add(ChipWrite(card, null, "autoChargeStop", () => card.AutoChargeStatus = false));
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    #endregion

    #region NAKAMD 利用者情報・クレジットカード

    /// <summary>
    /// NAKAMD03: registers (01, 02) the card's payment credit card, or (11) stops paying by it.
    /// The reply tells the app whether to suggest setting up auto-charge, or setting it again
    /// because the card paying for it changed.
    /// </summary>
    [Api("NAKAMD03")]
    private ApiReply RegistCreditCardInfo(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);
        var businessType = (string?)request.SelectToken("header.businessType");

        var list = new JArray();
        foreach (var entry in CardEntries(request))
        {
            var card = MemberCardOf(member, entry);
            if (card == null) return UnknownCard();
            var money = _state.MoneyCardOf(card);

            if (businessType == "11")
            {
                if (card.AutoChargeStatus)
                {
                    return Reply(ServiceWarning, null, "MNAKAMDW0031", "オートチャージをご利用中のため、クレジットカードを削除できません。");
                }
                _state.Account.CreditCards.RemoveAll(c => ServerState.SameIDm(c.IDm, card.IDm));
                // Express entry is a service of the operator's own credit card.
                money.ViewExpressStatus = false;
                card.CreditCardRegistered = false;
                card.Optimist++;
                list.Add(CardEntry(card));
                continue;
            }

            var payment = entry.SelectToken("userInfo.creditCard")?.ToObject<RegisteredCreditCard>();
            if (payment == null || string.IsNullOrEmpty(payment.CardNumber))
            {
                return Reply(ServiceParameterError, null, "MNAKAMDE0032", "クレジットカード情報がありません。");
            }
            if (IsExpired(payment.CardPeriod))
            {
                return Reply(ServiceWarning, null, "MNAKAMDW0032", "クレジットカードの有効期限が切れています。");
            }
            payment.IDm = card.IDm;
            payment.CardType = CardTypeOf(payment.CardNumber);
            var previous = _state.CreditCardOf(card);
            _state.Account.CreditCards.RemoveAll(c => ServerState.SameIDm(c.IDm, card.IDm));
            _state.Account.CreditCards.Add(payment);
            card.CreditCardRegistered = true;
            card.Optimist++;
            list.Add(CardEntry(card, new JObject
            {
                ["userInfo"] = new JObject
                {
                    ["status"] = new JObject
                    {
                        ["autoChargeSettingNotice"] = !card.AutoChargeStatus && previous == null,
                        ["autoChargeReSettingNotice"] = card.AutoChargeStatus && previous?.CardNumber != payment.CardNumber,
                    },
                },
            }));
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>Whether the card pays by the operator's own credit card.</summary>
    private bool IsViewCard(MemberCard card) => _state.CreditCardOf(card)?.CardNumber is { } number && CardTypeOf(number) == "VIEW";

    /// <summary>The brand of a card number by its leading digits (the tokenizer keeps the first six).</summary>
    private string CardTypeOf(string? cardNumber)
    {
        if (string.IsNullOrEmpty(cardNumber)) return "unknown";
        if (_state.Money.ViewCardPrefixes.Any(cardNumber.StartsWith)) return "VIEW";
        int Prefix(int digits) => cardNumber.Length >= digits && int.TryParse(cardNumber[..digits], out var p) ? p : -1;
        if (cardNumber.StartsWith('4')) return "VISA";
        if (Prefix(2) is >= 51 and <= 55 || Prefix(4) is >= 2221 and <= 2720) return "MASTER";
        if (Prefix(4) is >= 3528 and <= 3589) return "JCB";
        if (Prefix(2) is 34 or 37) return "AX";
        if (Prefix(2) is 36 or 38 || Prefix(3) is >= 300 and <= 305) return "DINERS";
        return "OTHER";
    }

    #endregion

    #region NACMSB11/12/17 クレジットカード確認

    /// <summary>NACMSB11: a one-time password for the card-number tokenizer.</summary>
    [Api("NACMSB11")]
    private ApiReply GetAuthInfoForTokenConv(JObject request, string? accessToken) =>
        Reply(Succeeded, new JObject
        {
            ["cardList"] = new JArray(new JObject
            {
                ["userInfo"] = new JObject { ["creditCard"] = new JObject { ["oneTimePassword"] = _state.IssueTokenOneTimePassword() } },
            }),
        });

    /// <summary>
    /// NACMSB12: checks a credit card, by the business type's tens digit: 0 the card (and that it
    /// asks for its security code), 1 the security code, 2 whether the card's payment card may be
    /// changed (21) or deleted (22), 3 whether 3-D Secure is offered, 4 whether 3-D Secure was
    /// done. The card is the one given (userInfo or settlementInfo) or else the one registered.
    /// </summary>
    [Api("NACMSB12")]
    private ApiReply CheckCreditCardInfoData(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        var businessType = (string?)request.SelectToken("header.businessType") ?? "";
        var kind = businessType.Length == 2 ? businessType[0] : '0';

        var list = new JArray();
        foreach (var entry in CardEntries(request))
        {
            var where = entry["settlementInfo"] != null ? "settlementInfo" : "userInfo";
            var card = member == null ? null : MemberCardOf(member, entry);
            var given = entry.SelectToken(where + ".creditCard")?.ToObject<RegisteredCreditCard>();
            var payment = !string.IsNullOrEmpty(given?.CardNumber) ? given : card == null ? null : _state.CreditCardOf(card);

            if (kind == '2')
            {
                if (card == null) return UnknownCard();
                if (businessType == "22" && card.AutoChargeStatus)
                {
                    return Reply(ServiceWarning, null, "MNACMSBW0022", "オートチャージをご利用中のため、クレジットカードを削除できません。");
                }
            }
            else if (payment == null)
            {
                return Reply(ServiceWarning, null, "MNACMSBW0012", "クレジットカード情報が正しくありません。");
            }
            else if (IsExpired(payment.CardPeriod))
            {
                return Reply(ServiceWarning, null, "MNACMSBW0013", "クレジットカードの有効期限が切れています。");
            }

            var cardType = payment == null ? "unknown" : CardTypeOf(payment.CardNumber);
            var code = (string?)entry.SelectToken(where + ".creditCard.securityCode") ?? "";
            if (kind == '1' && (code.Length != (cardType == "AX" ? 4 : 3) || !code.All(char.IsAsciiDigit)))
            {
                return Reply(ServiceWarning, null, "MNACMSBW0014", "セキュリティコードが正しくありません。");
            }
            var threeDSecure = kind switch
            {
                '3' => _state.Money.ThreeDSecureCardTypes.Contains(cardType),
                '4' => _state.IsThreeDSecureTransaction((string?)entry.SelectToken(where + ".creditCard.tdsrTransID")),
                _ => false,
            };
            if (kind == '4' && !threeDSecure)
            {
                return Reply(ServiceWarning, null, "MNACMSBW0015", "本人認証（3Dセキュア）が完了していません。");
            }

            var item = new JObject
            {
                [where] = new JObject
                {
                    ["creditCard"] = new JObject { ["cardType"] = cardType, ["requireSecurityCode"] = kind == '0' },
                    ["status"] = new JObject { ["threeDSecureAuthStatus"] = threeDSecure },
                },
            };
            if (card != null)
            {
                item = CardEntry(card, item);
            }
            list.Add(item);
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>NACMSB17: starts 3-D Secure for the card: the transaction the holder authenticates in.</summary>
    [Api("NACMSB17")]
    private ApiReply GetMethodUrl(JObject request, string? accessToken) =>
        Reply(Succeeded, new JObject
        {
            ["cardList"] = new JArray(CardEntries(request).Select(_ => new JObject
            {
                ["userInfo"] = new JObject { ["creditCard"] = new JObject { ["tdsrTransID"] = _state.StartThreeDSecure() } },
            })),
        });

    #endregion

    #region NACMSB21 券面

    /// <summary>NACMSB21: the card face design the member chose, one of those offered.</summary>
    [Api("NACMSB21")]
    private ApiReply UpdateCardFace(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);
        var campaignCode = (string?)request.SelectToken("payload.cardFaceInformation.campaignCode");
        if (!_state.Money.CardFaces.Any(f => f.CampaignCode == campaignCode))
        {
            return Reply(ServiceParameterError, null, "MNACMSBE0021", "券面デザインが選ばれていません。");
        }

        var cards = new List<MemberCard>();
        foreach (var entry in CardEntries(request))
        {
            var card = MemberCardOf(member, entry);
            if (card == null) return UnknownCard();
            cards.Add(card);
        }
        foreach (var card in cards)
        {
            _state.MoneyCardOf(card).CampaignCode = campaignCode;
            card.Optimist++;
        }
        return Reply(Succeeded, null);
    }

    partial void AddCardFaces(JObject item, MemberCard card)
    {
        var faces = _state.Money.CardFaces;
        item["cardFaceInfoCandidate"] = JArray.FromObject(faces);
        var shown = faces.FirstOrDefault(f => f.CampaignCode == _state.MoneyCardOf(card).CampaignCode) ?? faces.FirstOrDefault();
        item["cardFaceInfo"] = new JObject { ["displayCampaignCode"] = shown?.CampaignCode, ["displayCampaignName"] = shown?.CampaignName };
    }

    #endregion

    #region NAIQIR 履歴

    /// <summary>
    /// NAIQIR01: the stored-fare history: the records the chip sent (16-byte blocks in hex, newest
    /// first) read out, with the operations the server made on the card, newest first, at most 20.
    /// </summary>
    [Api("NAIQIR01")]
    private ApiReply GetSuicaSfHistory(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var list = new JArray();
        foreach (var entry in CardEntries(request))
        {
            var card = MemberCardOf(member, entry);
            if (card == null) return UnknownCard();
            var sfLog = (entry.SelectToken("authentication.sfLog") as JArray)?.Select(t => (string?)t ?? "").ToList() ?? new List<string>();
            var records = ReadSfLog(sfLog)
                .Concat(_state.MoneyCardOf(card).History)
                .OrderByDescending(r => r.Date)
                .Take(20)
                .Select((r, i) => new JObject
                {
                    ["order"] = i + 1,
                    ["valid"] = true,
                    ["record"] = JObject.FromObject(r),
                });
            list.Add(CardEntry(card, new JObject { ["sfHistoryInfoList"] = new JArray(records) }));
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>
    /// The chip's history blocks: byte 0 the terminal, 1 the process, 4-5 the date (7 bits year
    /// since 2000, 4 month, 5 day), 6-7 and 8-9 the entry and exit line-station, 10-11 the balance
    /// (little-endian). The amount is the change from the next (older) block. Blocks that are not
    /// 16 bytes of hex (the chip sends "0" for none) are skipped.
    /// </summary>
    private List<SfRecord> ReadSfLog(List<string> sfLog)
    {
        var blocks = sfLog
            .Select(hex => hex.Length == 32 && hex.All(char.IsAsciiHexDigit) ? Convert.FromHexString(hex) : null)
            .Where(b => b != null && b[4] + b[5] != 0)
            .Select(b => b!)
            .ToList();
        var records = new List<SfRecord>();
        for (var i = 0; i < blocks.Count; i++)
        {
            var b = blocks[i];
            var date = (b[4] << 8) | b[5];
            var balance = b[10] | (b[11] << 8);
            int? previous = i + 1 < blocks.Count ? blocks[i + 1][10] | (blocks[i + 1][11] << 8) : null;
            records.Add(new SfRecord
            {
                Date = new DateTime(2000 + (date >> 9), Math.Clamp((date >> 5) & 0x0F, 1, 12), Math.Clamp(date & 0x1F, 1, 28)),
                Type1 = b[1] switch { 0x01 => "運賃", 0x02 => "チャージ", 0x46 or 0x4B => "物販", 0x0D => "バス", _ => "その他" },
                Type2 = b[0] switch { 0x16 => "改札機", 0x08 or 0x12 => "券売機", 0x05 => "車載端末", 0xC7 or 0xC8 => "物販端末", _ => null },
                Place1 = b[1] == 0x01 ? StationName(b[6], b[7]) : null,
                Place2 = b[1] == 0x01 ? StationName(b[8], b[9]) : null,
                Balance = balance,
                Amount = previous.HasValue ? balance - previous.Value : null,
            });
        }
        return records;
    }

    private string StationName(byte line, byte station)
    {
        var code = $"{line:X2}-{station:X2}";
        return _state.Money.Stations.TryGetValue(code, out var name) ? name : code;
    }

    #endregion

    #region NAKASI サービス設定

    /// <summary>
    /// NAKASI01: changes the card's service switches (stored fare usable, voice guidance at the
    /// gate, shinkansen by stored fare); a switch left out stays as it is. Takes effect when the
    /// chip write is confirmed.
    /// </summary>
    [Api("NAKASI01")]
    private ApiReply RequestServInfoChg(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var list = new JArray();
        foreach (var entry in CardEntries(request))
        {
            var card = MemberCardOf(member, entry);
            if (card == null) return UnknownCard();
            var money = _state.MoneyCardOf(card);
            var chip = entry.SelectToken("servInfo.icChipInfo") as JObject ?? new JObject();
            var sfUsable = (bool?)chip["sfUsable"] ?? money.SfUsable;
            var voiceGuidance = (bool?)chip["voiceGuidance"] ?? money.VoiceGuidance;
            var shinkansen = (bool?)chip["shinkansenBySF"] ?? money.ShinkansenBySF;
            list.Add(ChipWrite(card, null, "servInfoChange", () =>
            {
                money.SfUsable = sfUsable;
                money.VoiceGuidance = voiceGuidance;
                money.ShinkansenBySF = shinkansen;
            }, new JObject
            {
                // The chip's switches read back as the app's (SuicaOtherSettingsService).
                ["isBalanceAllowedForCommute"] = sfUsable,
                ["isLowBalanceGateNotificationEnabled"] = voiceGuidance,
                ["isTouchDeGoShinkansenEnabled"] = shinkansen,
            }));
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    #endregion

    #region NAEXVI エクスプレス

    /// <summary>
    /// NAEXVI01: whether express entry is registered for the card, or for another of the member's
    /// cards (one per member), and whether it may be applied for (it needs the operator's own
    /// credit card as the card's payment card).
    /// </summary>
    [Api("NAEXVI01")]
    private ApiReply CheckViewExState(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var list = new JArray();
        foreach (var entry in CardEntries(request))
        {
            var card = MemberCardOf(member, entry);
            if (card == null) return UnknownCard();
            var money = _state.MoneyCardOf(card);
            var other = member.Cards.Any(c => c != card && _state.MoneyCardOf(c).ViewExpressStatus);
            var info = new JObject
            {
                ["viewExpressStatus"] = money.ViewExpressStatus || other,
                ["appliable"] = !money.ViewExpressStatus && !other && IsViewCard(card),
            };
            if (money.ViewExpressStatus || other)
            {
                info["appliableReason"] = money.ViewExpressStatus ? "applied" : "appliedByOtherCard";
            }
            list.Add(CardEntry(card, new JObject { ["viewExpressInfo"] = info }));
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>NAEXVI02: registers express entry for the card, with the 4-digit PIN of its credit card.</summary>
    [Api("NAEXVI02")]
    private ApiReply RegistViewExEntry(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var entries = new List<MoneyCard>();
        foreach (var entry in CardEntries(request))
        {
            var card = MemberCardOf(member, entry);
            if (card == null) return UnknownCard();
            var money = _state.MoneyCardOf(card);
            var pin = (string?)entry.SelectToken("newViewExpressInfo.pin") ?? "";
            if (pin.Length != 4 || !pin.All(char.IsAsciiDigit))
            {
                return Reply(ServiceWarning, null, "MNAEXVIW0001", "暗証番号は4桁の数字で入力してください。");
            }
            if (!IsViewCard(card))
            {
                return Reply(ServiceWarning, null, "MNAEXVIW0002", "お申し込みには、お支払いに使うクレジットカードの登録が必要です。");
            }
            if (member.Cards.Any(c => _state.MoneyCardOf(c).ViewExpressStatus))
            {
                return Reply(ServiceWarning, null, "MNAEXVIW0003", "すでにお申し込み済みです。");
            }
            entries.Add(money);
        }
        entries.ForEach(money => money.ViewExpressStatus = true);
        return Reply(Succeeded, null);
    }

    /// <summary>NAEXVI03: cancels the card's express entry.</summary>
    [Api("NAEXVI03")]
    private ApiReply RegistViewExCancel(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var entries = new List<MoneyCard>();
        foreach (var entry in CardEntries(request))
        {
            var card = MemberCardOf(member, entry);
            if (card == null) return UnknownCard();
            var money = _state.MoneyCardOf(card);
            if (!money.ViewExpressStatus)
            {
                return Reply(ServiceWarning, null, "MNAEXVIW0004", "このSuicaはお申し込みされていません。");
            }
            entries.Add(money);
        }
        entries.ForEach(money => money.ViewExpressStatus = false);
        return Reply(Succeeded, null);
    }

    #endregion
}
