/*
 * Turns the reply describing a card before a model change into a header and a card list. Each card
 * holds owner and group information and a block of model-change display data. Parse maps header
 * and each payload.cardList element through Newtonsoft attributes. Within that mapping,
 * cardStatusCode goes through CardStatusCodeConverter and walletLinkStatus through
 * StringEnumConverter.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAVAMC
{
    public class GetBeforeChgCardInfoResponse
    {
        /* ヘッダ情報 */
        public CommonResponseHeader? Header { get; set; }

        /* API固有のレスポンスフィールド */
        public List<Card>? CardList { get; set; }
        
        /// <summary>
        /// Reads only the keys that are present. A missing header or payload leaves the matching
        /// property null.
        /// </summary>
        public static GetBeforeChgCardInfoResponse Parse(string json)
        {
            GetBeforeChgCardInfoResponse result = new GetBeforeChgCardInfoResponse();
            
            // Throws on malformed text or on a top-level value that is not a JSON object.
            JObject jsonObject = JObject.Parse(json);
            
            // ヘッダ情報
            if (jsonObject.ContainsKey("header"))
            {
                result.Header = jsonObject["header"]!.ToObject<CommonResponseHeader>();
            }
            
            // 固有情報
            if (jsonObject.ContainsKey("payload"))
            {
            	// Becomes an empty list when payload lacks a cardList array, so a null CardList
            	// means only that payload was absent.
            	List<Card> cardList = new List<Card>();
            	JToken? cardListToken = jsonObject.SelectToken("payload.cardList");
            	if (cardListToken is JArray) {
            		foreach(JToken child in (JArray)cardListToken) {
            			// The whole Parse fails if any element cannot convert, including when an
            			// enum value cannot be read by its converter.
            			cardList.Add(child.ToObject<Card>());
            		}
            	}
            	result.CardList = cardList;
            }
            return result;
        }

        /// <summary>
        /// Maps one cardList element. UserInfo and ModelChangeInfo are null when their keys are
        /// missing.
        /// </summary>
        public class Card
        {
            /// <summary>
            /// 運賃機能の識別子
            /// </summary>
            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }
            
            /// <summary>
            /// ショッピング機能の識別子
            /// </summary>
            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }
            
            /// <summary>
            /// カード所有者情報
            /// </summary>
            [JsonProperty(PropertyName = "userInfo")]
            public UserInfo UserInfo { get; set; }
            
            /// <summary>
            /// 機種変更画面（人に見えるデータ）
            /// </summary>
            [JsonProperty(PropertyName = "modelChangeInfo")]
            public ModelChangeInfo ModelChangeInfo { get; set; }
        }
        
        /// <summary>
        /// The members begin with an underscore because C# identifiers cannot start with a digit.
        /// Their declared order gives values 0 to 14, so inserting a member in the middle shifts
        /// every later value.
        /// </summary>
        public enum eCardStatusCode
        {
            _0000,
            _Z100,
            _Z200,
            _Z300,
            _Z301,
            _Z400,
            _5001,
            _Z502,
            _Z503,
            _Z504,
            _Z505,
            _5028,
            _5029,
            _9000,
            _9001,
        }
        
        /// <summary>
        /// StringEnumConverter reads these by member name, for example "apiLinkage". Renaming a
        /// member changes which wire value is accepted, and an unknown string makes the conversion
        /// throw.
        /// </summary>
        public enum eWalletLinkStatus
        {
            /// <summary>
            /// 表示しない
            /// </summary>
            notDisplayed,
            /// <summary>
            /// ダウンロードしていない（API連携）
            /// </summary>
            dontDownloadAPI,
            /// <summary>
            /// ダウンロードしていない（ウォレット起動で連携）
            /// </summary>
            dontDownloadWallet,
            /// <summary>
            /// 連携済（API連携）
            /// </summary>
            apiLinkage,
            /// <summary>
            /// 連携済（ウォレット起動で連携）
            /// </summary>
            walletLinkage,  
        }

        /// <summary>
        /// UserNumber is a nullable int, so it stays null when absent. A number too large for int
        /// throws during Parse.
        /// </summary>
        public class UserInfo
        {
            /// <summary>
            /// Suica利用者番号
            /// </summary>
            [JsonProperty(PropertyName = "userNumber")]
            public int? UserNumber { get; set; }
            
            /// <summary>
            /// グループ情報
            /// </summary>
            [JsonProperty(PropertyName = "group")]
            public Group Group { get; set; }
        }
        
        /// <summary>
        /// Both fields are plain strings, and a missing group leaves the Group property null.
        /// </summary>
        public class Group
        {
            /// <summary>
            /// グループに登録されているカードのSUICA名称
            /// </summary>
            [JsonProperty(PropertyName = "suicaCardName")]
            public string SuicaCardName { get; set; }
            
            /// <summary>
            /// 楽天またはviewsプラスの優待に参加するか
            /// </summary>
            [JsonProperty(PropertyName = "optimist")]
            public string Optimist { get; set; }
        }
        
        /// <summary>
        /// Every field is nullable, so absent keys stay null rather than false or 0. The two enum
        /// fields each rely on their own converter attribute; removing an attribute changes how the
        /// value is read.
        /// </summary>
        public class ModelChangeInfo
        {
            /// <summary>
            /// カード子番号をまだ取得していないか
            /// </summary>
            [JsonProperty(PropertyName = "firstTimeFlg")]
            public bool? FirstTimeFlg { get; set; }
            
            /// <summary>
            /// Webの場合は、表示文言を制御するためのコード
            /// </summary>
            [JsonProperty(PropertyName = "cardStatusCode")]
            [JsonConverter(typeof(CardStatusCodeConverter))]
            public eCardStatusCode? CardStatusCode { get; set; }
            
            /// <summary>
            /// アプリにおけるウォレット連携の状態を制御するフラグ
            /// </summary>
            [JsonProperty(PropertyName = "walletLinkStatus")]
            [JsonConverter(typeof(StringEnumConverter))]
            public eWalletLinkStatus? WalletLinkStatus { get; set; }
            
            /// <summary>
            /// クラウドカード通知情報
            /// </summary>
            [JsonProperty(PropertyName = "appDisplayMessage")]
            public string AppDisplayMessage { get; set; }
            
            /// <summary>
            /// Suicaの種別
            /// </summary>
            [JsonProperty(PropertyName = "suicaType")]
            public string SuicaType { get; set; }
            
            /// <summary>
            /// 残額
            /// </summary>
            [JsonProperty(PropertyName = "sfBalance")]
            public int? SfBalance { get; set; }
            
            /// <summary>
            /// 残額フラグ
            /// </summary>
            [JsonProperty(PropertyName = "sfBalanceFlg")]
            public bool? SfBalanceFlg {get; set; }
        }
    }
}
