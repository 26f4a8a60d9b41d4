// Stand-in for the app's web API server: answers each request by its JSON header.apiID from the
// state it keeps, in the request and response shapes of MobileSuicaNGAPI (MobileSuicaNGAPI).
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>One answer: the HTTP status and, for 200, the JSON body.</summary>
public record ApiReply(int StatusCode, JObject? Body);

/// <summary>Marks a handler of ApiHandlers (in any of its partial files) as the answer to one apiID.</summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class ApiAttribute(string apiId) : Attribute
{
    public string ApiId { get; } = apiId;
}

public partial class ApiHandlers
{
    public const string Succeeded = "0000";
    /// <summary>
    /// 業務共通: 警告. The request was refused for a reason the member can fix (wrong password); the
    /// client raises 2xxx as WebApiWarningException, whose message the screen shows.
    /// </summary>
    public const string ServiceWarning = "2300";
    /// <summary>業務共通: エラー. The request cannot be served (unknown card, spent token).</summary>
    public const string ServiceError = "3300";
    /// <summary>業務共通: パラメータエラー. The request is malformed or asks for what this server does not do.</summary>
    public const string ServiceParameterError = "3301";

    private readonly ServerState _state;
    private readonly Dictionary<string, Func<JObject, string?, ApiReply>> _apis;

