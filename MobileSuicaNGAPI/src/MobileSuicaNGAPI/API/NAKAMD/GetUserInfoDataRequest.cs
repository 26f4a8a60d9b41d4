/*
 * Builds the user-info retrieval request. Each AddCard call queues an idm/cid pair, and ToJson
 * serializes them as payload.cardList beneath the common header. ToJson fills in only the API ID,
 * so the caller must assign one of the BusinessType_ constants to Header.BusinessType before
 * calling it.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace MobileSuicaNGAPI.API.NAKAMD
{
    public class GetUserInfoDataRequest
    {
        #region Constants

        /// <summary>
        /// Copied into Header.ApiID by every ToJson call.
        /// </summary>
        public const string APIID = "NAKAMD01";

        /// <summary>
        /// None of these is applied automatically; the caller chooses one and assigns it to
        /// Header.BusinessType.
        /// </summary>
        public const string BusinessType_01 = "01";     //  群共通利⽤。
        public const string BusinessType_02 = "02";     //  カード詳細取得を⾏う。
        public const string BusinessType_03 = "03";     //  クレジットカード情報取得を⾏う。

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

        /// <summary>
        /// Entries keep call order and duplicates; nothing removes them once added.
        /// </summary>
        private List<object> _cardList = new List<object>();

        #endregion

        #region Constructor

        #endregion

        //--------------------------------------------------
        /// <summary>
        /// カード情報を追加
        /// </summary>
        //--------------------------------------------------
        public void AddCard(string idm, string cid)
        {
            // A null idm or cid is dropped from that entry by NullValueHandling.Ignore; for
            // example AddCard("X", null) serializes as {"idm":"X"}.
            _cardList.Add( new { idm = idm, cid = cid } );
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
            // The payload has only cardList, with no authentication section; with no AddCard calls
            // it is an empty array.
            return JsonConvert.SerializeObject(new
            {
                header = this.Header,
                payload = new
                {
                    cardList = _cardList.ToArray()
                },
            },
            Formatting.Indented,
            settings);
        }
    }
}
