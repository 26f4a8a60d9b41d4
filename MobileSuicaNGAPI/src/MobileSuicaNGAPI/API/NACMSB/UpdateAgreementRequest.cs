/*
 * Builds the request that sends cards together with one terms record. AddCard appends cards and
 * SetArticlesInformation sets or replaces the terms object. ToJson writes the fixed APIID and
 * BusinessType_00 into the header and serializes everything as indented JSON.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NACMSB
{
    public class UpdateAgreementRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NACMSB20";
        /// <summary>
        /// 業種コード
        /// </summary>
        public const string BusinessType_00 = "00";

        /// <summary>
        /// 共通ヘッダ
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Entries carry only idm and cid; duplicates are kept and the list is never cleared.
        /// </summary>
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// Null until SetArticlesInformation runs; while it is null, articlesInformation is left
        /// out of the JSON entirely.
        /// </summary>
        private object _articlesInformation;

        public void AddCard(string idm, string cid)
        {
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
            });
        }

        /// <summary>
        /// 規約情報の設定
        /// </summary>
        /// <param name="articlesId"></param>
        /// <param name="updateDate"></param>
        public void SetArticlesInformation(int articlesId, string updateDate)
        {
            // Each call replaces the previous record. updateDate goes out as the given string
            // without parsing, so (3, s) gives {"articlesId":3,"updateDate":s}.
            _articlesInformation = new
            {
                articlesId = articlesId,
                updateDate = updateDate
            };
        }

        /// <summary>
        /// JSON化
        /// </summary>
        /// <returns>JSON文字列</returns>
        public string ToJson()
        {
            var setting = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            //　パーツを再構成
            {
                // Mutates the caller's Header, overwriting any ApiID or BusinessType it already
                // held.
                Header.ApiID = APIID;
                Header.BusinessType = BusinessType_00;

                var obj = new
                {
                    header = Header,
                    payload = new
                    {
                        cardList = _cardList.ToArray(),
                        articlesInformation = _articlesInformation
                    }
                };

                return JsonConvert.SerializeObject(obj, setting);
            }
        }

    }
}