    public ApiHandlers(ServerState state)
    {
        _state = state;
        _apis = new()
        {
            ["NAVASP01"] = GetAppStartUpInfo,
            ["NAVASP04"] = JudgeCard,
            ["NAVASP05"] = MigrateCard,
            ["NACMSB19"] = GetDerFile,
            ["NAKALG01"] = Login,
            ["NAKALG02"] = GetAccessToken,
            ["NAIQCI01"] = GetSuicaCardInfo,
            ["NACMSB18"] = UpdatePnsId,
            ["NACMSB20"] = UpdateAgreement,
        };
        foreach (var method in typeof(ApiHandlers).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
        {
            foreach (var api in method.GetCustomAttributes<ApiAttribute>())
            {
                // Add: two handlers for one API fail loudly instead of one hiding the other.
                _apis.Add(api.ApiId, method.CreateDelegate<Func<JObject, string?, ApiReply>>(this));
            }
        }
    }

    public IEnumerable<string> ApiIds => _apis.Keys;

    /// <summary>
    /// Answers one request body. accessToken is the token the client sent (null when none).
    /// An unknown apiID answers 404; a call that needs a session and has none answers 401.
    /// </summary>
    public ApiReply Handle(JObject request, string? accessToken)
    {
        var apiId = (string?)request.SelectToken("header.apiID");
        if (apiId == null || !_apis.TryGetValue(apiId, out var api))
        {
            return new ApiReply(404, null);
        }
        return _state.Locked(() => api(request, accessToken));
    }

    #region NAVASP 起動・移行

    /// <summary>NAVASP01: which screen the app starts on, for the cards on the chip.</summary>
    private ApiReply GetAppStartUpInfo(JObject request, string? accessToken)
    {
        var cards = Cards(request);
        var others = cards.Where(c => _state.IsOtherIssuerCard(c.IDm, c.Cid)).ToList();
        var owner = cards.Select(c => _state.FindCardByIDm(c.IDm)).FirstOrDefault(found => found != null);

        var startupInfo = new JObject
        {
            // A card a member holds starts at login (at the main screen when the app asks in that
            // member's session), or once, after the member went to link the
            // account to the common ID, at the inquiry code; a phone with no card of ours (a new
            // phone, or only other issuers' cards) at the first-login screen (sign up, log in or
            // move cards); a card no member holds (left by an older app, or moved to another
            // phone) cannot be used: the splash moves or deletes a card an older app left.
            ["screenID"] = owner is { } linking && _state.CommonIdLinkStarted.Remove(linking.member) ? "AccountRestoreMF"
                : owner != null ? (_state.MemberOfAccessToken(accessToken) == owner.Value.member ? "Main" : "Login") : cards.Count == others.Count ? "NotSuicaCard" : "NotAvailable",
            // 1 (切替済) when the member's common-ID account is linked to them, else 0 (not linked).
            ["evdeNexLinkState"] = owner != null && _state.Account.EvdenexAccounts.Any(a => a.GroupUserNumber == owner.Value.member.GroupUserNumber) ? 1 : 0,
            ["cardAddDeterFlag"] = false,
        };
        if ((string?)startupInfo["screenID"] == "Main" && MerchantStart(request, owner!.Value.member) is { } merchant)
        {
            // A merchant's link opens the app in the member's session: its start, with the ID it names.
            startupInfo["screenID"] = merchant.screenID;
            startupInfo["screenParam"] = merchant.screenParam;
        }
        if (owner is { } o)
        {
            var pending = _state.PendingArticles(o.member);
            startupInfo["articlesDisplayFlag"] = pending.Count > 0;
            startupInfo["articlesInformation"] = JArray.FromObject(pending);
        }
        else
        {
            startupInfo["articlesDisplayFlag"] = false;
        }

        return Reply(Succeeded, new JObject
        {
            ["startupInfo"] = startupInfo,
            ["cardList"] = new JArray(others.Select(c => new JObject { ["idm"] = c.IDm, ["cid"] = c.Cid })),
        });
    }

    /// <summary>NAVASP04: whether a card left on the phone by an older app can be moved.</summary>
    private ApiReply JudgeCard(JObject request, string? accessToken)
    {
        var idm = (string?)request.SelectToken("payload.issueData.idm");
        var found = _state.FindCardByIDm(idm);
        string result;
        if (found == null)
        {
            // Nobody holds this card: it can only be deleted from the chip.
            result = "deleteLegacyCard";
        }
        else if (found.Value.card.MigrationPending)
        {
            result = "unfinishedCard";
        }
        else
        {
            result = "migrateCard";
        }
        return Reply(Succeeded, new JObject
        {
            ["issueData"] = new JObject { ["judgeCardResult"] = result, ["linkageData"] = LinkageData(idm, found?.card.Cid, found?.card.Balance ?? 0) },
        });
    }

    /// <summary>NAVASP05: starts moving a member's card onto this phone's chip.</summary>
    private ApiReply MigrateCard(JObject request, string? accessToken)
    {
        var idm = (string?)request.SelectToken("payload.issueData.idm");
        if (_state.FindCardByIDm(idm) is not { } found)
        {
            return Reply(ServiceError, null, "MNAVASPE0001", "移行対象のカードが見つかりません。");
        }
        found.card.MigrationPending = true;
        found.card.Optimist++;
        return Reply(Succeeded, new JObject
        {
            ["issueData"] = new JObject
            {
                ["linkageData"] = LinkageData(idm, found.card.Cid, found.card.Balance),
                ["otp"] = Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(8)),
                ["cardNumber"] = found.card.SuicaCardID,
            },
        }, optimist: found.card.Optimist);
    }

    /// <summary>
    /// The linkage data the chip issues a card from (format in the README): its IDm, CID and
    /// balance, and the green ticket block of the green ticket it holds, if given.
    /// </summary>
    private static string LinkageData(string? idm, string? cid, int balance, JObject? greenTicket = null)
    {
        var linkage = new JObject { ["idm"] = idm, ["cid"] = cid, ["balance"] = balance };
        if (greenTicket != null) AddGreenBlock(linkage, greenTicket);
        return linkage.ToString(Newtonsoft.Json.Formatting.None);
    }

    #endregion

    #region NACMSB 共通

    /// <summary>NACMSB19: the app's signing certificate as the server knows it.</summary>
    private ApiReply GetDerFile(JObject request, string? accessToken)
    {
        var der = _state.Data.DerFile;
        return Reply(Succeeded, new JObject
        {
            ["derFile"] = der.Content,
            ["fingerprint"] = der.Fingerprint,
            ["serialNumber"] = der.SerialNumber,
        });
    }

