/*
 * Parses the NACMSB11 response into a header and one Card per payload.cardList element. Each Card
 * holds the idm, cid and the one-time password read from userInfo.creditCard.oneTimePassword.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Extensions;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NACMSB
{
    /// <summary>
    /// PayB以外の鍵認証用トークン変換用認証情報取得（サーバ間インターフェース）要求 
    /// 事業者間IF共通仕様(officialWEB決済インターフェース)_21.32.21
    /// </summary>
    public class GetAuthInfoForTokenConvResponse
    {

        /// <summary>
        /// Immutable; its values are set once in the constructor.
        /// </summary>
        public class Card
        {
            public string IDm { get; }
            public string Cid { get; }
            public string OneTimePassword { get; }

            public Card(string idm, string cid, string oneTimePassword)
            {
                IDm = idm;
                Cid = cid;
                OneTimePassword = oneTimePassword;
            }
        }

        public CommonResponseHeader Header { get; set; }
        public List<Card> CardList { get; set; }

        /// <summary>
        /// Header is null without a header key, and CardList is null without payload. CardList is
        /// an empty list when payload lacks a cardList array. JObject.Parse throws on malformed
        /// text.
        /// </summary>
        public static GetAuthInfoForTokenConvResponse Parse(string json)
        {
            var obj = new GetAuthInfoForTokenConvResponse();
            var jobj = JObject.Parse(json);
            if (jobj.ContainsKey("header"))
            {
                obj.Header = jobj["header"].ToObject<CommonResponseHeader>();
            }
            if (jobj.ContainsKey("payload"))
            {
                var list = new List<Card>();
                var plist = jobj.SelectToken("payload.cardList");
                if (plist is JArray)
                {
                    foreach (var jt in plist as JArray)
                    {
                        // Missing values become empty strings, so a card without a password still
                        // appears in the list with an empty OneTimePassword.
                        var idm = jt.SelectToken("idm")?.ToObject<string>() ?? "";
                        var cid = jt.SelectToken("cid")?.ToObject<string>() ?? "";
                        var otp = jt.SelectToken("userInfo.creditCard.oneTimePassword")?.ToObject<string>() ?? "";
                        list.Add(new Card(idm, cid, otp));
                    }
                }
                obj.CardList = list;
            }
            return obj;
        }
    }

}
