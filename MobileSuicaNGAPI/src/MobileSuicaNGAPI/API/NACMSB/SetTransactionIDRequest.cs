/*
 * Builds a request that reports one card with exactly one kind of identifier. Each Set method
 * picks the kind by writing its report code (01 to 04) into Header.BusinessType, and replaces the
 * card list with a single entry shaped for that kind. ToJson then stamps APIID and serializes
 * header and payload as indented JSON. Only the last Set call counts. If none has run, the card
 * list is empty and BusinessType is whatever the caller left on Header, or is omitted when null.
 */
using System.Collections.Generic;
using System.Linq;

using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MobileSuicaNGAPI.API.NACMSB
{
    public class SetTransactionIDRequest
    {

        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NACMSB16";

        /// <summary>
        /// レポートID：決済ID
        /// </summary>
        public const string BusinessType_01 = "01";

        /// <summary>
        /// レポートID：モバイルSuicaポケットID
        /// </summary>
        public const string BusinessType_02 = "02";

        /// <summary>
        /// レポートID：取引ID 
        /// </summary>
        public const string BusinessType_03 = "03";

        /// <summary>
        /// レポートID：電文ID
        /// </summary>
        public const string BusinessType_04 = "04";


        /// <summary>
        /// 共通ヘッダ
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// カードリスト
        /// </summary>
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// カード情報の設定
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="cid"></param>
        /// <param name="settlementID"></param>
        public void SetSettlementID(string idm, string cid, int settlementID)
        {
            // Setting the code together with the entry keeps the header and the payload shape in
            // step for this call.
            Header.BusinessType = BusinessType_01;

            // Clearing makes this a replace, so a request carries one card. For example,
            // SetSettlementID("A","B",5) followed by SetSuicaPocketID("A","B",7) leaves only the
            // pocket entry, with code 02.
            _cardList.Clear();
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                settlementInformation = new
                {
                    settlementID = settlementID
                }
            });
        }

        /// <summary>
        /// カード情報の設定
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="cid"></param>
        /// <param name="suicaPocketID"></param>
        public void SetSuicaPocketID(string idm, string cid, int suicaPocketID)
        {
            Header.BusinessType = BusinessType_02;

            _cardList.Clear();
            // The pocket ID is sent as a JSON number, so 7 gives
            // {"suicaPocketInformation":{"suicaPocketID":7}}.
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                suicaPocketInformation = new
                {
                    suicaPocketID = suicaPocketID
                }
            });
        }

        /// <summary>
        /// カード情報の設定
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="cid"></param>
        /// <param name="transactionID"></param>
        public void SetTransactionID(string idm, string cid, string transactionID)
        {
            // Transaction and telegram IDs go inside a one-element coordinationInfoList array,
            // unlike the numeric IDs, which sit in their own object.
            Header.BusinessType = BusinessType_03;

            _cardList.Clear();
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                coordinationInfoList = new List<object>
                {
                    new {
                        // A null transactionID is dropped by the serializer settings, leaving an
                        // empty object {} in the array.
                        transactionID = transactionID,
                    }
                }
            });
        }

        /// <summary>
        /// カード情報の設定
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="cid"></param>
        /// <param name="telegramId"></param>
        public void SetTelegramID(string idm, string cid, string telegramId)
        {
            // Same shape as SetTransactionID, except that the array entry's key is telegramID.
            Header.BusinessType = BusinessType_04;

            _cardList.Clear();
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                coordinationInfoList = new List<object>
                {
                    new {
                        telegramID = telegramId,
                    }
                }
            });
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
                // BusinessType is not set here; it comes from the last Set call.
                Header.ApiID = APIID;

                var payload = new
                {
                    cardList = _cardList.ToArray()
                };

                var obj = new
                {
                    header = Header,
                    payload = payload
                };
                return JsonConvert.SerializeObject(obj, setting);
            }

        }
    }
}
