/*
 * Keeps a mock wallet of cards in memory, backed by two JSON files: a property file whose "Felica"
 * object sets device, secure-element and partial card settings, and a wallet file holding an array
 * of card objects. LoadAsync reads the property file first and then the wallet file. Cards change
 * only in memory through the add, remove, issue, update and write methods until SaveAsync writes
 * the whole list back. ParseCard and CardToJson convert between Card objects and the wallet file's
 * lowercase keys, and WriteCardAsync uses both to merge new values into a card. A missing file or
 * key falls back to a default rather than failing.
 */
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text;

namespace MFCBindingLibrary.Services.Mock;

public class JsonWallet
{
    /// <summary>
    /// Serves both as the key read from the property file and as the default value of ServiceId.
    /// </summary>
    private const string SERVICE_ID = "ServiceId";
    private const string WALLET_APP_ID = "WalletJsonAppId";

    /// <summary>
    /// These initial values apply only while no "Felica" object has been parsed. Once ParseFelica
    /// runs, a missing key takes ParseFelica's default instead, which differs for MfiClientVersion
    /// ("3.2.0"), DefaultIDm and the SeInfo fields (empty strings).
    /// </summary>
    public bool IsFelicaSupported { get; set; } = true;
    public string MfcVersion { get; set; } = "3.0.0";
    public string MfiClientVersion { get; set; } = "3.5.0";
    public string ServiceId { get; set; } = SERVICE_ID;
    public string WalletAppId { get; set; } = WALLET_APP_ID;
    public string DefaultIDm { get; set; } = "1234123412341234";
    public string PlatformType { get; set; } = "TestPlatForm";
    public string SepId { get; set; } = "123456";
    public string SeId { get; set; } = "1234567890123456";
    public string SeType { get; set; } = "10";

    /// <summary>
    /// Stays 0 until a property file with a "Felica" object is parsed; from then on it defaults to
    /// 1 when the key is absent.
    /// </summary>
    public int IdentifyService { get; set; }

    /// <summary>
    /// LoadWalletJsonAsync replaces this list wholesale. CardList hands out the same instance, so a
    /// caller holding it keeps the old list after a reload.
    /// </summary>
    private List<Card> _cardList = [];
    public List<Card> CardList => _cardList;

    /// <summary>
    /// Filled only by ParseFelica, which appends one entry per object in the property file's
    /// LocalPartialCardInfo array. It is never written by SaveAsync.
    /// </summary>
    private List<LocalPartialCardInfo> _localPartialCardInfo = [];
    public List<LocalPartialCardInfo> LocalPartialCardInfoList => _localPartialCardInfo;

    private IMFILogger MfiLogger { get; }
    private string PropertyJsonFilePath { get; }
    private string WalletJsonFilePath { get; }

    /// <summary>
    /// Either path may be empty. LoadAsync then skips that file and keeps the defaults.
    /// </summary>
    public JsonWallet(string propertyJsonFilePath, string walletJsonFilePath, IMFILogger logger)
    {
        PropertyJsonFilePath = propertyJsonFilePath;
        WalletJsonFilePath = walletJsonFilePath;
        MfiLogger = logger;
    }

    /// <summary>
    /// The &amp;&amp; short-circuits, so the wallet file is read only after the property file
    /// succeeds. Any exception, such as malformed JSON, a bad number or an unknown CardPosition
    /// name in the property file, yields false. Bad card entries do not fail the load, because
    /// ParseCard catches its own errors and they are dropped.
    /// </summary>
    public async Task<bool> LoadAsync()
    {
        try
        {
            if (await LoadPropertyJsonAsync() && await LoadWalletJsonAsync())
                return true;
        }
        catch (Exception)
        {
        }

        return false;
    }

    /// <summary>
    /// Writes only the card list. Settings from the property file and the partial card infos are
    /// not saved. Any I/O or path exception yields false.
    /// </summary>
    public async Task<bool> SaveAsync()
    {
        try
        {
            if (await SaveWalletJsonAsync())
                return true;
        }
        catch (Exception)
        {
        }

        return false;
    }

