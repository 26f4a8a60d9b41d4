/*
 * Collects cards and linkage names; ToJson then stamps the fixed APIID and BusinessType onto the
 * header and serializes both lists under payload as indented JSON. SetCard replaces the card list
 * wholesale, while AddLinkageName only appends, so linkage names pile up across calls on the same
 * instance.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MobileSuicaNGAPI.API.NACMSB
{
    public class GetTransactionIDRequest
    {
        /// <summary>
        /// APIID
        /// </summary>
        public const string APIID = "NACMSB15";
        /// <summary>
        /// 業種コード
        /// </summary>
        public const string BusinessType = "00";

        /// <summary>
        /// 共通ヘッダ
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Holds anonymous objects whose member names become the JSON keys idm and cid.
        /// </summary>
        private List<object> _cardList = new List<object>();

        private List<object> _coordinationDataList = new List<object>();

        /// <summary>
        /// カードリストの設定
        /// </summary>
        /// <param name="cardList"></param>
        public void SetCard(List<ValueTuple<string, string>> cardList)
        {
            // Clearing first makes each call replace the previous cards; a null cardList throws in
            // the foreach after the list has already been emptied.
            _cardList.Clear();
            foreach (var payment in cardList)
            {
                // Item1 maps to idm and Item2 to cid, so ("A", "B") is sent as
                // {"idm":"A","cid":"B"}.
                this._cardList.Add(new
                {
                    idm = payment.Item1,
                    cid = payment.Item2
                });
            }
        }

        /// <summary>
        /// 連携名の追加
        /// </summary>
        /// <param name="linkageName">連携名</param>
        public void AddLinkageName(string linkageName)
        {
            this._coordinationDataList.Add(new
            {
                linkageName = linkageName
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
                Header.ApiID = APIID;
                Header.BusinessType = BusinessType;

                // Empty lists are still written as [] because the arrays are never null; only null
                // members are dropped.
                var obj = new
                {
                    header = Header,
                    payload = new
                    {
                        cardList = _cardList.ToArray(),
                        coordinationDataList = _coordinationDataList.ToArray()
                    }
                };
                return JsonConvert.SerializeObject(obj, setting);
            }
        }
    }
}
