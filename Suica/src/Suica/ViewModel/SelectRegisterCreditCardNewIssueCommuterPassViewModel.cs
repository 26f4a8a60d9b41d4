/*
 * Lets a user who already has credit cards choose what happens to the card during a new pass
 * issue: cancel, change to a selected existing card, or add a new one. The service's card
 * collection is exposed as an observable list. Whether to show the card sentence is decided once
 * from that list's count. The footer command is enabled only after a `Mode` is chosen. On
 * execution it writes the result into the shared credit-card container's subjects, or resets the
 * container, before navigating.
 */
using ReactiveUI;
using System.Reactive;
using MobileSuicaNGAPI.API.NAKAMD;
using DynamicData;
using DynamicData.Binding;
using System.Reactive.Linq;
using Suica.Model.Constants;
using Suica.Model.NewIssueSuica;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;

namespace Suica.ViewModel
{
    public class SelectRegisterCreditCardNewIssueCommuterPassViewModel
        : SuicaBaseViewModel
    {
        private readonly IRegisterCreditCardWhenNewIssueSuicaService _registerCreditCardService = default!;
        private readonly INewCreditCardInfoContainer _newCreditCardInfoContainer = default!;

        public IObservableList<GetUserInfoDataResponse.CreditCard> CreditCards { get; }
        public bool IsShowCreditCardSentence { get; }
        private NewIssueCommuterPassRegisterCreditCardMode? _mode;
        public NewIssueCommuterPassRegisterCreditCardMode? Mode
        {
            get => _mode;
            set => this.RaiseAndSetIfChanged(ref _mode, value);
        }
        private GetUserInfoDataResponse.CreditCard _selectedCreditCard = default!;
        public GetUserInfoDataResponse.CreditCard SelectedCreditCard
        {
            get => _selectedCreditCard;
            set => this.RaiseAndSetIfChanged(ref _selectedCreditCard, value);
        }

        public ReactiveCommand<Unit, Unit> FooterButtonClick { get; }

        public SelectRegisterCreditCardNewIssueCommuterPassViewModel(
            IBackgroundTaskService backgroundTaskService
            , IAppStateService appState
            , IRegisterCreditCardWhenNewIssueSuicaService registerCreditCardService
            , INewCreditCardInfoContainer newCreditCardInfoContainer
        ) : base(backgroundTaskService, appState)
        {
            _registerCreditCardService = registerCreditCardService;
            _newCreditCardInfoContainer = newCreditCardInfoContainer;

            // `ToObservableChangeSet` followed by `AsObservableList` gives a read-only list that
            // follows later changes to the service's collection.
            CreditCards = _registerCreditCardService.CreditCards
                .ToObservableChangeSet()
                .AsObservableList();
            // This is computed once in the constructor. For example, with zero cards it stays
            // false even if cards are added later.
            IsShowCreditCardSentence = (CreditCards?.Count ?? 0) != 0;
            FooterButtonClick = CreateMSCommand(GoNextImpl
                , this.WhenAnyValue(vm => vm.Mode, mode => mode.HasValue));
        }

        private void GoNextImpl()
        {
            switch (Mode)
            {
                // Cancel pushes null into all three subjects, so consumers see that no card is
                // chosen, and then returns to pass-type selection.
                case NewIssueCommuterPassRegisterCreditCardMode.Cancel:
                    _newCreditCardInfoContainer.CreditCardInfoSubject.OnNext(null);
                    _newCreditCardInfoContainer.MaskedCreditCardNumberSubject.OnNext(null);
                    _newCreditCardInfoContainer.CreditCardCardTypeSubject.OnNext(null);
                    this.Transition<SelectCommuterPassTypeViewModel>();
                    break;
                case NewIssueCommuterPassRegisterCreditCardMode.ChangeCard:
                    // `ChangeCard` publishes the converted card, its masked number and its card
                    // type, all read from `_selectedCreditCard`, and then returns to pass-type
                    // selection.
                    _newCreditCardInfoContainer.CreditCardInfoSubject.OnNext(ConvertUserInfoCreditCard(_selectedCreditCard));
                    _newCreditCardInfoContainer.MaskedCreditCardNumberSubject.OnNext(MaskedCreditCardNumber(_selectedCreditCard));
                    _newCreditCardInfoContainer.CreditCardCardTypeSubject.OnNext(_selectedCreditCard.CardType);
                    this.Transition<SelectCommuterPassTypeViewModel>();
                    break;
                case NewIssueCommuterPassRegisterCreditCardMode.AddCard:
                    // `Initialize` runs first, then the container's issue mode is set to
                    // `CommuterPass`, and only then does the screen move to card-number input.
                    _newCreditCardInfoContainer.Initialize();
                    _newCreditCardInfoContainer.IssueNewSuicaCardMode = IssueNewSuicaCardMode.CommuterPass;
                    this.Transition<InputCreditCardNumberWhenNewIssueSuicaViewModel>();
                    break;
            }
        }

        /// <summary>
        /// Only `BrandType`, `CardNumber`, `CardPeriod` and `TokenVersion` are copied into the
        /// request-side card type; its other members keep their defaults.
        /// </summary>
        private MobileSuicaNGAPI.API.NAKAEN.RegistUserInfoTempProcessRequest.CreditCard ConvertUserInfoCreditCard(GetUserInfoDataResponse.CreditCard creditCard)
        {
            var ret = new MobileSuicaNGAPI.API.NAKAEN.RegistUserInfoTempProcessRequest.CreditCard()
            {
                BrandType = creditCard.BrandType
                 , CardNumber = creditCard.CardNumber
                 , CardPeriod = creditCard.CardPeriod
                 , TokenVersion = creditCard.TokenVersion
            };

            return ret;
        }

        private string MaskedCreditCardNumber(GetUserInfoDataResponse.CreditCard card)
        {
            // The result is the fixed `"**** "` prefix followed by whatever
            // `SeparatedCardNumbersLastDigits` returns for this card's number and type.
            return "**** " + card.CardType.SeparatedCardNumbersLastDigits(card.CardNumber);
        }
    }
}
