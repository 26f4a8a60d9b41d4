/*
 * Turns a response body into typed objects. Parse reads the raw text into a JObject, copies the
 * "header" object into a CommonResponseHeader, then walks "payload.cardList" and converts each
 * element into a Card. A Card holds the identifiers and a CommuterPassInfo, which groups the
 * ticket face (CommuterPassInfoTicketFace), the Condition flags and the MenuControlCondition.
 * Value fields are nullable, so a field the server leaves out stays null instead of turning into 0
 * or false. No state is shared between calls; each Parse builds a new instance.
 */
using MobileSuicaNGAPI.API.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAKHTK
{
    /// <summary>
    /// APIID: NAKHTK04 (APIバージョン: 0200, 0300, 0400, 0500) の レスポンスを表すクラス
    /// </summary>
    public class GetPassMenuInfoResponse
    {
        #region プロパティ

        /// <summary>
        /// ヘッダ
        /// </summary>
        public CommonResponseHeader Header { get; set; }

        /// <summary>
        /// 情報
        /// </summary>
        public List<Card> CardList { get; set; }

        #endregion

        #region JSONをパースしてインスタンスの生成を返す

        /// <summary>
        /// Builds a response from raw JSON text. Header and CardList are filled independently, so a
        /// body with only a header, only a payload, or neither still returns an instance, with the
        /// missing parts left null.
        /// </summary>
        public static GetPassMenuInfoResponse Parse(string json)
        {
            // Header and CardList both start as null; each is set only if its key is found below.
            var res = new GetPassMenuInfoResponse();

            // Throws a Json.NET reader exception if the text is not valid JSON or its top level is
            // not an object. Nothing here catches it, so the caller sees the failure.
            var jObject = JObject.Parse(json);

            // The key lookup is case-sensitive, so a "Header" key would be ignored and Header
            // would stay null.
            if (jObject.ContainsKey("header"))
            {
                // Deserializes with Json.NET's default serializer, so the mapping rules of
                // CommonResponseHeader itself decide which fields are read.
                res.Header = jObject["header"].ToObject<CommonResponseHeader>();
            }

            // The presence of "payload" alone decides whether CardList is assigned, even if the
            // payload holds no card list.
            if (jObject.ContainsKey("payload"))
            {
                // Cards are collected into a fresh list, so CardList is non-null whenever a
                // payload exists and callers can iterate it without a null check in that case.
                var list = new List<Card>();

                // SelectToken returns null when either path segment is missing; for example, a
                // payload of {} gives null here.
                var cardList = jObject.SelectToken("payload.cardList");
                // A null token or a non-array value, such as an object or a string, fails this
                // check, so the result is an empty list rather than an exception.
                if (cardList is JArray)
                {
                    foreach (var card in cardList as JArray)
                    {
                        // Each element is mapped through the JsonProperty names on Card and its
                        // nested types. Array order is kept, so CardList[0] is the first card in
                        // the reply.
                        list.Add(card.ToObject<GetPassMenuInfoResponse.Card>());
                    }
                }

                // Example: payload {"cardList": [a, b]} yields two Cards, while payload
                // {"cardList": {}} yields an empty list.
                res.CardList = list;
            }

            // Header may still be null here when the reply had no header key, so callers must
            // check it before use.
            return res;
        }

        #endregion

        #region 型定義（必要に応じて項目を増やしてください）

        #region Card

        /// <summary>
        /// One card entry of the reply, keyed by IDm and Cid. CommuterPassInfo is null when the
        /// element has no commuterPassInfo object.
        /// </summary>
        public class Card
        {

            #region JSONプロパティ

            /// <summary>
            /// IDm（本人認証ID)
            /// </summary>
            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }

            /// <summary>
            /// CID (サムコード）
            /// </summary>
            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }

            /// <summary>
            /// 通学定期情報
            /// </summary>
            [JsonProperty(PropertyName = "commuterPassInfo")]
            public CommuterPassInfo CommuterPassInfo { get; set; }

            #endregion

        }

        #endregion

        #region CommuterPassInfo

        /// <summary>
        /// Groups the three sections of a card's pass data. Each section is null when its key is
        /// absent from the JSON, so callers must check each one separately.
        /// </summary>
        public class CommuterPassInfo
        {

            #region JSONプロパティ

            /// <summary>
            /// 通学定期券券面情報
            /// </summary>
            [JsonProperty(PropertyName = "ticketFace")]
            public CommuterPassInfoTicketFace TicketFace { get; set; }

            /// <summary>
            /// 通学定期条件情報
            /// </summary>
            [JsonProperty(PropertyName = "condition")]
            public Condition Condition { get; set; }

            /// <summary>
            /// メニュー制御条件情報
            /// </summary>
            [JsonProperty(PropertyName = "menuControlCondition")]
            public MenuControlCondition MenuControlCondition { get; set; }

            #endregion

        }

        #endregion

        #region CommuterPassInfoTicketFace

        /// <summary>
        /// Ticket face values as read back from the reply. The DateTime? properties are filled from
        /// the JSON date text by Json.NET's default date handling. Codes such as PassType and
        /// Status keep the raw integers listed in their comments, and null means the field was not
        /// sent.
        /// </summary>
        public class CommuterPassInfoTicketFace
        {

            #region JSONプロパティ

            /// <summary>
            /// 乗車（首都圏）線区指定駅駅名（指定後）：路線名なし
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName1NoLine")]
            public string DepartureStationName1NoLine { get; set; }

            /// <summary>
            /// 降車（首都圏）線区指定駅駅名（指定後）：路線名なし
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName1NoLine")]
            public string ArrivalStationName1NoLine { get; set; }

            /// <summary>
            /// 乗車（首都圏以外）線区指定駅駅名（指定後）：路線名なし
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName2NoLine")]
            public string DepartureStationName2NoLine { get; set; }

            /// <summary>
            /// 降車（首都圏以外）線区指定駅駅名（指定後）：路線名なし
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName2NoLine")]
            public string ArrivalStationName2NoLine { get; set; }

            /// <summary>
            /// 乗車（特定区間）画面情報駅名（指定後）：路線名なし
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionDepartureStationNameNoLine")]
            public string SpecialSectionDepartureStationNameNoLine { get; set; }

            /// <summary>
            /// 降車（特定区間）画面情報駅名（指定後）：路線名なし
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionArrivalStationNameNoLine")]
            public string SpecialSectionArrivalStationNameNoLine { get; set; }

            /// <summary>
            /// 通学定期券種別
            /// -1: 不通
            /// 10: スタンダードⅠ型
            /// 11: スタンダードⅡ型
            /// </summary>
            [JsonProperty(PropertyName = "passType")]
            public int? PassType { get; set; }

            /// <summary>
            /// 通学定期有効期間
            /// </summary>
            [JsonProperty(PropertyName = "termOfValidity")]
            public int? TermOfValidity { get; set; }

            /// <summary>
            /// 通学定期有効開始年月日
            /// </summary>
            [JsonProperty(PropertyName = "startDate")]
            public DateTime? StartDate { get; set; }

            /// <summary>
            /// 通学定期有効終了年月日
            /// </summary>
            [JsonProperty(PropertyName = "endDate")]
            public DateTime? EndDate { get; set; }

            /// <summary>
            /// 通学定期状態
            /// 0：未使用
            /// 1：使用中
            /// 9：集計済み
            /// </summary>
            [JsonProperty(PropertyName = "status")]
            public int? Status { get; set; }

            /// <summary>
            /// 定期価格（支払義務ないときは、0）
            /// </summary>
            [JsonProperty(PropertyName = "fare")]
            public int? Fare { get; set; }

            /// <summary>
            /// 元券購入年月日
            /// </summary>
            [JsonProperty(PropertyName = "originalDate")]
            public DateTime? OriginalDate { get; set; }

            /// <summary>
            /// 継続旧券（継続発行用継続旧券）フラグ
            /// false：継続旧券以外
            /// true：継続旧券
            /// </summary>
            [JsonProperty(PropertyName = "continuedPassFlag")]
            public bool? ContinuedPassFlag { get; set; }

            /// <summary>
            /// 通学者姓カナ氏名（姓）
            /// </summary>
            [JsonProperty(PropertyName = "lastNameKana")]
            public string LastNameKana { get; set; }

            /// <summary>
            /// 通学者姓カナ氏名（名）
            /// </summary>
            [JsonProperty(PropertyName = "firstNameKana")]
            public string FirstNameKana { get; set; }

            /// <summary>
            /// 継続券適用外：経路（指定後）表示要素
            /// 線区指定および着駅アドレスが設定されている場合に編集した表示要素を設定する
            /// </summary>
            [JsonProperty(PropertyName = "routedStationSummaryDisplay")]
            public string RoutedStationSummaryDisplay { get; set; }

            /// <summary>
            /// 卒業見込み年月
            /// </summary>
            [JsonProperty(PropertyName = "graduationYMD")]
            public DateTime? GraduationYMD { get; set; }

            #endregion
        }

        #endregion

        #region Condition

        /// <summary>
        /// Availability flags for each menu action. Some arrive as integers and some as booleans,
        /// so checks must compare against the listed codes rather than treat every field as a
        /// boolean. A null value means the server did not send that flag.
        /// </summary>
        public class Condition
        {

            #region JSONプロパティ

            /// <summary>
            /// 新規購入
            /// 0：発売不可
            /// 1：発売可
            /// </summary>
            [JsonProperty(PropertyName = "newPassPurchase")]
            public int? NewPassPurchase { get; set; }

            /// <summary>
            /// 併せ継続購入可能フラグ
            /// false：使用不可
            /// true：使用可
            /// </summary>
            [JsonProperty(PropertyName = "continuePassPurchaseFlag")]
            public bool? ContinuePassPurchaseFlag { get; set; }

            /// <summary>
            /// 履歴情報出力可能フラグ
            /// 0：発売不可
            /// 3：発売可
            /// </summary>
            [JsonProperty(PropertyName = "historyPurchase")]
            public int? HistoryPurchase { get; set; }

            /// <summary>
            /// 線区変更可能フラグ
            /// false：使用不可
            /// true：使用可
            /// </summary>
            [JsonProperty(PropertyName = "changeSectionFlag")]
            public bool? ChangeSectionFlag { get; set; }

            /// <summary>
            /// 払戻可能
            /// false：払戻不可
            /// true：払戻可能
            /// </summary>
            [JsonProperty(PropertyName = "refundFlag")]
            public bool? RefundFlag { get; set; }

            /// <summary>
            /// 再出力可能
            /// 0：発売不可
            /// 3：発売可
            /// </summary>
            [JsonProperty(PropertyName = "reDelivery")]
            public int? ReDelivery { get; set; }

            /// <summary>
            /// 次回予約新規購入
            /// 0：発売不可
            /// 1：発売可
            /// </summary>
            [JsonProperty(PropertyName = "reservationNewPass")]
            public int? ReservationNewPass { get; set; }

            /// <summary>
            /// 次回予約払戻可能
            /// false：次回予約払戻不可
            /// true：次回予約払戻不可
            /// </summary>
            [JsonProperty(PropertyName = "refundReservationFlag")]
            public bool? RefundReservationFlag { get; set; }

            /// <summary>
            /// 次回予約線区変更可能フラグ
            /// false：使用不可
            /// true：使用可
            /// </summary>
            [JsonProperty(PropertyName = "reservationChangeSectionFlag")]
            public bool? ReservationChangeSectionFlag { get; set; }

            /// <summary>
            ///次回予約学割証未承認状態フラグ
            /// false：使用不可
            /// true：使用不可
            /// </summary>
            [JsonProperty(PropertyName = "reservationSchoolPassUnApprovedFlag")]
            public bool? ReservationSchoolPassUnApprovedFlag { get; set; }

            /// <summary>
            /// 次回予約：購入・払戻禁止状態フラグ
            /// false：使用不可
            /// true：使用不可
            /// </summary>
            [JsonProperty(PropertyName = "reservationNonPurchaseFlag")]
            public bool? ReservationNonPurchaseFlag { get; set; }

            /// <summary>
            /// 通学無効状態フラグ
            /// false：使用不可
            /// true：使用可
            /// </summary>
            [JsonProperty(PropertyName = "reservationSchoolPassModifiableFlag")]
            public bool? ReservationSchoolPassModifiableFlag { get; set; }

            /// <summary>
            /// 学割サービス休止フラグ
            /// false：通常
            /// true：使用不可
            /// </summary>
            [JsonProperty(PropertyName = "schoolPassServiceBlockageFlag")]
            public bool? SchoolPassServiceBlockageFlag { get; set; }

            #endregion
        }

        #endregion

        #region MenuControlCondition

        /// <summary>
        /// Holds one flag. Any other menu control key in the JSON is skipped on deserialization
        /// until a matching JsonProperty is added here.
        /// </summary>
        public class MenuControlCondition
        {

            #region JSONプロパティ

            /// <summary>
            /// 他社線通学定期フラグ
            /// false:使用不可
            /// true:使用可
            /// </summary>
            [JsonProperty(PropertyName = "otherCompanyValidPassFlag")]
            public bool? OtherCompanyValidPassFlag { get; set; }

            #endregion

        }

        #endregion

        #endregion

    }
}
