/*
 * MobileSuicaNG FinAppAPP API移行時
 *  【レスポンス時にJSON（文字列）→オブジェクトに変換の場合】
 *   Newtonsoft.Json、Newtonsoft.Json.Linq
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAKASI
{
    /// <summary>
    /// サービス情報変更
    /// </summary>
    public class RequestServInfoChgRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NAKASI01";

        /// <summary>
        /// 事業者タイプ（イベント専用カード）
        /// </summary>
        public const string BusinessType = "00";

        /// <summary>
        /// ヘッダー情報
        /// </summary>
        public MobileSuicaNGAPI.API.Common.CommonRequestHeader Header { get; set; } = new MobileSuicaNGAPI.API.Common.CommonRequestHeader();

        /// <summary>
        /// カードリスト
        /// </summary>
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// サービス情報変更：対象カードの追加
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">FinAppでのカード管理ID</param>
        /// <param name="sfUsable">専用電子マネー利用可能可否</param>
        /// <param name="voiceGuidance">音声案内有無</param>
        /// <param name="shinkansenBySF">新幹線利用区間証受入</param>
        public void AddCard(string idm, string cid, bool? sfUsable, bool? voiceGuidance, bool? shinkansenBySF)
        {
            // Each call appends a card, so one request can change several cards, and the three
            // flags sit under servInfo.icChipInfo. Null flags are dropped at serialisation, so
            // AddCard("A","B",true,null,null) yields icChipInfo {"sfUsable":true}, and all three
            // null yields an empty icChipInfo object.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                servInfo = new
                {
                    icChipInfo = new
                    {
                        sfUsable = sfUsable,
                        voiceGuidance = voiceGuidance,
                        shinkansenBySF = shinkansenBySF
                    }
                }
            });
        }

        /// <summary>
        /// JSONにシリアライズ
        /// </summary>
        public string ToJson()
        {
            // The settings are built fresh on each call: indented output, null members omitted and
            // camel-cased names.
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };
            // Both header fields are overwritten on every call, ApiID with "NAKASI01" and
            // BusinessType with "00", whatever the caller had put there.
            this.Header.ApiID = RequestServInfoChgRequest.APIID;
            this.Header.BusinessType = RequestServInfoChgRequest.BusinessType;

            // This produces {"header":…,"payload":{"cardList":[…]}} with cards in the order
            // AddCard was called. A request with no AddCard call sends an empty cardList.
            return JsonConvert.SerializeObject(new
            {
                header = this.Header,
                payload = new
                {
                    cardList = _cardList.ToArray()
                }
            }, settings);
        }

        /// <summary>
        /// IC情報
        /// </summary>
        public class IcChipInfo
        {
            /// <summary>
            /// 専用電子マネー利用可能可否
            /// </summary>
            public bool? SfUsable { get; set; }
        }
    }

    /// <summary>
    /// サービス情報変更処理レスポンス
    /// </summary>
    public class RequestServInfoChgResponse
    {
        /// <summary>
        /// ヘッダー情報
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// カードリスト
        /// </summary>
        public List<Card> CardList { get; set; }

        /// <summary>
        /// 指定したJSONから変換
        /// </summary>
        public static RequestServInfoChgResponse Parse(string json)
        {
            RequestServInfoChgResponse response = new RequestServInfoChgResponse();
            // JObject.Parse throws if the text is not valid JSON or its root is not an object.
            var jsonObj = JObject.Parse(json);
            if (jsonObj.ContainsKey("header"))
            {
                // Header stays null when the response has no header member.
                response.Header = jsonObj["header"].ToObject<MobileSuicaNGAPI.API.Common.CommonResponseHeader>();
            }

            // With no payload, CardList stays null. A payload whose cardList is missing or is not
            // an array gives an empty list.
            if (jsonObj.ContainsKey("payload"))
            {
                List<Card> list = new List<Card>();
                var cardList = jsonObj.SelectToken("payload.cardList");
                if (cardList is JArray arr)
                {
                    foreach (var item in arr)
                    {
                        // Each field is looked up relative to the current card. A missing idm or
                        // cid, or one that is JSON null, becomes "", so Card never receives a null
                        // string from here.
                        string idm = item.SelectToken("idm")?.ToObject<string>() ?? "";
                        string cid = item.SelectToken("cid")?.ToObject<string>() ?? "";
                        // businessID and linkageData come from the card's nested icChipAccess
                        // object, and when it or the field is absent the defaults 0 and "" are
                        // used. For example, {"idm":"X","icChipAccess":{"businessID":3}} becomes
                        // Card("X", "", 3, "").
                        int businessID = item.SelectToken("icChipAccess.businessID")?.ToObject<int>() ?? 0;
                        string linkageData = item.SelectToken("icChipAccess.linkageData")?.ToObject<string>() ?? "";

                        list.Add(new Card(idm, cid, businessID, linkageData));
                    }
                }
                // The list is assigned only inside this branch, which is what separates the null
                // case (no payload) from the empty case.
                response.CardList = list;
            }

            return response;
        }

        /// <summary>
        /// カード情報
        /// </summary>
        public class Card
        {
            /// <summary>
            /// IDm
            /// </summary>
            public string IDm { get; }
            /// <summary>
            /// カード管理ID
            /// </summary>
            public string Cid { get; }
            /// <summary>
            /// 事業者ID
            /// </summary>
            public int BusinessID { get; }
            /// <summary>
            /// 降車データ
            /// </summary>
            public string LinkageData { get; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public Card(string idm, string cid, int businessID, string linkageData)
            {
                // The four values are fixed here and exposed only through getters, so a Card
                // cannot change after parsing.
                this.IDm = idm;
                this.Cid = cid;
                this.BusinessID = businessID;
                this.LinkageData = linkageData;
            }
        }
    }
}
