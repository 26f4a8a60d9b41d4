/*
 * Turns a caught exception into display text taken from a fixed set of Japanese message templates.
 * getMessage tests the exception against five exception types in a fixed order and reads a numeric
 * code and an ErrorMethodNum from the first type that matches. It then looks the code up in the
 * static table kept for that type; the card-not-found type instead uses one fixed template. Every
 * template ends with a bracketed code tag with one {0} slot, and getMessagePrivate fills that slot
 * with the ErrorMethodNum, or with DEFAULT_PROGRAMID when that is null. Callers reach getMessage
 * through the shared instance that getInstance creates on first use. All tables are static, and
 * the code here only reads them.
 */
using System;
using System.Collections.Generic;
using MFCCommonLibrary.Exceptions;

namespace MFCBindingLibrary.Utilities
{
    /// <summary>
    /// Holds no per-instance data, because every table and template is a static field. The single
    /// instance exists only so callers have an object to call getMessage on.
    /// </summary>
    public class FelicaDisplayMessageUtil
    {
        /// <summary>
        /// Substituted into the tag only when programId is null. An empty string is not null, so it
        /// passes through unchanged and leaves the tag ending in a bare dash, as in "（F1-228-）".
        /// </summary>
        private static string DEFAULT_PROGRAMID = "XXX";
        /// <summary>
        /// Set by the first getInstance call and then kept. The constructor is private, so
        /// getInstance is the only shown path that assigns it.
        /// </summary>
        private static FelicaDisplayMessageUtil _thisInstance;
        /// <summary>
        /// Serializes the null check and creation in getInstance, so threads racing on the first
        /// call cannot each build their own instance.
        /// </summary>
        private static object _lockObj = new object();

        /// <summary>
        /// Private, so instances come only from getInstance. There are no instance fields to
        /// initialize.
        /// </summary>
        private FelicaDisplayMessageUtil()
        {
        }

