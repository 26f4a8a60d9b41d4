/*
 * Maps the user-info reply into typed objects. Parse reads the header into the shared header type
 * and each payload.cardList element into Card. Card nests UserInfo, which has a group part holding
 * the card type enum and a personal part with the holder's details. Sex is read through the
 * project's GenderConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Converters;

namespace MobileSuicaNGAPI.API.NAKAEN
{
    public class GetEvdenexUserInfoResponse
    {
        public enum eSuicaType
        {
            anonymous,
            personalized,
            commuterPass1,
            commuterPass2,
            commuterPassGreen1,
            commuterPassGreen2,
            commuterPassShinkansen1,
            commuterPassShinkansen2,
            unknown
        }

        public Common.CommonResponseHeader Header { get; set; }

        public List<Card> CardList { get; set; }

        /// <summary>
        /// This follows the same shape rules as the other parsers. A missing header leaves Header
        /// null, a missing payload leaves CardList null, and a payload without a cardList array
        /// gives an empty list. Malformed JSON throws from JObject.Parse.
        /// </summary>
        public static GetEvdenexUserInfoResponse Parse(string json)
        {
            GetEvdenexUserInfoResponse response = new GetEvdenexUserInfoResponse();
            var root = JObject.Parse(json);

            if (root.ContainsKey("header"))
            {
                response.Header = root["header"].ToObject<Common.CommonResponseHeader>();
            }
            if (root.ContainsKey("payload"))
            {
                List<Card> cardList = new List<Card>();

                var tokenCardList = root.SelectToken("payload.cardList");
                if (tokenCardList is JArray)
                {
                    foreach (JToken cardListElement in (tokenCardList as JArray))
                    {
                        cardList.Add(cardListElement.ToObject<Card>());
                    }
                }

                response.CardList = cardList;
            }

            return response;
        }

        public class Card
        {
            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }
            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }
            [JsonProperty(PropertyName = "userInfo")]
            public UserInfo UserInfo { get; set; }
        }

        public class UserInfo
        {
            [JsonProperty(PropertyName = "group")]
            public UserInfoGroup Group { get; set; }
            [JsonProperty(PropertyName = "personal")]
            public UserInfoPersonal Personal { get; set; }
        }

        public class UserInfoGroup
        {
            /// <summary>
            /// SuicaType is not nullable. A group without suicaType therefore yields the enum's
            /// first member, anonymous, not unknown. A string that matches no member makes the
            /// conversion throw.
            /// </summary>
            [JsonProperty(PropertyName = "suicaType")]
            public eSuicaType SuicaType { get; set; }
        }

        public class UserInfoPersonal
        {
            [JsonProperty(PropertyName = "lastNameKana")]
            public string LastNameKana { get; set; }
            [JsonProperty(PropertyName = "firstNameKana")]
            public string FirstNameKana { get; set; }
            /// <summary>
            /// Birthday is nullable, so a missing date stays null instead of becoming
            /// DateTime.MinValue.
            /// </summary>
            [JsonProperty(PropertyName = "birthday")]
            public DateTime? Birthday { get; set; }
            [JsonProperty(PropertyName = "sex")]
            [JsonConverter(typeof(GenderConverter))]
            public eGender? Sex { get; set; }
            [JsonProperty(PropertyName = "phoneNumber")]
            public string PhoneNumber { get; set; }
            [JsonProperty(PropertyName = "mailAddress")]
            public string MailAddress { get; set; }
        }
    }
}
