// Stand-in for the app's web API server: the account group's answers (sign-up, confirm codes by
// mail, member profile, password reset, new cards issued into the phone, plastic cards moved
// into it, cards moved from an old phone), over the state in State/Account.cs.
using Newtonsoft.Json.Linq;

namespace ApiServer;

public partial class ApiHandlers
{
    #region NAKAMD 会員情報

    /// <summary>
    /// NAKAMD04: mails a confirm code, to the address the request names (sign-up, mail change) or
    /// else to the address of the member who holds the card or the session.
    /// </summary>
    [Api("NAKAMD04")]
    private ApiReply GetConfirmCode(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken) ?? CardMember(request);
        var mailAddress = (string?)request.SelectToken("payload.authentication.ticket.mailAddress");
        if (string.IsNullOrEmpty(mailAddress))
        {
            if (member == null)
            {
                return Reply(ServiceError, null, "MNAKAMDE0001", "このカードは会員登録されていません。");
            }
            mailAddress = member.MailAddress;
        }
        var oneTimeCode = _state.SendConfirmCode(mailAddress, member, (string?)request.SelectToken("header.businessType"));
        var profile = member != null ? _state.Profile(member) : null;
        return Reply(Succeeded, new JObject
        {
            ["authentication"] = new JObject
            {
                ["confirmCode"] = new JObject
                {
                    ["mailAddress"] = MaskMailAddress(mailAddress),
                    ["subMailAddress"] = MaskMailAddress(profile?.MailAddress2),
                    ["oneTimeCode"] = oneTimeCode,
                },
            },
        });
    }

    /// <summary>
    /// NAKAMD05: checks the confirm code the member typed (and, when the card carries them, the
    /// member's name and birthday). Answers the next one-time code and a one-time login key.
    /// </summary>
    [Api("NAKAMD05")]
    private ApiReply CheckConfirmCode(JObject request, string? accessToken)
    {
        var oneTimeCode = (string?)request.SelectToken("payload.authentication.confirmCode.oneTimeCode");
        var entry = _state.FindConfirmCode(oneTimeCode);
        if (entry == null)
        {
            return Reply(ServiceError, null, "MNAKAMDE0002", "確認コードの有効期限が切れました。もう一度やり直してください。");
        }
        if (!string.Equals(entry.ConfirmCode, (string?)request.SelectToken("payload.authentication.confirmCode.confirmCode"), StringComparison.Ordinal))
        {
            return Reply(ServiceWarning, null, "MNAKAMDW0001", "確認コードが正しくありません。");
        }
        if (request.SelectToken("payload.cardList[0].personal") is JObject personal && entry.Member is { } member
            && !(personal["lastNameKana"]?.ToString() == member.LastNameKana
                 && personal["firstNameKana"]?.ToString() == member.FirstNameKana
                 && personal["birthday"]?.ToString() == member.Birthday?.ToString("yyyyMMdd")))
        {
            return Reply(ServiceWarning, null, "MNAKAMDW0002", "入力された情報が登録内容と一致しません。");
        }
        var (nextCode, oneTimeKey) = _state.ConfirmCode(oneTimeCode!, entry);
        if ((string?)request.SelectToken("header.businessType") == "07" && entry.Member != null)
        {
            _state.CommonIdLinkStarted.Add(entry.Member);
        }
        return Reply(Succeeded, new JObject
        {
            ["authentication"] = new JObject
            {
                ["confirmCode"] = new JObject { ["oneTimeCode"] = nextCode, ["oneTimeKey"] = oneTimeKey },
            },
        });
    }

    /// <summary>NAKAMD01: the logged-in member's profile, per card asked for (all when none is named).</summary>
    [Api("NAKAMD01")]
    private ApiReply GetUserInfoData(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var asked = Cards(request);
        var profile = _state.Profile(member);
        var list = new JArray();
        foreach (var card in member.Cards.Where(c => asked.Count == 0 || asked.Any(a => string.Equals(a.IDm, c.IDm, StringComparison.OrdinalIgnoreCase))))
        {
            var others = member.Cards.Where(c => c != card)
                .Select(c => (card: c, creditCard: _state.CreditCardOf(c)))
                .Where(c => c.creditCard != null)
                .Select(c => new JObject { ["cardSuicaCardName"] = c.card.SuicaCardName, ["creditCard"] = CreditCardJson(c.creditCard!) });
            var userInfo = new JObject
            {
                ["group"] = new JObject { ["suicaCardName"] = card.SuicaCardName },
                ["personal"] = new JObject
                {
                    ["lastNameKana"] = member.LastNameKana,
                    ["firstNameKana"] = member.FirstNameKana,
                    ["birthday"] = member.Birthday?.ToString("yyyyMMdd"),
                    ["sex"] = member.Sex,
                    ["zipCode"] = member.ZipCode,
                    ["phoneNumber"] = member.PhoneNumber,
                    ["mailAddress"] = member.MailAddress,
                    ["mailAddress2"] = profile.MailAddress2,
                    ["creditCardExpiredMail"] = profile.CreditCardExpiredMail,
                    ["passExpiredMail"] = profile.PassExpiredMail,
                },
                ["status"] = new JObject
                {
                    ["generalInfoPermit"] = true,
                    ["viewExpressStatus"] = _state.MoneyCardOf(card).ViewExpressStatus,
                    ["autoChargeStatus"] = card.AutoChargeStatus,
                },
                ["otherCreditCardList"] = new JArray(others),
            };
            if (_state.CreditCardOf(card) is { } creditCard)
            {
                userInfo["creditCard"] = CreditCardJson(creditCard);
            }
            list.Add(new JObject { ["idm"] = card.IDm, ["cid"] = card.Cid, ["userInfo"] = userInfo });
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>
    /// NAKAMD02: changes the logged-in member's record, by business type: 01 name, birthday and
    /// sex; 02 mail addresses (a new address needs its confirmed code), zip code and phone; 11 the
    /// card's name; 21 password (knowing the old one); 22 password; 31 mail wishes; 41 password
    /// after a confirmed code (forgotten password).
    /// </summary>
    [Api("NAKAMD02")]
    private ApiReply UpdateUserInfo(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var item = request.SelectToken("payload.cardList[0]");
        var personal = item?.SelectToken("userInfo.personal");
        string? Personal(string name) => (string?)personal?[name];
        var oneTimeCode = (string?)request.SelectToken("payload.authentication.confirmCode.oneTimeCode");
        var profile = _state.Profile(member);

        switch ((string?)request.SelectToken("header.businessType"))
        {
            case "01":
                member.LastNameKana = Personal("lastNameKana") ?? member.LastNameKana;
                member.FirstNameKana = Personal("firstNameKana") ?? member.FirstNameKana;
                if (Personal("birthday") is { } birthday)
                {
                    if (!DateTime.TryParseExact(birthday, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out var date))
                    {
                        return Reply(ServiceParameterError, null, "MNAKAMDE0003", "生年月日が正しくありません。");
                    }
                    member.Birthday = date;
                }
                member.Sex = Personal("sex") ?? member.Sex;
                break;
            case "02":
                var mailAddress = Personal("mailAddress");
                var mailAddress2 = Personal("mailAddress2");
                if (!string.IsNullOrEmpty(mailAddress2) && !string.Equals(mailAddress2, profile.MailAddress2, StringComparison.OrdinalIgnoreCase)
                    && (_state.FindConfirmCode(oneTimeCode) is not { Confirmed: true } subCode
                        || !string.Equals(subCode.MailAddress, mailAddress2, StringComparison.OrdinalIgnoreCase)))
                {
                    return Reply(ServiceWarning, null, "MNAKAMDW0003", "新しいメールアドレスの確認が済んでいません。");
                }
                if (!string.IsNullOrEmpty(mailAddress) && !string.Equals(mailAddress, member.MailAddress, StringComparison.OrdinalIgnoreCase))
                {
                    if (_state.FindMemberByMail(mailAddress) != null)
                    {
                        return Reply(ServiceWarning, null, "MNAKAENI00020", "このメールアドレスは既に登録されています。");
                    }
                    if (_state.FindConfirmCode(oneTimeCode) is not { Confirmed: true } code
                        || !string.Equals(code.MailAddress, mailAddress, StringComparison.OrdinalIgnoreCase))
                    {
                        return Reply(ServiceWarning, null, "MNAKAMDW0003", "新しいメールアドレスの確認が済んでいません。");
                    }
                    _state.UseConfirmedCode(oneTimeCode);
                    member.MailAddress = mailAddress;
                }
                if (mailAddress2 != null)
                {
                    if (mailAddress2 != "") _state.UseConfirmedCode(oneTimeCode);
                    profile.MailAddress2 = mailAddress2;
                }
                member.ZipCode = Personal("zipCode") ?? member.ZipCode;
                member.PhoneNumber = Personal("phoneNumber") ?? member.PhoneNumber;
                break;
            case "11":
                var card = member.Cards.FirstOrDefault(c => string.Equals(c.IDm, (string?)item?["idm"], StringComparison.OrdinalIgnoreCase));
                if (card == null)
                {
                    return Reply(ServiceError, null, "MNAKAMDE0004", "このカードは会員登録されていません。");
                }
                card.SuicaCardName = (string?)item?.SelectToken("userInfo.group.suicaCardName") ?? card.SuicaCardName;
                card.Optimist++;
                break;
            case "21":
                if (!string.Equals(member.Password, Personal("suicaPasswordBefore"), StringComparison.Ordinal))
                {
                    return Reply(ServiceWarning, null, "MNAKAMDW0004", "現在のパスワードが正しくありません。");
                }
                return SetPassword(member, Personal("suicaPasswordAfter"));
            case "22":
                return SetPassword(member, Personal("suicaPasswordAfter"));
            case "31":
                profile.CreditCardExpiredMail = Personal("creditCardExpiredMail") ?? profile.CreditCardExpiredMail;
                profile.PassExpiredMail = Personal("passExpiredMail") ?? profile.PassExpiredMail;
                break;
            case "41":
                if (_state.FindConfirmCode(oneTimeCode) is not { Confirmed: true } confirmed || confirmed.Member != member)
                {
                    return Reply(ServiceError, null, "MNAKAMDE0002", "確認コードの有効期限が切れました。もう一度やり直してください。");
                }
                _state.UseConfirmedCode(oneTimeCode);
                return SetPassword(member, Personal("suicaPasswordAfter"));
            default:
                return Reply(ServiceParameterError, null, "MNAKAMDE0005", "この変更には対応していません。");
        }
        return Reply(Succeeded, null);
    }

    private ApiReply SetPassword(Member member, string? password)
    {
        if (string.IsNullOrEmpty(password))
        {
            return Reply(ServiceWarning, null, "MNAKAMDW0005", "新しいパスワードを入力してください。");
        }
        member.Password = password;
        member.NonPasswordFlg = false;
        return Reply(Succeeded, null);
    }

    #endregion

    #region NAKAEN 仮会員登録

    /// <summary>
    /// NAKAEN01: a temporary registration, by business type: 21 checks that a mail address is
    /// free; 02 signs up (after a confirmed mail code or a common-ID login); 11 a new card with a
    /// first charge for the logged-in member; 12 a new card with a commuter pass on it, sold as
    /// NAKHTK02 10 offered it; 13 a new card that takes over a plastic card's value.
    /// The card itself is issued by NAVASP03. With checkMode only the checks run.
    /// </summary>
    [Api("NAKAEN01")]
    private ApiReply RegistUserInfoTempProcess(JObject request, string? accessToken)
    {
        var item = request.SelectToken("payload.cardList[0]");
        var personal = item?.SelectToken("userInfo.personal");
        var creditCard = RegisteredCard(item?.SelectToken("userInfo.creditCard"));
        var checkMode = (bool?)request.SelectToken("payload.checkMode") == true;
        var suicaCardName = (string?)item?.SelectToken("userInfo.group.suicaCardName");

        switch ((string?)request.SelectToken("header.businessType"))
        {
            case "21":
                return _state.FindMemberByMail((string?)personal?["mailAddress"]) != null
                    ? Reply(ServiceWarning, null, "MNAKAENI00020", "このメールアドレスは既に登録されています。")
                    : Reply(Succeeded, null);

            case "02":
                var mailAddress = (string?)personal?["mailAddress"] ?? "";
                var state = (string?)request.SelectToken("payload.authentication.state");
                var oneTimeCode = (string?)request.SelectToken("payload.authentication.confirmCode.oneTimeCode");
                var verified = !string.IsNullOrEmpty(state)
                    ? _state.Account.EvdenexAccounts.Any(a => a.State == state && string.Equals(a.MailAddress, mailAddress, StringComparison.OrdinalIgnoreCase))
                    : _state.FindConfirmCode(oneTimeCode) is { Confirmed: true, Member: null } code && string.Equals(code.MailAddress, mailAddress, StringComparison.OrdinalIgnoreCase);
                if (!verified)
                {
                    return Reply(ServiceError, null, "MNAKAENE0001", "メールアドレスの確認が済んでいません。");
                }
                if (_state.FindMemberByMail(mailAddress) != null)
                {
                    return Reply(ServiceWarning, null, "MNAKAENI00020", "このメールアドレスは既に登録されています。");
                }
                var password = (string?)personal?["suicaPasswordAfter"];
                DateTime? birthday = DateTime.TryParseExact((string?)personal?["birthday"], "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out var date) ? date : null;
                // A sign-up through the common ID signs in there, so it needs no password of its own.
                if ((string.IsNullOrEmpty(password) && string.IsNullOrEmpty(state)) || birthday == null)
                {
                    return Reply(ServiceWarning, null, "MNAKAENW0003", "会員情報が足りません。");
                }
                if (checkMode) return Reply(Succeeded, null);
                if (string.IsNullOrEmpty(state)) _state.UseConfirmedCode(oneTimeCode);

                var newMember = new Member
                {
                    MailAddress = mailAddress,
                    Password = password ?? "",
                    NonPasswordFlg = string.IsNullOrEmpty(password),
                    LastNameKana = (string?)personal?["lastNameKana"],
                    FirstNameKana = (string?)personal?["firstNameKana"],
                    Birthday = birthday,
                    Sex = (string?)personal?["sex"],
                    ZipCode = (string?)personal?["zipCode"],
                    PhoneNumber = (string?)personal?["phoneNumber"],
                };
                // Whoever signs up has agreed to the terms as they stand.
                foreach (var article in _state.Data.Articles)
                {
                    newMember.AgreedArticles[article.ArticlesId] = article.UpdateDate;
                }
                var signUp = _state.AddTempRegistration(number => new TempRegistration
                {
                    UserNumberTemp = number,
                    NewMember = newMember,
                    SuicaCardName = suicaCardName,
                    CreditCard = creditCard,
                    OneTimeCode = _state.NewOneTimeKey(newMember),
                });
                return Reply(Succeeded, new JObject
                {
                    ["userInfoTemp"] = new JObject { ["userNumberTemp"] = signUp.UserNumberTemp },
                    ["authentication"] = new JObject
                    {
                        ["confirmCode"] = new JObject { ["oneTimeCode"] = signUp.OneTimeCode, ["oneTimeKey"] = _state.NewOneTimeKey(newMember) },
                    },
                });

            case "11":
            case "12":
            case "13":
                var member = _state.MemberOfAccessToken(accessToken);
                if (member == null) return new ApiReply(401, null);
                var isImport = (string?)request.SelectToken("header.businessType") == "13";
                CommuterPass? pass = null;
                if ((string?)request.SelectToken("header.businessType") == "12")
                {
                    var (sale, refusal) = PassSaleOf(PassNewIssue, item?.SelectToken("ticketInfo.ticketFace"), item?.SelectToken("ticketInfo.passRouteInfoList"), new CardPasses(), member);
                    if (refusal != null) return refusal;
                    pass = sale;
                }
                var amount = isImport || pass != null ? 0 : (int?)item?.SelectToken("chargedInfo.chargedAmount") ?? 0;
                if (!isImport)
                {
                    if (pass == null && (amount <= 0 || amount > _state.Account.MaxFirstCharge))
                    {
                        return Reply(ServiceWarning, null, "MNAKAENW0001", "チャージ金額が正しくありません。");
                    }
                    var settlement = item?.SelectToken("settlementInfo");
                    var paid = (string?)settlement?["mode"] switch
                    {
                        "creditCard" => !string.IsNullOrEmpty((string?)settlement?.SelectToken("creditCard.cardNumber")),
                        "googlePay" or "applePay" => !string.IsNullOrEmpty((string?)settlement?["token"]),
                        _ => false,
                    };
                    if (!paid)
                    {
                        return Reply(ServiceWarning, null, "MNAKAENW0002", "お支払い方法が正しくありません。");
                    }
                    if (pass != null) RecordPayment(pass, settlement, null);
                }
                if (checkMode) return Reply(Succeeded, null);
                var registration = _state.AddTempRegistration(number => new TempRegistration
                {
                    UserNumberTemp = number,
                    Member = member,
                    SuicaCardName = suicaCardName,
                    FirstCharge = amount,
                    CreditCard = creditCard,
                    IsImport = isImport,
                    Pass = pass,
                });
                return Reply(Succeeded, new JObject
                {
                    ["userInfoTemp"] = new JObject { ["userNumberTemp"] = registration.UserNumberTemp },
                });

            default:
                return Reply(ServiceParameterError, null, "MNAKAENE0003", "この申込には対応していません。");
        }
    }

    /// <summary>NAKAEN02: the common-ID account the external login page handed back (by its state).</summary>
    [Api("NAKAEN02")]
    private ApiReply GetEvdenexUserInfo(JObject request, string? accessToken)
    {
        var state = (string?)request.SelectToken("payload.authentication.state");
        var account = _state.Account.EvdenexAccounts.FirstOrDefault(a => !string.IsNullOrEmpty(state) && a.State == state);
        if (account == null)
        {
            return Reply(ServiceError, null, "MNAKAENE0004", "共通IDのログインが確認できません。");
        }
        return Reply(Succeeded, new JObject
        {
            ["cardList"] = new JArray(new JObject
            {
                ["userInfo"] = new JObject
                {
                    ["group"] = new JObject { ["suicaType"] = "personalized" },
                    ["personal"] = new JObject
                    {
                        ["lastNameKana"] = account.LastNameKana,
                        ["firstNameKana"] = account.FirstNameKana,
                        ["birthday"] = account.Birthday,
                        ["phoneNumber"] = account.PhoneNumber,
                        ["mailAddress"] = account.MailAddress,
                    },
                },
            }),
        });
    }

    #endregion

    #region NAVASP03 / NAVAME01 カード発行・取込

    /// <summary>
    /// NAVASP03: issues the temporary registration's card (a sign-up's member is created here) and
    /// answers the data the chip writes it with.
    /// </summary>
    [Api("NAVASP03")]
    private ApiReply GetCard(JObject request, string? accessToken)
    {
        var registration = _state.FindTempRegistration((int?)request.SelectToken("payload.userInfoTemp.userNumberTemp"));
        if (registration == null || registration.Issued)
        {
            return Reply(ServiceError, null, "MNAVASPE0003", "発行するカードが見つかりません。");
        }
        if (registration.IsImport && registration.ImportedCard == null)
        {
            return Reply(ServiceError, null, "MNAVASPE0004", "取り込むSuicaの確認が済んでいません。");
        }
        var (_, card, chip) = _state.IssueCard(registration);
        // A moved card's green ticket, gone to its new IDm, goes onto the new chip's green ticket block too.
        var movedGreen = registration.MovedCard == null ? null : _state.Tickets.Cards.FirstOrDefault(c => c.IDm == chip.IDm)?.GreenTicket;
        return Reply(Succeeded, new JObject
        {
            ["issueData"] = new JObject
            {
                ["linkageData"] = LinkageData(chip.IDm, chip.Cid, card.Balance, movedGreen == null ? null : JObject.FromObject(movedGreen)),
                ["otp"] = Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(8)),
                ["cardNumber"] = card.SuicaCardID,
            },
        });
    }

    /// <summary>
    /// NAVAME01: a plastic card to move into the phone, by number and expiry. Business type 03
    /// only checks it; 01 (sign-up, with its one-time code) and 02 bind its value, and the pass it
    /// carries (now in the member's name), to the temporary registration, once.
    /// </summary>
    [Api("NAVAME01")]
    private ApiReply RequestMEChange(JObject request, string? accessToken)
    {
        var suicaId = (string?)request.SelectToken("payload.suicaInfo.suicaID");
        var endDate = (string?)request.SelectToken("payload.suicaInfo.endDate");
        var physical = _state.Account.PhysicalCards.FirstOrDefault(c => c.SuicaID == suicaId && c.EndDate == endDate);
        if (physical == null || physical.MovedToUserNumberTemp != null)
        {
            return Reply(ServiceWarning, null, "MNAVAMEW0001", "入力されたSuicaは取り込めません。番号と有効期限をご確認ください。");
        }
        var businessType = (string?)request.SelectToken("header.businessType");
        if (businessType == "03")
        {
            return Reply(Succeeded, null);
        }
        var registration = _state.FindTempRegistration((int?)request.SelectToken("payload.userInfoTemp.userNumberTemp"));
        if (registration == null || registration.Issued
            || (businessType == "01" && registration.OneTimeCode != (string?)request.SelectToken("payload.dataChangeInfo.oneTimeCodeInfo.oneTimeCode")))
        {
            return Reply(ServiceError, null, "MNAVAMEE0001", "取込の申込が見つかりません。");
        }
        physical.MovedToUserNumberTemp = registration.UserNumberTemp;
        registration.ImportedCard = physical;
        if (physical.Pass is { } pass)
        {
            var holder = registration.Member ?? registration.NewMember!;
            (pass.LastNameKana, pass.FirstNameKana) = (holder.LastNameKana, holder.FirstNameKana);
            registration.Pass = pass;
        }
        return Reply(Succeeded, null);
    }

    #endregion

    #region NAKALG01 ワンタイムキー

    /// <summary>
    /// NAKALG01 business types 50 and 80: logs in with a one-time key from a confirm code or a
    /// sign-up. The chip's cards the request lists bind a card the server issued to the member.
    /// </summary>
    private ApiReply LoginByOneTimeKey(JObject request)
    {
        var member = _state.UseOneTimeKey((string?)request.SelectToken("payload.authentication.confirmCode.oneTimeKey"));
        if (member == null || !_state.Data.Members.Contains(member))
        {
            return Reply(ServiceError, null, "MNAKALGE0005", "ログインの有効期限が切れました。もう一度やり直してください。");
        }
        _state.BindIssuedCards(member, Cards(request));
        var (access, refresh) = _state.StartSession(member);
        return Reply(Succeeded, new JObject
        {
            ["authentication"] = new JObject
            {
                ["login"] = new JObject
                {
                    ["resultCheckPolicy"] = 0,
                    ["groupUserNumber"] = member.GroupUserNumber,
                    ["nonPasswordFlg"] = member.NonPasswordFlg,
                    ["accessToken"] = access,
                    ["refreshToken"] = refresh,
                },
            },
        });
    }

    #endregion

    #region NAVAMC 機種変更

    /// <summary>
    /// NAVAMC01: the logged-in member's cards that can move to this phone, that is every card not
    /// named in the request (those the phone holds already), not cancelled and not already on its
    /// way; each not downloaded here, to be received through the API (dontDownloadAPI). With none,
    /// a warning tells the member so.
    /// </summary>
    [Api("NAVAMC01")]
    private ApiReply GetBeforeChgCardInfo(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var here = Cards(request);
        var list = new JArray(member.Cards
            .Where(c => !string.IsNullOrEmpty(c.IDm) && c.CardCondition != "quit" && !here.Any(h => string.Equals(h.IDm, c.IDm, StringComparison.OrdinalIgnoreCase) && h.Cid == c.Cid))
            .Select(c => new JObject
            {
                ["idm"] = c.IDm,
                ["cid"] = c.Cid,
                ["userInfo"] = new JObject
                {
                    ["userNumber"] = c.UserNumber,
                    ["group"] = new JObject { ["suicaCardName"] = c.SuicaCardName, ["optimist"] = c.Optimist.ToString() },
                },
                ["modelChangeInfo"] = new JObject
                {
                    ["firstTimeFlg"] = true,
                    ["cardStatusCode"] = c.CardCondition == "available" ? "0000" : "Z100",
                    ["walletLinkStatus"] = "dontDownloadAPI",
                    ["suicaType"] = SuicaTypeCode(c),
                    ["sfBalance"] = c.Balance,
                    // false: the balance is the one the server holds (true shows it as undecided).
                    ["sfBalanceFlg"] = false,
                },
            }));
        if (list.Count == 0)
        {
            return Reply(ServiceWarning, null, "MNAVAMCW0002", "この端末で受け取れるSuicaはありません。");
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    private static readonly string[] SuicaTypes =
        { "anonymous", "personalized", "commuterPass1", "commuterPass2", "commuterPassGreen1", "commuterPassGreen2", "commuterPassShinkansen1", "commuterPassShinkansen2" };

    /// <summary>NAVAMC01's card type code: the number of the card's type (NAIQCI01's names, in order), "2" for a personalized card holding a pass.</summary>
    private string SuicaTypeCode(MemberCard card) =>
        card.SuicaType == "personalized" && _state.PassesOf(card.IDm).Pass != null ? "2" : Array.IndexOf(SuicaTypes, card.SuicaType).ToString();

    /// <summary>
    /// NAVAMC02: starts moving the card the request flags as chosen (selectionCardFlg); it must be
    /// the member's and unchanged since it was listed (optimist). The card is issued onto the new
    /// chip by NAVASP03 with the temporary registration number answered here.
    /// </summary>
    [Api("NAVAMC02")]
    private ApiReply RequestSpModelChg(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);

        var chosen = (request.SelectToken("payload.cardList") as JArray)?
            .FirstOrDefault(c => (bool?)c.SelectToken("modelChangeInfo.selectionCardFlg") == true);
        var card = member.Cards.FirstOrDefault(c => !string.IsNullOrEmpty(c.IDm)
            && string.Equals(c.IDm, (string?)chosen?["idm"], StringComparison.OrdinalIgnoreCase) && c.Cid == (string?)chosen?["cid"]);
        if (card == null)
        {
            return Reply(ServiceError, null, "MNAVAMCE0001", "移行するSuicaが見つかりません。");
        }
        if ((string?)chosen!.SelectToken("userInfo.group.optimist") != card.Optimist.ToString())
        {
            return Reply(ServiceWarning, null, "MNAVAMCW0001", "Suicaの情報が更新されています。もう一度やり直してください。");
        }
        var registration = _state.AddTempRegistration(number => new TempRegistration
        {
            UserNumberTemp = number,
            Member = member,
            MovedCard = card,
            SuicaCardName = card.SuicaCardName,
        });
        return Reply(Succeeded, new JObject
        {
            ["userInfoTemp"] = new JObject { ["userNumberTemp"] = registration.UserNumberTemp },
        });
    }

    #endregion

    private Member? CardMember(JObject request) =>
        Cards(request).Select(c => _state.FindCardByIDm(c.IDm)?.member).FirstOrDefault(m => m != null);

    /// <summary>"member@example.jp" shows as "me****@example.jp".</summary>
    private static string? MaskMailAddress(string? mailAddress)
    {
        if (string.IsNullOrEmpty(mailAddress)) return mailAddress;
        var at = mailAddress.IndexOf('@');
        var local = at < 0 ? mailAddress : mailAddress[..at];
        return local[..Math.Min(2, local.Length)] + "****" + (at < 0 ? "" : mailAddress[at..]);
    }

    private RegisteredCreditCard? RegisteredCard(JToken? creditCard) =>
        string.IsNullOrEmpty((string?)creditCard?["cardNumber"]) ? null : new RegisteredCreditCard
        {
            BrandType = (string?)creditCard!["brandType"],
            TokenVersion = (string?)creditCard["tokenVersion"],
            CardNumber = (string?)creditCard["cardNumber"],
            CardPeriod = (string?)creditCard["cardPeriod"],
            CardType = CardTypeOf((string?)creditCard["cardNumber"]),
        };

    private static JObject CreditCardJson(RegisteredCreditCard creditCard) => new()
    {
        ["brandType"] = creditCard.BrandType,
        ["tokenVersion"] = creditCard.TokenVersion,
        ["cardNumber"] = creditCard.CardNumber,
        ["cardPeriod"] = creditCard.CardPeriod,
        ["cardType"] = creditCard.CardType,
    };
}