        /// <summary>
        /// Returns the same object on every call and creates it on the first call. Every call takes
        /// the lock, including calls made after the instance already exists.
        /// </summary>
        public static FelicaDisplayMessageUtil getInstance()
        {
            // The lock wraps both the null test and the assignment, so no thread can see the field
            // as null after another thread has created the instance.
            lock (_lockObj)
            {

                // Only the first thread to find the field null creates the instance. Every later
                // caller skips straight to the return.
                if (_thisInstance == null)
                {
                    _thisInstance = new FelicaDisplayMessageUtil();
                }
            }
            // Read after the lock is released. By then this thread or an earlier caller has
            // assigned it, so it is not null here.
            return _thisInstance;
        }
        /// <summary>
        /// Maps an exception to display text and returns string.Empty, never null, in three cases:
        /// ex is null, ex is none of the five handled types, or its code has no table entry. For
        /// example, an MfiBaseMfiEventException with Code 205 and a null ErrorMethodNum yields the
        /// F1 template ending in "（F1-205-XXX）".
        /// </summary>
        public string getMessage(Exception ex)
        {
            // Starts empty so that every path that assigns nothing, including unhandled exception
            // types, still returns a non-null string.
            string result = string.Empty;

            // The `as` casts run in this order, so an exception that matches more than one of
            // these types is handled only by the earliest branch. Reordering the checks can change
            // which table and tag prefix the user sees. A null ex fails every cast and falls
            // through to the empty result.
            MfiActivateFelicaException actEx = ex as MfiActivateFelicaException;
            // A match here uses the exception's Code as the key into the F2 activation table,
            // which has eight entries.
            if (actEx != null)
            {
                // (F2)
                result = getMessageFromFelicaEventListener(actEx.Code, actEx.ErrorMethodNum);
            }
            else
            {
                // Reached only when the exception is not an MfiActivateFelicaException.
                MfiBaseMfiEventException mbEx = ex as MfiBaseMfiEventException;
                // A match here looks up Code in the F1 event-callback table and puts
                // ErrorMethodNum into the tag.
                if (mbEx != null)
                {
                    // (F1)
                    result = getMessageFromBaseMfiEventCallback(mbEx.Code, mbEx.ErrorMethodNum);

                }
                else
                {
                    // Checked only after both Code-based types have failed to match.
                    MfiCardNotFoundException noCardEx = ex as MfiCardNotFoundException;
                    // This type has no code lookup. The message always comes from the one fixed
                    // template, and only ErrorMethodNum changes between results.
                    if (noCardEx != null)
                    {
                        // Uses the two-argument overload, which skips the dictionary path and its
                        // empty-template check.
                        result = getMessagePrivate(MfiCardNotFoundExceptionMessage, noCardEx.ErrorMethodNum);
                    }
                    else
                    {
                        // Checked after the card-not-found type, so an exception matching both
                        // types would get the fixed template instead.
                        MfiStartActivityException startEx = ex as MfiStartActivityException;
                        // This type is keyed by ResultCode instead of Code. Its F4 table covers -1
                        // and 0 as well as 2 to 9, and -1 prints as "F4-999" in the tag rather
                        // than as its own number.
                        if (startEx != null)
                        {
                            // (F4)
                            result = getMessageFromStartActivityException_type(startEx.ResultCode, startEx.ErrorMethodNum);
                        }
                        else
                        {
                            // Last type tested. Any exception that reaches this point and fails
                            // this cast leaves result empty.
                            MfiFelicaException felicaEx = ex as MfiFelicaException;
                            // Looked up by Type in two separate tables. Both tables print an F3
                            // prefix in the tag.
                            if (felicaEx != null)
                            {
                                // (F3)
                                string message = getMessageFromMfiClientException(felicaEx.Type, felicaEx.ErrorMethodNum); 
                                // Both lookups always run. Their key sets do not overlap, since
                                // the client table holds 150 to 172 and the other table holds 1 to
                                // 64, so at most one of message and message2 is non-empty.
                                string message2 = getMessageFromFelicaException(felicaEx.Type, felicaEx.ErrorMethodNum);

                                // The client table's text wins when present, and otherwise the
                                // general table's text is used. When Type is in neither table,
                                // message2 is empty and so is result. For example, Type 164 yields
                                // the client template tagged F3-164, and Type 39 yields the
                                // general template tagged F3-039.
                                result = (!string.IsNullOrEmpty(message)) ? message : message2;
                            }
                        }
                    }
                }
            }

            // Always a string. It is empty whenever no branch produced text, so callers can test
            // with string.IsNullOrEmpty instead of a null check.
            return result;
        }

        /// <summary>
        /// Looks up the F1 table, whose keys run from 6 to 243. Codes outside its entries give an
        /// empty string.
        /// </summary>
        protected string getMessageFromBaseMfiEventCallback(int errorType, string programId) => getMessagePrivate(errorType, programId, _baseMfiEventCallback_Type_Table);

        /// <summary>
        /// Looks up the F2 table, which has eight codes between 1 and 101. Any other code, such as
        /// 2, gives an empty string.
        /// </summary>
        protected string getMessageFromFelicaEventListener(int errorType, string programId) => getMessagePrivate(errorType, programId, _felicaEventListenerConsts_Type_Table);

        /// <summary>
        /// Looks up the client-side F3 table with codes 150 to 172. getMessage consults it before
        /// the general F3 table.
        /// </summary>
        protected string getMessageFromMfiClientException(int errorType, string programId) => getMessagePrivate(errorType, programId, _mfiClientException_Type_Table);

        /// <summary>
        /// Looks up the general F3 table with codes 1 to 64. Its text reaches the caller only when
        /// the client table has nothing for the same Type, which by the disjoint ranges is every
        /// key it holds.
        /// </summary>
        protected string getMessageFromFelicaException(int errorType, string programId) => getMessagePrivate(errorType, programId, _felicaException_Type_Table);

        /// <summary>
        /// Looks up the F4 table for start-activity result codes -1 to 9. It has no entry for 1, so
        /// a ResultCode of 1 returns an empty string.
        /// </summary>
        protected string getMessageFromStartActivityException_type(int errorType, string programId) => getMessagePrivate(errorType, programId, _startActivityException_type);

