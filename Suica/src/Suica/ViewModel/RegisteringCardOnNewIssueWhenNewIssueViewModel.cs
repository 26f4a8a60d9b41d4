/*
 * Both view models back a screen in the new-Suica issue flow where the user picks one of three
 * outcomes for the payment card: drop the card, switch to a card already on file, or enter a new
 * one. Each exposes the registered cards as a list, a Mode and SelectedCreditCard pair bound from
 * the view, and a footer command whose enablement is derived from that pair. Running the command
 * writes the chosen card, or nulls, into shared subjects and then transitions to the next screen.
 * The import-card screen writes to the new-card container after a confirmation prompt; the
 * my-Suica screen writes to the charge service without one.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.NewIssueSuica;
using Suica.Model.Services;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NAKAEN;
using MobileSuicaNGAPI.API.NAKAMD;
using DynamicData;
using DynamicData.Binding;

namespace Suica.ViewModel
{
    /// <summary>
    /// Import-card variant: its Cancel and ChangeCard choices take effect only once the view
    /// answers PopupCautionInteraction with true, and both then move to the Suica info input
    /// screen.
    /// </summary>
    public class SelectRegisterCreditCardNewIssueImportCardViewModel : SuicaBaseViewModel
    {
        private readonly IRegisterCreditCardWhenNewIssueSuicaService _registerCreditCardService;
        private readonly INewCreditCardInfoContainer _newCreditCardInfoContainer;
        private NewIssueImportCardRegisterCreditCardMode? _mode;
        private GetUserInfoDataResponse.CreditCard? _selectedCreditCard;

        /// <summary>
        /// Follows the service's card collection through a DynamicData change set, so additions or
        /// removals there show up in this list.
        /// </summary>
        public IObservableList<GetUserInfoDataResponse.CreditCard> CreditCards { get; private set;}

        public NewIssueImportCardRegisterCreditCardMode? Mode
        {
            get => _mode;
            set => this.RaiseAndSetIfChanged(ref _mode, value);
        }

        public GetUserInfoDataResponse.CreditCard? SelectedCreditCard
        {
            get => _selectedCreditCard;
            set => this.RaiseAndSetIfChanged(ref _selectedCreditCard, value);
        }

        /// <summary>
        /// Public field the view registers a handler on; the handler's bool decides whether Cancel
        /// or ChangeCard proceeds, and false leaves every value and the current screen as they are.
        /// </summary>
        public Interaction<Unit, bool> PopupCautionInteraction = new Interaction<Unit, bool>();

        public SelectRegisterCreditCardNewIssueImportCardViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            IRegisterCreditCardWhenNewIssueSuicaService registerCreditCardService,
            INewCreditCardInfoContainer newCreditCardInfoContainer)
            : base(backgroundTaskService, appState)
        {
            _registerCreditCardService = registerCreditCardService;
            _newCreditCardInfoContainer = newCreditCardInfoContainer;

            CreditCards = _registerCreditCardService.CreditCards.ToObservableChangeSet().AsObservableList();

            // Read once here, so the flag reflects the card count at construction and does not
            // change if the list later grows or empties; a null list counts as zero.
            IsShowCreditCardSentence = (CreditCards?.Count ?? 0) != 0;

            // Enabled only when a mode is chosen, and in ChangeCard mode only when a card is also
            // selected: Mode AddCard with no card enables it, while Mode ChangeCard with no card
            // keeps it disabled.
            FooterButtonClick = CreateMSAsyncCommand(
                GoNextImpl,
                this.WhenAnyValue(vm => vm.Mode, vm => vm.SelectedCreditCard,
                    (mode, card) => mode != null && (mode != NewIssueImportCardRegisterCreditCardMode.ChangeCard || card != null)));
        }

        public bool IsShowCreditCardSentence { get; }

        public ReactiveCommand<Unit, Unit> FooterButtonClick { get; }

        /// <summary>
        /// Dispatches on Mode; a null Mode matches no case and does nothing, though the command's
        /// condition keeps it from running in that state.
        /// </summary>
        private async Task GoNextImpl()
        {
            switch (this.Mode)
            {
                case NewIssueImportCardRegisterCreditCardMode.Cancel:
                    if (await PopupCautionInteraction.Handle(Unit.Default))
                    {
                        // Cancel pushes null into all three subjects so their observers see that
                        // no card is chosen, then moves on.
                        _newCreditCardInfoContainer.CreditCardInfoSubject.OnNext(null);
                        _newCreditCardInfoContainer.MaskedCreditCardNumberSubject.OnNext(null);
                        _newCreditCardInfoContainer.CreditCardCardTypeSubject.OnNext(null);
                        this.Transition<InputSuicaInfoWhenNewIssueSuicaViewModel>();
                    }
                    break;

                case NewIssueImportCardRegisterCreditCardMode.ChangeCard:
                    if (await PopupCautionInteraction.Handle(Unit.Default))
                    {
                        // Needs SelectedCreditCard to be set when this mode is chosen; the
                        // command stays disabled in this mode until a card is selected.
                        _newCreditCardInfoContainer.CreditCardInfoSubject.OnNext(ConvertUserInfoCreditCard(_selectedCreditCard!));
                        _newCreditCardInfoContainer.MaskedCreditCardNumberSubject.OnNext(_selectedCreditCard.CardNumber);
                        _newCreditCardInfoContainer.CreditCardCardTypeSubject.OnNext(_selectedCreditCard.CardType);
                        this.Transition<InputSuicaInfoWhenNewIssueSuicaViewModel>();
                    }
                    break;

                case NewIssueImportCardRegisterCreditCardMode.AddCard:
                    // Clears any earlier input before asking for a new card, and marks the issue
                    // as ImportCard so the input screens know which flow they serve.
                    _newCreditCardInfoContainer.Initialize();
                    _newCreditCardInfoContainer.IssueNewSuicaCardMode =  Suica.Model.NewIssueSuica.IssueNewSuicaCardMode.ImportCard;
                    this.Transition<InputCreditCardNumberWhenNewIssueSuicaViewModel>();
                    break;
            }
        }

        /// <summary>
        /// Maps a card from the user-info response shape into the request shape; only brand,
        /// number, period and token version carry over, and anything else on the request keeps its
        /// default.
        /// </summary>
        private RegistUserInfoTempProcessRequest.CreditCard ConvertUserInfoCreditCard(GetUserInfoDataResponse.CreditCard creditCard)
        {
            return new RegistUserInfoTempProcessRequest.CreditCard
            {
                BrandType = creditCard.BrandType,
                CardNumber = creditCard.CardNumber,
                CardPeriod = creditCard.CardPeriod,
                TokenVersion = creditCard.TokenVersion
            };
        }
    }

    /// <summary>
    /// My-Suica variant: offers the same three choices with no confirmation step, feeds the charge
    /// service's subjects, and returns to the charge amount screen.
    /// </summary>
    public class SelectRegisterCreditCardNewIssueMySuicaViewModel : SuicaBaseViewModel
    {
        private readonly INewIssueSuicaChargeService _chargeService;
        private readonly IRegisterCreditCardWhenNewIssueSuicaService _registerCreditCardService;
        private readonly INewCreditCardInfoContainer _newCreditCardInfoContainer;
        private NewIssueMySuicaRegisterCreditCardMode? _mode;
        private GetUserInfoDataResponse.CreditCard? _selectedCreditCard;

        public IObservableList<GetUserInfoDataResponse.CreditCard> CreditCards { get; }

        public NewIssueMySuicaRegisterCreditCardMode? Mode
        {
            get => _mode;
            set => this.RaiseAndSetIfChanged(ref _mode, value);
        }

        public GetUserInfoDataResponse.CreditCard? SelectedCreditCard
        {
            get => _selectedCreditCard;
            set => this.RaiseAndSetIfChanged(ref _selectedCreditCard, value);
        }

        public SelectRegisterCreditCardNewIssueMySuicaViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            INewIssueSuicaChargeService chargeService,
            IRegisterCreditCardWhenNewIssueSuicaService registerCreditCardService,
            INewCreditCardInfoContainer newCreditCardInfoContainer )
            : base(backgroundTaskService, appState)
        {
            _chargeService = chargeService;
            _registerCreditCardService = registerCreditCardService;
            _newCreditCardInfoContainer = newCreditCardInfoContainer;

            CreditCards = _registerCreditCardService.CreditCards.ToObservableChangeSet().AsObservableList();

            IsShowCreditCardSentence = (CreditCards?.Count ?? 0) != 0;

            // Uses the synchronous command factory because GoNextImpl here awaits nothing; the
            // enablement rule is the same as on the import-card screen.
            FooterButtonClick = CreateMSCommand(
                GoNextImpl,
                this.WhenAnyValue(vm => vm.Mode, vm => vm.SelectedCreditCard,
                    (mode, card) => mode != null && (mode != NewIssueMySuicaRegisterCreditCardMode.ChangeCard || card != null)));
        }

        public bool IsShowCreditCardSentence { get; }

        public ReactiveCommand<Unit, Unit> FooterButtonClick { get; }

        private void GoNextImpl()
        {
            switch (this.Mode)
            {
                case NewIssueMySuicaRegisterCreditCardMode.Cancel:
                    // Null in all three charge subjects tells later steps that no card is set for
                    // the charge.
                    _chargeService.CreditCardInfoSubject.OnNext(null);
                    _chargeService.CreditCardCardTypeSubject.OnNext(null);
                    _chargeService.MaskedCreditCardNumberSubject.OnNext(null);
                    this.Transition<SetChargeAmountViewModel>();
                    break;

                case NewIssueMySuicaRegisterCreditCardMode.ChangeCard:
                    // Needs a selected card; the command stays disabled in this mode until one is chosen.
                    _chargeService.CreditCardInfoSubject.OnNext(ConvertUserInfoCreditCard(_selectedCreditCard!));
                    _chargeService.CreditCardCardTypeSubject.OnNext(_selectedCreditCard.CardType);
                    // The subject receives the masked form built below, not the raw card number.
                    _chargeService.MaskedCreditCardNumberSubject.OnNext(MaskedCreditCardNumber(_selectedCreditCard));
                    this.Transition<SetChargeAmountViewModel>();
                    break;

                case NewIssueMySuicaRegisterCreditCardMode.AddCard:
                    // Resets the new-card container before the number input screen; the charge
                    // service subjects are left untouched on this path.
                    _newCreditCardInfoContainer.Initialize();
                    this.Transition<InputCreditCardNumberWhenNewIssueSuicaViewModel>();
                    break;
            }
        }

        private RegistUserInfoTempProcessRequest.CreditCard ConvertUserInfoCreditCard(GetUserInfoDataResponse.CreditCard creditCard)
        {
            return new RegistUserInfoTempProcessRequest.CreditCard
            {
                BrandType = creditCard.BrandType,
                CardNumber = creditCard.CardNumber,
                CardPeriod = creditCard.CardPeriod,
                TokenVersion = creditCard.TokenVersion
            };
        }

        /// <summary>
        /// Builds the display string as four asterisks and a space, followed by whatever the
        /// extension returns for this card's type and number.
        /// </summary>
        private string MaskedCreditCardNumber(GetUserInfoDataResponse.CreditCard card)
        {
            return "**** " + CreditCardTypeExtensions.SeparatedCardNumbersLastDigits(card.CardType, card.CardNumber);
        }
    }
}
