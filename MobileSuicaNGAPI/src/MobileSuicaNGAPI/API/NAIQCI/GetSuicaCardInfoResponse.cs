/*
 * Maps the card information reply into a tree of typed objects. Parse reads the header, then maps
 * each element of payload.cardList onto Card. Json.NET fills Card's nested sections (user,
 * commuter pass, green and event ticket, banners, card face) by their JsonProperty names. Enum
 * fields marked with StringEnumConverter are matched by member name, so the enums nested here set
 * the only strings the parser accepts for those fields. Every field except UserInfoGroup.SuicaType
 * is nullable or a reference, so an absent key leaves it null. Values are not checked or sorted
 * after deserialization.
 */
using MobileSuicaNGAPI.API.Common;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.API.NAIQCI
{
    // レスポンス
    public class GetSuicaCardInfoResponse
    {
        // レスポンス列挙型
        /// <summary>
        /// カード状態
        /// </summary>
        public enum eCardCondition
        {
            /// <summary>
            /// CardCondition reads this through StringEnumConverter, so each member name must equal
            /// the server string; a value outside this set makes Parse throw rather than fall back.
            /// </summary>
            available,        // 利用可能
            idmNone,          // IDmなし
            quit,             // 清算
            reissue,          // 再発行
            modelChange,      // 機種交換
            icChipGenerationExchange, // ICチップ世代交換
            negaRecovery,     // ネガ復刻
            nega				//  ネガ
        };
        /// <summary>
        /// 未完了状態
        /// </summary>
        public enum eUnfinishedState
        {
            /// <summary>
            /// Card.UnfinishedState reads these by name. Renaming a member breaks parsing of that
            /// string, while reordering members does not affect name-based reads.
            /// </summary>
            normal,        //  通常
            unfinished,    //  未完了
            sfDownload,    //  SFダウンロード後更新リクエスト待ち
            useDateRenew   // 利用日更新リクエスト待ち
        }
        /// <summary>
        /// Suicaタイプ
        /// </summary>
        public enum eSuicaType
        {
            /// <summary>
            /// Unlike the other enums here, this one is read into a non-nullable property with no
            /// StringEnumConverter. It relies on Json.NET's default enum handling, so member order
            /// matters if a number is sent, and an absent suicaType leaves the zero member
            /// anonymous rather than unknown.
            /// </summary>
            anonymous,              // とくべつなし
            personalized,           // とくべつあり
            commuterPass1,          // 定期該当１駅あり
            commuterPass2,           // 定期該当２駅以上
            commuterPassGreen1,     // 定期該当１駅(グリーン)
            commuterPassGreen2,     // 定期該当２駅以上(グリーン)
            commuterPassShinkansen1, //定期該当１駅（新幹線）
            commuterPassShinkansen2,  //定期該当２駅以上（新幹線）
            /// <summary>
            /// Parse produces this member only when the server sends this exact name; a missing key
            /// gives anonymous instead, because that is the default value.
            /// </summary>
            unknown      // 取得できないときは存在しない
        }
        /// <summary>
        /// グリーン券返金予約状態
        /// </summary>
        public enum eRefundReservationState
        {
            /// <summary>
            /// EventTicketInfo reuses GreenTicketInfoCondition, so this enum serves both green and
            /// event ticket conditions; a new value for either ticket kind must be added here.
            /// </summary>
            none,                // リクエスト無
            creditCard,          // クレジットカード
            bankAccount,         // 銀行口座
        };
        /// <summary>
        /// 表示するお知らせ内容
        /// </summary>
        public enum eNoticeContents
        {
            /// <summary>
            /// Banner.NoticeContents is parsed by name against this list. A notice kind the server
            /// adds makes the whole Parse throw until a member with the same spelling exists.
            /// </summary>
            personalNotice,             // 個リク
            /// <summary>
            /// Shares its spelling and numeric value with eUnfinishedState.unfinished, as do
            /// sfDownload and useDateRenew. The two are still distinct types, so comparing them
            /// needs a cast or a name match.
            /// </summary>
            unfinished,                 // 電子取引所属性の未完了
            sfDownload,                 // SFダウンロード時更新リクエスト登録済
            useDateRenew,               // 利用日更新リクエスト登録
            passRefundReservation,      // 定期券払戻状態
            greenRefundReservation,     // グリーン券返金予約
            eventRefundReservation,     // えきねっとイベント券返金予約
            sfRepayment,                // オフラインSF払戻リクエスト登録済
            quitFeeSetting,             // 清算手数料設定
            passReservation,            // 定期経路案内もしくは所属駅変更中
            studentPassReservation,     // 通学定期経路案内もしくは所属駅変更中
            passReissue,                // 定期再発行申請中
            subMailAddressRegist,       // 副メールアドレス登録
            mailAddressConfirm,         // メールアドレス確認
            sfSettlement,                // オートチャージポイント付与時
            suicaPocket,                 // SUICAポケットキャンペーンの検証結果
            greenPresent,               // グリーンプレゼントキャンペーンポイント付与後に表示
            pointExchange               // ポイント交換後に表示
        }
        /// <summary>
        /// お知らせ単位
        /// </summary>
        public enum eNoticeUnit
        {
            /// <summary>
            /// Matched by name, so a third scope string from the server makes Parse throw.
            /// </summary>
            member,  //  会員単位のお知らせ
            suica    // Suica単位のお知らせ
        }
        /// <summary>
        /// 保有希望可否
        /// </summary>
        public enum eHope
        {
            /// <summary>
            /// Used for both mail preference fields of UserInfoPersonal. An absent value leaves
            /// them null, so null means not stated rather than noHope.
            /// </summary>
            hope,		// 希望する
            noHope		// 希望しない
        }
        // レスポンスクラス
        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CommonResponseHeader Header { get; set; }
        /// <summary>
        /// カード情報リスト
        /// </summary>
        public List<Card> CardList { get; set; }
        /// <summary>
        /// Follows the same steps as CheckViewExStateResponse.Parse. It throws on unparsable JSON
        /// or on an element that cannot map to Card. Otherwise it returns an object whose Header
        /// and CardList are null when their keys are missing.
        /// </summary>
        public static GetSuicaCardInfoResponse Parse(string json)
        {
            // Starts with every property null; only keys found below fill them in.
            GetSuicaCardInfoResponse res = new GetSuicaCardInfoResponse();
            // The root must be a JSON object; a top-level array or scalar throws here.
            JObject obj = JObject.Parse(json);
            // ヘッダ
            if(obj.ContainsKey("header"))
            res.Header = obj["header"].ToObject<CommonResponseHeader>();
            // ペイロード
            if (obj.ContainsKey("payload"))
            {
                // Created whenever payload is present. An empty list means a payload without a
                // usable cardList, while null means no payload at all.
                List<Card> cardList = new List<Card>();

                // A dotted path lookup returns null if either level is missing, and the JArray
                // check below covers that case as well as a non-array value.
                JToken cards = obj.SelectToken("payload.cardList");
                if(cards is JArray){
                    // Each element goes through its own ToObject call, which applies the
                    // attributes on Card and every nested class, including the enum converters and
                    // GenderConverter.
                    foreach(JToken card in (cards as JArray))
                        cardList.Add(card.ToObject<Card>());
                }

                // Assigned even when it is empty, so callers can tell an empty payload from a
                // missing one.
                res.CardList = cardList;
            }
            // Returned even when both keys are missing, so an input of {} gives a response with
            // null Header and null CardList.
            return res;
        }

        #region クラス定義
        /// <summary>
        /// One card entry. Apart from IDm and Cid, every property is an optional section, and each
        /// nested object is null when its key is missing, so callers must test before
        /// dereferencing. IDm and Cid are stored exactly as sent, with no length or hex check.
        /// </summary>
        public class Card
        {
            /// <summary>
            /// IDm<br />16桁16進数の文字列
            /// </summary>
            [JsonProperty(PropertyName = "idm")]
            public string IDm { get; set; }
            /// <summary>
            /// Cid<br />32桁16進数の文字列
            /// </summary>
            [JsonProperty(PropertyName = "cid")]
            public string Cid { get; set; }
            /// <summary>
            /// カード状態<br />カードの状態
            /// </summary>
            [JsonConverter(typeof(StringEnumConverter))]
            [JsonProperty(PropertyName = "cardCondition")]
            public eCardCondition? CardCondition { get; set; }
            /// <summary>
            /// 未完了状態<br />電子取引の未完了状態の有無
            /// </summary>
            [JsonConverter(typeof(StringEnumConverter))]
            [JsonProperty(PropertyName = "unfinishedState")]
            public eUnfinishedState? UnfinishedState { get; set; }
            /// <summary>
            /// 同時実行制御情報<br />楽観的排他制御です。レスポンスに設定された値を、次回リクエスト時のリクエストに設定する。
            /// </summary>
            [JsonProperty(PropertyName = "concurrencyControlInfo")]
            public ConcurrencyControlInfo ConcurrencyControlInfo { get; set; }
            /// <summary>
            /// ユーザ情報<br />SuicaカードのユーザID、グループ、さらに個人利用の場合はPersonalオブジェクト内に各ユーザ情報を格納する
            /// </summary>
            [JsonProperty(PropertyName = "userInfo")]
            public UserInfo UserInfo { get; set; }
            /// <summary>
            /// 定期券情報
            /// </summary>
            [JsonProperty(PropertyName = "commuterPassInfo")]
            public CommuterPassInfo CommuterPassInfo { get; set; }
            /// <summary>
            /// グリーン券情報
            /// </summary>
            [JsonProperty(PropertyName = "greenTicketInfo")]
            public GreenTicketInfo GreenTicketInfo { get; set; }
            /// <summary>
            /// えきねっとイベント券情報
            /// </summary>
            [JsonProperty(PropertyName = "eventTicketInfo")]
            public EventTicketInfo EventTicketInfo { get; set; }
            /// <summary>
            /// お知らせ情報
            /// </summary>
            [JsonProperty(PropertyName = "bannerList")]
            public List<Banner> BannerList { get; set; }
            /// <summary>
            /// カード図面キャンペーン候補リスト
            /// </summary>
            [JsonProperty(PropertyName = "cardFaceInfoCandidate")]
            public List<CardFaceInfoCandidate> CardFaceInfoCandidate { get; set; }
            /// <summary>
            /// カード図面キャンペーン情報
            /// </summary>
            [JsonProperty(PropertyName = "cardFaceInfo")]
            public CardFaceInfo CardFaceInfo { get; set; }
        }
        /// <summary>
        /// Holds Optimist as an opaque string. Parse only stores it; carrying it into a later
        /// request is up to the caller.
        /// </summary>
        public class ConcurrencyControlInfo
        {
            /// <summary>
            /// 楽観制御<br />楽観的排他制御です。Header.conversationIDが新規で払い出しされる場合に更新される排他制御用の値。 楽観的とは、競合をできる限り防ぐが、実際に競合が発生してしまった場合に適切な制御をすることを指す。
            /// </summary>
            [JsonProperty(PropertyName = "optimist")]
            public string Optimist { get; set; }
        }
        /// <summary>
        /// Group and Personal are separate optional objects. Json.NET fills whichever ones the
        /// reply contains, and nothing here requires that only one be present.
        /// </summary>
        public class UserInfo
        {
            /// <summary>
            /// ユーザ番号
            /// </summary>
            [JsonProperty(PropertyName = "userNumber")]
            public int? UserNumber { get; set; }
            /// <summary>
            /// SuicaIDｍ<br />会員IDまたは、グループSuicaIDm
            /// </summary>
            [JsonProperty(PropertyName = "suicaCardID")]
            public string SuicaCardID { get; set; }
            /// <summary>
            /// グループ情報
            /// </summary>
            [JsonProperty(PropertyName = "group")]
            public UserInfoGroup Group { get; set; }
            /// <summary>
            /// 個人情報
            /// </summary>
            [JsonProperty(PropertyName = "personal")]
            public UserInfoPersonal Personal { get; set; }
            /// <summary>
            /// ステータス情報<br />Suicaからの最新ステータスを格納
            /// </summary>
            [JsonProperty(PropertyName = "status")]
            public UserInfoStatus Status { get; set; }
            /// <summary>
            /// クレジットカード情報
            /// </summary>
            [JsonProperty(PropertyName = "creditCard")]
            public UserInfoCreditCard CreditCard { get; set; }
        }
        /// <summary>
        /// SuicaType is the only non-nullable enum in this response, so it cannot report a missing
        /// value as null the way the other enum fields do.
        /// </summary>
        public class UserInfoGroup
        {
            /// <summary>
            /// グループ内ユーザ番号
            /// </summary>
            [JsonProperty(PropertyName = "groupUserNumber")]
            public int? GroupUserNumber { get; set; }
            /// <summary>
            /// Suicaカード名称
            /// </summary>
            [JsonProperty(PropertyName = "suicaCardName")]
            public string SuicaCardName { get; set; }
            /// <summary>
            /// Suicaタイプ
            /// </summary>
            [JsonProperty(PropertyName = "suicaType")]
            public eSuicaType SuicaType { get; set; }
        }
        /// <summary>
        /// Birthday is parsed into DateTime? by Json.NET's default date handling, and Sex goes
        /// through GenderConverter instead of name matching. The remaining strings, including
        /// ZipCode and PhoneNumber, are copied unchanged and never turned into numbers.
        /// </summary>
        public class UserInfoPersonal
        {
            /// <summary>
            /// 姓ふりがな
            /// </summary>
            [JsonProperty(PropertyName = "lastNameKana")]
            public string LastNameKana { get; set; }
            /// <summary>
            /// 名ふりがな
            /// </summary>
            [JsonProperty(PropertyName = "firstNameKana")]
            public string FirstNameKana { get; set; }
            /// <summary>
            /// 生年月日
            /// </summary>
            [JsonProperty(PropertyName = "birthday")]
            public DateTime? Birthday { get; set; }
            /// <summary>
            /// 性別
            /// </summary>
            [JsonConverter(typeof(GenderConverter))]
            [JsonProperty(PropertyName = "sex")]
            public eGender? Sex { get; set; }
            /// <summary>
            /// 郵便番号
            /// </summary>
            [JsonProperty(PropertyName = "zipCode")]
            public string ZipCode { get; set; }
            /// <summary>
            /// 電話番号
            /// </summary>
            [JsonProperty(PropertyName = "phoneNumber")]
            public string PhoneNumber { get; set; }
            /// <summary>
            /// メールアドレス
            /// </summary>
            [JsonProperty(PropertyName = "mailAddress")]
            public string MailAddress { get; set; }
            /// <summary>
            /// 副メールアドレス
            /// </summary>
            [JsonProperty(PropertyName = "mailAddress2")]
            public string MailAddress2 { get; set; }
            /// <summary>
            /// クレジットカード有効期限メール
            /// </summary>
            [JsonConverter(typeof(StringEnumConverter))]
            [JsonProperty(PropertyName = "creditCardExpiredMail")]
            public eHope? CreditCardExpiredMail { get; set; }
            /// <summary>
            /// 定期有効期限メール
            /// </summary>
            [JsonConverter(typeof(StringEnumConverter))]
            [JsonProperty(PropertyName = "passExpiredMail")]
            public eHope? PassExpiredMail { get; set; }
            /// <summary>
            /// Suica IDｍ
            /// </summary>
            [JsonProperty(PropertyName = "suicaIdentificationID")]
            public string SuicaIdentificationID { get; set; }
        }
        /// <summary>
        /// Every flag is bool?, so each has three states: true, false, or null when the server left
        /// the key out. ViewExpressStatus here is a separate property from the one in
        /// CheckViewExStateResponse.ViewExpressInfo.
        /// </summary>
        public class UserInfoStatus
        {
            /// <summary>
            /// 一般情報保有可否
            /// </summary>
            [JsonProperty(PropertyName = "generalInfoPermit")]
            public bool? GeneralInfoPermit { get; set; }
            /// <summary>
            /// クレジットカード登録済
            /// </summary>
            [JsonProperty(PropertyName = "creditCardRegistered")]
            public bool? CreditCardRegistered { get; set; }
            /// <summary>
            /// ビュアーエクスプレス状態
            /// </summary>
            [JsonProperty(PropertyName = "viewExpressStatus")]
            public bool? ViewExpressStatus { get; set; }
            /// <summary>
            /// オートチャージ利用
            /// </summary>
            [JsonProperty(PropertyName = "autoChargeStatus")]
            public bool? AutoChargeStatus { get; set; }
        }
        /// <summary>
        /// CardNumber and CardPeriod stay strings, so they keep whatever format the server sent.
        /// Only CardType is converted, by name, into eCreditCardType.
        /// </summary>
        public class UserInfoCreditCard
        {
            /// <summary>
            /// ブランドコード
            /// </summary>
            [JsonProperty(PropertyName = "brandType")]
            public string BrandType { get; set; }
            /// <summary>
            /// トークンバージョン
            /// </summary>
            [JsonProperty(PropertyName = "tokenVersion")]
            public string TokenVersion { get; set; }
            /// <summary>
            /// カード種別
            /// </summary>
            [JsonConverter(typeof(StringEnumConverter))]
            [JsonProperty(PropertyName = "cardType")]
            public eCreditCardType? CardType { get; set; }
            /// <summary>
            /// マスクカードナンバー
            /// </summary>
            [JsonProperty(PropertyName = "cardNumber")]
            public string CardNumber { get; set; }
            /// <summary>
            /// カード有効期限
            /// </summary>
            [JsonProperty(PropertyName = "cardPeriod")]
            public string CardPeriod { get; set; }
        }
        /// <summary>
        /// A wrapper whose only content is the ticket face; it can be present while TicketFace is
        /// still null.
        /// </summary>
        public class CommuterPassInfo
        {
            /// <summary>
            /// 券面情報
            /// </summary>
            [JsonProperty(PropertyName = "ticketFace")]
            public CommuterPassInfoTicketFace TicketFace { get; set; }
        }
        /// <summary>
        /// Route fields come in pairs: section 1, an optional section 2, an optional special
        /// section, and a NoLine variant of each; any unused one is null. Dates parse into
        /// DateTime? and counts and fares into int?. PassType stays a raw int? rather than an enum,
        /// so any number is accepted.
        /// </summary>
        public class CommuterPassInfoTicketFace
        {
            /// <summary>
            /// 1区間目発駅
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName1")]
            public string DepartureStationName1 { get; set; }
            /// <summary>
            /// 1区間目着駅
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName1")]
            public string ArrivalStationName1 { get; set; }
            /// <summary>
            /// 2区間目発駅
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName2")]
            public string DepartureStationName2 { get; set; }
            /// <summary>
            /// 2区間目着駅
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName2")]
            public string ArrivalStationName2 { get; set; }
            /// <summary>
            ///特例区間発駅
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionDepartureStationName")]
            public string SpecialSectionDepartureStationName { get; set; }
            /// <summary>
            /// 特例区間着駅
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionArrivalStationName")]
            public string SpecialSectionArrivalStationName { get; set; }
            /// <summary>
            /// 経由発１駅(路線なし)
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName1NoLine")]
            public string DepartureStationName1NoLine { get; set; }
            /// <summary>
            /// 経由着１駅(路線なし)
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName1NoLine")]
            public string ArrivalStationName1NoLine { get; set; }
            /// <summary>
            /// 経由発２駅(路線なし)
            /// </summary>
            [JsonProperty(PropertyName = "departureStationName2NoLine")]
            public string DepartureStationName2NoLine { get; set; }
            /// <summary>
            /// 経由着２駅(路線なし)
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStationName2NoLine")]
            public string ArrivalStationName2NoLine { get; set; }
            /// <summary>
            ///特例区間発駅(路線なし)
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionDepartureStationNameNoLine")]
            public string SpecialSectionDepartureStationNameNoLine { get; set; }
            /// <summary>
            /// 特例区間着駅(路線なし)
            /// </summary>
            [JsonProperty(PropertyName = "specialSectionArrivalStationNameNoLine")]
            public string SpecialSectionArrivalStationNameNoLine { get; set; }
            /// <summary>
            /// 定期種別
            /// </summary>
            [JsonProperty(PropertyName = "passType")]
            public int? PassType { get; set; }
            /// <summary>
            /// 有効期間
            /// </summary>
            [JsonProperty(PropertyName = "termOfValidity")]
            public int? TermOfValidity { get; set; }
            /// <summary>
            /// 経路での開始日
            /// </summary>
            [JsonProperty(PropertyName = "startDate")]
            public DateTime? StartDate { get; set; }
            /// <summary>
            /// 経路での終了日
            /// </summary>
            [JsonProperty(PropertyName = "endDate")]
            public DateTime? EndDate { get; set; }
            /// <summary>
            /// 有効期限切れからの日数
            /// </summary>
            [JsonProperty(PropertyName = "expired")]
            public int? Expired { get; set; }
            /// <summary>
            /// 定期運賃
            /// </summary>
            [JsonProperty(PropertyName = "fare")]
            public int? Fare { get; set; }
            /// <summary>
            /// 利用開始日
            /// </summary>
            [JsonProperty(PropertyName = "originalDate")]
            public DateTime? OriginalDate { get; set; }
            /// <summary>
            /// 継続定期フラグ
            /// </summary>
            [JsonProperty(PropertyName = "continuedPassFlag")]
            public bool? ContinuedPassFlag { get; set; }
            /// <summary>
            /// 調整日数
            /// </summary>
            [JsonProperty(PropertyName = "adjustmentDayCount")]
            public int? AdjustmentDayCount { get; set; }
            /// <summary>
            /// 定期番号
            /// </summary>
            [JsonProperty(PropertyName = "passNumber")]
            public string PassNumber { get; set; }
            /// <summary>
            /// 姓ふりがな
            /// </summary>
            [JsonProperty(PropertyName = "lastNameKana")]
            public string LastNameKana { get; set; }
            /// <summary>
            /// 名ふりがな
            /// </summary>
            [JsonProperty(PropertyName = "firstNameKana")]
            public string FirstNameKana { get; set; }
            /// <summary>
            /// 経由示唆表示駅
            /// </summary>
            [JsonProperty(PropertyName = "routedStationSummaryDisplay")]
            public string RoutedStationSummaryDisplay { get; set; }
            /// <summary>
            /// 通学定期
            /// </summary>
            [JsonProperty(PropertyName = "currentSchoolPassFlag")]
            public bool? CurrentSchoolPassFlag { get; set; }
        }
        /// <summary>
        /// Pairs the printed ticket details with the refund condition; either part may be null on
        /// its own.
        /// </summary>
        public class GreenTicketInfo
        {
            /// <summary>
            /// 券面情報
            /// </summary>
            [JsonProperty(PropertyName = "ticketFace")]
            public GreenTicketInfoTicketFace TicketFace { get; set; }
            /// <summary>
            /// 条件
            /// </summary>
            [JsonProperty(PropertyName = "condition")]
            public GreenTicketInfoCondition Condition { get; set; }
        }
        /// <summary>
        /// PurchaseDate parses to DateTime? and Fare to int?. FareType is a free string rather than
        /// an enum, so an unseen fare type never makes Parse throw.
        /// </summary>
        public class GreenTicketInfoTicketFace
        {
            /// <summary>
            /// 利用区間：発
            /// </summary>
            [JsonProperty(PropertyName = "departureStation")]
            public string DepartureStation { get; set; }
            /// <summary>
            /// 利用区間：着
            /// </summary>
            [JsonProperty(PropertyName = "arrivalStation")]
            public string ArrivalStation { get; set; }
            /// <summary>
            /// 購入年月日
            /// </summary>
            [JsonProperty(PropertyName = "purchaseDate")]
            public DateTime? PurchaseDate { get; set; }
            /// <summary>
            /// 有効期限切れからの日数
            /// </summary>
            [JsonProperty(PropertyName = "expired")]
            public int? Expired { get; set; }
            /// <summary>
            /// 運賃
            /// </summary>
            [JsonProperty(PropertyName = "fare")]
            public int? Fare { get; set; }
            /// <summary>
            /// 券種
            /// </summary>
            [JsonProperty(PropertyName = "fareType")]
            public string FareType { get; set; }
        }
        /// <summary>
        /// EventTicketInfo.Condition also uses this class, so a field added here appears in the
        /// parsed data of both ticket kinds.
        /// </summary>
        public class GreenTicketInfoCondition
        {
            /// <summary>
            /// サーバー払戻可否
            /// </summary>
            [JsonProperty(PropertyName = "isReversible")]
            public bool? IsReversible { get; set; }
            /// <summary>
            /// 返金予約状態
            /// </summary>
            [JsonConverter(typeof(StringEnumConverter))]
            [JsonProperty(PropertyName = "refundReservationState")]
            public eRefundReservationState? RefundReservationState { get; set; }
        }
        /// <summary>
        /// Reuses GreenTicketInfoCondition for its condition block, so the same isReversible and
        /// refundReservationState keys and enum apply to event tickets.
        /// </summary>
        public class EventTicketInfo
        {
            /// <summary>
            /// 券面情報
            /// </summary>
            [JsonProperty(PropertyName = "ticketFace")]
            public EventTicketInfoTicketFace TicketFace { get; set; }
            /// <summary>
            /// 条件
            /// </summary>
            [JsonProperty(PropertyName = "condition")]
            public GreenTicketInfoCondition Condition { get; set; }
        }
        /// <summary>
        /// EventCode is int?, so a value that cannot convert to an integer makes Parse throw.
        /// EventUrl is a plain string and is not checked as a URL.
        /// </summary>
        public class EventTicketInfoTicketFace
        {
            /// <summary>
            /// 催事コード
            /// </summary>
            [JsonProperty(PropertyName = "eventCode")]
            public int? EventCode { get; set; }
            /// <summary>
            /// 催事名称
            /// </summary>
            [JsonProperty(PropertyName = "eventCommodityName")]
            public string EventCommodityName { get; set; }
            /// <summary>
            /// 発行年月日
            /// </summary>
            [JsonProperty(PropertyName = "startDate")]
            public DateTime? StartDate { get; set; }
            /// <summary>
            /// 有効期限切れからの日数
            /// </summary>
            [JsonProperty(PropertyName = "expired")]
            public int? Expired { get; set; }
            /// <summary>
            /// 金額
            /// </summary>
            [JsonProperty(PropertyName = "amount")]
            public int? Amount { get; set; }
            /// <summary>
            /// 利用情報取得URL
            /// </summary>
            [JsonProperty(PropertyName = "eventUrl")]
            public string EventUrl { get; set; }

        }
        /// <summary>
        /// Order is kept as received; Card.BannerList follows the array order and is not sorted by
        /// Order. PersonalNotice is null unless the server sends that object.
        /// </summary>
        public class Banner
        {
            /// <summary>
            /// お知らせコード
            /// </summary>
            [JsonConverter(typeof(StringEnumConverter))]
            [JsonProperty(PropertyName = "noticeContents")]
            public eNoticeContents? NoticeContents { get; set; }
            /// <summary>
            /// お知らせ単位
            /// </summary>
            [JsonConverter(typeof(StringEnumConverter))]
            [JsonProperty(PropertyName = "noticeUnit")]
            public eNoticeUnit? NoticeUnit { get; set; }
            /// <summary>
            /// 表示順序
            /// </summary>
            [JsonProperty(PropertyName = "order")]
            public int? Order { get; set; }
            /// <summary>
            /// タイトル
            /// </summary>
            [JsonProperty(PropertyName = "bannerTitle")]
            public string BannerTitle { get; set; }
            /// <summary>
            /// リクエストキー
            /// </summary>
            [JsonProperty(PropertyName = "requestKey")]
            public string RequestKey { get; set; }
            /// <summary>
            /// 個人リクエスト
            /// </summary>
            [JsonProperty(PropertyName = "personalNotice")]
            public PersonalNotice PersonalNotice { get; set; }
        }
        /// <summary>
        /// Has its own Order, separate from Banner.Order, and both are stored as sent.
        /// IsPopupDisplay is bool?, so null means the server gave no value.
        /// </summary>
        public class PersonalNotice
        {
            /// <summary>
            /// メッセージID
            /// </summary>
            [JsonProperty(PropertyName = "messageID")]
            public int? MessageID { get; set; }
            /// <summary>
            /// 表示順序
            /// </summary>
            [JsonProperty(PropertyName = "order")]
            public int? Order { get; set; }
            /// <summary>
            /// メッセージ詳細
            /// </summary>
            [JsonProperty(PropertyName = "messageDetail")]
            public string MessageDetail { get; set; }
            /// <summary>
            /// ポップアップ表示
            /// </summary>
            [JsonProperty(PropertyName = "isPopupDisplay")]
            public bool? IsPopupDisplay { get; set; }
            /// <summary>
            /// 電子取引URL
            /// </summary>
            [JsonProperty(PropertyName = "url")]
            public string Url { get; set; }
        }
        /// <summary>
        /// DisplayPeriod is a raw string, not a parsed date range, so callers must interpret it
        /// themselves; entries keep the array order.
        /// </summary>
        public class CardFaceInfoCandidate
        {
            /// <summary>
            /// キャンペーンコード
            /// </summary>
            [JsonProperty(PropertyName = "campaignCode")]
            public string CampaignCode { get; set; }
            /// <summary>
            /// キャンペーン名称
            /// </summary>
            [JsonProperty(PropertyName = "campaignName")]
            public string CampaignName { get; set; }
            /// <summary>
            /// 券面画像ファイル名称
            /// </summary>
            [JsonProperty(PropertyName = "cardFaceImage")]
            public string CardFaceImage { get; set; }
            /// <summary>
            /// 券面画像表示期間
            /// </summary>
            [JsonProperty(PropertyName = "displayPeriod")]
            public string DisplayPeriod { get; set; }
        }
        /// <summary>
        /// Holds one campaign as two plain strings; Parse does not link it to any entry of
        /// CardFaceInfoCandidate.
        /// </summary>
        public class CardFaceInfo
        {
            /// <summary>
            /// 機種情報表示キャンペーンコード
            /// </summary>
            [JsonProperty(PropertyName = "displayCampaignCode")]
            public string DisplayCampaignCode { get; set; }
            /// <summary>
            /// 機種情報表示キャンペーン名称
            /// </summary>
            [JsonProperty(PropertyName = "displayCampaignName")]
            public string DisplayCampaignName { get; set; }
        }
        #endregion
    }
}
