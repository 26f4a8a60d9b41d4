/*
 * Turns a JSON reply into typed objects that describe, for each card, its commuter pass and its
 * refund details. Parse reads the raw text into a JObject and copies the "header" object into a
 * CommonResponseHeader. It then walks the array at payload.cardList and binds each element to the
 * nested Card class through the JsonProperty names on the nested types. Card leads to
 * CommuterPassInfo, with its Condition, TicketFace and TicketFaceBefore, and to RefundInfo, with
 * its Pass, Contents and CreditCard. Every value-typed field is nullable, so a key missing from
 * the reply stays null instead of becoming false, zero or a default date.
 */
using System;
using System.Collections.Generic;
using MobileSuicaNGAPI;
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MobileSuicaNGAPI.API.NAKHTK
{
    /// <summary>
    /// Holds the result of Parse; callers must check both properties for null before use, because
    /// each stays null when its top-level key is absent.
    /// </summary>
    public class GetPurchaseRefundPassInfoResponse
    {
        /// <summary>
        /// Set only when the reply has a "header" key; otherwise null.
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// Null when there is no "payload" key, and an empty list when payload exists but
        /// payload.cardList is missing or not an array, so null and empty mean different things
        /// here.
        /// </summary>
        public List<Card> CardList { get; set; }

        /// <summary>
        /// JObject.Parse throws on malformed JSON or on a root that is not an object, and nothing
        /// here catches it; a mismatched value inside a card, such as text where a number or date
        /// is expected, throws from ToObject and ends the whole call the same way.
        /// </summary>
        public static GetPurchaseRefundPassInfoResponse Parse(string json)
        {
            var ret = new GetPurchaseRefundPassInfoResponse();
            var jsonObj = JObject.Parse(json);

            if (jsonObj.ContainsKey("header"))
            {
                ret.Header = jsonObj["header"].ToObject<CommonResponseHeader>();
            }

            // The list is created as soon as payload exists, before cardList is looked up, which
            // is why a payload with no usable cardList yields an empty list rather than null.
            if (jsonObj.ContainsKey("payload"))
            {
                var list = new List<Card>();
                // SelectToken follows the dotted path and returns null when any step is missing;
                // the is JArray test then rejects both that null and a cardList that is an object
                // or a scalar.
                JToken cardListToken = jsonObj.SelectToken("payload.cardList");
                if (cardListToken is JArray)
                {
                    foreach (JToken child in cardListToken as JArray)
                    {
                        // Cards keep their order from the reply, each element is bound through the
                        // JsonProperty names below, and JSON keys with no matching property are
                        // ignored by Json.NET's default settings.
                        list.Add(child.ToObject<Card>());
                    }
                }
                ret.CardList = list;
            }
            return ret;
        }

        /// <summary>
        /// One element of payload.cardList, bound by ToObject; it is a separate type from the Card
        /// nested in RequestPassPurchaseResponse, which is built by hand from selected paths.
        /// </summary>
        public class Card
        {
            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }

            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }

            /// <summary>
            /// Null when the element has no commuterPassInfo key; the same holds for refundInfo and
            /// for every nested object below, so each level needs its own null check.
            /// </summary>
            [JsonProperty(PropertyName = "commuterPassInfo")]
            public CommuterPassInfo CommuterPassInfo { get; set; }

            [JsonProperty(PropertyName = "refundInfo")]
            public RefundInfo RefundInfo { get; set; }
        }

        /// <summary>
        /// Groups the pass settings with the current ticket face and the ticket face found under
        /// the key ticketFaceBefore.
        /// </summary>
        public class CommuterPassInfo
        {
            [JsonProperty(PropertyName = "condition")]
            public Condition Condition { get; set; }

            [JsonProperty(PropertyName = "ticketFace")]
            public TicketFace TicketFace { get; set; }

            [JsonProperty(PropertyName = "ticketFaceBefore")]
            public TicketFaceBefore TicketFaceBefore { get; set; }
        }

        /// <summary>
        /// The two flags are bool?, so a missing key (null) can be told apart from an explicit
        /// false.
        /// </summary>
        public class Condition
        {
            [JsonProperty(PropertyName = "schoolPassCertificateConfirmFlag")]
            public bool? SchoolPassCertificateConfirmFlag { get; set; }

            [JsonProperty(PropertyName = "optionFrom")]
            public string OptionFrom { get; set; }

            [JsonProperty(PropertyName = "optionTo")]
            public string OptionTo { get; set; }

            [JsonProperty(PropertyName = "optionPopUpControl")]
            public string OptionPopUpControl { get; set; }

            [JsonProperty(PropertyName = "otherCompanyTermDisplayFlag")]
            public bool? OtherCompanyTermDisplayFlag { get; set; }
        }

        /// <summary>
        /// Ticket-face values as sent in the reply; station fields are kept as the strings
        /// received, with no conversion into codes or numbers.
        /// </summary>
        public class TicketFace
        {
            [JsonProperty(PropertyName = "departureStationName1")]
            public string DepartureStationName1 { get; set; }

            /// <summary>
            /// 001:新宿 など
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName1")]
            public string ArrivalStationName1 { get; set; }

            [JsonProperty(PropertyName = "departureStationName2")]
            public string DepartureStationName2 { get; set; }

            /// <summary>
            /// 001:新宿 など
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName2")]
            public string ArrivalStationName2 { get; set; }

            /// <summary>
            /// 0166 等
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionDepartureStationName")]
            public string SpecialSectionDepartureStationName { get; set; }

            /// <summary>
            /// 0212 等
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionArrivalStationName")]
            public string SpecialSectionArrivalStationName { get; set; }

            [JsonProperty(PropertyName = "departureStationName1NoLine")]
            public string DepartureStationName1NoLine { get; set; }

            /// <summary>
            /// 001:新宿 など
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName1NoLine")]
            public string ArrivalStationName1NoLine { get; set; }

            [JsonProperty(PropertyName = "departureStationName2NoLine")]
            public string DepartureStationName2NoLine { get; set; }

            /// <summary>
            /// 001:新宿 など
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName2NoLine")]
            public string ArrivalStationName2NoLine { get; set; }

            /// <summary>
            /// 0166 等
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionDepartureStationNameNoLine")]
            public string SpecialSectionDepartureStationNameNoLine { get; set; }

            /// <summary>
            /// 0212 等
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionArrivalStationNameNoLine")]
            public string SpecialSectionArrivalStationNameNoLine { get; set; }

            /// <summary>
            /// 1: 通勤定期
            /// 3: 特殊通勤　など
            /// </summary>
            [JsonProperty(PropertyName = "passType")]
            public int? PassType { get; set; }

            /// <summary>
            /// 有効期間
            /// </summary>
            [JsonProperty(PropertyName = "termOfValidity")]
            public int? TermOfValidity { get; set; }

            /// <summary>
            /// 利用開始日
            /// </summary>
            [JsonProperty(PropertyName = "startDate")]
            public DateTime? StartDate { get; set; }

            /// <summary>
            /// 期限日
            /// </summary>
            [JsonProperty(PropertyName = "endDate")]
            public DateTime? EndDate { get; set; }

            /// <summary>
            /// 定期券運賃（初回）
            /// </summary>
            [JsonProperty(PropertyName = "fare")]
            public int? Fare { get; set; }

            /// <summary>
            /// Like StartDate and EndDate, this is bound as a date by Json.NET; a string that
            /// cannot be read as a date makes ToObject, and with it the whole Parse call, throw.
            /// </summary>
            [JsonProperty(PropertyName = "originalDate")]
            public DateTime? OriginalDate { get; set; }

            /// <summary>
            /// Nullable, so an absent key reads as null rather than false.
            /// </summary>
            [JsonProperty(PropertyName = "continuedPassFlag")]
            public bool? ContinuedPassFlag { get; set; }

            [JsonProperty(PropertyName = "lastNameKana")]
            public string LastNameKana { get; set; }

            [JsonProperty(PropertyName = "firstNameKana")]
            public string FirstNameKana { get; set; }

            [JsonProperty(PropertyName = "routedStationSummaryDisplay")]
            public string RoutedStationSummaryDisplay { get; set; }

            [JsonProperty(PropertyName = "routeDisplayInformation1")]
            public string RouteDisplayInformation1 { get; set; }

            [JsonProperty(PropertyName = "routeDisplayInformation2")]
            public string RouteDisplayInformation2 { get; set; }

            /// <summary>
            /// Both graduation values are read as full dates; TicketFaceBefore binds neither of
            /// these two keys.
            /// </summary>
            [JsonProperty(PropertyName = "graduationYMD")]
            public DateTime? GraduationYMD { get; set; }

            [JsonProperty(PropertyName = "graduationYM")]
            public DateTime? GraduationYM { get; set; }
        }

        /// <summary>
        /// Reads the ticketFaceBefore object with the same keys and types as TicketFace, apart from
        /// the two graduation dates, which are not bound here.
        /// </summary>
        public class TicketFaceBefore
        {
            [JsonProperty(PropertyName = "departureStationName1")]
            public string DepartureStationName1 { get; set; }

            /// <summary>
            /// 001:新宿 など
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName1")]
            public string ArrivalStationName1 { get; set; }

            [JsonProperty(PropertyName = "departureStationName2")]
            public string DepartureStationName2 { get; set; }

            /// <summary>
            /// 001:新宿 など
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName2")]
            public string ArrivalStationName2 { get; set; }

            /// <summary>
            /// 0166 等
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionDepartureStationName")]
            public string SpecialSectionDepartureStationName { get; set; }

            /// <summary>
            /// 0212 等
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionArrivalStationName")]
            public string SpecialSectionArrivalStationName { get; set; }

            [JsonProperty(PropertyName = "departureStationName1NoLine")]
            public string DepartureStationName1NoLine { get; set; }

            /// <summary>
            /// 001:新宿 など
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName1NoLine")]
            public string ArrivalStationName1NoLine { get; set; }

            [JsonProperty(PropertyName = "departureStationName2NoLine")]
            public string DepartureStationName2NoLine { get; set; }

            /// <summary>
            /// 001:新宿 など
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName2NoLine")]
            public string ArrivalStationName2NoLine { get; set; }

            /// <summary>
            /// 0166 等
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionDepartureStationNameNoLine")]
            public string SpecialSectionDepartureStationNameNoLine { get; set; }

            /// <summary>
            /// 0212 等
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionArrivalStationNameNoLine")]
            public string SpecialSectionArrivalStationNameNoLine { get; set; }

            /// <summary>
            /// 1: 通勤定期
            /// 3: 特殊通勤　など
            /// </summary>
            [JsonProperty(PropertyName = "passType")]
            public int? PassType { get; set; }

            /// <summary>
            /// 有効期間
            /// </summary>
            [JsonProperty(PropertyName = "termOfValidity")]
            public int? TermOfValidity { get; set; }

            /// <summary>
            /// 利用開始日
            /// </summary>
            [JsonProperty(PropertyName = "startDate")]
            public DateTime? StartDate { get; set; }

            /// <summary>
            /// 期限日
            /// </summary>
            [JsonProperty(PropertyName = "endDate")]
            public DateTime? EndDate { get; set; }

            /// <summary>
            /// 定期券運賃（初回）
            /// </summary>
            [JsonProperty(PropertyName = "fare")]
            public int? Fare { get; set; }

            [JsonProperty(PropertyName = "originalDate")]
            public DateTime? OriginalDate { get; set; }

            [JsonProperty(PropertyName = "continuedPassFlag")]
            public bool? ContinuedPassFlag { get; set; }

            [JsonProperty(PropertyName = "lastNameKana")]
            public string LastNameKana { get; set; }

            [JsonProperty(PropertyName = "firstNameKana")]
            public string FirstNameKana { get; set; }

            [JsonProperty(PropertyName = "routedStationSummaryDisplay")]
            public string RoutedStationSummaryDisplay { get; set; }

            [JsonProperty(PropertyName = "routeDisplayInformation1")]
            public string RouteDisplayInformation1 { get; set; }

            [JsonProperty(PropertyName = "routeDisplayInformation2")]
            public string RouteDisplayInformation2 { get; set; }
        }

        /// <summary>
        /// Wraps only the pass key; the refund figures and the card details sit one level further
        /// down, in Pass.
        /// </summary>
        public class RefundInfo
        {
            [JsonProperty(PropertyName = "pass")]
            public Pass Pass { get; set; }
        }

        /// <summary>
        /// LastDate and TransferAccountFlg stay null when their keys are absent, the same as the
        /// two nested objects.
        /// </summary>
        public class Pass
        {
            [JsonProperty(PropertyName = "contents")]
            public Contents Contents { get; set; }

            [JsonProperty(PropertyName = "creditCard")]
            public CreditCard CreditCard { get; set; }

            [JsonProperty(PropertyName = "lastDate")]
            public DateTime? LastDate { get; set; }

            [JsonProperty(PropertyName = "transferAccountFlg")]
            public bool? TransferAccountFlg { get; set; }
        }

        /// <summary>
        /// RefundType is read by StringEnumConverter, so the JSON carries an eRefundType member
        /// name; a name that matches no member makes Parse throw.
        /// </summary>
        public class Contents
        {
            [JsonProperty(PropertyName = "refundType")]
            [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public eRefundType? RefundType { get; set; }

            /// <summary>
            /// The three amounts are separate nullable integers; Parse does no arithmetic on them
            /// and does not check that they agree with one another.
            /// </summary>
            [JsonProperty(PropertyName = "refundPassFare")]
            public int? RefundPassFare { get; set; }

            [JsonProperty(PropertyName = "refundFee")]
            public int? RefundFee { get; set; }

            [JsonProperty(PropertyName = "refundAmount")]
            public int? RefundAmount { get; set; }
        }

        /// <summary>
        /// A separate type from RequestPassPurchaseRequest.CreditCard; here both enum fields are
        /// read from member names by StringEnumConverter, and the card number is kept as the string
        /// received.
        /// </summary>
        public class CreditCard
        {
            [JsonProperty(PropertyName = "refundName")]
            [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public eRefundName? RefundName { get; set; }

            [JsonProperty(PropertyName = "cardType")]
            [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public eCreditCardType? CardType { get; set; }

            [JsonProperty(PropertyName = "cardNumber")]
            public string CardNumber { get; set; }
        }
    }
}
