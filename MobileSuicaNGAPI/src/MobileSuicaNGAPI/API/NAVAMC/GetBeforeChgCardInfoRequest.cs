/*
 * Builds the JSON body for the NAVAMC01 request. Callers add any number of cards, then call
 * ToJson, which stamps the fixed API ID and business type into the shared Header and serializes it
 * together with a payload holding the cards. Each card is an anonymous object, so its member names
 * and nesting become the JSON shape directly, with the group user number placed under
 * userInfoTemp.groupUserInfo. Null members are dropped on output, so a card added with the
 * one-argument AddCard carries only the nested number.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using MobileSuicaNGAPI.API.Common;

namespace MobileSuicaNGAPI.API.NAVAMC
{
    /// <summary>
    ///
    /// 機種変前カード情報参照(APIID:NAVAMC01)
    ///
    /// </summary>
    public class GetBeforeChgCardInfoRequest
    {
        /// <summary>
        /// ユースケースIDです。
        /// </summary>
        public const string APIID = "NAVAMC01";

        /// <summary>
        /// アプリIDです。
        /// </summary>
        public const string BusinessType = "00";

        /// <summary>
        /// ヘッダーを取得、設定します。
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Cards stay in the order they were added. With no cards, ToJson still writes cardList as
        /// an empty array.
        /// </summary>
        private List<object> _cardList = new List<object>();


        /// <summary>
        /// カードを追加します。
        /// </summary>
        /// <param name="idm">IDm</param>
        /// <param name="cid">交通系ICカードCID</param>
        /// <param name="groupUserNumber">引継ぎパスワード番号</param>
        public void AddCard(string idm, string cid, int groupUserNumber)
        {
            // Each call appends a new entry and never merges with earlier ones, so adding the same
            // idm twice sends two cards.
            _cardList.Add(new
            {
                idm,
                cid,
                userInfoTemp = new
                {
                    groupUserInfo = new
                    {
                        groupUserNumber
                    }
                },
            });
        }

        /// <summary>
        /// カードを追加します。
        /// </summary>
        /// <param name="groupUserNumber">引継ぎパスワード番号</param>
        public void AddCard(int groupUserNumber)
        {
            // Passing null for idm and cid, together with NullValueHandling.Ignore in ToJson,
            // leaves those keys out of the card entirely instead of sending them as null.
            AddCard(null, null, groupUserNumber);
        }


        /// <summary>
        /// 現在のオブジェクトをJSON文字列に変換して返します。
        /// </summary>
        public string ToJson()
        {
            // A fresh settings object is built on every call, so ToJson has no shared serializer
            // state.
            var config = new JsonSerializerSettings();
            config.Formatting = Formatting.Indented;
            // Drops every null-valued member, including a null Header property or a null idm or
            // cid, rather than writing JSON null.
            config.NullValueHandling = NullValueHandling.Ignore;
            // Converts property names to camelCase. This matters for the Header's own properties;
            // the anonymous members are already lower-case and keep their names.
            config.ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver();

            // 埋め込みの設定
            Header.ApiID = APIID;
            // Both Header fields are overwritten on every call, replacing any value the caller
            // set, and the change stays on the Header object after the call returns.
            Header.BusinessType = BusinessType;

            // Output shape: {"header": {...}, "payload": {"cardList": [...]}}, indented.
            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = new { cardList = _cardList.ToArray() },
            }, config);
        }
    }
}
