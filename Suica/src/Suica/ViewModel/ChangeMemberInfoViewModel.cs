/*
 * Backs the screen where a member views and changes their registered details: name, birth date,
 * postal code, phone number, main mail address and an additional mail address. The constructor
 * binds the membership service's observables to read-only properties through ToProperty,
 * registering each subscription in _disposeBag. It then derives the login mode and status text
 * from the launch link state and creates the button commands. Each command raises an Interaction
 * so the view can show a dialog and return the user's choice. The additional-address flow then
 * either navigates, or calls the service in a background task, reloads member info and reports
 * network errors through the shared popup.
 */
using System;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ReactiveUI;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.Exceptions;
using MobileSuicaNGAPI.Util;
using Suica.Model.ChangeMembership;
using Suica.Model.LaunchApplication;
using Suica.Model.Services;
using Command = System.Reactive.Unit;
using System.Threading.Tasks;
using Suica.Model.ApplicationStates;

namespace Suica.ViewModel
{    /// <summary>
     /// Suica変更設定画面のViewModel
     /// </summary>
    public class ChangeMemberInfoViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// Source of every displayed member value and target of the delete and update calls made by
        /// the additional-address flow.
        /// </summary>
        IChangeMembershipService _changeMembershipService;
        readonly ILaunchAppService _launchAppService;

        /// <summary>
        /// Each helper is created by a ToProperty call in the constructor, and the matching
        /// property getter reads its Value; until the source observable first emits, that value is
        /// the type's default.
        /// </summary>
        ObservableAsPropertyHelper<bool> _canChangeGeneralInfo;
        ObservableAsPropertyHelper<string> _lastName;
        ObservableAsPropertyHelper<string> _firstName;
        ObservableAsPropertyHelper<string> _userName;
        ObservableAsPropertyHelper<string> _birthDate;
        ObservableAsPropertyHelper<int?> _birthYear;
        ObservableAsPropertyHelper<int?> _birthMonth;
        ObservableAsPropertyHelper<int?> _birthDay;
        ObservableAsPropertyHelper<string> _zipCode;
        ObservableAsPropertyHelper<string> _phoneNumber;
        ObservableAsPropertyHelper<string> _mailAddress;
        ObservableAsPropertyHelper<string> _subMailAddress;
        ObservableAsPropertyHelper<bool> _hasSubMailAddress;
        ObservableAsPropertyHelper<string> _currentCid;
        ObservableAsPropertyHelper<string> _currentIDm;
        

        public bool CanChangeGeneralInfo => _canChangeGeneralInfo.Value;
        public string LastName => _lastName.Value;
        public string FirstName => _firstName.Value;
        /// <summary>
        /// The getter returns the name joined in the constructor.
        /// </summary>
        public string UserName
        {
            get => _userName.Value;
            set => this.RaisePropertyChanged();
        }
        /// <summary>
        /// The getter returns the formatted birth-date sentence built in the constructor.
        /// </summary>
        public string BirthDate
        {
            get => _birthDate.Value;
            set => this.RaisePropertyChanged();
        }
        public int? BirthYear => _birthYear.Value;
        public int? BirthMonth => _birthMonth.Value;
        public int? BirthDay => _birthDay.Value;
        public string ZipCode => _zipCode.Value;
        public string PhoneNumber => _phoneNumber.Value;
        public string MailAddress => _mailAddress.Value;
        public string SubMailAddress => _subMailAddress.Value;
        public bool HasSubMailAddress => _hasSubMailAddress.Value;
        public string CurrentCid => _currentCid.Value;
        public string CurrentIDm => _currentIDm.Value;
        /// <summary>
        /// Publish().RefCount() shares one subscription to SubMailAddress among everyone subscribed
        /// to the returned observable, and drops it when the last one leaves. Each read of this
        /// property builds a fresh pipeline, so separate reads do not share. Null or empty maps to
        /// false.
        /// </summary>
        public IObservable<bool> HasSubMailAddressObservable =>
            _changeMembershipService.SubMailAddress
                .Select(s => !string.IsNullOrEmpty(s)).Publish().RefCount();

