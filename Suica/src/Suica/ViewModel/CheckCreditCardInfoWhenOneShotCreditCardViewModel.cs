/*
 * Shows a read-only summary of the one-shot credit card details already held by the shared
 * one-shot service, then sends the user on to the next step of the purchase or charge. The
 * constructor turns each service stream into an ObservableAsPropertyHelper, so the view reads
 * plain properties that update whenever the service publishes, and _disposeBag owns every
 * subscription. The footer command reads the current use case, sets the matching completion
 * subject, then moves to that use case's confirm screen or back to main. The link command first
 * asks the view to confirm the cancel, and only on true returns to main. Both commands run their
 * work through RegisterCallBack.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using DynamicData;
using MobileSuicaNGAPI;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.OneShotCreditCard;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_06;
using Suica.ViewModel.Parsers;

namespace Suica.ViewModel;

public class CheckCreditCardInfoWhenOneShotCreditCardViewModel : SuicaBaseViewModel
{
    private readonly IOneShotCreditCardService _oneShotCreditCardService;

    public Interaction<Unit, bool> CancelRegisterCreditInteraction { get; } = new();
    public Interaction<Unit, bool> PopupCautionInteraction = new();

    public CheckCreditCardInfoWhenOneShotCreditCardViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IAppProperties appProperties,
        IOneShotCreditCardService oneShotCreditCardService)
        : base(backgroundTaskService, appStateService)
    {
        _oneShotCreditCardService = oneShotCreditCardService;
        IsCardHolderEmailEnable = appProperties.IsCardHolderEmailEnable;
        // A null or empty number becomes an empty string, so the masking helper is only called
        // with real input.
        _maskedCardNumber = _oneShotCreditCardService.InputCreditCardNumber.Select(number => string.IsNullOrEmpty(number) ? "" : number.GetMaskedWithAsteriskCardNumber())
            .ToProperty(this, x => x.MaskedCardNumber)
            .DisposeWith(_disposeBag);

        _inputCreditCardNetwork = _oneShotCreditCardService.InputCreditCardNetworkObservable.ToProperty(this, x => x.InputCreditCardNetwork)
            .DisposeWith(_disposeBag);
            
        // The true argument is passed unchanged to the shared period formatter for display.
        _cardExpiredDate = _oneShotCreditCardService.CardPeriod.Select(s => s.CreditCardPeriodWithThrashFormatter(true))
            .ToProperty(this, x => x.CardExpiredDate)
            .DisposeWith(_disposeBag);
            
        _inputCreditHolderName = _oneShotCreditCardService.InputCreditHolderName.ToProperty(this, x => x.InputCreditHolderName)
            .DisposeWith(_disposeBag);

        _inputMailAddress = _oneShotCreditCardService.InputMailAddress.ToProperty(this, x => x.InputMailAddress)
            .DisposeWith(_disposeBag);
        _inputPhoneNumber = _oneShotCreditCardService.InputPhoneNumber.ToProperty(this, x => x.InputPhoneNumber)
            .DisposeWith(_disposeBag);
        
        this.FooterButton_Click = this.CreateMSAsyncCommand(this.FooterButton_ClickImpl);
        this.LinkButton_Click = this.CreateMSAsyncCommand(this.LinkButton_ClickImpl); 
    }

    private readonly ObservableAsPropertyHelper<string> _maskedCardNumber;
    public string MaskedCardNumber => _maskedCardNumber.Value;
    
    private readonly ObservableAsPropertyHelper<eCreditCardType?> _inputCreditCardNetwork;
    public eCreditCardType? InputCreditCardNetwork => _inputCreditCardNetwork.Value;
    private readonly ObservableAsPropertyHelper<string> _cardExpiredDate;
    public string CardExpiredDate => _cardExpiredDate.Value;
    private readonly ObservableAsPropertyHelper<string> _inputCreditHolderName;
    public string InputCreditHolderName => _inputCreditHolderName.Value;
    private readonly ObservableAsPropertyHelper<string> _inputMailAddress;
    public string InputMailAddress => _inputMailAddress.Value;
    private readonly ObservableAsPropertyHelper<string> _inputPhoneNumber;
    public string InputPhoneNumber => _inputPhoneNumber.Value;   
    
    public bool IsCardHolderEmailEnable { get; set; }

    public ReactiveCommand<Unit, Unit> LinkButton_Click { get; protected set; }
    private async Task LinkButton_ClickImpl()
    {
        // The view's handler decides the result: true means the user confirmed the cancel, and
        // false leaves this screen as it is.
        bool isCancel = await CancelRegisterCreditInteraction.Handle(Unit.Default);
        if (isCancel)
        {
            await RegisterCallBack(LinkButtonClickCallback, nameof(LinkButton_ClickImpl));
        } 
    }

    private async Task LinkButtonClickCallback()
    {
        // The flag is cleared before GoMainImpl runs, so the main screen sees it as false when it
        // is reached.
        _appStateService.ShowChargeDialogFlag = false;
        await GoMainImpl();
    }
    
    public ReactiveCommand<Unit, Unit> FooterButton_Click { get; protected set; }
    private async Task FooterButton_ClickImpl()
    {
        await RegisterCallBack(FooterButtonClickCallback, nameof(FooterButton_ClickImpl));
    }
    
    private async Task FooterButtonClickCallback()
    {
        // In Rx, awaiting an observable gives its last value once the stream completes, so this
        // step waits for the use case stream to complete before it branches.
        var useCase = await _oneShotCreditCardService.OneShotUseCaseObservable;
        // Any use case not tested below leaves the method without setting a completion subject or
        // navigating.
        if (useCase == OneShotUseCase.ReservationPass)
        {
            // The completion subject is set before the transition, so the next screen already sees
            // the one-shot card as complete.
            _oneShotCreditCardService.IsCompletedOneShot.OnNext(true);
            Transition<ConfirmPurchaseReservationCommuterPassViewModel>();
        }
        else if (useCase == OneShotUseCase.ContinuePass)
        {
            _oneShotCreditCardService.IsCompletedOneShot.OnNext(true);
            Transition<ConfirmPurchaseContinueCommuterPassViewModel>();
        }
        else if (useCase == OneShotUseCase.HistoryPass)
        {
            _oneShotCreditCardService.IsCompletedOneShot.OnNext(true);
            Transition<ConfirmPurchaseCommuterPassViewModel>();
        }
        else if (useCase == OneShotUseCase.ReservationChangeSectionPass)
        {
            _oneShotCreditCardService.IsCompletedOneShot.OnNext(true);
            Transition<ReservationChangePassSectinConfimViewModel>();
        }
        else if (useCase == OneShotUseCase.SfCharge)
        {
            // SfCharge and ChoudoCharge set the SF-charge completion subject rather than the pass
            // one, and SfCharge goes back to main instead of moving to a confirm screen.
            _oneShotCreditCardService.IsCompletedOneShotSfCharge.OnNext(true);
            await GoMainImpl();
        }
        else if (useCase == OneShotUseCase.ChoudoCharge)
        {
            _oneShotCreditCardService.IsCompletedOneShotSfCharge.OnNext(true);
            Transition<ChoudoChargeViewModel>();
        }
    }
}