    /// <summary>
    /// The first card whose Cid compares equal wins if cids repeat. A null cid matches a card with
    /// a null Cid, since string.Compare treats two nulls as equal.
    /// </summary>
    public async Task<Card?> FindCardAsync(string cid)
    {
        var exist = _cardList?.FirstOrDefault(c => string.Compare(cid, c.Cid) == 0);
        return await Task.FromResult(exist);
    }

    /// <summary>
    /// A card whose cid is new is appended. A different instance with an existing cid takes the old
    /// card's place, and passing the stored instance itself changes nothing.
    /// </summary>
    public async Task<Card?> AddCardAsync(Card card)
    {
        if (card == null)
        {
            throw new ArgumentException("card is null.");
        }

        var exist = await FindCardAsync(card.Cid);
        if (exist == null)
        {
            _cardList.Add(card);
        }
        else if (card != exist)
        {
            // Inserting before removing keeps the position. Example: [A,B,C] with B' for B's cid
            // gives [A,B',B,C] after Insert, then [A,B',C] after Remove. Remove matches by
            // reference, since Card does not override Equals, so it drops B and not B'.
            var index = _cardList.IndexOf(exist);
            _cardList.Insert(index, card);
            _cardList.Remove(exist);
        }

        return await Task.FromResult(card);
    }

    public async Task<Card?> RemoveCardAsync(string cid)
    {
        var exist = await FindCardAsync(cid);
        if (exist != null)
        {
            _cardList.Remove(exist);
        }

        return await Task.FromResult(exist);
    }

    /// <summary>
    /// Builds an active foreground card with empty history and the wallet's current ServiceId and
    /// WalletAppId, then stores it through AddCardAsync. A card already holding this cid is
    /// therefore replaced, keeping its position.
    /// </summary>
    public async Task<Card?> IssueNewCardAsync(string idm, string cid, int amount)
    {
        var propertyInfo = new CardProperty
        {
            Cid = cid,
            TransitBalance = amount,
            IsInStation = false,
            IsInBulletTrainStation = false,
            IsGreenCarTicketUsed = false,
            GreenSaleInfo = "00000000000000000000",
            IsBalanceAllowedForCommute = true,
            IsLowBalanceGateNotificationEnabled = true,
            IsTouchDeGoShinkansenEnabled = false,
            NegaState = false,
        };
        var historyInfo = new CardHistory()
        {
            Cid = cid,
            HistoryDataList = [],
        };
        var cardInfo = new Card
        {
            IDm = idm,
            Cid = cid,
            ServiceId = ServiceId,
            CardPosition = eCardPosition.positionForeground,
            CardStatus = eCardStatus.statusActive,
            Task = eCardTask.taskIssue,
            ReissuePossibility = true,
            WalletAppId = WalletAppId,
            SpStatus = eCardSpStatus.spStatusUnknown,
            Property = propertyInfo,
            History = historyInfo,
        };

        return await AddCardAsync(cardInfo);
    }

    /// <summary>
    /// Changes the stored card in place. It returns null when no card has the cid, and leaves the
    /// card untouched when it has no Property.
    /// </summary>
    public async Task<Card?> UpdateBalanceAsync(string cid, int balance)
    {
        var exist = await FindCardAsync(cid);
        if (exist?.Property != null)
        {
            exist.Property.TransitBalance = balance;
        }
        return exist;
    }