        #region 画面表示用Interactions

        /// <summary>
        /// 氏名、生年月日変更のダイアログ
        /// </summary>
        public Interaction<Unit, Unit> ShowUpdateGeneralInfoDialogInteraction { get; } = new();

        /// <summary>
        /// 申込確認ダイアログ
        /// </summary>        
        public Interaction<Unit, bool> ShowConfirmApplyDialogInteraction { get; } = new();

        /// <summary>
        /// 郵便番号変更ダイアログ
        /// </summary>
        public Interaction<Unit, Unit> ShowUpdateZipCodeDialogInteraction { get; } = new();

        /// <summary>
        /// 電話番号変更ダイアログ
        /// </summary>
        public Interaction<Unit, Unit> ShowUpdatePhoneNumberDialogInteraction { get; } = new();

        /// <summary>
        /// 追加メールアドレス登録ボタン用ダイアログ
        /// </summary>
        public Interaction<Unit, RegisterSubMailAddressOperationKind> ShowInsertSubMailButtonDialogInteraction { get; } = new();

        /// <summary>
        /// 追加メールアドレス変更ボタン用ダイアログ
        /// </summary>
        public Interaction<Unit, RegisterSubMailAddressOperationKind> ShowChangeSubMailButtonDialogInteraction { get; } = new();

        /// <summary>
        /// 追加メールアドレス削除ボタン用ダイアログ
        /// </summary>
        public Interaction<Unit, bool> ShowDeleteConfirmDialog { get; } = new();

        /// <summary>
        /// 変更の場合、削除成功後の通知
        /// </summary>
        public Interaction<Unit, Unit> ShowDeleteSuccessDialog { get; } = new();

        /// <summary>
        /// 変更の場合、削除失敗の通知
        /// </summary>
        public Interaction<Unit, Unit> ShowDeleteErrorDialog { get; } = new();

        /// <summary>
        /// 登録の場合、登録成功の通知
        /// </summary>
        public Interaction<Unit, Unit> ShowUpdateSuccessDialog { get; } = new();

        /// <summary>
        /// 変更の場合、登録失敗の通知
        /// </summary>
        public Interaction<Unit, Unit> ShowUpdateErrorDialog { get; } = new();

        #endregion
        #region 受付番号

        /// <summary>
        /// 受付番号
        /// </summary>
        public string tvDescriptionText = "";

