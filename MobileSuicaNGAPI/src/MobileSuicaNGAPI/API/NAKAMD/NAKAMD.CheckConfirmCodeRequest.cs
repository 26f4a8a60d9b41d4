/*
 * Builds the JSON body for the NAKAMD05 request: one or more cards plus a one-time code and a
 * confirmation code. Callers add cards with either AddCard overload, may call SetConfirmCode, and
 * then call ToJson, which wraps everything under payload next to the header.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using System.Collections.Generic;
using System.Linq;

namespace MobileSuicaNGAPI.API.NAKAMD
{
    /// <summary>
    /// NAKAMD05
    /// </summary>
    public class CheckConfirmCodeRequest
    {
        public const string APIID = "NAKAMD05";

        public const string BusinessType_01 = "01"; // 住所変更（住居表示）
        public const string BusinessType_02 = "02"; // パスワード変更
        public const string BusinessType_03 = "03"; // 利用者情報閲覧・変更等
        public const string BusinessType_04 = "04"; // 退会
        public const string BusinessType_05 = "05"; // Suicaポケット機能の退会
        public const string BusinessType_07 = "07"; //時間帯指定状態の変更

        /// <summary>
        /// Optional identity block attached to a card by the three-argument AddCard; its members
        /// are written under the JsonProperty names given on each property.
        /// </summary>
        public class Personal
        {
            [JsonProperty(PropertyName = "lastNameKana")]
            public string LastNameKana { get; set; }
            [JsonProperty(PropertyName = "firstNameKana")]
            public string FirstNameKana { get; set; }
            [JsonProperty(PropertyName = "birthday")]
            public string Birthday { get; set; }
        }

        /// <summary>
        /// ヘッダ部
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Cards are kept in call order and never cleared, so a second ToJson call on the same
        /// instance repeats every card added so far.
        /// </summary>
        List<object> _cardList = new List<object>();
        /// <summary>
        /// A null personal leaves the personal member out of that card, because ToJson ignores null
        /// values.
        /// </summary>
        public void AddCard(string idm, string cid, Personal personal)
        {
            _cardList.Add(new
            {
                idm = idm,
                cid = cid,
                personal = personal,
            });
        }

        public void AddCard(string idm, string cid)
        {
            _cardList.Add(new
            {
                idm = idm,
                cid = cid
            });
        }

        /// <summary>
        /// Stays null until SetConfirmCode runs, and while it is null the authentication member is
        /// left out of the payload; a later call replaces the earlier codes instead of adding to
        /// them.
        /// </summary>
        object _authentication = null;
        public void SetConfirmCode(string oneTimeCode, string confirmCode)
        {
            _authentication = new
            {
                confirmCode = new
                {
                    oneTimeCode = oneTimeCode,
                    confirmCode = confirmCode,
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

            // Overwrites any ApiID the caller put on Header, so the id sent always comes from this
            // class.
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