    /// <summary>
    /// Writes onto the card the values the issuer's server gave, named by the wallet file's keys;
    /// what they leave out, and the card's own idm and cid, stay. Null when no card has the cid.
    /// The change stays in memory until SaveAsync runs.
    /// </summary>
    public async Task<Card?> WriteCardAsync(string? cid, JObject values)
    {
        var exist = await FindCardAsync(cid);
        if (exist == null)
        {
            return null;
        }

        // Going through the file form lets values use the same keys as the wallet file. With
        // Merge's default settings, scalars in values replace existing ones, null values are
        // ignored, and an array is appended to an existing array under the same key rather than
        // replacing it.
        var json = CardToJson(exist);
        json.Merge(values);
        // Restoring these after the merge keeps values from renaming the card, so it stays
        // findable by the same cid.
        json["idm"] = exist.IDm;
        json["cid"] = exist.Cid;
        // ParseCard yields null on any parse error, such as an enum name that does not exist or a
        // non-boolean flag, and also when the merged object has a "#" key.
        var card = ParseCard(json) ?? throw new ArgumentException($"The card cannot hold the values written. (cid:{cid})");
        // WalletAppId is not part of the file form, so without this copy the new card would lose
        // it.
        card.WalletAppId = exist.WalletAppId;
        // Swaps the new object into the old slot by reference, so the list order is kept.
        _cardList[_cardList.IndexOf(exist)] = card;
        return card;
    }

    private async Task<bool> LoadPropertyJsonAsync()
    {
        // A missing or unnamed file is not an error; the method still returns true and the
        // defaults stay.
        if (!string.IsNullOrEmpty(PropertyJsonFilePath) && File.Exists(PropertyJsonFilePath))
        {
            using (var file = File.OpenRead(PropertyJsonFilePath))
            using (var reader = new StreamReader(file, Encoding.UTF8))
            {
                var allText = await reader.ReadToEndAsync();
                // Throws unless the text is a JSON object; LoadAsync turns that into false.
                var propJson = JObject.Parse(allText);
                if (propJson != null)
                {
                    if (propJson.ContainsKey("Felica"))
                    {
                        var json = propJson["Felica"];
                        if (json is JObject felicaObj)
                        {
                            ParseFelica(felicaObj);
                        }
                    }
                }
            }
        }

        return true;
    }

    private async Task<bool> LoadWalletJsonAsync()
    {
        if (!string.IsNullOrEmpty(WalletJsonFilePath) && File.Exists(WalletJsonFilePath))
        {
            using (var file = File.OpenRead(WalletJsonFilePath))
            using (var reader = new StreamReader(file, Encoding.UTF8))
            {
                var allText = await reader.ReadToEndAsync();
                // The top level must be an array. Non-object elements, entries that fail to parse
                // and entries carrying a "#" key are dropped silently. Loaded cards have no
                // WalletAppId, because ParseCard does not set it.
                var walletJson = JArray.Parse(allText);
                _cardList = walletJson.OfType<JObject>()
                    .Select(this.ParseCard)
                    .Where(x => x != null)
                    .ToList();
            }
        }

        return true;
    }

    private async Task<bool> SaveWalletJsonAsync()
    {
        // Creates the parent folder when it is missing, so a first save to a new location works.
        var directory = Path.GetDirectoryName(WalletJsonFilePath);
        if (!Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory!);
        }

        using (var file = File.OpenWrite(WalletJsonFilePath))
        {
            var jArray = new JArray();
            _cardList.Select(this.CardToJson).ToList().ForEach(jArray.Add);
            var output = jArray.ToString(Formatting.Indented);
            var outputBytes = System.Text.Encoding.UTF8.GetBytes(output);
            await file.WriteAsync(outputBytes, 0, outputBytes.Length);

            // OpenWrite does not truncate. Without this, writing 300 bytes over a 500-byte file
            // would leave 200 stale bytes and invalid JSON.
            file.SetLength(outputBytes.Length);
        }

