/*
 * Parses a NAVAUR01 response into a header and a list of immutable Card values. Parse reads the
 * header when present, then reads each element of payload.cardList field by field, using "" or 0
 * for any missing value, so no Card it builds has a null string. CardList is null without a
 * payload key, empty when the payload has no cardList array, and filled otherwise.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAVAUR
{
    /// <summary>
    /// リクエストUIDサービス日付更新(APIID:NAVAUR01)
    /// </summary>
    public class RequestUseDateRenewResponse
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
        public static RequestUseDateRenewResponse Parse(String json)
        {
            // Both properties begin null; each is set only when its key is found.
            var res = new RequestUseDateRenewResponse();
            // Throws on input that is not a JSON object.
            var obj = Newtonsoft.Json.Linq.JObject.Parse(json);

            if (obj.ContainsKey("header"))
            {
                res.Header = obj["header"].ToObject<CommonResponseHeader>();
            }

            // Any payload key, even one holding null, leads to a non-null CardList.
            if (obj.ContainsKey("payload"))
            {
                var list = new List<Card>();
                // A missing path gives null, which fails the JArray test below.
                var jArray = obj.SelectToken("payload.cardList");

                // A non-array cardList is skipped without error, leaving the list empty.
                if (jArray is JArray)
                {
                    foreach (var card in jArray as JArray)
                    {
                        // Absent keys become "". Example:
                        // {"cid":"C","icChipAccess":{"linkageData":"L"}} yields Card("", "C", 0,
                        // "L").
                        var idm = card.SelectToken("idm")?.ToObject<string>() ?? "";
                        var cid = card.SelectToken("cid")?.ToObject<string>() ?? "";
                        // The businessID and linkageData values sit inside icChipAccess; without
                        // that object, both fall back to 0 and "".
                        var businessID = card.SelectToken("icChipAccess.businessID")?.ToObject<int>() ?? 0;
                        var linkageData = card.SelectToken("icChipAccess.linkageData")?.ToObject<string>() ?? "";

                        list.Add(new Card(idm, cid, businessID, linkageData));
                    }
                }

                // Assigned even when no elements were read.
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
                // The only place these get-only properties are assigned, so a Card is fixed once
                // built.
                IDm = idm;
                Cid = cid;
                BusinessID = businessID;
                LinkageData = linkageData;
            }

        }

    }
}
