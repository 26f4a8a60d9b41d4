/*
 * View model for the screen where the user enters the emailed confirmation code, last name, first
 * name and birthday to continue a password reset. Each property setter pushes the new value into
 * the matching subject on the shared reset-password service, records whether the field is empty,
 * and recomputes ButtonEnable from all four empty flags. The Description text is built from the
 * service's main and sub mail address streams. FooterButton_Click runs FooterButton_ClickImpl,
 * which validates the fields in a fixed order and stops at the first failure by raising that
 * field's interaction. If all pass, it splits the birthday into year, month and day, pushes them
 * to the service, and runs the code check as a background task. A success code leads to the
 * register screen; any other code leads to the error dialog.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.Extensions;
using Suica.Model.ResetPassword;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    public class ForgetPasswordConfirmCheckViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// モバイルSuicaのパスワード再発行API
        /// </summary>
        private IResetPasswordService _resetPasswordService = null;

        /// <summary>
        /// 確認ボタンイベント
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterButton_Click;

        /// <summary>
        /// ボタン活性状態
        /// </summary>
        private bool _buttonEnable;

        /// <summary>
        /// 活性状態アクセサ
        /// </summary>
        public bool ButtonEnable
        {
            get { return _buttonEnable; }
            // RaiseAndSetIfChanged notifies the view only when the value actually changes, so
            // recomputing this from every setter does not cause redundant notifications.
            set { this.RaiseAndSetIfChanged(ref _buttonEnable, value); }
        }

        /// <summary>
        /// 確認コード入力状態
        /// </summary>
        private bool _confirmCodeInput;

        /// <summary>
        /// 確認コードアクセサ
        /// </summary>
        private string _confirmCode;
        /// <summary>
        /// 確認コードを使用するためのアクセサ
        /// </summary>
        public string ConfirmCode
        {
            get { return _confirmCode; }
            set
            {
                // The service subject receives the value before the local field is set, so the
                // service sees every assignment, including repeats of the same value.
                _resetPasswordService.ConfirmCode.OnNext(value);
                this.RaiseAndSetIfChanged(ref _confirmCode, value);

                //確認コードが空欄であるなら、ButtonEnableを無効にし
                //確認コードが空欄でないならば、他の項目次第でButtonEnableを有効化
                _confirmCodeInput = string.IsNullOrEmpty(value);
                // Every field setter recomputes the button state, so whichever field is edited
                // last decides when the button becomes enabled.
                ButtonEnable = AllNotNoRequiredError;
            }
        }


        /// <summary>
        /// 氏名（姓）入力状態
        /// </summary>
        private bool _lastNameInput;

        /// <summary>
        /// 氏名（姓）アクセサ
        /// </summary>
        private string _lastName;
        /// <summary>
        /// 氏名（姓）を使用するためのアクセサ
        /// </summary>
        public string LastName
        {
            get { return _lastName; }
            set
            {
                // The name is passed through ReplaceUnmappingChar first, so the service, the bound
                // property and the empty check all see the replaced text rather than the raw
                // input.
                value = value.ReplaceUnmappingChar();
                _resetPasswordService.LastName.OnNext(value);
                this.RaiseAndSetIfChanged(ref _lastName, value);

                //氏名（姓）が空欄であるなら、ButtonEnableを無効にし
                //氏名（姓）が空欄でないならば、他の項目次第でButtonEnableを有効化
                _lastNameInput = string.IsNullOrEmpty(value);
                // Same recomputation as the other setters: the button is enabled only when none of
                // the four empty flags is set.
                ButtonEnable = AllNotNoRequiredError;
            }
        }


        /// <summary>
        /// 氏名（名）入力状態
        /// </summary>
        private bool _firstNameInput;

        /// <summary>
        /// 氏名（名）アクセサ
        /// </summary>
        private string _firstName;
        /// <summary>
        /// 氏名（名）を使用するためのアクセサ
        /// </summary>
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                // Same handling as LastName: the replaced text is what gets stored, pushed and
                // checked.
                value = value.ReplaceUnmappingChar();
                _resetPasswordService.FirstName.OnNext(value);
                this.RaiseAndSetIfChanged(ref _firstName, value);

                //氏名（名）が空欄であるなら、ButtonEnableを無効にし
                //氏名（名）が空欄でないならば、他の項目次第でButtonEnableを有効化
                _firstNameInput = string.IsNullOrEmpty(value);
                ButtonEnable = AllNotNoRequiredError;
            }
        }


        /// <summary>
        /// 生年月日入力状態
        /// </summary>
        private bool _birthdayInput;

        /// <summary>
        /// 生年月日アクセサ
        /// </summary>
        private string _birthday;
        /// <summary>
        /// 生年月日を使用するためのアクセサ
        /// </summary>
        public string Birthday
        {
            get { return _birthday; }
            set
            {
                // The birthday string goes to the service unchanged; it is only split into numbers
                // later, in FooterButton_ClickImpl, after validation.
                _resetPasswordService.InputBirthDay.OnNext(value);
                this.RaiseAndSetIfChanged(ref _birthday, value);

                //生年月日が空欄であるなら、ButtonEnableを無効にし
                //生年月日が空欄でないならば、他の項目次第でButtonEnableを有効化
                _birthdayInput = string.IsNullOrEmpty(value);
                ButtonEnable = AllNotNoRequiredError;
            }
        }

        /// <summary>
        /// 確認コード、氏名（姓）、氏名（名）、生年月日
        /// すべてに記載があるかどうか
        /// 確認コード、氏名（姓）、氏名（名）、生年月日に未入力が無いかの判定
        /// </summary>
        private bool AllNotNoRequiredError
        {
            get
            {
                // Each flag is true when its field is empty, so the button is enabled only when
                // all four flags are false.
                return !_confirmCodeInput && //空欄判定1(確認コード)
                       !_lastNameInput && //空欄判定2(氏名（姓）)
                       !_firstNameInput && //空欄判定3(氏名（名）)
                       !_birthdayInput; //空欄判定4(生年月日)
            }
        }

        /// <summary>
        /// 表題用バインディング属性
        /// </summary>
        private readonly ReactiveUI.ObservableAsPropertyHelper<string> _description;

        public string Description
        {
            // This value comes from the stream built in the constructor; ReactiveUI holds the
            // default value until that stream first emits.
            get { return _description.Value; }
        }

        /// <summary>
        /// タイトル文字列取得、設定
        /// </summary>
        public string ErrorTitle
        {
            // Plain auto-properties: setting ErrorTitle or ErrorMsg raises no property-change
            // notification.
            get;
            set;
        }

        /// <summary>
        /// 本文文字列取得、設定
        /// </summary>
        public string ErrorMsg
        {
            get;
            set;
        }

        /// <summary>
        /// 汎用ダイアログ
        /// </summary>
        public Interaction<Unit, Unit> ShowErrorDialog
        {
            // Raised with Unit by CheckAuthenticationCodeFailuredCallback. ReactiveUI throws from
            // Handle when no handler is registered, so the view must register one.
            get;
        } = new Interaction<Unit, Unit>();

        /// <summary>
        /// 確認コード・入力チェック汎用ダイアログ
        /// </summary>
        public Interaction<MSValidationCheckResult, Unit> ValidationConfirmCodeInteraction
        {
            // Receives the failing result from JudgeRule6 so the view's handler can choose the
            // message.
            get;
        } = new Interaction<MSValidationCheckResult, Unit>();

        /// <summary>
        /// 氏名（姓）・入力チェック汎用ダイアログ
        /// </summary>
        public Interaction<MSValidationCheckResult, Unit> ValidationLastNameInteraction
        {
            // Raised with the JudgeRule28 result for the last name.
            get;
        } = new Interaction<MSValidationCheckResult, Unit>();

        /// <summary>
        /// 氏名（名）・入力チェック汎用ダイアログ
        /// </summary>
        public Interaction<MSValidationCheckResult, Unit> ValidationFirstNameInteraction
        {
            // Raised with the JudgeRule28 result for the first name, using the same rule as the
            // last name.
            get;
        } = new Interaction<MSValidationCheckResult, Unit>();

        /// <summary>
        /// 生年月日・入力チェック汎用ダイアログ
        /// </summary>
        public Interaction<MSValidationCheckResult, Unit> ValidationBirthdayInteraction
        {
            // Raised with the JudgeRule19 result for the birthday.
            get;
        } = new Interaction<MSValidationCheckResult, Unit>();

        /// <summary>
        /// 遷移先から呼ばれる。
        /// 起動時の処理
        /// </summary>
        public ForgetPasswordConfirmCheckViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            IResetPasswordService resetPasswordService,
            ITextResourceProvider textResourceProvider,
            IScheduler scheduler = null) : base(backgroundTaskService, appState, null)
        {
            _resetPasswordService = resetPasswordService;

            // 表題インスタンスの生成
            _description = _resetPasswordService.MailAddress.CombineLatest(_resetPasswordService.SubMailAddress, (mailAddress, subMailAddress) =>
            {
                // CombineLatest emits only after both the main and sub address streams have
                // produced a value, and emits again whenever either one changes.
                if (!string.IsNullOrEmpty(subMailAddress))
                {
                    // When a sub address exists, both addresses fill the sendMailText2 resource.
                    // For example, main "a@x" and sub "b@y" give the two-address text.
                    return textResourceProvider.GetTextResourceById("ADSC-0103-02", "sendMailText2", new object[] { mailAddress, subMailAddress });
                }
                else
                {
                    // An empty or null sub address falls back to sendMailText1, which is filled
                    // with the main address only.
                    return textResourceProvider.GetTextResourceById("ADSC-0103-02", "sendMailText1", new object[] { mailAddress });
                }
            })
                                  .ToProperty(this, vm => vm.Description)
                                  .DisposeWith(_disposeBag);

            // RCommandの初期化
            this.FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);

            // 結果コード3xxx受信時はアプリ終了とする
            _flagResultCode3xxxToAppFinish = true;
        }

        /// <summary>
        /// 確認コード 確認ボタン押下
        /// POSTメソッド名：checkAuthenticationCode
        /// ・入力項目確認
        /// ・確認コードが正しいか確認する
        /// </summary>
        /// <returns></returns>
        async private Task FooterButton_ClickImpl()
        {
            // 確認コードのチェック結果取得
            var checkVCResult = MSValidationCheck.JudgeRule6(ConfirmCode);
            // 戻り値かエラーの場合は、エラーのダイアログを表示
            if (checkVCResult != MSValidationCheckResult.Success)
            {
                // Awaiting the interaction keeps the command running until the view's handler
                // finishes. The return that follows means at most one validation dialog is shown
                // per click.
                await ValidationConfirmCodeInteraction.Handle(checkVCResult);
                // 処理を中断
                return;
            }

            // 氏名（姓）のチェック結果取得
            var checkVNResult = MSValidationCheck.JudgeRule28(LastName);
            // 戻り値かエラーの場合は、エラーのダイアログを表示
            if (checkVNResult != MSValidationCheckResult.Success)
            {
                // This check is reached only after the confirmation code has passed.
                await ValidationLastNameInteraction.Handle(checkVNResult);
                // 処理を中断
                return;
            }

            // 氏名（名）のチェック結果取得
            var checkVFNResult = MSValidationCheck.JudgeRule28(FirstName);
            // 戻り値かエラーの場合は、エラーのダイアログを表示
            if (checkVFNResult != MSValidationCheckResult.Success)
            {
                await ValidationFirstNameInteraction.Handle(checkVFNResult);
                // 処理を中断
                return;
            }

            // 生年月日のチェック結果取得
            var checkVBResult = MSValidationCheck.JudgeRule19(Birthday);
            // 戻り値かエラーの場合は、エラーのダイアログを表示
            if (checkVBResult != MSValidationCheckResult.Success)
            {
                // Passing JudgeRule19 is the only guard before the fixed-position parsing below.
                await ValidationBirthdayInteraction.Handle(checkVBResult);

                // 処理を中断
                return;
            }

            // 生年月日を年・月・日に分解
            int birthYear = int.Parse(Birthday.Substring(0, 4));
            // The birthday is read as yyyyMMdd by position. For example, "19900315" gives year
            // 1990, month 3 and day 15. A non-numeric or too-short string would make Substring or
            // int.Parse throw.
            _resetPasswordService.BirthYear.OnNext(birthYear);
            int birthMonth = int.Parse(Birthday.Substring(4, 2));
            _resetPasswordService.BirthMonth.OnNext(birthMonth);
            int birthDay = int.Parse(Birthday.Substring(6, 2));
            // All three date parts are pushed to the service before the check call runs.
            _resetPasswordService.BirthDay.OnNext(birthDay);

            // The lambda ignores its token parameter and just awaits the service's check call. The
            // returned result code decides which callback is used.
            var result = await ExecuteBackGroundTask(async (CancellationToken) =>
            {
                return await _resetPasswordService.CheckAuthenticationCodeObservable();
            });

            if (BusinessResultCodeConstants.IsSuccessCode(result))
            {
                // On success, the completion callback is registered rather than called here.
                this.RegisterCallBack(CheckAuthenticationCodeCompletedCallback);
            }
            else
            {
                // On failure, the registration is awaited, so the command completes only after
                // that call finishes.
                await this.RegisterCallBack(CheckAuthenticationCodeFailuredCallback);
            }
        }

        /// <summary>
        /// パスワード再発行(認証コード・モバイルSuicaの情報入力)判定(正常)
        /// ・業務種別を設定し、パスワード再設定画面へ遷移
        /// </summary>
        private void CheckAuthenticationCodeCompletedCallback()
        {
            // The business type is set on the service before leaving this screen.
            _resetPasswordService.BusinessType.OnNext("41");
            // パスワード再設定画面へ
            Transition<ForgetPasswordRegisterViewModel>();
        }

        /// <summary>
        /// パスワード再発行(認証コード・モバイルSuicaの情報入力)画面判定(異常)
        /// </summary>
        async private Task CheckAuthenticationCodeFailuredCallback()
        {
            // Only ShowErrorDialog is raised; ErrorTitle and ErrorMsg are not set anywhere in this
            // class.
            await ShowErrorDialog.Handle(Unit.Default);
        }
    }
}
