/*
 * Wraps MFI calls in observables that bring the device up before the call and take it down after.
 * The online path connects, activates and silently starts the MFI server, runs the caller's
 * observable, then stops the server and inactivates. Code 207 errors are retried. The offline path
 * loads SeInfo when it is missing, opens MFI instead of starting the server, and closes
 * afterwards. Failures in either path are logged, passed through WrapMfiFelicaException and handed
 * to the observer's OnError after cleanup.
 */
using System.Reactive.Subjects;
using System.Reactive;
using System.Reactive.Linq;
using MFCCommonLibrary;
using MFCCommonLibrary.Exceptions;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using System.Text.Json;
using System.Reactive.Disposables;

namespace MFCBindingLibrary.Services
{
    /// <summary>
    /// FelicaProviderクラス
    /// </summary>
    public partial class FelicaProvider : IFelicaProvider
    {
        #region プライベート宣言
        // --------------------------------------------------
        // プライベート宣言
        // --------------------------------------------------

        /// <summary>
        /// 安全にマイナポータル連携サーバアプリを停止する処理
        /// </summary>
        private IObservable<Unit> SafeStop(bool autoMfiServerLogout = false) =>
            Observable.FromAsync(async () =>
            {
                // Errors are logged and swallowed so that a failed stop never breaks the cleanup
                // sequence a caller is running.
                try
                {
                    // The cache is cleared only when the stop also logs out of the MFI server.
                    if (autoMfiServerLogout)
                        ClearCache();
                    await MfiUtil.Stop(autoMfiServerLogout);
                }
                catch (Exception ex)
                {
                    OutputLog($"SafeStop - Failed. (autoMfiServerLogout:{autoMfiServerLogout}" +
                        $"error:{ex.Message})");
                }

                // Emitting Unit lets callers await this as one completed step, whether or not the
                // stop failed.
                return Unit.Default;
            });

        /// <summary>
        /// MFI処理実行(status, mficard, mfiinfo) リトライ有
        /// </summary>
        /// <typeparam name="TResult">オブザーバのメソッドの型</typeparam>
        private IObservable<TResult> OnlineOperation<TResult>(
            IObservable<TResult> funcObservable,
            string errorMethodNum) =>
            Observable.Create<TResult>(async (observer) =>
            {
                try
                {
                    await Connect();
                    await Activate();

                    // Up to five attempts: each code 207 lowers the count, and the fifth one in a
                    // row throws instead of retrying.
                    var tryCount = 5;

                    do
                    {
                        try
                        {
                            await MfiUtil.SilentStart(
                                code: 0,
                                startActivity: MfiDelegate.StartActivity);

                            // Awaiting the observable subscribes to it again on each pass and
                            // yields its last value, so a retry re-runs the caller's operation.
                            var revResponse = await funcObservable;

                            // Cleanup runs before OnNext, so subscribers see the result only after
                            // the server is stopped and the device inactivated.
                            await SafeStop();
                            await SafeInactivate();

                            observer.OnNext(revResponse);
                            observer.OnCompleted();

                            // 実行完了はここを通ります
                            break;

                        }
                        catch (MfiBaseMfiEventException e)
                        {
                            // The cache is dropped on any MFI event error, whether it is retried
                            // or rethrown.
                            ClearCache();

                            // コード207 期限切れはリトライ
                            if (e.Code == 207)
                            {
                                OutputLog($"OnlineOperation - Expired MFI. (retryCount:{tryCount}, error:{e.Message})");
                                if (--tryCount <= 0)
                                {
                                    // リトライ回数上限で例外スロー
                                    throw WrapMfiFelicaException(e, errorMethodNum);
                                }

                                // マイナポータル連携タスクの停止
                                await MfiUtil.Stop(false);
                            }
                            else
                            {
                                // リトライ上限ではなく、マイナの想定外コードは条件に関わらず例外スロー
                                throw WrapMfiFelicaException(e, errorMethodNum);
                            }
                        }
                    } while (tryCount > 0);
                }
                catch (Exception ex)
                {
                    // Reached for connect or activate failures, non-207 codes and exhausted
                    // retries; the stop and inactivate run here too, so the device is released on
                    // the error path.
                    ClearCache();

                    await SafeStop();
                    await SafeInactivate();

                    OutputLog($"OnlineOperation - Failed. (error:{ex.Message})");

                    observer.OnError(WrapMfiFelicaException(ex, errorMethodNum));
                }

                // Disposing the subscription returns nothing to cancel, so work already started
                // runs to its end.
                return System.Reactive.Disposables.Disposable.Empty;
            });

        /// <summary>
        /// MFI処理実行(functionMessage) 後始末有
        /// </summary>
        /// <typeparam name="TResult">オブザーバのメソッドの型</typeparam>
        private IObservable<TResult> OfflineOperation<TResult>(
            IObservable<TResult> funcObservable,
            string errorMethodNum) =>
            Observable.Create<TResult>(async (observer) =>
            {
                try
                {
                    // SeInfo is fetched once and reused while it stays non-null.
                    if (SeInfo == null)
                        await GetSeInfo();

                    await Connect();
                    await Activate();

                    await MfiUtil.Open();

                    var revResponse = await funcObservable;
                    // Close and inactivate run before the result is sent, as in the online path.
                    await SafeClose();
                    await SafeInactivate();

                    observer.OnNext(revResponse);
                    observer.OnCompleted();
                }
                catch (Exception ex)
                {
                    // These also run when the failure came before Open, so they must tolerate a
                    // session that was never opened.
                    await SafeClose();
                    await SafeInactivate();

                    OutputLog($"OfflineOperation - Failed. (error:{ex.Message})");

                    observer.OnError(WrapMfiFelicaException(ex, errorMethodNum));
                }

                return System.Reactive.Disposables.Disposable.Empty;
            });
        #endregion


        #region Public宣言
        // --------------------------------------------------
        // Public宣言
        // --------------------------------------------------

        #endregion
    }
}