        #endregion
        /// <summary>
        /// The order matters: the property bindings come first, then the link-state check, which
        /// can throw, and only then the commands. The card Cid and IDm bindings come last.
        /// </summary>
        public ChangeMemberInfoViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IChangeMembershipService changeMembershipService,
            ILaunchAppService launchAppService)
            : base(backgroundTaskService, appStateService, null)
        {
            _changeMembershipService = changeMembershipService;
            _launchAppService = launchAppService;

            //ユーザー情報表示
            _changeMembershipService.CanChangeGeneralInfo.ToProperty(this, vm => vm.CanChangeGeneralInfo, out _canChangeGeneralInfo)
                .DisposeWith(_disposeBag);

            // LastName and FirstName are forwarded unchanged; UserName below combines them.
            _changeMembershipService.LastName.ToProperty(this, vm => vm.LastName, out _lastName)
                .DisposeWith(_disposeBag);

            _changeMembershipService.FirstName.ToProperty(this, vm => vm.FirstName, out _firstName)
               .DisposeWith(_disposeBag);

            // CombineLatest waits until both names have emitted once, then re-emits on every
            // change; the parts are concatenated without a separator, so "A" and "B" give "AB".
            _changeMembershipService.LastName
                .CombineLatest(
                    _changeMembershipService.FirstName,
                    (l, f) => l + f)
                .ObserveOn(RxApp.MainThreadScheduler)
                .ToProperty(this, vm => vm.UserName, out _userName)
                .DisposeWith(_disposeBag);

            // Birth year, month and day are exposed separately as nullable ints, alongside the
            // combined sentence below.
            _changeMembershipService.BirthYear
                .ToProperty(this, vm => vm.BirthYear, out _birthYear)
                .DisposeWith(_disposeBag);

            _changeMembershipService.BirthMonth
                .ToProperty(this, vm => vm.BirthMonth, out _birthMonth)
                .DisposeWith(_disposeBag);

            _changeMembershipService.BirthDay
                .ToProperty(this, vm => vm.BirthDay, out _birthDay)
                .DisposeWith(_disposeBag);

            // With year 1990, month 4 and day 1 the text is "1990 年 4 月 1 日生まれ". A null part is
            // interpolated as an empty string, leaving a gap before its unit.
            _changeMembershipService.BirthYear
                .CombineLatest(
                    _changeMembershipService.BirthMonth,
                    _changeMembershipService.BirthDay,
                    (y, m, d) => $"{y} 年 {m} 月 {d} 日生まれ")
                .ObserveOn(RxApp.MainThreadScheduler)
                .ToProperty(this, vm => vm.BirthDate, out _birthDate)
                .DisposeWith(_disposeBag);


            // The postal code string is parsed to a number and re-padded, so "0600001" becomes
            // 600001 and then "060-0001", which restores the leading zero. A null code parses to 0
            // and shows "000-0000". A non-numeric string makes Convert.ToInt64 throw inside the
            // pipeline.
            _changeMembershipService.ZipCode
                .Select(g => Convert.ToInt64(g).ToString("000-0000"))
                .ObserveOn(RxApp.MainThreadScheduler)
                .ToProperty(this, vm => vm.ZipCode, out _zipCode)
                .DisposeWith(_disposeBag);

            // The phone number is parsed the same way, so "09012345678" becomes "090-1234-5678". A
            // ten-digit number is shown as given; any other digit count is still forced into
            // 3-4-4 groups from the right.
            _changeMembershipService.PhoneNumber
                .Select(g => g?.Length == 10 ? g : Convert.ToInt64(g).ToString("000-0000-0000"))
                .ObserveOn(RxApp.MainThreadScheduler)
                .ToProperty(this, vm => vm.PhoneNumber, out _phoneNumber)
                .DisposeWith(_disposeBag);

            // The main mail address is shown as received, with no formatting.
            _changeMembershipService.MailAddress.ToProperty(this, vm => vm.MailAddress, out _mailAddress)
                .DisposeWith(_disposeBag);

            // The additional address is shown raw; the flag below says whether one exists.
            _changeMembershipService.SubMailAddress.ToProperty(this, vm => vm.SubMailAddress, out _subMailAddress)
                .DisposeWith(_disposeBag);


            // Starts as false through initialValue, so the register dialog is chosen if the button
            // is pressed before SubMailAddress emits. Null and empty both count as no address.
            _hasSubMailAddress = _changeMembershipService.SubMailAddress
                .Select(x=>!string.IsNullOrEmpty(x)).ToProperty(this, x => x.HasSubMailAddress, initialValue: false).DisposeWith(_disposeBag);
            
            // Only NotCompletedEvdeNexLink gives false; every other state, including ones the
            // branch below rejects, gives true.
            if (_launchAppService.LaunchViewParam.EvdeNexLinkState == EEvdeNexLinkStates.NotCompletedEvdeNexLink)
            {
                //M's会員でログインしているときはfalse
                IsLoginModeMSMember = false;
            }
            else
            {
                //One-IDアカウントでログインしているときはtrue
                IsLoginModeMSMember = true;
            }

            // 受付状態の確認値
            var state = _launchAppService.LaunchViewParam.EvdeNexLinkState;

            // 受付状態に合わせたメッセージを表示する
            if (state == EEvdeNexLinkStates.NotCompletedEvdeNexLink)
            {
                //M's会員の場合One-IDアカウント切替処理メッセージは空
                this.tvDescriptionText = string.Empty;
            }
            else if (state == EvdeNexLinkStateKind.LinkCompleted)
            {
                // tvDescriptionText is a plain field and is assigned only in this constructor, so
                // the status text is fixed for the lifetime of the view model.
                this.tvDescriptionText = "切替済";
            }
            else if (state == EvdeNexLinkStateKind.LinkProcess)
            {
                // The LinkProcess state and the LinkProcessAllocate state below both show the same
                // in-progress text.
                this.tvDescriptionText = "処理中";
            }
            else if (state == EvdeNexLinkStateKind.LinkProcessAllocate)
            {
                this.tvDescriptionText = "処理中";
            }

            else
            {
                // Any link state other than the four handled above makes the constructor throw, so
                // a newly added EvdeNexLinkStateKind value needs its own branch here before this
                // screen can open.
                throw new ArgumentException();
            }


            // 基本情報の変更
            UpdateGeneralInfoButton_Click = CreateMSAsyncCommand(UpdateGeneralInfoButton_ClickImpl);

            // 郵便番号変更
            UpdateZipCodeButton_Click = CreateMSAsyncCommand(UpdateZipCodeButton_ClickImpl);

            // 電話番号変更
            UpdatePhoneNumberButton_Click = CreateMSAsyncCommand(UpdatePhoneNumberButton_ClickImpl);

            // Mail連携変更
            GoChangeMailButton_Click = CreateMSCommand(() =>
            {
                // This command is synchronous and only navigates; the mail change itself happens
                // on the confirm-code screen.
                Transition<ChangeMembershipConfirmCodePublishViewModel>();
            });

            // 追加メールアドレス登録/変更/削除
            ChangeSubMailButton_Click = CreateMSAsyncCommand(ChangeSubMailButton_ClickImpl);

            // プロモーションバナーからの追加メールアドレス登録
            Cmd_RegisterSubMailFromBanner = CreateMSAsyncCommand(Cmd_RegisterSubMailFromBannerImp);

            // The back command routes through BackImpl to the main screen.
            Cmd_BackButton_Click = CreateMSAsyncCommand(BackImpl);

            // The current card's Cid and IDm come from the app state service and are bound without
            // ObserveOn, unlike the formatted member fields above.
            _currentCid = _appStateService.CurrentSuicaCardCidSubject.ToProperty(this, vm => vm.CurrentCid).DisposeWith(_disposeBag);
            _currentIDm = _appStateService.CurrentSuicaCardIdmSubject.ToProperty(this, vm => vm.CurrentIDm).DisposeWith(_disposeBag);

        }

        /// <summary>
        /// 氏名、生年月日変更クリックイベント
        /// </summary>
        public ReactiveCommand<Command, Command> UpdateGeneralInfoButton_Click { get; private set; }
        /// <summary>
        /// When CanChangeGeneralInfo is true, the edit dialog for name and birth date opens
        /// directly. Otherwise the view is asked to show the application confirm dialog instead.
        /// </summary>
        private async Task<Command> UpdateGeneralInfoButton_ClickImpl()
        {
            if (CanChangeGeneralInfo)
            {
                await ShowUpdateGeneralInfoDialogInteraction.Handle(Unit.Default);
            }
            else
            {
                await ShowConfirmApplyDialogInteraction.Handle(Unit.Default);
            }
            return new Unit();
        }

        /// <summary>
        /// 郵便番号変更ボタンクリックイベント
        /// </summary>
        public ReactiveCommand<Command, Command> UpdateZipCodeButton_Click { get; private set; }
        /// <summary>
        /// Opens the postal code dialog through its Interaction; the view does the editing and this
        /// returns once the handler completes.
        /// </summary>
        private async Task<Command> UpdateZipCodeButton_ClickImpl()
        {
            await ShowUpdateZipCodeDialogInteraction.Handle(Unit.Default);
            return new Unit();
        }

        /// <summary>
        /// 電話番号変更ボタンクリックイベント
        /// </summary>
        public ReactiveCommand<Command, Command> UpdatePhoneNumberButton_Click { get; private set; }

        /// <summary>
        /// Opens the phone number dialog through its Interaction; it works the same way as the
        /// postal code command.
        /// </summary>
        private async Task<Command> UpdatePhoneNumberButton_ClickImpl()
        {
            await ShowUpdatePhoneNumberDialogInteraction.Handle(Unit.Default);
            return new Unit();
        }

        /// <summary>
        /// Mail連携変更機能ボタンクリックイベント
        /// </summary>
        public ReactiveCommand<Command, Command> GoChangeMailButton_Click { get; private set; }

        /// <summary>
        /// 追加メールアドレス登録/変更/削除
        /// </summary>
        public ReactiveCommand<Command, Command> ChangeSubMailButton_Click { get; private set; }
        /// <summary>
        /// プロモーションバナーからの追加メールアドレス登録
        /// </summary>
        public ReactiveCommand<Command, Command> Cmd_RegisterSubMailFromBanner { get; private set; }

        /// <summary>
        /// Runs only when the banner flag is set. The flag is cleared before the awaited flow
        /// starts, so running the command again while a dialog is open does nothing.
        /// </summary>
        private async Task Cmd_RegisterSubMailFromBannerImp()
        {
            if (_changeMembershipService.RegisterSubMailFromBanner.Value)
            {
                _changeMembershipService.RegisterSubMailFromBanner.OnNext(false);
                await ChangeSubMailButton_ClickImpl();
            }
            
        }
        
        /// <summary>
        /// The flow starts at Cancel. The dialog shown depends on whether an additional address
        /// exists: the change dialog if one does, the register dialog if not. The kind the dialog
        /// returns picks the branch below.
        /// </summary>
        private async Task ChangeSubMailButton_ClickImpl()
        {
            var operationKind = RegisterSubMailAddressOperationKind.Cancel;
            if (HasSubMailAddress)
            {
                // 変更
                operationKind = await ShowChangeSubMailButtonDialogInteraction.Handle(Unit.Default);
            }
            else
            {
                // 登録
                operationKind = await ShowInsertSubMailButtonDialogInteraction.Handle(Unit.Default);
            }
            // Register only navigates. Delete and DisableWithoutRegister call the service, then
            // either reload or show an error dialog. Cancel reaches default and does nothing.
            switch (operationKind)
            {
                case RegisterSubMailAddressOperationKind.Register:
                    // Navigates with the UpdateMailAddress stack key, and the address is entered
                    // on that screen.
                    Transition(PopStackKeys.UpdateMailAddress);
                    break;
                case RegisterSubMailAddressOperationKind.Delete:
                    // Deletion proceeds only if the confirm dialog returns true; false ends the
                    // flow with no call.
                    var confirmResult = await ShowDeleteConfirmDialog.Handle(Unit.Default);
                    if (confirmResult)
                    {
                        try
                        {
                            // The background task awaits the service delete and returns its bool,
                            // which alone decides success or failure here.
                            var result = await ExecuteBackGroundTask(async cancellationToken =>
                            {
                                return await _changeMembershipService.DeleteSubMailAddressObservable();
                            });
                            // On success the success dialog is awaited before the reload, so the
                            // member info refresh starts only after the user dismisses it.
                            if (result)
                            {
                                // 削除成功
                                await ShowDeleteSuccessDialog.Handle(Unit.Default);
                                // 再読み込み
                                await LoadMemberInfoImpl();
                            }
                            else
                            {
                                // 削除失敗
                                await ShowDeleteErrorDialog.Handle(Unit.Default);
                            }
                        }
                        catch (Exception ex) when (
                            ex is WebApiException ||
                            ex is HttpTimeoutException ||
                            ex is InvalidResponseException ||
                            ex is HttpRequestException)
                        {
                            // The exact types WebApiException and WebApiWarningException are
                            // handled here, and so are the timeout, invalid-response and HTTP
                            // request exceptions. Any other type derived from WebApiException is
                            // rethrown unchanged with throw; so handlers further up receive it.
                            if (ex is WebApiException && ex.GetType() != typeof(WebApiException) && ex.GetType() != typeof(WebApiWarningException))
                            {
                                throw;
                            }
                            // The message and its action are assigned before
                            // ShowCmnPopupToFragment fires, so a subscriber that reads them on
                            // that signal sees these values. Confirming the popup runs GoSplash.
                            suicaMessageString = "通信エラーが発生しました。通信環境をご確認のうえ、再度実行してください。アプリが最新のバージョンではない場合、アプリのアップデートをお試しください。（H014）";
                            suicaMessageExecute = CreateMSCommand(async () =>
                            {
                                await GoSplash();
                            });
                            ShowCmnPopupToFragment.OnNext(Unit.Default);
                        }
                    }
                    break;
                // Records that no additional address will be registered, using the first available
                // card's identifiers.
                case RegisterSubMailAddressOperationKind.DisableWithoutRegister:
                    try
                    {
                        var result = await ExecuteBackGroundTask(async cancellationToken =>
                        {
                            // If no card is found, info is null, and the update is sent with null
                            // IDm and Cid through the null-conditional reads.
                            GetSuicaCardInfoResponse.Card info = _appStateService.GetAvailableCardFirstOrDefault(true, true, true, true).Result;
                            return await _changeMembershipService.UpdateUserInfoNotRegisterSubMailAddressAsync(info?.IDm, info?.Cid);
                        });
                        // Success is judged from the response header by WebApiUtil.Succeeded, not
                        // by an exception; a failed header leads to the update error dialog.
                        if (WebApiUtil.Succeeded(result.Header))
                        {
                            // 更新成功
                            await ShowUpdateSuccessDialog.Handle(Unit.Default);
                            // 再読み込み
                            await LoadMemberInfoImpl();
                        }
                        else
                        {
                            // 更新失敗
                            await ShowUpdateErrorDialog.Handle(Unit.Default);
                        }
                    }
                    catch (Exception ex) when (
                        ex is WebApiException ||
                        ex is HttpTimeoutException ||
                        ex is InvalidResponseException ||
                        ex is HttpRequestException)
                    {
                        // Uses the same rethrow rule as the delete branch: derived WebApiException
                        // types other than WebApiWarningException propagate.
                        if (ex is WebApiException && ex.GetType() != typeof(WebApiException) && ex.GetType() != typeof(WebApiWarningException))
                        {
                            throw;
                        }
                        // Shows the same network-error popup and splash action as the delete
                        // branch.
                        suicaMessageString = "通信エラーが発生しました。通信環境をご確認のうえ、再度実行してください。アプリが最新のバージョンではない場合、アプリのアップデートをお試しください。（H014）";
                        suicaMessageExecute = CreateMSCommand(async () =>
                        {
                            await GoSplash();
                        });
                        ShowCmnPopupToFragment.OnNext(Unit.Default);
                    }
                    break;
                // Cancel, and any other kind not listed above, ends the flow without a call.
                default:
                    break;
            }
            
        }

        /// <summary>
        /// 基本情報、住所情報、電話番号取得API
        /// </summary>
        private async Task<bool> LoadMemberInfoImpl()
        {
            // Re-requests the member info through the service inside a background task and returns
            // the service's bool. Callers in this class await the call but do not check the bool.
            return await ExecuteBackGroundTask(async cancellationToken =>
            {
                return await _changeMembershipService.GetMembershipInfoAsync();
            });
        }

        /// <summary>
        /// IsLoginModeMSMember
        /// M's会員ログイン状態
        /// </summary>
        private bool _isLoginModeMSMember;
        /// <summary>
        /// RaiseAndSetIfChanged notifies the view only when the value really changes; the
        /// constructor sets it once from the link state.
        /// </summary>
        public bool IsLoginModeMSMember
        {
            get => _isLoginModeMSMember;
            set => this.RaiseAndSetIfChanged(ref _isLoginModeMSMember, value);
        }

        #region バックボタン押下時

        /// <summary>
        /// バックボタン押下時
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_BackButton_Click { get; }

        /// <summary>
        /// Backボタン処理
        /// </summary>
        private async Task BackImpl()
        {
            // Back always goes to the main screen through GoMainImpl rather than popping to the
            // previous screen.
            await GoMainImpl();
        }

        #endregion
    }
}
