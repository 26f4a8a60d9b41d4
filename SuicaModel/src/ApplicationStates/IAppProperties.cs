using System.Threading.Tasks;

namespace Suica.Model.ApplicationStates
{
    /// <summary>
    /// Every member is get-only, so settings change only inside the implementation, for example
    /// while LoadAsync runs.
    /// </summary>
    public interface IAppProperties
    {
        /// <summary>
        /// 環境設定
        /// </summary>
        AppProperties.EnvironmentInfo Environment { get; }
        /// <summary>
        /// バージョン情報
        /// </summary>
        IVersionInfoService VersionInfo { get; }
        /// <summary>
        /// スタートアップのタイムスタンプとして使用，クエリパラメータ
        /// "&"は使用不可
        /// </summary>
        string LocalResourceTimeStamp { get; }
        /// <summary>
        /// 決済トークン
        /// （アプリログ収集時に必要な，特定デバイスからのみアクセスを許可する認証機能．決済機能ではありません）
        /// </summary>
        bool UsePaymentToken { get; }
        /// <summary>
        /// 決済トークン
        /// （アプリログ収集時に必要な，特定デバイスからのみアクセスを許可する認証機能．決済機能ではありません）
        /// </summary>
        string PaymentToken { get; }
        /// <summary>
        /// ログ出力
        /// </summary>
        bool OutputLog { get; }


        /// <summary>
        /// 公開鍵ピンニングを有効にするかどうか
        /// </summary>
        bool PublicKeyPinningEnabled { get; }
        /// <summary>
        /// URL関連設定
        /// </summary>
        AppProperties.ExternalSiteURLInfo ExternalSiteURL { get; }
        /// <summary>
        /// A separate URL set from ExternalSiteURL, using the same nested-type pattern under
        /// AppProperties.
        /// </summary>
        AppProperties.AirCommuterPassURLInfo AirCommuterPassURL { get; }


        /// <summary>
        /// UserAgentの情報
        /// </summary>
        AppProperties.UserAgentInfo UserAgent { get; }

        /// <summary>
        /// WebView有効にするかどうか
        /// </summary>
        bool IsWebViewForceEnable { get; }
        /// <summary>
        /// MFI対応最低バージョン
        /// </summary>
        string MfiLowestVersion { get; }
        /// <summary>
        /// 利用者区分の学生の場合の児童生徒表面印刷済みカードの上限枚数
        /// </summary>
        int LimitStudentCardSize { get; }
        /// <summary>
        /// カードホルダー通知メール
        /// </summary>
        bool IsCardHolderEmailEnable { get; }

        /// <summary>
        /// Returns a plain Task, so failures surface only through it. Await it before relying on
        /// the properties above.
        /// </summary>
        Task LoadAsync();
    }
}
