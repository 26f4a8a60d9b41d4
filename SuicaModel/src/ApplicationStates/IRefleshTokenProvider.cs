using MobileSuicaNGAPI.Client.WebAPI;
using System;
using System.Threading.Tasks;

namespace Suica.Model.ApplicationStates
{
    /// <summary>
    /// SuicaとSuicaPocketリフレッシュトークン共用プロバイダ
    /// </summary>
    public interface IRefleshTokenProvider : IUpdateRefreshToken
    {

        #region IsUserAllowUseFingerPrint/許可した場合にtrue,許可していない場合にfalse
        /// <summary>
        /// 許可した場合にtrue,許可していない場合にfalse
        /// </summary>
        bool IsUserAllowUseFingerPrint { get; set; }
        #endregion

        /// <summary>
        /// iOS BiometricId MfcFingerprintProvider GetTokenAsync
        /// Android MfcFingerPrintProvider GetToken
        /// アクセストークンを指紋認証完了後に呼び出し
        /// </summary>
        Task<string> GetTokenAsync();

        #region  CheckFingerprint/指紋認証 状態確認

        /// <summary>
        /// iOS BiometricId MfcFingerprintProvider CheckFingerprint
        /// Android MfcFingerPrintProvider Check
        /// 指紋認証 状態確認
        /// </summary>
        /// <returns>The fingerprint.</returns>
        Task<int> CheckFingerprint();

        /// <summary>
        /// iOS BiometricId MfcFingerprintProvider IsExecutingFingerprint
        /// 残高取得時 指紋認証機能結果/実行中
        /// </summary>
        /// <value>The is executing fingerprint.</value>
        IObservable<bool> IsExecutingFingerprint { get; }


        /// <summary>
        /// iOS BiometricId MfcFingerprintProvider FingerprintErrorCount
        /// 残高取得時 指紋認証機能結果/エラー数
        /// </summary>
        /// <value>The fingerprint error count.</value>
        IObservable<int> FingerprintErrorCount { get; }

        /// <summary>
        /// 実行中の指紋認証をキャンセルする
        /// </summary>
        void CancelExecutingFingerprint();
        #endregion

        /// <summary>
        /// トークンを削除
        /// </summary>
        void RemoveToken();

        /// <summary>
        /// 指紋認証 状態確認(画面指定)
        /// </summary>
        /// <param name="activity"></param>
        /// <returns></returns>
        Task<int> CheckFingerprint(object activity);
    }
}
