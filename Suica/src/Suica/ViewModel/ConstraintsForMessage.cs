/*
 * Holds the fixed user-facing Japanese texts for the view models: error messages, a line-break
 * string, a link address and button captions. Most error texts end with a parenthesised code, and
 * many share one body word for word, so that code is the only part that tells them apart. Every
 * member is a public const string, which the C# compiler copies into each place that uses it, so
 * changing a text means rebuilding the code that uses it.
 */
namespace Suica.ViewModel
{
    /// <summary>
    /// エラーメッセージを表す文字列
    /// </summary>
    public class ConstraintsForMessage
    {
        /// <summary>
        /// Same text and code (Z003) as MESSAGE_OTHER_EXCEPTION_ERROR, so a user reporting Z003
        /// cannot show which of the two was used.
        /// </summary>
        public const string MESSAGE_COM_SYS_ERROR = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消しない場合は、サポートセンターまでご連絡ください。（Z003）";            //定型エラーメッセージ
        /// <summary>
        /// Unlike the other network texts, this one also suggests updating the app.
        /// </summary>
        public const string MESSAGE_COM_NET_ERROR = "通信エラーが発生しました。通信環境をご確認のうえ、再度実行してください。アプリが最新のバージョンではない場合、アプリのアップデートをお試しください。（H014）";                   //定型エラーメッセージ
        /// <summary>
        /// This constant and the next differ only in their codes, H012 and H013.
        /// </summary>
        public const string MESSAGE_HTTP_TIMEOUT_ERROR = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H012）";
        public const string MESSAGE_HTTP_EXCEPTION_ERROR = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H013）";
        public const string MESSAGE_FELICA_ACC_ERROR = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消しない場合は、サポートセンターまでご連絡ください。（G014）";                        //定型エラーメッセージ
        /// <summary>
        /// This text, like those from MESSAGE_MFIACTIVATEFELICAEXCEPTION through
        /// MESSAGE_NEW_INTENT_ALREADY_EXIST, has no trailing code.
        /// </summary>
        public const string MESSAGE_OUT_OF_SERVICE = "サービス提供時間外です。";                                                //定型エラーメッセージ
        public const string MESSAGE_OUT_OF_SERVICE_503_NOMESSAGE = "ただ今、サイトが大変混みあっております。お手数ですが、時間をおいてから再度実行してください。（H002）"; //定型エラーメッセージ
        /// <summary>
        /// The LOGIN and NOTLOGIN variants share one body and differ only in code, H010 versus
        /// H011; the 3XXX pair below works the same way with H005 and H006.
        /// </summary>
        public const string MESSAGE_BLOCK_FUNKTION_LOGIN = "こちらのサービスは一時的に停止しております。お手数ですが、時間をおいてから再度実行してください。（H010）";
        public const string MESSAGE_BLOCK_FUNKTION_NOTLOGIN = "こちらのサービスは一時的に停止しております。お手数ですが、時間をおいてから再度実行してください。（H011）";
        public const string MESSAGE_COM_NET_ERROR_AUTH = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H003）";
        public const string MESSAGE_WEBAPI_RESULTCODE_2XXX = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H004）";//定型エラーメッセージ
        public const string MESSAGE_WEBAPI_RESULTCODE_3XXX_LOGIN = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H005）";
        public const string MESSAGE_WEBAPI_RESULTCODE_3XXX_NOTLOGIN = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H006）";
        public const string MESSAGE_WEBAPI_RESULTCODE_4XXX = "通信エラーが発生しました。安定した通信環境で再度実行してください。引き続きエラーが解消しない場合はモバイルSuicaサポートセンターまでご連絡ください。（H007）";
        public const string MESSAGE_MFIACTIVATEFELICAEXCEPTION = "Felicaの活性化に失敗しました。";             //定型エラーメッセージ
        public const string MESSAGE_MFICARDNOTFOUNDEXCEPTION = "指定されたカードが見つかりませんでした。";       //定型エラーメッセージ
        public const string MESSAGE_MFISTARTACTIVITYEXCEPTION = "MFIの初期化に失敗しました。";                   //定型エラーメッセージ
        public const string MESSAGE_MFIEXCEPTION = "Felicaアクセスに失敗しました。";                            //定型エラーメッセージ
        public const string MESSAGE_RETRY = "しばらく経ってから再度お試しください";    ////定型エラーメッセージ
        public const string MESSAGE_NEW_INTENT_ALREADY_EXIST = "現在の操作を完了してから再度実行してください。";        //定型エラーメッセージ
        /// <summary>
        /// Tells the user that the app will close after a period without input and that the
        /// operation must start over.
        /// </summary>
        public const string MESSAGE_FOR_BACKGROUND_TIMEOUT = "しばらくの間、操作されていなかったため、アプリを終了します。お手数ですが、もう一度はじめから操作してください。（Z005）";             //定型エラーメッセージ
        public const string MESSAGE_COM_GOOGLEPAY_ERROR = "Google Payでの決済処理ができませんでした。お手数ですが、時間をおいてから再度実行してください。（G001）";//定型エラーメッセージ
        public const string MESSAGE_REALMS_ERROR = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消しない場合は、サポートセンターまでご連絡ください。（Z001）";
        /// <summary>
        /// Asks the user to clear the app's storage in the device settings before retrying, with
        /// code Z007.
        /// </summary>
        public const string INVALID_ENCRYPTION_KEY_EXCEPTION_ERROR = "エラーが発生しました。端末の設定から、モバイルSuicaアプリのストレージ削除をお済ませの上、再度操作をお試しください。（Z007）";
        public const string MESSAGE_OTHER_EXCEPTION_ERROR = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消しない場合は、サポートセンターまでご連絡ください。（Z003）";
        public const string MESSAGE_IDMLIST_NONE_ERROR = "エラーが発生しました。再度操作をお試しいただいてもエラーが解消されない場合は、サポートセンターまでご連絡ください。（Z006）";
        /// <summary>
        /// The only text here whose code starts with T.
        /// </summary>
        public const string MESSAGE_UNUSABLE_CARD_ERROR = "このSuicaはご利用になれません。（T001）";

        //定数宣言
        public const string CRLF = "\r\n";

        //案内ページのURL
        public const string MESSAGE_LINK_SORRY_INFOMATIONPAGE_URL = "https://www.google.co.jp/";

        //ボタンに表示する文字列
        public const string BUTTON_OK = "OK";
        public const string BUTTON_APPFINISH = "アプリ終了";
        public const string BUTTON_UPDATE = "更新";
        public const string BUTTON_CANCEL = "キャンセル";
    }
}
