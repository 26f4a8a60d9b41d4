/*
 * Builds the request body that asks what a refund of a green ticket would involve. AddCard queues
 * a card with the refund type, the ticket's sale info and its punched state. ToJson stamps both
 * ApiID and BusinessType on Header, then serializes all queued cards.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Extensions;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHGR
{
    /// <summary>
    /// グリーン券払戻内容取得リクエスト
    /// </summary>
    public class GetGreenRefundInfoRequest
    {
        public const string APIID = "NAKHGR04";
        public const string BusinessType = "00";

        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        private List<object> _cardList = new List<object>();

        /// <summary>
        /// リクエストカード構造
        /// </summary>
        public void AddCard(
            string idm,
            string cid,
            eRefundType refundType,
            string greenSaleInfo,
            bool punched)
        {
            _cardList.Add(new
            {
                idm,
                cid,
                refundType = new { types = new { type = refundType.GetName() } },
                ticketItem = new { greenCarTicket = new { greenSaleInfo, punched } }
            });
        }

        /// <summary>
        /// Jsonヘッダ構造
        /// </summary>
        public string ToJson()
        {
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };
            this.Header.ApiID = GetGreenRefundInfoRequest.APIID;
            // Both header fields are overwritten here, replacing whatever the caller set on them.
            this.Header.BusinessType = GetGreenRefundInfoRequest.BusinessType;
            return JsonConvert.SerializeObject(new
            {
                header = this.Header,
                payload = new { cardList = _cardList.ToArray() }
            }, settings);
        }
    }
}