        return true;
    }

    private void ParseFelica(JObject felicaObj)
    {
        // ToObject throws on a value of the wrong type, such as text for IdentifyService. The
        // exception escapes to LoadAsync, which then fails.
        IdentifyService = felicaObj["IdentifyService"]?.ToObject<int>() ?? 1;
        IsFelicaSupported = felicaObj["IsFelicaSupported"]?.ToObject<bool>() ?? true;
        MfcVersion = felicaObj["MfcVersion"]?.ToString() ?? "3.0.0";
        MfiClientVersion = felicaObj["MfiClientVersion"]?.ToString() ?? "3.2.0";
        ServiceId = felicaObj[$"{SERVICE_ID}"]?.ToString() ?? SERVICE_ID;
        WalletAppId = felicaObj["WalletAppId"]?.ToString() ?? WALLET_APP_ID;
        DefaultIDm = felicaObj["DefaultIDm"]?.ToString() ?? "";

        if (felicaObj.ContainsKey("SeInfo"))
        {
            var seInfo = felicaObj["SeInfo"];
            // Keys missing inside SeInfo become empty strings, not the initial property values.
            // Without SeInfo, all four SE fields keep their current values.
            PlatformType = seInfo["PlatformType"]?.ToString() ?? "";
            SeId = seInfo["SeId"]?.ToString() ?? "";
            SepId = seInfo["SepId"]?.ToString() ?? "";
            SeType = seInfo["SeType"]?.ToString() ?? "";
        }

        if (felicaObj.ContainsKey("LocalPartialCardInfo"))
        {
            var lpcArray = felicaObj["LocalPartialCardInfo"] as JArray;
            if (lpcArray != null)
            {
                foreach (var lpcInfo in lpcArray.OfType<JObject>())
                {
                    var cardPosition = eCardPosition.positionForeground;
                    if (lpcInfo.ContainsKey("CardPosition"))
                    {
                        // Enum.Parse takes a member name or number, is case-sensitive, and throws
                        // on an unknown name, which aborts the whole load.
                        cardPosition = (eCardPosition)Enum.Parse(typeof(eCardPosition), lpcInfo["CardPosition"]?.ToString()!);
                    }
                    var cid = lpcInfo["Cid"]?.ToString() ?? "";
                    var idm = lpcInfo["IDm"]?.ToString() ?? "";
                    var serviceId = lpcInfo[$"{SERVICE_ID}"]?.ToString() ?? "";

                    _localPartialCardInfo.Add(new LocalPartialCardInfo
                    {
                        CardPosition = cardPosition,
                        Cid = cid,
                        IDm = idm,
                        ServiceId = serviceId,
                    });

                }
            }
        }
    }

    private Card? ParseCard(JObject json)
    {
        Card? card;
        try
        {
            if (json == null)
            {
                return null;
            }

            // Any object with a "#" key yields null, so LoadWalletJsonAsync drops it and
            // WriteCardAsync throws for it.
            if (json.ContainsKey("#"))
            {
                return null;
            }

            var idm = json["idm"]?.ToString() ?? "";
            var cid = json["cid"]?.ToString() ?? "";
            var serviceId = json["serviceId"]?.ToString() ?? "";

            var wCardPosition = eCardPosition.positionForeground;
            var wCardStatus = eCardStatus.statusActive;
            var wTask = eCardTask.taskNone;
            var wReissuePossibility = true;
            var wSpStatus = eCardSpStatus.spStatusUnknown;
            if (json.ContainsKey("cardPosition"))
            {
                // Names as written by CardToJson parse back here. An unknown name throws and is
                // caught below, dropping the card.
                wCardPosition = (eCardPosition)Enum.Parse(typeof(eCardPosition), json["cardPosition"]?.ToString()!);
            }
            if (json.ContainsKey("cardStatus"))
            {
                wCardStatus = (eCardStatus)Enum.Parse(typeof(eCardStatus), json["cardStatus"]?.ToString()!);
            }
            if (json.ContainsKey("task"))
            {
                wTask = (eCardTask)Enum.Parse(typeof(eCardTask), json["task"]?.ToString()!);
            }
            if (json.ContainsKey("reissuePossibility"))
            {
                wReissuePossibility = json["reissuePossibility"]!.ToObject<bool>();
            }
            if (json.ContainsKey("spStatus"))
            {
                wSpStatus = (eCardSpStatus)Enum.Parse(typeof(eCardSpStatus), json["spStatus"]?.ToString()!);
            }

            // Balance is read as a decimal, and a missing key means 0.
            var balance = json["balance"]?.ToObject<decimal>() ?? 0M;
            var inStation = json["punchingStateLocal"]?.ToObject<bool>() ?? false;
            var inBullet = json["punchingStateBullet"]?.ToObject<bool>() ?? false;
            var inGreen = json["punchingStateGreen"]?.ToObject<bool>() ?? false;
            var negaState = json["negaState"]?.ToObject<bool>() ?? false;
            var isBalanceAllowedForCommute = json["isBalanceAllowedForCommute"]?.ToObject<bool>() ?? true;
            var isLowBalanceGateNotificationEnabled = json["isLowBalanceGateNotificationEnabled"]?.ToObject<bool>() ?? true;
            var isTouchDeGoShinkansenEnabled = json["isTouchDeGoShinkansenEnabled"]?.ToObject<bool>() ?? false;
            var greenSaleInfo = json["greenSaleInfo"]?.ToString();

            // An unparsable date leaves LastUseDateTime null instead of failing the card. Parsing
            // uses the current culture, matching the ToString call in CardToJson.
            DateTime? wLastUseDateTime = null;
            var lastUseString = json["lastUseDateTime"]?.ToString() ?? "";
            if (!string.IsNullOrEmpty(lastUseString))
            {
                if (DateTime.TryParse(lastUseString, out var converted))
                {
                    wLastUseDateTime = converted;
                }
            }

            var property = new CardProperty()
            {
                IDm = idm,
                Cid = cid,
                TransitBalance = balance,
                IsInStation = inStation,
                IsInBulletTrainStation = inBullet,
                IsGreenCarTicketUsed = inGreen,
                IsBalanceAllowedForCommute = isBalanceAllowedForCommute,
                IsLowBalanceGateNotificationEnabled = isLowBalanceGateNotificationEnabled,
                IsTouchDeGoShinkansenEnabled = isTouchDeGoShinkansenEnabled,
                NegaState = negaState,
                GreenSaleInfo = greenSaleInfo,
                LastUseDateTime = wLastUseDateTime
            };

            var historyList = new List<string>();
            var historyJson = json["historyData"];
            // historyData may be a single value or an array, matching the two forms CardToJson
            // writes. Any other token, or a missing key, gives an empty history.
            if (historyJson is JValue accountNumber)
            {
                historyList.Add(accountNumber.ToString() ?? "");
            }
            else if (historyJson is JArray array)
            {
                historyList.AddRange(array.Select(historyJson => historyJson.ToString() ?? ""));
            }
            var history = new CardHistory()
            {
                Cid = cid,
                HistoryDataList = historyList,
            };

            card = new Card()
            {
                IDm = idm,
                Cid = cid,
                ServiceId = serviceId,
                CardPosition = wCardPosition,
                CardStatus = wCardStatus,
                Task = wTask,
                ReissuePossibility = wReissuePossibility,
                SpStatus = wSpStatus,
                Property = property,
                History = history
            };
        }
        catch (Exception)
        {
            // Every parse error collapses to null, leaving the caller to drop the card or report
            // it.
            card = null;
        }

        return card;
    }

    private JObject CardToJson(Card card)
    {
        var json = new JObject();
        json.Add("idm", card.IDm);
        json.Add("cid", card.Cid);
        json.Add("serviceId", card.ServiceId);
        // Enum values are stored by name, so ParseCard can read them back with Enum.Parse.
        json.Add("cardPosition", Enum.GetName(typeof(eCardPosition), card.CardPosition));
        json.Add("cardStatus", Enum.GetName(typeof(eCardStatus), card.CardStatus));
        json.Add("task", Enum.GetName(typeof(eCardTask), card.Task));
        json.Add("reissuePossibility", card.ReissuePossibility);
        json.Add("spStatus", Enum.GetName(typeof(eCardSpStatus), card.SpStatus));

        // Without a Property, the balance and flag keys are omitted, and ParseCard fills them back
        // with its defaults on the next load.
        var property = card?.Property;
        if (property != null)
        {
            json.Add("balance", property.TransitBalance);
            json.Add("punchingStateLocal", property.IsInStation);
            json.Add("punchingStateBullet", property.IsInBulletTrainStation);
            json.Add("punchingStateGreen", property.IsGreenCarTicketUsed);
            json.Add("negaState", property.NegaState);
            json.Add("isBalanceAllowedForCommute", property.IsBalanceAllowedForCommute);
            json.Add("isLowBalanceGateNotificationEnabled", property.IsLowBalanceGateNotificationEnabled);
            json.Add("isTouchDeGoShinkansenEnabled", property.IsTouchDeGoShinkansenEnabled);
            json.Add("greenSaleInfo", property.GreenSaleInfo);

            var lastUseDateTime = property.LastUseDateTime;
            if (lastUseDateTime != null)
            {
                // Written with the current culture's default format, which DateTime.TryParse in
                // ParseCard reads back under the same culture.
                json.Add("lastUseDateTime", lastUseDateTime.Value.ToString());
            }
        }

        var historyList = card?.History?.HistoryDataList;
        if (historyList != null)
        {
            // One entry is written as a plain string, several as an array, and none leaves the key
            // out. ParseCard accepts each form.
            if (historyList?.Count == 1)
            {
                json.Add("historyData", card.History.HistoryDataList.First());
            }
            else if (historyList.Any())
            {
                json.Add("historyData", new JArray(historyList));
            }
        }

        return json;
    }

    #region Inner classes

    /// <summary>
    /// Members are saved by name in the wallet file, so renaming one makes existing files fail to
    /// parse for cards using it.
    /// </summary>
    public enum eCardPosition : int
    {
        positionForeground = 0,
        positionBackground = 1,
        positionPending = 2,
        positionNotApplicable = 3,
        positionNotExist = 4,
    }
    public enum eCardStatus : int
    {
        statusInProcess = 0,
        statusActive = 1,
        statusLost = 2,
        statusDeleted = 3,
    }
    public enum eCardTask : int
    {
        taskNone = 0,
        taskIssue = 1,
        taskEnable = 2,
        taskDisable = 3,
        taskPermanentDelete = 4,
        taskDelete = 5,
        taskSeAccess = 6,
    }
    public enum eCardSpStatus : int
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 is not a named member and would be saved
        /// as a null name.
        /// </summary>
        spStatusReissuable = 1,
        spStatusUnreissuable = 2,
        spStatusPending = 3,
        spStatusUnknown = 4,
        spStatusNotApplicable = 5,
    }

    /// <summary>
    /// WalletAppId is not written to the wallet file. It is set by IssueNewCardAsync and carried
    /// over by WriteCardAsync, and is null on cards read from the file.
    /// </summary>
    public class Card
    {
        public string? IDm { get; set; }
        public string? Cid { get; set; }
        public eCardPosition CardPosition { get; set; }
        public eCardStatus CardStatus { get; set; }
        public bool ReissuePossibility { get; set; }
        public string? ServiceId { get; set; }
        public eCardTask Task { get; set; }
        public string? WalletAppId { get; set; }
        public eCardSpStatus SpStatus { get; set; }
        public CardProperty? Property { get; set; }
        public CardHistory? History { get; set; }
    }
    /// <summary>
    /// Read only from the property file's LocalPartialCardInfo array, where a missing CardPosition
    /// means foreground and missing strings become empty.
    /// </summary>
    public class LocalPartialCardInfo
    {
        public eCardPosition CardPosition { get; set; }
        public string? Cid { get; set; }
        public string? IDm { get; set; }
        public string? ServiceId { get; set; }
    }

    #endregion Inner classes
}
