/*
 * Shows the credit card details entered earlier in membership registration so the user can check
 * them, then go back or continue. The constructor turns the card service's observables for number,
 * network, period and holder name into read-only view properties. The screen therefore updates
 * whenever the service emits a new value. The link button asks for confirmation through
 * ConfirmCancelInteraction before popping back to the start of card entry. The footer button moves
 * on to choosing a Suica card to import.
 */
using MobileSuicaNGAPI.Constants;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.RegisterMembership;
using Suica.Model.Services;
using Suica.ViewModel.Parsers;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ReactiveUI;

namespace Suica.ViewModel;

public class CheckCreditCardInfoWhenRegisterMembershipViewModel : SuicaBaseViewModel
{
    // MARK: - Dependency Property Declaration

    private readonly IRegisterCreditCardWhenRegisterMembershipService _registerCreditCardService;
    private readonly ObservableAsPropertyHelper<string> _maskedCardNumber;
    private readonly ObservableAsPropertyHelper<eCreditCardType?> _inputCreditCardNetwork;
    private readonly ObservableAsPropertyHelper<string> _cardExpiredDate;
    private readonly ObservableAsPropertyHelper<string> _inputCreditHolderName;
    private ObservableAsPropertyHelper<bool> _showAutoChargeSettingDialog;

    // MARK: - Reactive Properties

    public new string MaskedCardNumber => _maskedCardNumber.Value;

    public new eCreditCardType? InputCreditCardNetwork => _inputCreditCardNetwork.Value;

    public string CardExpiredDate => _cardExpiredDate.Value;

    public string InputCreditHolderName => _inputCreditHolderName.Value;

    public bool ShowAutoChargeSettingDialog
    {
        // Falls back to false while the helper is null; the setter discards the assigned value and
        // only raises a change notification for this property.
        get => _showAutoChargeSettingDialog?.Value ?? false;
        set => this.RaisePropertyChanged();
    }

    // MARK: - Command Declaration

    public ReactiveCommand<Unit, Unit> LinkButton_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

    // MARK: - Reactive Interaction

    public Interaction<Unit, bool> ConfirmCancelInteraction { get; } = new();

    // MARK: - Constructor

    public CheckCreditCardInfoWhenRegisterMembershipViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IRegisterCreditCardWhenRegisterMembershipService registerCreditCardService
    ) : base(backgroundTaskService, appState)
    {
        _registerCreditCardService = registerCreditCardService;

        // Null or empty numbers become an empty string instead of being passed to the masking
        // helper, so the view shows "" until a number arrives.
        _maskedCardNumber = _registerCreditCardService.InputCreditCardNumber
            .Select(number => string.IsNullOrEmpty(number) ? "" : number.GetMaskedWithAsteriskCardNumber())
            .ToProperty(this, x => x.MaskedCardNumber)
            .DisposeWith(_disposeBag)!;

        _inputCreditCardNetwork = _registerCreditCardService.InputCreditCardNetworkObservable
            .ToProperty(this, x => x.InputCreditCardNetwork)
            .DisposeWith(_disposeBag)!;

        // Each card period the service emits is reformatted by StringFormatter before it reaches
        // the view.
        _cardExpiredDate = _registerCreditCardService.CardPeriod
            .Select(s => StringFormatter.CreditCardPeriodWithThrashFormatter(s))
            .ToProperty(this, x => x.CardExpiredDate)
            .DisposeWith(_disposeBag)!;

        _inputCreditHolderName = _registerCreditCardService.InputCreditHolderName
            .Select(c => c)
            .Select(name => name)
            .ToProperty(this, x => x.InputCreditHolderName)
            .DisposeWith(_disposeBag)!;

        _flagResultCode3xxxToAppFinish = true;

        LinkButton_Click = CreateMSAsyncCommand(LinkButton_ClickImpl);
        FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);
    }

    // MARK: - Private Method

    async Task LinkButton_ClickImpl() => await RegisterCallBack(ConfirmCancelCallBack);

    async Task ConfirmCancelCallBack()
    {
        // ダイアログを開く
        var result = await ConfirmCancelInteraction.Handle(Unit.Default);

        // Only a true answer from the dialog handler leaves the screen; false keeps the user here.
        if (result)
        {
            Transition(PopStackKeys.StartRegisterCreditCardKeyWhenRegisterMembership);
        }
    }

    async Task FooterButton_ClickImpl() => await RegisterCallBack(FooterButtonCallback);

    Task FooterButtonCallback()
    {
        // Continuing needs no background work, so the callback navigates and returns an
        // already-completed task.
        Transition<SelectImportSuicaCardViewModel>();
        return Task.CompletedTask;
    }
}
