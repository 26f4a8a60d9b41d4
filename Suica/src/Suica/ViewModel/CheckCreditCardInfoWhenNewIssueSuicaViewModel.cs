/*
 * View model for the screen where the user checks the credit card entered while issuing a new
 * card. Four read-only properties mirror the registration service's streams: the masked number,
 * the card network, the expiry passed through CreditCardPeriodWithThrashFormatter, and the holder
 * name. The footer command copies the masked number, card info and card type into the shared
 * INewCreditCardInfoContainer. It then navigates according to the container's
 * IssueNewSuicaCardMode. The link command asks for confirmation and pops back to cancel the issue.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.NewIssueSuica;
using Suica.Model.Services;
using Suica.ViewModel.Parsers;

namespace Suica.ViewModel;

public class CheckCreditCardInfoWhenNewIssueSuicaViewModel : SuicaBaseViewModel
{
    private readonly INewCreditCardInfoContainer _newCreditCardInfoContainer;
    private readonly IRegisterCreditCardWhenNewIssueSuicaService _registerCreditCardService;
    public Interaction<Unit, bool> CancelRegisterCreditInteraction { get; } = new();
    public Interaction<Unit, bool> PopupCautionInteraction = new();
    private readonly ObservableAsPropertyHelper<string> _maskedCardNumber;
    private readonly ObservableAsPropertyHelper<eCreditCardType?> _inputCreditCardNetwork;
    private readonly ObservableAsPropertyHelper<string> _cardExpiredDate;
    private readonly ObservableAsPropertyHelper<string> _inputCreditHolderName;

    public CheckCreditCardInfoWhenNewIssueSuicaViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        INewCreditCardInfoContainer newCreditCardInfoContainer,
        IRegisterCreditCardWhenNewIssueSuicaService registerCreditCardService) : base(backgroundTaskService, appState)
    {
        _newCreditCardInfoContainer = newCreditCardInfoContainer;
        _registerCreditCardService = registerCreditCardService;

        // A null or empty number becomes an empty string, so the masking extension is never called
        // on it.
        _maskedCardNumber = _registerCreditCardService.InputCreditCardNumber
            .Select(number => string.IsNullOrEmpty(number) ? "" : number.GetMaskedWithAsteriskCardNumber())
            .ToProperty(this, x => x.MaskedCardNumber)
            .DisposeWith(_disposeBag);

        // The network is nullable, and null flows through to InputCreditCardNetwork and later to
        // the container.
        _inputCreditCardNetwork = _registerCreditCardService.InputCreditCardNetworkObservable
            .ToProperty(this, x => x.InputCreditCardNetwork)
            .DisposeWith(_disposeBag);

        _cardExpiredDate = _registerCreditCardService.CardPeriod
            .Select(s => StringFormatter.CreditCardPeriodWithThrashFormatter(s, true))
            .ToProperty(this, x => x.CardExpiredDate)
            .DisposeWith(_disposeBag);

        _inputCreditHolderName = _registerCreditCardService.InputCreditHolderName
                                                           .Select(c => c)
                                                           .Select(name => name)
                                                           .ToProperty(this, x => x.InputCreditHolderName)
                                                           .DisposeWith(_disposeBag);
        
        FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);
        
        LinkButton_Click = CreateMSAsyncCommand(LinkButton_ClickImpl);
    }

    public string? MaskedCardNumber => _maskedCardNumber.Value;
    public eCreditCardType? InputCreditCardNetwork => _inputCreditCardNetwork.Value;
    public string CardExpiredDate => _cardExpiredDate.Value;
    public string InputCreditHolderName => _inputCreditHolderName.Value;

    public ReactiveCommand<Unit, Unit> LinkButton_Click { get; protected set; }
    async Task LinkButton_ClickImpl()
    {
        // The interaction's handler supplies the answer. Only true pops the stack to
        // CancelNewIssueSuica, and false leaves the user on this screen.
        var result = await CancelRegisterCreditInteraction.Handle(Unit.Default);
        if (result)
        {
            Transition(PopStackKeys.CancelNewIssueSuica);
        }
    }
    
    public ReactiveCommand<Unit, Unit> FooterButton_Click { get; protected set; }
    async Task FooterButton_ClickImpl()
    {
        // Awaiting an Rx observable yields its last value once it completes, so this waits for
        // CardNumberValueObservable to complete, and an empty sequence throws.
        string cardNumber  = await _registerCreditCardService.CardNumberValueObservable;

        // The container receives only "**** " plus the digits from SeparatedCardNumbersLastDigits,
        // never the full number read above.
        _newCreditCardInfoContainer.MaskedCreditCardNumberSubject.OnNext(MaskedCreditCardNumber(cardNumber));
        
        var observer = _newCreditCardInfoContainer.CreditCardInfoSubject; 
        // The card object from UserInfoCreditCard is pushed to CreditCardInfoSubject. Setting the
        // local to null afterwards clears only the local reference.
        var creditCard = await _registerCreditCardService.UserInfoCreditCard();
        observer.OnNext(creditCard);
        observer = null;

        // The container receives the masked number, the card info and then the card type, all
        // before any navigation.
        _newCreditCardInfoContainer.CreditCardCardTypeSubject.OnNext(InputCreditCardNetwork);

        // The target depends on the mode already stored in the container: MySuica goes to the
        // charge amount, CommuterPass to pass type selection, and ImportCard goes on only after
        // the caution popup returns true.
        switch (_newCreditCardInfoContainer.IssueNewSuicaCardMode)
        {
            case IssueNewSuicaCardMode.MySuica: 
                Transition<SetChargeAmountViewModel>();
                break;
            case IssueNewSuicaCardMode.CommuterPass:
                Transition<SelectCommuterPassTypeViewModel>();
                break;
            case IssueNewSuicaCardMode.ImportCard:
                // 「はい」の場合は遷移
                var result = await PopupCautionInteraction.Handle(Unit.Default);
                if (result)
                {
                    Transition<InputSuicaInfoWhenNewIssueSuicaViewModel>();
                }
                break;
            default:
                // An unlisted mode throws after the container has already received all three
                // values.
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// The extension is called on the nullable network with a possibly null number, and its result
    /// follows the fixed "**** " prefix.
    /// </summary>
    private string MaskedCreditCardNumber(string? cardNumber)
    {
        return
            "**** " + InputCreditCardNetwork.SeparatedCardNumbersLastDigits(cardNumber);
    }
}
