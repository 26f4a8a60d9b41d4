/*
 * Builds the request body that asks for a card's green-ticket data. The caller picks which lists
 * to fetch with AddTarget or SetTarget, whose names fill payload.target, and adds cards with
 * AddCard. ToJson stamps ApiID and BusinessType, then writes the targets and cards together.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHGR
{
    /// <summary>
    /// グリーン券情報取得リクエスト
    /// </summary>
    public class GetGreenTicketInfoRequest
    {
        public const string APIID = "NAKHGR02";
        public const string BusinessType = "00";

        /// <summary>
        /// Member names are sent verbatim as target strings, except all, which AddTarget turns into
        /// "*".
        /// </summary>
        public enum eTarget { all, history, favoriteSection, present, pointExchange }

        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        private List<string> _target = new List<string>();
        private List<object> _cardList = new List<object>();

        /// <summary>
        /// リクエストターゲット構造追加
        /// </summary>
        public void AddTarget(eTarget target)
        {
            // For example, AddTarget(history) followed by AddTarget(all) gives ["history", "*"].
            // Duplicates are not removed.
            if (target == eTarget.all)
            {
                _target.Add("*");
                return;
            }
            else
            {
                // A numeric value with no enum member makes GetName return null. That null is
                // written as an array item, because NullValueHandling drops null properties but
                // not array elements.
                _target.Add(System.Enum.GetName(typeof(eTarget), target));
            }
        }

        /// <summary>
        /// リクエストターゲット構造登録
        /// </summary>
        public void SetTarget(eTarget[] targets)
        {
            // Clearing first makes SetTarget replace the targets rather than append to them. An
            // empty array leaves "target": [].
            _target.Clear();
            foreach (var target in targets)
            {
                AddTarget(target);
            }
        }

        /// <summary>
        /// リクエストカード構造
        /// </summary>
        public void AddCard(string idm, string cid)
        {
            _cardList.Add(new { idm, cid });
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
            this.Header.ApiID = GetGreenTicketInfoRequest.APIID;
            this.Header.BusinessType = GetGreenTicketInfoRequest.BusinessType;
            return JsonConvert.SerializeObject(new
            {
                header = this.Header,
                payload = new { target = this._target.ToArray(), cardList = _cardList.ToArray() }
            }, settings);
        }
    }
}