        /// <summary>
        /// Common path for all five table lookups. A missing key and a key mapped to an empty
        /// template both come back as string.Empty, so the result is never null.
        /// </summary>
        private string getMessagePrivate(int errorType, string programId, Dictionary<int, string> dict)
        {
            // Declared without a value. TryGetValue assigns it on every call, and assigns null
            // when the key is absent.
            string message;
            // The bool result is ignored on purpose. An absent key leaves message null, and the
            // IsNullOrEmpty test below handles that case.
            dict.TryGetValue(errorType, out message);
            // Format runs only with a non-empty template, because string.Format throws
            // ArgumentNullException on a null format string.
            if (!string.IsNullOrEmpty(message))
            {
                // Fills the single {0} slot in the template. For example, errorType 8 in the F1
                // table with a null programId gives text ending in "（F1-008-XXX）", and programId
                // "A1" gives "（F1-008-A1）".
                message = string.Format(message, programId ?? DEFAULT_PROGRAMID);
            }
            else
            {
                // Turns the null left by a missed lookup into an empty string, so callers see the
                // same value for missing and blank entries.
                message = string.Empty;
            }
            // Either formatted template text or string.Empty.
            return message;
        }

        /// <summary>
        /// Overload for a template already in hand, used only for card-not-found. It does no null
        /// or empty check, so message must be non-null or string.Format throws
        /// ArgumentNullException.
        /// </summary>
        private string getMessagePrivate(string message, string programId)
        {
            // Applies the same DEFAULT_PROGRAMID substitution as the table overload, so both paths
            // produce a tag of the same form.
            return string.Format(message, programId ?? DEFAULT_PROGRAMID);
        }

