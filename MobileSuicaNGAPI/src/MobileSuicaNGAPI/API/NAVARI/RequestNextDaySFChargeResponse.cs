/*
 * Parses a NAVARI01 response into a header and a list of immutable Card values. Parse reads the
 * header if present, then walks payload.cardList field by field, substituting "" or 0 for any
 * missing value so every Card it builds has no null strings. The result tells three cases apart:
 * CardList is null when there is no payload key, empty when the payload has no cardList array, and
 * filled otherwise.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAVARI
{
    /// <summary>
    /// リクエストNEXT・DaySF事前チャージ(APIID:NAVARI01)
    /// </summary>
    public class RequestNextDaySFChargeResponse
    {
        /// <summary>
        /// ヘッダーを取得、設定します。
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// カードリストを取得、設定します。
        /// </summary>
        public List<Card> CardList { get; set; }


        /// <summary>
        /// JSON文字列を解析して、新しいオブジェクトを生成して返します。
        /// </summary>
        /// <param name="json">JSON文字列</param>
        public static RequestNextDaySFChargeResponse Parse(String json)
        {
            // Starts with both properties null; each is set only if its key is found.
            var res = new RequestNextDaySFChargeResponse();
            var obj = Newtonsoft.Json.Linq.JObject.Parse(json);

            if (obj.ContainsKey("header"))
            {
                res.Header = obj["header"].ToObject<CommonResponseHeader>();
            }

            // A payload key with any value, even null, enters this branch, so CardList becomes a
            // list (possibly empty) rather than null.
            if (obj.ContainsKey("payload"))
            {
                var list = new List<Card>();
                // SelectToken returns null when the path does not exist, which fails the JArray
                // test below.
                var jArray = obj.SelectToken("payload.cardList");

                // A cardList that is an object or a scalar is ignored rather than rejected,
                // leaving the list empty.
                if (jArray is JArray)
                {
                    foreach (var card in jArray as JArray)
                    {
                        // Missing keys become "" instead of null. Example:
                        // {"idm":"A","icChipAccess":{"businessID":3}} yields Card("A", "", 3, "").
                        var idm = card.SelectToken("idm")?.ToObject<string>() ?? "";
                        var cid = card.SelectToken("cid")?.ToObject<string>() ?? "";
                        // The businessID and linkageData values are read from inside icChipAccess;
                        // if that object is missing, SelectToken returns null and the defaults 0
                        // and "" apply.
                        var businessID = card.SelectToken("icChipAccess.businessID")?.ToObject<int>() ?? 0;
                        var linkageData = card.SelectToken("icChipAccess.linkageData")?.ToObject<string>() ?? "";

                        list.Add(new Card(idm, cid, businessID, linkageData));
                    }
                }

                // Assigned even when nothing was added, so a present payload always gives a
                // non-null list.
                res.CardList = list;
            }

            return res;
        }


        /// <summary>
        /// カード
        /// </summary>
        public class Card
        {
            /// <summary>
            /// IDmを取得します。
            /// </summary>
            public String IDm { get; }

            /// <summary>
            /// 交通系ICカードCIDを取得します。
            /// </summary>
            public String Cid { get; }

            /// <summary>
            /// 業務線タイプを取得します。
            /// </summary>
            public int BusinessID { get; }

            /// <summary>
            /// 紐付け情報を取得します。
            /// </summary>
            public String LinkageData { get; }


            /// <summary>
            /// 新しいオブジェクトを初期化します。
            /// </summary>
            /// <param name="idm">IDm</param>
            /// <param name="cid">交通系ICカードCID</param>
            /// <param name="businessID">業務線タイプ</param>
            /// <param name="linkageData">紐付け情報</param>
            public Card(String idm, String cid, int businessID, String linkageData)
            {
                // Values are set only here; the properties have no setters, so a Card cannot
                // change after Parse builds it.
                IDm = idm;
                Cid = cid;
                BusinessID = businessID;
                LinkageData = linkageData;
            }
        }
    }
}
