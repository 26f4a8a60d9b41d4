/*
 * Reads the credit-card registration response into the common header and a list of immutable Card
 * records. Each record keeps only the card's idm and cid plus two auto-charge notice flags taken
 * from userInfo.status. Parse builds the records field by field instead of binding whole objects,
 * so missing values are replaced with defaults rather than left null.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKAMD
{
    public class RegistCreditCardInfoResponse
    {
        #region Properties

        //--------------------------------------------------
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        //--------------------------------------------------
        public CommonResponseHeader Header { get; set; }

        //--------------------------------------------------
        /// <summary>
        /// カード一覧
        /// </summary>
        //--------------------------------------------------
        public List<Card> CardList { get; set; }

        #endregion

        #region Constructor

        #endregion

        //--------------------------------------------------
        //--------------------------------------------------
        public static RegistCreditCardInfoResponse Parse(string json)
        {
            var ret = new RegistCreditCardInfoResponse();
            // Throws a JsonReaderException for text that is not a JSON object, before any property
            // is set.
            var jo = JObject.Parse(json);

            //  ヘッダ情報
            if (jo.ContainsKey("header"))
                ret.Header = jo["header"].ToObject<CommonResponseHeader>();

            //  ペイロード情報
            if (jo.ContainsKey("payload"))
            {
                // Created as soon as a payload exists, so a payload without a cardList array gives
                // an empty list, while no payload at all leaves CardList null.
                var cardList = new List<Card>();
                var jtCardList = jo.SelectToken("payload.cardList");
                // A missing cardList, a JSON null or a non-array value all skip the loop.
                if (jtCardList is JArray)
                {
                    foreach (JToken jt in (jtCardList as JArray))
                    {
                        //--------------------------------------------------
                        //  autoChargeSettingNoticeをパース
                        //  存在しない場合は false
                        //--------------------------------------------------
                        var idm = jt.SelectToken("idm")?.ToObject<string>() ?? "";
                        // A missing idm or cid, or one that holds JSON null, becomes an empty
                        // string, so Card.IDm and Card.Cid are never null when built here.
                        var cid = jt.SelectToken("cid")?.ToObject<string>() ?? "";
                        // Each flag defaults to false when any step of its path is missing. For
                        // example the element
                        // {"idm":"X","userInfo":{"status":{"autoChargeSettingNotice":true}}}
                        // yields Card("X", "", true, false).
                        var autoChargeSettingNotice = (jt.SelectToken("userInfo.status.autoChargeSettingNotice")?.ToObject<bool>() ?? false);
                        var autoChargeReSettingNotice = (jt.SelectToken("userInfo.status.autoChargeReSettingNotice")?.ToObject<bool>() ?? false);
                        // Cards are added in document order, and duplicates are kept.
                        cardList.Add(new Card(idm, cid,autoChargeSettingNotice, autoChargeReSettingNotice));
                    }
                }
                ret.CardList = cardList;
            }

            return ret;
        }

        #region Class: Card

        //--------------------------------------------------
        /// <summary>
        /// カード情報 
        /// </summary>
        //--------------------------------------------------
        public class Card
        {
            /// <summary>
            /// These four values are set once by the constructor and cannot change afterwards.
            /// </summary>
            public string IDm { get; }
            public string Cid { get; }
            public bool AutoChargeSettingNotice { get; }
            public bool AutoChargeReSettingNotice { get; }

            public Card(string idm, string cid, bool autoChargeSettingNotice, bool autoChargeReSettingNotice)
            {
                this.IDm = idm;
                this.Cid = cid;
                this.AutoChargeSettingNotice = autoChargeSettingNotice;
                this.AutoChargeReSettingNotice = autoChargeReSettingNotice;
            }
        }
        #endregion
    }
}
