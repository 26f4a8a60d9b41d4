/*
 * Lets the user pick one of two options, IsImportSuica or IsDontImportSuica, and runs the footer
 * command only once either is chosen. Choosing import asks the view to show a confirmation dialog
 * and moves to InputSuicaInfoViewModel only when the view answers true. Otherwise the screen reads
 * any credit card details already entered in the shared registration service and sends a user
 * registration request in a background task. On success it updates the login preferences and moves
 * to CompleteRegisterMembershipViewModel; on failure it asks the view to show an error dialog. The
 * follow-up UI steps are queued with RegisterCallBack rather than run directly.
 */
using MobileSuicaNGAPI.API.NAKAEN;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.AutoLoginSettings;
using Suica.Model.RegisterMembership;
using Suica.Model.Services;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using DynamicData;
using ReactiveUI;

namespace Suica.ViewModel;

public class SelectImportSuicaCardViewModel : SuicaBaseViewModel
{
    public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

    private readonly IRegisterMembershipService _registerMembershipService;
    /// <summary>
    /// Holds the credit card values entered on earlier screens; RegisterSuicaMembership reads them
    /// from its observables.
    /// </summary>
    private readonly IRegisterCreditCardWhenRegisterMembershipService _registerCreditCardService;
    private readonly IPreferencesManager _preferencesManager;
    private readonly IAutoLoginSettingsManager _autoLoginSettingsManager;

    private bool _isDontImportSuica;
    public bool IsDontImportSuica
    {
        get { return _isDontImportSuica; }
        set { this.RaiseAndSetIfChanged(ref _isDontImportSuica, value); }
    }

    private bool _isImportSuica;
    public bool IsImportSuica
    {
        get { return _isImportSuica; }
        set { this.RaiseAndSetIfChanged(ref _isImportSuica, value); }
    }

    /// <summary>
    /// Combines both flags and is true when either is set. It feeds the footer command's
    /// can-execute, so the button stays disabled until a choice is made.
    /// </summary>
    private IObservable<bool> IsSelected
    {
        get
        {
            return this
                .WhenAnyValue(x => x.IsDontImportSuica, x => x.IsImportSuica, (dontImport, import) =>
                    dontImport || import
                );
        }
    }

    public Interaction<Unit, Unit> ShowErrorDialog { get; } = new();

    /// <summary>
    /// The view answers true to continue to InputSuicaInfoViewModel; a false answer keeps the user
    /// on this screen.
    /// </summary>
    public Interaction<Unit, bool> ShowImportantPointsDialog { get; } = new();

    public SelectImportSuicaCardViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IRegisterMembershipService registerMembershipService,
        IRegisterCreditCardWhenRegisterMembershipService registerCreditCardService,
        IPreferencesManager preferencesManager,
        IAutoLoginSettingsManager autoLoginSettingsManager)
        : base(backgroundTaskService, appState)
    {
        _registerMembershipService = registerMembershipService;
        _registerCreditCardService = registerCreditCardService;
        _preferencesManager = preferencesManager;
        _autoLoginSettingsManager = autoLoginSettingsManager;

        _flagResultCode3xxxToAppFinish = true;

        FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl, IsSelected, null, true, true);
    }

    private async Task FooterButton_ClickImpl()
    {
        // Import is checked first, so it wins if both flags are ever true at once.
        if (IsImportSuica)
        {
            await RegisterCallBack(ShowImportantPointDialogCallback);
        }
        else // Register Suica membership without SuicaCard.
        {
            var isSuccess = await RegisterSuicaMembership();
            // On success the login preferences change before the completion callback is queued:
            // fingerprint login is turned on and auto login is turned off.
            if (isSuccess)
            {
                _preferencesManager.IsUseFingerprintLoginEnabled = true;
                _autoLoginSettingsManager.IsAutoLoginEnabled = false;
                RegisterCallBack(RegisterSuicaSuccessCallback);
            }
            else
            {
                await RegisterCallBack(RegisterSuicaErrorCallback);
            }
        }
    }

    private async Task ShowImportantPointDialogCallback()
    {
        var result = await ShowImportantPointsDialog.Handle(Unit.Default);
        // Only an explicit true moves on; false leaves the screen as it is, so the user can choose
        // again.
        if (result == true)
        {
            Transition<InputSuicaInfoViewModel>();
        }
    }

    private void RegisterSuicaSuccessCallback()
    {
        // Marks in the shared service that membership was registered without importing a card.
        _registerMembershipService.IsSuicaCardImported = false;
        Transition<CompleteRegisterMembershipViewModel>();
    }

    private async Task RegisterSuicaErrorCallback()
    {
        await ShowErrorDialog.Handle(Unit.Default);
    }

    /// <summary>
    /// Runs the registration inside ExecuteBackGroundTask and returns the boolean that its body
    /// produces from RegisterUserInfoObservable.
    /// </summary>
    private async Task<bool> RegisterSuicaMembership()
    {
        return await ExecuteBackGroundTask(async cancellationToken =>
        {
            // Suicaありのときと処理を（結局）揃えたほうが良いと考え
            // Suicaありのときは以前はRegisterMembershipService.RegisterSuicaCardImportedInfoを呼んでいたが
            // 入力値の同じRegistUserInfoTempProcessRequestリクエストで呼ぶようにする
            
            MobileSuicaNGAPI.API.NAKAEN.RegistUserInfoTempProcessRequest.CreditCard? creditCard = null;

            // 入力されているクレジットカード情報を取得
            var inputCardNumber = await _registerCreditCardService.CardNumberValueObservable;
            var inputPeriod = await _registerCreditCardService.CardPeriodValueObservable;

            // Card details are attached only when both the number and the period are non-empty.
            // For example, a stored number with an empty period leaves creditCard null, so the
            // request is sent without any card.
            if (!string.IsNullOrEmpty(inputCardNumber) && !string.IsNullOrEmpty(inputPeriod))
            {
                var inputBrandType = await _registerCreditCardService.CardBrandTypeObservable;
                var inputVersion = await _registerCreditCardService.TokenVersionObservable;
                var inputToken = await _registerCreditCardService.TokenedCardNumbereObservable;
                var inputSecurityCode = await _registerCreditCardService.SecurityCodeValueObservable;
                var inputTansid = await _registerCreditCardService.TdsrTransIDObservable;
                var inputHolderName = await _registerCreditCardService.HolderNameValueObservable;

                // CardNumber takes the tokenized number. The raw input number is used only for the
                // presence check above.
                creditCard = new MobileSuicaNGAPI.API.NAKAEN.RegistUserInfoTempProcessRequest.CreditCard()
                {
                    BrandType = inputBrandType,
                    TokenVersion = inputVersion,
                    CardNumber = inputToken,
                    CardPeriod = inputPeriod,   //入力値そのまま
                    SecurityCode = inputSecurityCode,
                    TdsrTransID = inputTansid,
                    CardholderName = inputHolderName
                };
            }
            else
            {
                Logger.Debug("creditCard not set.");
            }


            // This flag is raised only for the length of the registration call and is cleared once
            // the call returns.
            _isProgressingWithLinkageData = true;

            // サーバ返却エラー時は戻るのでこのまま実行
            var result = await _registerMembershipService.RegisterUserInfoObservable(creditCard, null, null);
            
            _isProgressingWithLinkageData = false;
            return result;
        }, "");
    }
}