    /// <summary>NACMSB18: keeps the phone's push-notification handle for the member.</summary>
    private ApiReply UpdatePnsId(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);
        member.PnsId = (string?)request.SelectToken("payload.deviceInformation.pnsid");
        return Reply(Succeeded, null);
    }

    /// <summary>NACMSB20: records that the card's member agreed to an article's version.</summary>
    private ApiReply UpdateAgreement(JObject request, string? accessToken)
    {
        // Agreement comes before login, so the member is found by the card, not by a session.
        var found = Cards(request).Select(c => _state.FindCardByIDm(c.IDm)).FirstOrDefault(f => f != null);
        var articlesId = (int?)request.SelectToken("payload.articlesInformation.articlesId");
        var article = _state.Data.Articles.FirstOrDefault(a => a.ArticlesId == articlesId);
        if (found == null || article == null)
        {
            return Reply(ServiceParameterError, null, "MNACMSBE0020", "同意する規約が見つかりません。");
        }
        found.Value.member.AgreedArticles[article.ArticlesId] = article.UpdateDate;
        return Reply(Succeeded, null);
    }

    #endregion

    #region NAKALG ログイン

    /// <summary>
    /// NAKALG01: logs a member in by the card's password (business type 10) or by mail address
    /// and password (40). A wrong password answers ServiceWarning with the message to show.
    /// </summary>
    private ApiReply Login(JObject request, string? accessToken)
    {
        var businessType = (string?)request.SelectToken("header.businessType");
        var auth = request.SelectToken("payload.authentication");
        Member? member;
        string? password;
        switch (businessType)
        {
            case "10":
                member = Cards(request).Select(c => _state.FindCardByIDm(c.IDm)?.member).FirstOrDefault(m => m != null);
                password = (string?)auth?.SelectToken("suicaOwnerAuthParam.suicaKeyPassword");
                break;
            case "40":
                member = _state.FindMemberByMail((string?)auth?.SelectToken("suicaKeyOwnerAuthMode1.mailAddress"));
                password = (string?)auth?.SelectToken("suicaKeyOwnerAuthMode2.suicaKeyPassword");
                break;
            case "50":
            case "80":
                return LoginByOneTimeKey(request);
            default:
                return Reply(ServiceParameterError, null, "MNAKALGE0002", "このログイン方法には対応していません。");
        }

        if (member == null)
        {
            return Reply(ServiceError, null, "MNAKALGE0001", "このカードは会員登録されていません。");
        }
        if (!string.Equals(member.Password, password, StringComparison.Ordinal))
        {
            return Reply(ServiceWarning, null, "MNAKALGW0001", "パスワードが正しくありません。");
        }

        foreach (var card in member.Cards)
        {
            card.MigrationPending = false;
        }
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

    /// <summary>NAKALG02: swaps a refresh token (for one of the member's cards) for a new session.</summary>
    private ApiReply GetAccessToken(JObject request, string? accessToken)
    {
        var refreshToken = (string?)request.SelectToken("payload.authentication.login.refreshToken");
        var refreshed = _state.Refresh(refreshToken);
        if (refreshed == null)
        {
            return Reply(ServiceError, null, "MNAKALGE0003", "ログインの有効期限が切れました。再度ログインしてください。");
        }
        var (member, access, refresh) = refreshed.Value;
        var idms = Cards(request).Select(c => c.IDm).ToList();
        if (idms.Count > 0 && !idms.Any(idm => member.Cards.Any(c => string.Equals(c.IDm, idm, StringComparison.OrdinalIgnoreCase))))
        {
            return Reply(ServiceError, null, "MNAKALGE0004", "このカードは会員登録されていません。");
        }
        return Reply(Succeeded, new JObject
        {
            ["authentication"] = new JObject
            {
                ["login"] = new JObject { ["accessToken"] = access, ["refreshToken"] = refresh },
            },
        });
    }

    #endregion

    #region NAIQCI 照会

    /// <summary>
    /// NAIQCI01: the logged-in member's cards (those asked for, or all when none is named), with
    /// the parts the target list asks for ("*" for all).
    /// </summary>
    private ApiReply GetSuicaCardInfo(JObject request, string? accessToken)
    {
        var member = _state.MemberOfAccessToken(accessToken);
        if (member == null) return new ApiReply(401, null);
        _state.BindIssuedCards(member, Cards(request));

        var targets = (request.SelectToken("payload.target") as JArray)?.Select(t => (string?)t).ToHashSet() ?? new HashSet<string?>();
        bool Wants(string target) => targets.Count == 0 || targets.Contains("*") || targets.Contains(target);

        var asked = Cards(request);
        var cards = member.Cards.Where(c => asked.Count == 0 || asked.Any(a => string.Equals(a.IDm, c.IDm, StringComparison.OrdinalIgnoreCase) || a.Cid == c.Cid));

        var list = new JArray();
        foreach (var card in cards)
        {
            var item = new JObject
            {
                ["idm"] = card.IDm,
                ["cid"] = card.Cid,
                ["cardCondition"] = card.CardCondition,
                ["unfinishedState"] = card.MigrationPending ? "unfinished" : _state.UnfinishedStateOf(card),
                ["concurrencyControlInfo"] = new JObject { ["optimist"] = card.Optimist.ToString() },
            };
            if (Wants("user"))
            {
                item["userInfo"] = new JObject
                {
                    ["userNumber"] = card.UserNumber,
                    ["suicaCardID"] = card.SuicaCardID,
                    ["group"] = new JObject
                    {
                        ["groupUserNumber"] = member.GroupUserNumber,
                        ["suicaCardName"] = card.SuicaCardName,
                        ["suicaType"] = card.SuicaType,
                    },
                    ["personal"] = new JObject
                    {
                        ["lastNameKana"] = member.LastNameKana,
                        ["firstNameKana"] = member.FirstNameKana,
                        ["birthday"] = member.Birthday,
                        ["sex"] = member.Sex,
                        ["zipCode"] = member.ZipCode,
                        ["phoneNumber"] = member.PhoneNumber,
                        ["mailAddress"] = member.MailAddress,
                    },
                    ["status"] = new JObject
                    {
                        ["generalInfoPermit"] = true,
                        ["creditCardRegistered"] = card.CreditCardRegistered,
                        ["viewExpressStatus"] = _state.MoneyCardOf(card).ViewExpressStatus,
                        ["autoChargeStatus"] = card.AutoChargeStatus,
                    },
                };
                if (_state.CreditCardOf(card) is { } creditCard)
                {
                    // The card's credit card, its number masked to the last four digits.
                    item["userInfo"]!["creditCard"] = CreditCardJson(creditCard);
                    item["userInfo"]!["creditCard"]!["cardNumber"] = MaskedCardNumber(creditCard.CardNumber);
                }
            }
            if (Wants("commuterPass"))
            {
                item["commuterPassInfo"] = CardCommuterPassInfo(card.IDm);
            }
            if (Wants("bannerList"))
            {
                item["bannerList"] = new JArray(_state.BannersOf(card).Concat(_state.RecoveryBannersOf(card)));
            }
            AddCardTickets(item, card);
            AddCardFaces(item, card);
            list.Add(item);
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }

    /// <summary>The card's tickets, for the partial file that keeps them.</summary>
    partial void AddCardTickets(JObject item, MemberCard card);

    /// <summary>The card face designs offered and the card's own, for the partial file that keeps them.</summary>
    partial void AddCardFaces(JObject item, MemberCard card);

    #endregion

    /// <summary>A credit card's number as the server shows it: its last four digits.</summary>
    private static string? MaskedCardNumber(string? cardNumber) => cardNumber?[^Math.Min(4, cardNumber.Length)..];

    private static List<CardKey> Cards(JObject request) =>
        (request.SelectToken("payload.cardList") as JArray)?
            .Select(c => new CardKey { IDm = (string?)c["idm"] ?? "", Cid = (string?)c["cid"] ?? "" })
            .ToList() ?? new List<CardKey>();

    private static ApiReply Reply(string resultCode, JObject? payload, string messageId = "", string message = "", int optimist = 0)
    {
        var body = new JObject
        {
            ["header"] = new JObject
            {
                ["resultCode"] = resultCode,
                ["messageID"] = messageId,
                ["message"] = message,
                ["optimist"] = optimist.ToString(),
            },
        };
        if (payload != null)
        {
            body["payload"] = payload;
        }
        return new ApiReply(200, body);
    }
}
