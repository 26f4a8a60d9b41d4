/*
 * Lets the user confirm the Suica card details read in for import, then submits membership
 * registration together with the stored credit card. SuicaNumber and ExpiredDate are computed from
 * the import service's stored values each time they are read. Both buttons run the same request
 * inside a background task, building the card from the credit card service first. The footer sends
 * the Suica number and expiry date, while the cancel link first asks for confirmation and then
 * sends null for both. On success each path enables fingerprint login, disables auto login and
 * moves to its completion screen; on failure it shows its own error dialog.
 */
using MobileSuicaNGAPI.API.NAKAEN;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.AutoLoginSettings;
using Suica.Model.ImportSuica;
using Suica.Model.RegisterMembership;
using Suica.Model.Services;
using System.Reactive;
using ReactiveUI;

namespace Suica.ViewModel;

public class CheckInputSuicaInfoViewModel : SuicaBaseViewModel
{
    // MARK: - Dependency Property Declaration

    private readonly IRegisterMembershipService _registerMembershipService;
    private readonly IRegisterCreditCardWhenRegisterMembershipService _registerCreditCardService;
    private readonly IImportSuicaCardService _importSuicaCardService;
    private readonly IPreferencesManager _preferencesManager;
    private readonly IAutoLoginSettingsManager _autoLoginSettingsManager;

    // MARK: - Command Declaration
    public ReactiveCommand<Unit, Unit> CancelLink_Click { get; private set; }

    public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

    // MARK: - Reactive Interaction
    public Interaction<Unit, bool> ShowCancelDialog { get; } = new();
    public Interaction<Unit, Unit> TransferErrorDialog { get; } = new();
    public Interaction<Unit, Unit> RegisterErrorDialog { get; } = new();


    // MARK: - Constructor

    public CheckInputSuicaInfoViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IRegisterCreditCardWhenRegisterMembershipService registerCreditCardService,
        IRegisterMembershipService registerMembershipService,
        IImportSuicaCardService importSuicaCardService,
        IPreferencesManager preferencesManager,
        IAutoLoginSettingsManager autoLoginSettingsManager
    ) : base(backgroundTaskService, appState)
    {
        _registerCreditCardService = registerCreditCardService;
        _registerMembershipService = registerMembershipService;
        _importSuicaCardService = importSuicaCardService;
        _preferencesManager = preferencesManager;
        _autoLoginSettingsManager = autoLoginSettingsManager;
        _flagResultCode3xxxToAppFinish = true;

        CancelLink_Click = CreateMSAsyncCommand(CancelLink_ClickImpl);
        FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);
    }

    // MARK: - Reactive Proprties

    public string? SuicaNumber
    {
        get
        {
            _importSuicaCardService.SuicaNumber.TryGetValue(out string? number);
            return number;
        }
    }

    public DateTime ExpiredDate
    {
        get
        {
            _importSuicaCardService.ExpiredYear.TryGetValue(out var year);
            _importSuicaCardService.ExpiredMonth.TryGetValue(out var month);
            _importSuicaCardService.ExpiredDay.TryGetValue(out var day);

            // All three parts are expected to have been stored, and they must form a real calendar
            // date; month 2 with day 30, for example, makes the DateTime constructor throw.
            return new DateTime(year!.Value, month!.Value, day!.Value);
        }
    }

    // MARK: - Private Method

    async Task CancelLink_ClickImpl() => await RegisterCallBack(CancelLinkCallback);

    async Task CancelLinkCallback()
    {
        if (await ShowCancelDialog.Handle(Unit.Default))
        {
            // The dialog answered true, so the footer button's request is sent here with null for
            // both the Suica number and the expiry date.
            if (await ExecuteBackGroundTask(
                async cancellationToken =>
                {
                    // The flag is raised only for the duration of the request and lowered before
                    // the result is returned.
                    _isProgressingWithLinkageData = true;
                    RegistUserInfoTempProcessRequest.CreditCard creditCard = await _registerCreditCardService.UserInfoCreditCard();
                    var result =
                        await _registerMembershipService.RegisterUserInfoObservable(
                            creditCard: creditCard, suicaNumber: null, suicaExpiredDate: null
                        );
                    _isProgressingWithLinkageData = false;
                    return result;
                }))
            {
                // Both login preferences are set before the success callback is registered, in the
                // same order as on the footer path.
                _preferencesManager.IsUseFingerprintLoginEnabled = true;
                _autoLoginSettingsManager.IsAutoLoginEnabled = false;
                await RegisterCallBack(RegisterSuccessCallBack);
            }
            else
            {
                await RegisterCallBack(RegisterFaildCallBack);
            }
        }
    }

    Task RegisterSuccessCallBack()
    {
        // Clears the imported flag because this path registered without a card, then shows the
        // registration-complete screen instead of the import-complete one.
        _registerMembershipService.IsSuicaCardImported = false;
        Transition<CompleteRegisterMembershipViewModel>();
        return Task.CompletedTask;
    }

    async Task RegisterFaildCallBack()
    {
        await RegisterErrorDialog.Handle(Unit.Default);
    }

    async Task FooterButton_ClickImpl()
    {
        if (await ExecuteBackGroundTask(
            async cancellationToken =>
            {
                _isProgressingWithLinkageData = true;
                RegistUserInfoTempProcessRequest.CreditCard creditCard = await _registerCreditCardService.UserInfoCreditCard();
                // Reading SuicaNumber and ExpiredDate here fetches the stored Suica values at send
                // time, inside the background task.
                var result =
                    await _registerMembershipService.RegisterUserInfoObservable(
                        creditCard: creditCard,
                        suicaNumber: SuicaNumber,
                        suicaExpiredDate: ExpiredDate
                    );
                _isProgressingWithLinkageData = false;
                return result;
            }))
        {
            _preferencesManager.IsUseFingerprintLoginEnabled = true;
            _autoLoginSettingsManager.IsAutoLoginEnabled = false;

            await RegisterCallBack(PushInfoSuccessCallback);
        }
        else
        {
            await RegisterCallBack(PushInfoFaildCallback);
        }
    }

    Task PushInfoSuccessCallback()
    {
        // Unlike the cancel path, this success leaves IsSuicaCardImported untouched and goes to
        // the import-complete screen.
        Transition<CompleteImportingSuicaCardViewModel>();
        return Task.CompletedTask;
    }

    async Task PushInfoFaildCallback()
    {
        await TransferErrorDialog.Handle(Unit.Default);
    }
}
