/*
 * Builds the JSON body for the NAKAMD04 request: a list of cards, each with an IDm and a CID, and
 * an optional mail-address ticket, which ToJson wraps under payload next to the header.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using System.Collections.Generic;
using System.Linq;

namespace MobileSuicaNGAPI.API.NAKAMD
{
    /// <summary>
    /// NAKAMD04
    /// </summary>
    public class GetConfirmCodeRequest
    {
        public const string APIID = "NAKAMD04";

        public const string BusinessType_01 = "01"; // 住所変更（住居表示）
        public const string BusinessType_02 = "02"; // パスワード変更
        public const string BusinessType_03 = "03"; // 利用者情報閲覧・変更等
        public const string BusinessType_04 = "04"; // 退会
        public const string BusinessType_05 = "05"; // Suicaポケット機能の退会
        public const string BusinessType_07 = "07"; //時間帯指定状態の変更

        /// <summary>
        /// ヘッダ部
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Cards are kept in insertion order and not cleared, so each ToJson call serializes every
        /// card added so far; with no cards added, cardList is written as an empty array.
        /// </summary>
        List<object> _cardList = new List<object>();
        public void AddCard(string idm, string cid)
        {
            _cardList.Add(new
            {
                idm = idm,
                cid = cid
            });
        }


        /// <summary>
        /// Stays null until SetMailAddress is called, and NullValueHandling.Ignore then drops
        /// authentication from the payload; a null mailAddress gives an empty ticket object.
        /// </summary>
        object _authentication = null;
        public void SetMailAddress(string mailAddress)
        {
            _authentication = new
            {
                ticket = new
                {
                    mailAddress = mailAddress,
                }
            };
        }

        public string ToJson()
        {
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // Set on every call, replacing any ApiID the caller put on Header.
            Header.ApiID = APIID;

            return JsonConvert.SerializeObject(
                new
                {
                    header = Header,
                    payload = new
                    {
                        cardList = _cardList.ToArray(),
                        authentication = _authentication
                    },
                },
                settings);
        }
    }
}
