/*
 * View model for the screen that sends the password-reset authentication code by mail. The
 * SendMail command runs the service request as a background task. On a success result code it
 * moves on to ForgetPasswordConfirmCheckViewModel; on any other code this class does nothing
 * further.
 */
using Newtonsoft.Json.Linq;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.Extensions;
using Suica.Model.ResetPassword;
using Suica.Model.Services;
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    public class ForgetPasswordConfirmPublishViewModel: SuicaBaseViewModel
    {
        /// <summary>
        /// モバイルSuicaのパスワード再発行API
        /// </summary>
        private IResetPasswordService _resetPasswordService = null;
        /// <summary>
        /// メールを送信ボタンイベント
        /// </summary>
        public ReactiveCommand<Unit, Unit> SendMail;

        /// <summary>
        /// 遷移先から呼ばれる。
        /// 起動時の処理
        /// </summary>
        public ForgetPasswordConfirmPublishViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            IResetPasswordService resetPasswordService,
            IScheduler scheduler = null) : base(backgroundTaskService, appState, null)
        {
            // The same IResetPasswordService is injected into the check screen's view model, which
            // reads its mail address streams.
            _resetPasswordService = resetPasswordService;

            // RCommandの初期化
            this.SendMail = CreateMSAsyncCommand(SendMailImpl);

            // 結果コード3xxx受信時はアプリ終了とする
            _flagResultCode3xxxToAppFinish = true;
        }

        /// <summary>
        /// メールを再送信する押下処理
        /// 
        /// パスワード再発行 確認ボタン押下
        /// POSTメソッド名：getAuthenticationCode
        /// ・認証コードを送信する
        /// </summary>
        /// <returns></returns>
        async private Task SendMailImpl()
        {
            // メールを送信
            var result = await ExecuteBackGroundTask(async (CancellationToken) =>
            {
                // The lambda ignores its token parameter and returns the result code of the send
                // request for the success check below.
                return await _resetPasswordService.GetAuthenticationCodeObservable();
            });

            // HTTPレスポンス：正常
            if (BusinessResultCodeConstants.IsSuccessCode(result))
            {
                // 認証コード入力画面へ
                Transition<ForgetPasswordConfirmCheckViewModel>();
            }
        }
    }
}
