/*
 * Builds the card face update request. AddCard appends cards and SetCardFaceInformation sets or
 * replaces a single campaign code object. ToJson writes the fixed APIID and BusinessType_00 into
 * the header and serializes header and payload as indented JSON.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NACMSB
{
    /// <summary>
    /// CardFaceの更新要求
    /// </summary>
    public class UpdateCardFaceRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NACMSB21";
        /// <summary>
        /// 業種コード
        /// </summary>
        public const string BusinessType_00 = "00";

        /// <summary>
        /// 共通ヘッダ
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Each entry has only idm and cid; entries are appended, never removed or deduplicated.
        /// </summary>
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// Null until SetCardFaceInformation is called; while null, cardFaceInformation is left out
        /// of the payload.
        /// </summary>
        private object _cardFaceInfo;

        public void AddCard(string idm, string cid)
        {
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
            });
        }

        /// <summary>
        /// カードフェース情報の設定
        /// </summary>
        /// <param name="selectedCampaignCode"></param>
        public void SetCardFaceInformation(string selectedCampaignCode)
        {
            // Replaces any earlier value, so "X" becomes {"campaignCode":"X"}. A null code leaves
            // an empty object {} because null members are dropped.
            _cardFaceInfo = new
            {
                campaignCode = selectedCampaignCode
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
                // Overwrites these fields on the caller's Header, which keeps them after the call.
                Header.ApiID = APIID;
                Header.BusinessType = BusinessType_00;

                var obj = new
                {
                    header = Header,
                    payload = new
                    {
                        cardList = _cardList.ToArray(),
                        cardFaceInformation = _cardFaceInfo
                    }
                };
                return JsonConvert.SerializeObject(obj, setting);
            }
        }

    }
}
