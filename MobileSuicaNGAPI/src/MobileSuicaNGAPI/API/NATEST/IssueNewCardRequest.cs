/*
 * Builds the request body for issuing a new card. Exactly one of the SetPayload or
 * SetMigratePayload overloads chooses the payload shape. ToJson serializes the current Header
 * together with that payload.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;

namespace MobileSuicaNGAPI.API.NATEST
{
    public class IssueNewCardRequest
    {
        // 固有情報
        // API名
        public const string APIID = "NATEST01";

        // 業務タイプ
        public const string BusinessType = "00";
        
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonRequestHeader Header { get; set; } = new CommonRequestHeader();

        /// <summary>
        /// Stays null until a Set method runs, and ToJson then leaves the payload key out entirely.
        /// Each Set call replaces the previous payload in full, so the last call wins.
        /// </summary>
        private object _payload;

        /// <summary>
        /// This is the plain shape with only cardNumber, otp and seType.
        /// </summary>
        public void SetPayload(string cardNumber, string otp, string seType)
        {
            _payload =  new
            {
                cardNumber = cardNumber,
                otp = otp,
                seType = seType
            };
        }
        
        /// <summary>
        /// Null arguments are dropped from the JSON. A null addCardFlg or groupUserNumber is
        /// therefore simply absent.
        /// </summary>
        public void SetPayload(string cardNumber, string otp, string seType, string addCardFlg, string groupUserNumber)
        {
            _payload =  new
            {
                cardNumber = cardNumber,
                otp = otp,
                seType = seType,
                addCardFlg = addCardFlg,
                groupUserNumber = groupUserNumber
            };
        }

        public void SetPayload(string cardNumber, string otp, string seType, string groupUserNumber)
        {
            // The flag is derived from the group number. For example, "12345" gives addCardFlg
            // "1"; null gives a null flag, and both fields are dropped. An empty string also gives
            // a null flag, but since "" is not null, groupUserNumber is still written.
            SetPayload(cardNumber, otp, seType, string.IsNullOrEmpty(groupUserNumber) ? null : "1", groupUserNumber);
        }

        /// <summary>
        /// Uses a separate shape that carries migrateCardIdm instead of the group fields.
        /// </summary>
        public void SetMigratePayload(string cardNumber, string otp, string seType, string migrateCardIdm)
        {
            _payload =  new
            {
                cardNumber = cardNumber,
                otp = otp,
                seType = seType,
                migrateCardIdm = migrateCardIdm
            };
        }
        
        /// <summary>
        /// JSON文字列を生成
        /// </summary>
        public string ToJson()
        {
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
            };
                
            // Header is written as the caller left it; this method does not change it.
            return JsonConvert.SerializeObject(new
            {
                header = Header,
                payload = _payload
            }, settings);
        }
    }
}
