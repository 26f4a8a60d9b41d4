/*
 * Builds the JSON body for the access-token request. Callers add card IDm entries with AddCard and
 * may set a refresh token with SetRefreshToken, in any order and any number of times. ToJson then
 * writes the fixed API ID and business type into Header and serializes header and payload
 * together. The card list and authentication section are held as anonymous objects until ToJson
 * runs, so their key names come straight from the anonymous member names.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace MobileSuicaNGAPI.API.NAKALG
{
    public class GetAccessTokenRequest
    {
        #region Constants

        /// <summary>
        /// Copied into Header.ApiID on every ToJson call, overwriting whatever the caller put
        /// there.
        /// </summary>
        public const string APIID = "NAKALG02";
        /// <summary>
        /// Also forced into Header.BusinessType by ToJson, so this request is always sent with this
        /// business type.
        /// </summary>
        public const string BusinessType = "00";

        #endregion

        #region Properties

        //--------------------------------------------------
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        //--------------------------------------------------
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        #endregion

        #region Fields

        private List<object> _cardList = new List<object>();
        /// <summary>
        /// Stays null until SetRefreshToken runs; with NullValueHandling.Ignore the payload then
        /// has no authentication key at all.
        /// </summary>
        private object _authentication = null;

        #endregion

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// </summary>
        //--------------------------------------------------
        public void AddCard(string idm)
        {
            // Each call appends one {"idm": ...} entry in call order and keeps duplicates; with no
            // calls the payload still carries an empty cardList array, since an empty array is not
            // null.
            _cardList.Add(new { idm = idm });
        }

        //--------------------------------------------------
        /// <summary>
        /// リフレッシュトークンの設定
        /// </summary>
        //--------------------------------------------------
        public void SetRefreshToken(string refreshToken)
        {
            // Replaces any earlier token, so only the last one set before ToJson is sent, as
            // payload.authentication.login.refreshToken.
            this._authentication = new
            {
                login = new
                {
                    refreshToken = refreshToken
                }
            };
        }

        //--------------------------------------------------
        /// <summary>
        /// JSON文字列を取得
        /// </summary>
        //--------------------------------------------------
        public string ToJson()
        {
            //  Jsonの生成設定
            var settings = new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,               //  インデント
                NullValueHandling = NullValueHandling.Ignore,   //  Nullは生成しない
                ContractResolver = new CamelCasePropertyNamesContractResolver(),    //  キャメルケース
            };

            //  Jsonを生成
            this.Header.ApiID = APIID;
            this.Header.BusinessType = BusinessType;
            // Header is serialized as the caller left it apart from the two fields just assigned.
            return JsonConvert.SerializeObject(new
            {
                header = this.Header,
                payload = new
                {
                    cardList = _cardList.ToArray(),
                    authentication = _authentication,
                },
            },
            Formatting.Indented,
            settings);
        }
    }
}