        /*
        * ■FeliCaCommunicationIF::EventListenerAdapter/EventListenerエラーコード
        * ・ https://code.sonyericsson.com/developers/mobilefelica/doc/reference/android/com/torvaria/mfc/FeliCaCommunicationIF.EventListener.html#onActivationFailed(int, java.lang.String)
        * ・ https://code.sonyericsson.com/developers/mobilefelica/doc/reference/android/com/torvaria/mfc/FeliCaCommunicationIF.EventListenerAdapter.html#onActivationFailed(int, java.lang.String)
        */
        private static Dictionary<int, string> _baseMfiEventCallback_Type_Table = new Dictionary<int, string>{
            // ERROR_ALREADY_ACTIVATE(228),
            { 228, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-228-{0}）"},
            // ERROR_NOT_AGREEMENT_CHANGEsAPPLICATION(218),
            { 218, "エラーが発生しました。おサイフケータイアプリの規約に同意してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-218-{0}）"},
            // ERROR_BAD_EU_CHANGE_PROCESS_EXCUTE(208),
            { 208, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-208-{0}）"},
            // ERROR_BAD_FELICACEL_PROCESS_EXCUTE(214),
            { 214, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-214-{0}）"},
            // ERROR_BAD_LOGIN_PROCESS_EXCUTE(212),
            { 212, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-212-{0}）"},
            // ERROR_BAD_LOCAL_PROCESS_EXCUTE(207),
            { 207, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-207-{0}）"},
            // ERROR_CARDMODEORIGINALVALUE(55),
            { 55, "エラーが発生しました。FeliCaロック(おサイフケータイロック)を解除してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-055-{0}）"},
            // ERROR_FEATURE_MODE_ORIGINALVALUE_NOT_SUPPORT(238),
            { 238, "エラーが発生しました。FeliCaロック(おサイフケータイロック)を解除してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-238-{0}）"},
            // ERROR_CONNECTIVITY_ERROR(205),
            { 205, "通信エラーが発生しました。通信環境をご確認ください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-205-{0}）"},
            // ERROR_BAD_APP_PROCESS_EXCUTE(203),
            { 203, "通信エラー発生、もしくはメンテナンス実施中のため現在サービスをご利用頂く事が出来ません。\n通信環境の良いところで再度お試し頂くか、メンテナンス終了までお待ちください。（F1-203-{0}）"},
            // ERROR_CHECK_ENVIRONMENT(241),
            { 241, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-241-{0}）"},
            // ERROR_CLEAR_SEIGO_ERROR(209),
            { 209, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-209-{0}）"},
            // ERROR_CLEAR_SEIGO_ERROR_AUTH_ERROR(239),
            { 239, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-239-{0}）"},
            // ERROR_CREATECARD_ERROR(224),
            { 224, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-224-{0}）"},
            // ERROR_SQLITE_CONNECT_FULL(237),
            { 237, "エラーが発生しました。カード発行枚数がご利用の端末の上限に達しております。必要に応じて他の交通系カード削除をご検討ください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-237-{0}）"},
            // ERROR_SQLITE_DB_FULL(227),
            { 227, "エラーが発生しました。チップ容量が不足しております。必要に応じて他の交通系カード削除をご検討ください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-227-{0}）"},
            // ERROR_DEACTIVATE_ERROR(215),
            { 215, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-215-{0}）"},
            // ERROR_DELETE_CLIENT_ID_ERROR(221),
            { 221, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-221-{0}）"},
            // ERROR_DM_NOT_VALID_CARD_ID(231),
            { 231, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-231-{0}）"},
            // ERROR_DM_QUERY_CHIP_ERROR(230),
            { 230, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-230-{0}）"},
            // ERROR_DM_UPDATE_ERROR(210),
            { 210, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-210-{0}）"},
            // ERROR_DM_UPDATE_FULL_ERROR(232),
            { 232, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-232-{0}）"},
            // ERROR_FAILED_OPEN_SQLITE(226),
            { 226, "エラーが発生しました。携帯情報端末の時刻が誤っていないか確認してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-226-{0}）"},
            // ERROR_GET_BULK_CARD_ID(6),
            { 6, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-006-{0}）"},
            // ERROR_INTERNAL(213),
            { 213, "エラーが発生しました。既にカードが発行されております。おサイフケータイアプリで状態を確認してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-213-{0}）"},
            // ERROR_WALLET_ACCOUNT_NUMBER_OVERFLOW(234),
            { 234, "エラーが発生しました。カード発行枚数が上限に達しております。モバイルSuicaアプリで発行済みのカードを確認してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-234-{0}）"},
            // ERROR_ISSUED_WALLET_ACCOUNT_NUMBER_OVERFLOW(235),
            { 235, "エラーが発生しました。カード発行枚数が上限に達しております。モバイルSuicaアプリで発行済みのカードを確認してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-235-{0}）"},
            // ERROR_MOBILE_CHIP(31),
            { 31, "おサイフケータイアプリで初期設定をしてください。（F1-031-{0}）"},
            // ERROR_NO_REGISTED_CARDINFO(233),
            { 233, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-233-{0}）"},
            // ERROR_OPEN_SQLITE_FAILED(223),
            { 223, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-223-{0}）"},
            // ERROR_REACTIVATE(240),
            { 240, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-240-{0}）"},
            // ERROR_RETRY(8),
            { 8, "エラーが発生しました。近くにカードがある場合は離して、再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-008-{0}）"},
            // ERROR_SEIGO_CLIENT_ID_NOT_FOUND(216),
            { 216, "エラーが発生しました。おサイフケータイアプリのアカウント情報をご確認ください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-216-{0}）"},
            // ERROR_SSO_COOKIE_GET(219),
            { 219, "エラーが発生しました。モバイルSuicaサポートセンターまでご連絡ください。（F1-219-{0}）"},
            // ERROR_SSO_COOKIE_NOT_FOUND(217),
            { 217, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-217-{0}）"},
            // ERROR_TRANSPORT_CARD_EXIST(236),
            { 236, "エラーが発生しました。他の交通系カードが既に発行されております。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-236-{0}）"},
            // ERROR_BAD_NETWORK(202),
            { 202, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-202-{0}）"},
            // ERROR_ICCE_DB_UPDATE(229),
            { 229, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-229-{0}）"},
            // ERROR_RW_BAD_PARAM_ERROR(225),
            { 225, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-225-{0}）"},
            // ERROR_RW_BETA_SERVER(204),
            { 204, "メンテナンス実施中、もしくはサイトが大変混みあっているため現在サービスをご利用頂く事が出来ません。\n時間をおいてから再度お試しください。（F1-204-{0}）"},
            // ERROR_RW_COMMUNICATION_ERROR(206),
            { 206, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-206-{0}）"},
            // ERROR_RW_INTERNAL_SERVER_ERROR(211),
            { 211, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-211-{0}）"},
            // ERROR_RW_NOT_FOUND(200),
            { 200, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-200-{0}）"},
            // ERROR_BAD_LOCAL_TRANSPORT_INFO(242),
            { 242, "ご利用の携帯情報端末はモバイルSuicaに対応しておりません。（F1-242-{0}）"},
            // ERROR_RW_ACCOUNT_NUM_EXCEEDED(243)
            { 243, "エラーが発生しました。カード発行枚数が上限に達しております。モバイルSuicaアプリで発行済みのカードを確認してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F1-243-{0}）"}
        };
        /*
        * ■FeliCaEventListener ACTIVATE FAILEDコールバック用
        * ・ https://code.sonyericsson.com/developers/cxml/2.3/doc/reference/com/torvaria/mfcui/FelicaEventListener.html#ACTIVATE_FAILED
        */
        private static Dictionary<int, string> _felicaEventListenerConsts_Type_Table = new Dictionary<int, string>
        {
            // ACTIVATE_CONNECT_ERROR(3),
            { 3, "通信エラーが発生しました。通信環境をご確認ください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F2-003-{0}）"},
            // ACTIVATE_INTERNAL_ERROR(8),
            { 8, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F2-008-{0}）"},
            // ACTIVATE_ENVIROMENT_ERROR(101),
            { 101, "エラーが発生しました。携帯情報端末の時刻が誤っていないか確認してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F2-101-{0}）"},
            // ACTIVATE_NOT_AGREE_TO_CHNAGE_APP(100),
            { 100, "お使いいただくには、おサイフケータイアプリの更新が必要です。（F2-100-{0}）"},
            // ACTIVATE_SERVER_ERROR(4),
            { 4, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F2-004-{0}）"},
            // ACTIVATE_CLIENT_ERROR(1),
            { 1, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F2-001-{0}）"},
            // ACTIVATE_ACVITE_YET_PROCESSED(7),
            { 7, "エラーが発生しました。FeliCaチップにアクセスする他のアプリケーションを終了してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F2-007-{0}）"},
            // ACTIVATE_IN_PROCESSING(9)
            { 9, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F2-009-{0}）"}
        };
        /*
        * ■MfiClientException/FelicaException/ClientExceptionエラー値
        * ・ https://code.sonyericsson.com/developers/mobilefelica/doc/reference/cxml/2.3/com/torvaria/mfc/MfiClientException.html
        * ・ https://code.sonyericsson.com/developers/mobilefelica/doc/reference/cxml/2.3/com/torvaria/mfc/FelicaException.html
        * ・ https://code.sonyericsson.com/developers/mobilefelica/doc/reference/cxml/2.3/com/torvaria/mfc/ClientException.html
        */
        private static Dictionary<int, string> _mfiClientException_Type_Table = new Dictionary<int, string>
        {
            // TYPE_CLIENT_ATTEMPTS_OVER(157),
            { 157, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-157-{0}）"},
            // TYPE_CLIENT_BAD_QUERY_ERROR(166),
            { 166, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-166-{0}）"},
            // TYPE_CLIENT_CHECKSUM_ERROR(162),
            { 162, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-162-{0}）"},
            // TYPE_CLIENT_COVER_SERVICE_OFF_STATUS(165),
            { 165, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-165-{0}）"},
            // TYPE_CLIENT_FEATURE_NOT_AVAILABLE(158),
            { 158, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-158-{0}）"},
            // TYPE_CLIENT_INIT_ERROR(155),
            { 155, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-155-{0}）"},
            // TYPE_CLIENT_INIT_RESULT_ALREADY_LOGOUT(160),
            { 160, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-160-{0}）"},
            // TYPE_CLIENT_INIT_RESULT_BAD_CUID(159),
            { 159, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-159-{0}）"},
            // TYPE_CLIENT_INIT_RESULT_INCOMPLETE(152),
            { 152, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-152-{0}）"},
            // TYPE_CLIENT_INIT_RESULT_INCOMPLETE_NEED_TO_CHANGE_APPLICATION(151),
            { 151, "お使いいただくには、おサイフケータイアプリの更新が必要です。（F3-151-{0}）"},
            // TYPE_CLIENT_INIT_RESULT_INCOMPLETE_USED_OTHER_UID(154),
            { 154, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-154-{0}）"},
            // TYPE_CLIENT_INIT_RESULT_UNKNOWN(150),
            { 150, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-150-{0}）"},
            // TYPE_CLIENT_INVALID_PAGE(153),
            { 153, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-153-{0}）"},
            // TYPE_CLIENT_LENGTH_ERROR(156),
            { 156, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-156-{0}）"},
            // TYPE_CLIENT_MFC_ALREADY_LOGIN(163),
            { 163, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-163-{0}）"},
            // TYPE_CLIENT_MFC_AS_NOT_LOGIN(164),
            { 164, "この端末はモバイルSuicaに対応していません。（F3-164-{0}）"},
            // TYPE_CLIENT_MFC_NO_MATCH_CUID(161),
            { 161, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-161-{0}）"},
            // TYPE_CLIENT_MSC_LOGIN_NOT_FINISH(172),
            { 172, "エラーが発生しました。お手数ですがモバイルSuicaアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-172-{0}）"},
            // TYPE_CLIENT_MSC_LOGIN_YET(170),
            { 170, "エラーが発生しました。お手数ですがモバイルSuicaアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-170-{0}）"},
            // TYPE_CLIENT_MSD_LOGIN_NOT_FINISH(171)
            { 171, "エラーが発生しました。お手数ですがモバイルSuicaアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-171-{0}）"}
        };
        /*
        * ■FelicaExceptionコード値
        * ・ https://code.sonyericsson.com/developers/mobilefelica/doc/reference/android/com/torvaria/mfc/FelicaException.html
        */
        private static Dictionary<int, string> _felicaException_Type_Table = new Dictionary<int, string>
        {
            // TYPE_APPLICATION_CANT_USE_FELICA_IF(56),
            { 56, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-056-{0}）"},
            // TYPE_APPLICATION_CART_CONNECTED_FAILED(42),
            { 42, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-042-{0}）"},
            // TYPE_APPLICATION_CART_DISCONNECTED_FAILED(12),
            { 12, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-012-{0}）"},
            // TYPE_APPLICATION_CART_EXCHANGED_FAILED(16),
            { 16, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-016-{0}）"},
            // TYPE_APPLICATION_CART_OPERATION_FAILED(18),
            { 18, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-018-{0}）"},
            // TYPE_APPLICATION_CART_OPERATION_NOT_DONE(19),
            { 19, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-019-{0}）"},
            // TYPE_APPLICATION_CART_OPERATION_NOT_READY(27),
            { 27, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-027-{0}）"},
            // TYPE_APPLICATION_CART_RESPONSE_ERROR(49),
            { 49, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-049-{0}）"},
            // TYPE_APPLICATION_COMMUNICATION_CONNECT_ERROR(2),
            { 2, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-002-{0}）"},
            // TYPE_APPLICATION_COMMUNICATION_NOT_READY(25),
            { 25, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-025-{0}）"},
            // TYPE_APPLICATION_CONNECT_FAILED(21),
            { 21, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-021-{0}）"},
            // TYPE_APPLICATION_FELICALOCK_NOT_DONE(55),
            { 55, "エラーが発生しました。FeliCaロック(おサイフケータイロック)を解除してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-055-{0}）"},
            // TYPE_APPLICATION_INIT_ERROR(24),
            { 24, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-024-{0}）"},
            // TYPE_APPLICATION_INIT_RESULT_INCOMPLETE_TUTORIAL(43),
            { 43, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-043-{0}）"},
            // TYPE_APPLICATION_MFC_NOT_READY(46),
            { 46, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-046-{0}）"},
            // TYPE_APPLICATION_NG_MFC_VERSION(29),
            { 29, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-029-{0}）"},
            // TYPE_APPLICATION_NOT_READY(10),
            { 10, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-010-{0}）"},
            // TYPE_APPLICATION_PARAMETER_ILLEGAL(64),
            { 64, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-064-{0}）"},
            // TYPE_APPLICATION_PASSWORD_LOCKED(34),
            { 34, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-034-{0}）"},
            // TYPE_APPLICATION_PASSWORD_MISMATCH(35),
            { 35, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-035-{0}）"},
            // TYPE_APPLICATION_POLLING_FAILED(51),
            { 51, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-051-{0}）"},
            // TYPE_APPLICATION_SECURE_MATCH_ID_NOT_FOUND(45),
            { 45, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-045-{0}）"},
            // TYPE_APPLICATION_SELECT_PHONE_ERROR(38),
            { 38, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-038-{0}）"},
            // TYPE_APPLICATION_SYSTEM_FAILED_TRAYAPP_STATUS_ERROR(32),
            { 32, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-032-{0}）"},
            // TYPE_APPLICATION_SYSTEM_FEATURE_DISABLED_ERROR(33),
            { 33, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-033-{0}）"},
            // TYPE_APPLICATION_SYSTEM_INCOMPLETE_PROCESS(50),
            { 50, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-050-{0}）"},
            // TYPE_APPLICATION_TASK_CANCEL(61),
            { 61, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-061-{0}）"},
            // TYPE_APPLICATION_TIMEOUT_ERROR(17),
            { 17, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-017-{0}）"},
            // TYPE_APPLICATION_TIMEOUT_SEIGO_LOGIN(6),
            { 6, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-006-{0}）"},
            // TYPE_APPLICATION_TIMEOUT_SIGNAL_SERVICE(54),
            { 54, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-054-{0}）"},
            // TYPE_APPLICATION_TIMEOUT_TRAYAPP_CONNECT(26),
            { 26, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-026-{0}）"},
            { 60, "お使いいただくには、モバイルFelicaクライアントの更新が必要です。（F3-060-{0}）"},
            // TYPE_APPLICATION_UNKNOWN(5),
            { 5, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-005-{0}）"},
            // TYPE_APPLICATION_UPDATE_APPLICATION(37),
            { 37, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-037-{0}）"},
            // TYPE_APPLICATION_UPDATE_TRAYAPP(31),
            { 31, "おサイフケータイアプリで初期設定をしてください。（F3-031-{0}）"},
            // TYPE_APPLICATION_UPDATE_URL(1),
            { 1, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-001-{0}）"},
            // TYPE_APPLICATION_UPDATE_URL_MFCAPP(3),
            { 3, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-003-{0}）"},
            // TYPE_APPLICATION_UPDATE_URL_NO_MARKET_APP(59),
            { 59, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-059-{0}）"},
            // TYPE_APPLICATION_UPDATE_URL_NO_MARKET_MFC(58),
            { 58, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-058-{0}）"},
            // TYPE_APPLICATION_USER_CANCELLED_TRAY_APP_ACTIVITY(8),
            { 8, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-008-{0}）"},
            // TYPE_APPLICATION_USER_CANCELED_ACTIVITY(13),
            { 13, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-013-{0}）"},
            // TYPE_APPLICATION_USER_CANCELED_BACKKEY(15),
            { 15, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-015-{0}）"},
            // TYPE_APPLICATION_USER_CANCELED_BACKKEY_FOR_CLEAR_OP(40),
            { 40, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-040-{0}）"},
            // TYPE_APPLICATION_USER_CANCELED_ERROR(14),
            { 14, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-014-{0}）"},
            // TYPE_APPLICATION_USER_CANCELED_HOMEKEY(47),
            { 47, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-047-{0}）"},
            // TYPE_APPLICATION_USER_CANCELED_HOMEKEY_FOR_CLEAR_OP(44),
            { 44, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-044-{0}）"},
            // TYPE_APPLICATION_USER_CANCELED_SONYAPP_MATCH_ID(9),
            { 9, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-009-{0}）"},
            // TYPE_APPLICATION_USER_CONNECT_FAILED(11),
            { 11, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-011-{0}）"},
            // TYPE_APPLICATION_USER_LOCKED(28),
            { 28, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-028-{0}）"},
            // TYPE_APPLICATION_ALREADY_SEIGO(36),
            { 36, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-036-{0}）"},
            // TYPE_APPLICATION_CHECK_ENVIRONMENT(7),
            { 7, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-007-{0}）"},
            // TYPE_MFC_LOCK(39),
            { 39, "エラーが発生しました。FeliCaチップにアクセスする他のアプリケーションを終了してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-039-{0}）"},
            // TYPE_TIME_OUT(20)
            { 20, "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F3-020-{0}）"}
        };
        /*
        * ■FelicaCommunicationIFアクティベーション系コール用
        * ・ https://code.sonyericsson.com/developers/mobilefelica/doc/reference/android/com/torvaria/mfc/FeliCaCommunicationIF.html#startActivity(android.app.Activity)
        */
        private static Dictionary<int, string> _startActivityException_type = new Dictionary<int, string>
        {
            // CODE_ERROR_START_ACTIVITY_NORMAL(-1),
            { -1, "エラーが発生しました。お手数ですがモバイルSuicaアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F4-999-{0}）"},
            // CODE_NORMAL(0),
            { 0, "エラーが発生しました。お手数ですがモバイルSuicaアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F4-000-{0}）"},
            // CODE_ERROR_START_ACTIVITY_CANCELED(2),
            { 2, "エラーが発生しました。お手数ですがモバイルSuicaアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F4-002-{0}）"},
            // CODE_ERROR_START_ACTIVITY_RESTRICTED_ENVIRONMENT(3),
            { 3, "エラーが発生しました。お手数ですがモバイルSuicaアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F4-003-{0}）"},
            // CODE_ERROR_START_ACTIVITY_INVALID_STATE_FOR_EXEC(4),
            { 4, "エラーが発生しました。FeliCaチップにアクセスする他のアプリケーションを終了し、モバイルSuicaアプリを再起動してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F4-004-{0}）"},
            // CODE_ERROR_START_ACTIVITY_USER_CANCELD(5),
            { 5, "おサイフケータイ アプリとの連携がキャンセルされました。もう一度行う場合は、モバイルSuicaアプリを再起動してください。（F4-005-{0}）"},
            // CODE_ERROR_START_ACTIVITY_BAD_PARAM(6),
            { 6, "エラーが発生しました。おサイフケータイアプリのアカウント設定をご確認のうえ、モバイルSuicaアプリを再起動してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F4-006-{0}）"},
            // CODE_ERROR_START_ACTIVITY_SEIGO_LOGIN_TIMEOUT(7),
            { 7, "エラーが発生しました。おサイフケータイ アプリのアカウント設定をご確認のうえ、モバイルSuicaアプリを再起動してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F4-007-{0}）"},
            // CODE_ERROR_START_ACTIVITY_RESTRICTED_TIME(8),
            { 8, "エラーが発生しました。おサイフケータイ アプリのアカウント設定をご確認のうえ、モバイルSuicaアプリを再起動してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F4-008-{0}）"},
            // CODE_ERROR_START_ACTIVITY_RW_CONNECTIVITY_ERROR(9)
            { 9, "通信エラーが発生しました。通信環境をご確認のうえ、モバイルSuicaアプリを再起動してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（F4-009-{0}）"}
        };
        /// <summary>
        /// Single template for MfiCardNotFoundException, carrying the same {0} slot as the table
        /// templates. It is a static field, so it is initialized before getInstance can create the
        /// instance, even though it is declared after the methods that read it.
        /// </summary>
        private static string MfiCardNotFoundExceptionMessage = "エラーが発生しました。再度実行して解決しない場合は、お手数ですがアプリを再起動してお試しください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（XX-XXX-{0}）";
    }
}
