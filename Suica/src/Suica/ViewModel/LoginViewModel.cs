/*
 * View model for the login screen. The constructor wires the commands to implementations in the
 * other partial files. It mirrors the login service's password and hash streams into properties:
 * setters push values into the service, and getters read them back through
 * ObservableAsPropertyHelper. The card name, balance and visibility properties each look up the
 * active card at position 0. The navigation callbacks that the login paths register after success
 * are defined here.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Exceptions;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.AgreementInfo;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.AutoLoginSettings;
using Suica.Model.Login;
using Suica.Model.LaunchApplication;
using Suica.Model.ResetPassword;
using Suica.Model.Services;
using Suica.Model.UseCaseSessionProviders;
using Suica.Model.Utils;
using Suica.ViewModel.ADSC_10;
using Suica.ViewModel.ADSC_12;
using Suica.ViewModel.ADSC_Main;


namespace Suica.ViewModel;

public partial class LoginViewModel : SuicaBaseViewModel
{
    private readonly ILoginService _loginService;
    private readonly IMainViewModelParam _mainViewModelParam;
    private readonly IPreferencesManager _preferencesManager;
    private readonly IAutoLoginSettingsManager _autoLoginSettingsManager;
    private readonly ITopMenuSessionProvider _topMenuSessionProvider;
    private readonly IWebAPI _webAPI;
    private readonly ILaunchAppService _launchAppService;

    /// <summary>
    /// Mirrors of the service's password and hash subjects, disposed together with the view model's
    /// dispose bag.
    /// </summary>
    private readonly ObservableAsPropertyHelper<string> _mobileSuicaPassword;
    private readonly ObservableAsPropertyHelper<string> _mobileSuicaPasswordHash;
    private AgreementInfo _agreementInfoDetail;

    public LoginViewModel(IMainViewModelParam mainViewModelParam,
        IPreferencesManager preferencesManager,
        IAutoLoginSettingsManager autoLoginSettingsManager,
        ILoginService loginService,
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        ITopMenuSessionProvider topMenuSessionProvider,
        ILaunchAppService launchAppService,
        IWebAPI webAPI,
        string passwordHash,
        IScheduler? scheduler = null) : base(backgroundTaskService, appStateService)
    {
        _mainViewModelParam = mainViewModelParam;
        _preferencesManager = preferencesManager;
        _autoLoginSettingsManager = autoLoginSettingsManager;
        _loginService = loginService;
        _topMenuSessionProvider = topMenuSessionProvider;
        _launchAppService = launchAppService;
        _webAPI = webAPI;

        MobileSuicaLogin_Scratchpad = CreateMSAsyncCommand(MobileSuicaLogin_ScratchpadImpl);
        MobileSuicaLogin_Click = CreateMSAsyncCommand(MobileSuicaLogin_ClickImpl);
        ForgotPassword_Click = CreateMSCommand(ForgotPassword_ClickImpl);
        LogoImageButton_Click = CreateMSAsyncCommand(async () =>
        {
            await AppInfoPopup.Handle(Unit.Default);
        });

        _mobileSuicaPassword = _loginService.MobileSuicaPassword
            .ToProperty(this, vm => vm.MobileSuicaPassword)
            .DisposeWith(_disposeBag);

        _mobileSuicaPasswordHash = _loginService.MobileSuicaPasswordHash
            .ToProperty(this, vm => vm.MobileSuicaPasswordHash)
            .DisposeWith(_disposeBag);
        // A non-null hash passed in is pushed into the service, so MobileSuicaPasswordHash
        // reflects it for the scratchpad login.
        if (passwordHash is not null)
        {
            _loginService.MobileSuicaPasswordHash.OnNext(passwordHash);
        }

        _flagResultCode3xxxToAppFinish = true;
        // Every construction clears the stored access token and empties any leftover typed
        // password.
        appStateService.ClearAccessToken();
        ClearInputData();
    }

    public Interaction<Unit, Unit> PasswordInputErrorInteraction { get; } = new();

    public Interaction<string, Unit> LoginErrorInteraction { get; } = new();

    /// <summary>
    /// Returns an empty string unless an active card sits at position 0 and CardList holds an entry
    /// with the same Cid; backslashes in the name are then replaced through TextUtil.
    /// </summary>
    public string MainCardName
    {
        get
        {
            var cardName = "";
            var suicaCardInfo = _appStateService.SuicaCardInfoList.FirstOrDefault(sci =>
                sci.CardInfo.CardPosition == 0 && sci.CardInfo.CardStatus == MfCardStatus.STATUS_ACTIVE);

            if (suicaCardInfo is not null)
            {
                var suicaPassProperty = _appStateService.CardList
                    .FirstOrDefault(spp =>
                        spp.Cid == suicaCardInfo.CardInfo.Cid);
                if (suicaPassProperty is not null)
                {
                    cardName = TextUtil.ReplaceBackSlashToYen(suicaPassProperty.UserInfo.Group.SuicaCardName);
                }
            }

            return cardName;
        }
    }

    /// <summary>
    /// Matches by Cid against SuicaPassProperties rather than CardList and defaults to 0. The "#,0"
    /// format groups digits with no decimals; for example, 12345 gives "12,345" under a culture
    /// that uses commas.
    /// </summary>
    public string MainCardBalance
    {
        get
        {
            var balance = 0m;
            var suicaCardInfo = _appStateService.SuicaCardInfoList.FirstOrDefault(sci =>
                sci.CardInfo.CardPosition == 0 && sci.CardInfo.CardStatus == MfCardStatus.STATUS_ACTIVE);

            if (suicaCardInfo is not null)
            {
                var suicaPassProperty = _appStateService.SuicaPassProperties
                    .FirstOrDefault(spp =>
                        spp.Cid == suicaCardInfo.CardInfo.Cid);
                if (suicaPassProperty is not null)
                {
                    balance = suicaPassProperty.TransitBalance;
                }
            }

            return balance.ToString("#,0");
        }
    }

    /// <summary>
    /// True only when the same position-0 active-card lookup used by the name and balance finds a
    /// card.
    /// </summary>
    public bool IsMainCardInfoVisible
    {
        get
        {
            var cardInfoConstants = new CardInfoConstants();
            var suicaCardInfo = _appStateService.SuicaCardInfoList.FirstOrDefault(sci =>
                sci.CardInfo.CardPosition == 0 && sci.CardInfo.CardStatus == MfCardStatus.STATUS_ACTIVE);

            return suicaCardInfo != null;
        }
    }

    public ReactiveCommand<Unit, Unit> MobileSuicaLogin_Scratchpad;
    public ReactiveCommand<Unit, Unit> MobileSuicaLogin_Click;
    public ReactiveCommand<Unit, Unit> ForgotPassword_Click;
    public ReactiveCommand<Unit, Unit> LogoImageButton_Click;

    /// <summary>
    /// Setting pushes the value into the service subject; the getter returns whatever the helper
    /// last received from that subject.
    /// </summary>
    public string MobileSuicaPassword
    {
        get => _mobileSuicaPassword.Value;
        set
        {
            _loginService.MobileSuicaPassword.OnNext(value);
            this.RaisePropertyChanged();
        }
    }

    public string MobileSuicaPasswordHash
    {
        get => _mobileSuicaPasswordHash.Value;
        set
        {
            _loginService.MobileSuicaPasswordHash.OnNext(value);
            this.RaisePropertyChanged();
        }
    }

    public AgreementInfo AgreementInfoDetail
    {
        get => _agreementInfoDetail;
        set => this.RaiseAndSetIfChanged(ref _agreementInfoDetail, value);
    }

    public Interaction<Unit, Unit> ValidationMobileSuicaPasswordInteraction { get; } = new();
    public Interaction<Unit, Unit> ValidationCCJREastIdInteraction { get; } = new();
    public Interaction<Unit, Unit> ValidationVCJREastIdInteraction { get; } = new();
    public Interaction<Unit, Unit> ValidationCCJREastPasswordInteraction { get; } = new();
    public Interaction<Unit, Unit> ValidationVCJREastPasswordInteraction { get; } = new();
    public Interaction<Unit, Unit> AppInfoPopup { get; } = new();
    /// <summary>
    /// Answered by the view; only true lets the scratchpad login proceed.
    /// </summary>
    public Interaction<Unit, bool> ScratchpadLoginConfirm1 { get; } = new();
    /// <summary>
    /// Awaited by the scratchpad login after a warning or a non-zero status; the view's handler
    /// performs the deletion.
    /// </summary>
    public Interaction<Unit, Unit> DeleteScratchpadFile { get; } = new();

    private void LoginNetworkPaymentOrSuicaPocketCallback() =>
        Transition<SelectProcessSuicaCardViewModel>();

    private async Task LoginMainCallback()
    {
        await GoMainImpl();
    }

    private void LoginForgetPasswordRegisterCallback()
    {
        // The business type and the temporarily stored access token are set on the reset-password
        // service before the transition.
        var resetPasswordService = _topMenuSessionProvider.GetResetPasswordService(false);
        resetPasswordService.BusinessType.OnNext("22");
        resetPasswordService.TempStoreAccessToken();

        Transition<ForgetPasswordRegisterViewModel>();
    }

    private void ForgotPassword_ClickImpl()
    {
        // The typed password is cleared before leaving for the forgot-password flow.
        ClearInputData();
        Transition<ForgetPasswordConfirmPublishViewModel>();
    }

    private void ToAgreementList()
    {
        Logger.Debug("ToAgreementList");
        // An empty master list throws ArgumentException instead of navigating, and the exception
        // escapes the registered callback.
        if (_launchAppService.AgreementListMst.Count == 0)
        {
            throw new ArgumentException("AgreementList is Empty");
        }
        else
        {
            // A new collection is built from the master list, so adding or removing agreements in
            // AgreementList leaves the master list as it was.
            _launchAppService.AgreementList = new ObservableCollection<AgreementInfo>(_launchAppService.AgreementListMst);
            // With exactly one agreement, that agreement is stored in AgreementInfoDetail and its
            // detail screen opens directly; two or more open the list screen.
            if (_launchAppService.AgreementList.Count == 1)
            {
                AgreementInfoDetail = _launchAppService.AgreementList.First();
                Transition<AgreementDetailViewModel>();
            }
            else
            {
                Transition<AgreementListViewModel>();
            }
        }
    }
    
    /// <summary>
    /// Returns the start-up screen ID, substituting the cancel-time screen when the start-up is
    /// ForceUpdate; the result may be null.
    /// </summary>
    private eScreenID? getScreenID()
    {
        var screenID = _launchAppService.LaunchViewParam.StartUpID;

        if (screenID == eScreenID.ForceUpdate)
        {
            // 強制バージョンアップが選択された場合は、キャンセル時の画面(txt取得後の分岐画面)にする
            screenID = _launchAppService.LaunchViewParam.ScreenWhenUpdateCancelled;
        }

        Logger.Debug("ScreenID:" + screenID);
        return screenID;
    }

    private void ClearInputData()
    {
        // Assigns only when the password is non-empty, which avoids pushing an unchanged empty
        // value into the service and raising a needless change notification.
        if (!string.IsNullOrEmpty(MobileSuicaPassword))
        {
            MobileSuicaPassword = "";
        }
    }
}
