using System;
namespace Suica.Model.Enum
{
    /// <summary>
    /// ＡＰＩ通信での結果種別
    /// </summary>
    public enum BusinessResultCode
    {
        /// <summary>
        /// 画面の遷移はスタック（逆列）処理をします。
        /// お知らせ。  対処不要
        /// </summary>
        Default = 1,
        /// <summary>
        /// 未定義
        /// </summary>
        Unknown = 2,
        /// <summary>
        /// 正常
        /// 当API(コントローラ)の処理においてエラーは発生しなかった。
        /// </summary>
        Succeeded = 0,
        /// <summary>
        /// 基盤共通: お知らせ
        /// </summary>
        InfrastructureNotice = 1100,
        /// <summary>
        /// Native共通: お知らせ
        /// </summary>
        NativeCommonNotice = 1200,
        /// <summary>
        /// 業務共通: お知らせ
        /// </summary>
        ServiceNotice = 1300,
        /// <summary>
        /// 基盤共通: 警告
        /// 当API(コントローラ)の処理においてエラーは発生しなかった。
        /// </summary>
        InfrastructureWarning = 2100,
        /// <summary>
        /// Native共通: 警告
        /// とりあえず、表示して遷移のみ
        /// </summary>
        NativeCommonWarning = 2200,
        /// <summary>
        /// 業務共通: 警告
        /// 検知し状態となるが、当APIは準正常終了の旨をNativeに通知し、Nativeアプリ側にて編集した警告内容を表示する。
        /// </summary>
        ServiceWarning = 2300,
        /// <summary>
        /// 基盤共通: エラー
        /// 当API(コントローラ)の処理においてエラーが発生した。
        /// 終了ダイアログ
        /// </summary>
        InfrastructureError = 3100,
        /// <summary>
        /// 基盤共通: エラー エラー引数
        /// </summary>
        InfrastructureParameterError = 3101,

        /// <summary>
        /// Native共通: エラー
        /// </summary>
        NativeCommonError = 3200,
        /// <summary>
        /// Native共通: エラー 引数エラー
        /// </summary>
        NativeCommonParameterError = 3201,

        /// <summary>
        /// 業務共通: エラー
        /// 当API(コントローラ)の処理においてエラーが発生した。
        /// </summary>
        ServiceError = 3300,
        /// <summary>
        /// 業務共通: 引数エラー
        /// 当API(コントローラ)の処理においてエラーが発生した。
        /// </summary>
        ServiceParameterError = 3301,

        /// <summary>
        /// 基盤共通: 回復不可能エラー
        /// 当API(コントローラ)の処理においてエラーが発生しました。
        /// </summary>
        InfrastructureCriticalError = 4101,

        /// <summary>
        /// Native共通: 回復不可能エラー
        /// 当API(コントローラ)の処理においてエラーが発生しました。
        /// </summary>
        NativeCommonCriticalError = 4200,

        /// <summary>
        /// 業務共通: 回復不可能エラー
        /// 当API(コントローラ)の処理においてエラーが発生しました。
        /// </summary>
        ServiceCriticalError = 4300,

        /// <summary>
        /// 共通カスタム: 未了案内を除く終了案内
        /// 不正アプリ検知の状態であることが判明した。
        /// </summary>
        NativeCommonCustomUnfinishedProcessError = 9202,
        /// <summary>
        /// 共通カスタム: NG終了案内
        /// 不正アプリ検知の状態であることが判明した。
        /// </summary>
        NativeCommonCustomNegaError = 9203,
        /// <summary>
        /// 共通カスタム: 提供処理停止中終了案内
        /// 緊急停止状態であることが判明した。
        /// </summary>
        NativeCommonCustomOutOfServiceError = 9204,

        /// <summary>
        /// 共通個別エラー: 未了案内を除く終了案内
        /// 不正アプリ検知の状態であることが判明した。
        /// 遷移元の画面がスタックなし（リスト型）の場合はホーム画面へ、スタックり（逆列型）の場合は一つ前の戻る
        /// </summary>
        UnfinishedProcessError = 9302,

        /// <summary>
        /// 共通個別エラー企画アウト→終了案内
        /// 緊急停止状態であることが判明した。
        /// 遷移元の画面がスタックなし（リスト型）の場合はホーム画面へ、スタックり（逆列型）の場合は一つ前の戻る
        /// </summary>
        NegaError = 9303,

        /// <summary>
        /// 個別実装
        /// </summary>
        CheckSSSError = 9305,
    }
}
