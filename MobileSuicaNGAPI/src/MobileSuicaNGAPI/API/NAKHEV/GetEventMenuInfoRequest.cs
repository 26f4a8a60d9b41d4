/*
 * Builds the JSON request body for the NAKHEV01 event menu call. AddCard queues IDm and CID pairs,
 * and ToJson writes them under payload.cardList next to a header whose API ID and business type it
 * sets itself.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHEV
{
    /// <summary>
    /// 取得-イベントメニュー情報[NAKHEV01] Request
    /// </summary>
    public class GetEventMenuInfoRequest
    {
        public const string APIID = "NAKHEV01";
        public const string BusinessType = "00";

        #region プロパティ

        /// <summary>
        /// 共通ヘッダ部
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        private List<object> _cardList = new List<object>();
        #endregion

        #region メソッド
        /// <summary>
        /// カード実証情報取得
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="cid"></param>
        public void AddCard(string idm, string cid)
        {
            // Each entry carries only idm and cid. A null value disappears from the output, so the
            // server receives the entry without that key.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid
            });
        }

        /// <summary>
        /// JSON文字列取得
        /// </summary>
        /// <returns></returns>
        public string ToJson()
        {
            var jsonSetting = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // This overwrites the caller's values for these two header fields each time ToJson
            // runs, so setting them beforehand has no effect.
            Header.ApiID = APIID;
            Header.BusinessType = BusinessType;

            return JsonConvert.SerializeObject(
                new
                {
                    header = Header
                    ,
                    payload = new
                    {
                        cardList = _cardList.ToArray()
                    }
                }
            , jsonSetting);
        }

        #endregion
    }
}
