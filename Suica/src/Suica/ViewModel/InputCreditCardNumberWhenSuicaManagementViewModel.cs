/*
 * Sets up credit-card number entry when it is reached from the card management menu. IDm and Cid
 * follow the card selected in the membership menu service, and the already-registered card number
 * and the auto-charge status are tracked as reactive properties. Before 3-D Secure authentication
 * goes ahead, the override checks whether a different card is replacing the registered one while
 * auto charge is on; in that case it raises a confirmation popup and stops. Personal data is
 * initialized before export, and transitions go to the management-flow security-code or
 * confirmation screens.
 */
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.MemberShips;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.RegisterCreditCard;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_10;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Unit = System.Reactive.Unit;

namespace Suica.ViewModel
{
    public class InputCreditCardNumberWhenSuicaManagementViewModel : InputCreditCardNumberBaseViewModel
    {
        private readonly IRegisterCreditCardService _registerCreditCardService;
        private readonly IMembershipMenuSelectedSuicaCardService _membershipMenuSelectedSuicaCardService;
        private readonly ObservableAsPropertyHelper<string> _cardNumber;
        /// <summary>
        /// Raised by PreCheckThreeDSecureAuthenticationPossibleAsync when a new card number would
        /// replace the registered one while auto charge is enabled; the check awaits the view's
        /// handler, and ReactiveUI throws if none is registered.
        /// </summary>
        public Interaction<Unit, Unit> ShowAutoChargeConfPopupInteraction { get; } = new Interaction<Unit, Unit>();
        private ObservableAsPropertyHelper<bool?> _autoChargeStatus;
        public InputCreditCardNumberWhenSuicaManagementViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IRegisterCreditCardService registerCreditCardService, IMembershipMenuSelectedSuicaCardService membershipMenuSelectedSuicaCardService) : base(backgroundTaskService, appStateService, registerCreditCardService)
        {
            _membershipMenuSelectedSuicaCardService = membershipMenuSelectedSuicaCardService;
            _registerCreditCardService = registerCreditCardService;

            _idm = membershipMenuSelectedSuicaCardService.SelectedSuicaIDm.ToProperty(this, x => x.IDm).DisposeWith(_disposeBag);
            _cid = membershipMenuSelectedSuicaCardService.SelectedSuicaCid.ToProperty(this, x => x.Cid).DisposeWith(_disposeBag);
            // Follows every change of the selected Cid, unlike _mailAddress below, which is read
            // once during construction.
            GetAutoChargeStatus().ToProperty(this, x => x.AutoChargeStatus, out _autoChargeStatus).DisposeWith(_disposeBag);
            // A null card and a null or empty number both become "", so CardNumber is never null
            // once a value has arrived and an empty string means nothing is registered.
            _cardNumber = registerCreditCardService.RegisteredCreditCard
                .Select(c => c?.CardNumber)
                .Select(number => String.IsNullOrEmpty(number) ? "" : number)
                .ToProperty(this, x => x.CardNumber)
                .DisposeWith(_disposeBag);

            // Looked up once with the Cid current at construction; it is null when no card in the
            // list has that Cid.
            _mailAddress = _appStateService.CardList.FirstOrDefault(card => card.Cid == Cid)?.UserInfo.Personal.MailAddress;
        }
        private string CardNumber => _cardNumber.Value;
        public override string SecurityCodeConfirmationForNecessity => "03";
        public override string SecurityCodeConfirmationAfterInput => "13";
        public override CheckCreditCardInfoDataRequest.Personal CreatePersonal(IPersonalEntity personalEntity)
        {
            personalEntity.Initialize();
            return personalEntity.ExportPersonal();
        }
        public override void Transition()
        {
            Transition<InputSecurityCodeWhenRegisterFromSuicaManagementViewModel>();
        }
        public override void NonRequireSecurityCodeTransition()
        {
            Transition<CheckCreditCardInfoWhenRegisterFromSuicaManagementViewModel>();
        }

        /// <summary>
        /// Returns false only when a registered number exists, differs from the tokenized number
        /// just entered, and auto charge is true. For example, registered "1111", tokenized "2222"
        /// and status true show the popup and return false, while status null or false returns
        /// true. Awaiting the observable yields its last value once it completes.
        /// </summary>
        protected override async Task<bool> PreCheckThreeDSecureAuthenticationPossibleAsync()
        {
            string tokenedCardNumber = await _registerCreditCardService.TokenedCardNumbereObservable.GetAwaiter();

            if (!string.IsNullOrEmpty(CardNumber) && !CardNumber.Equals(tokenedCardNumber))
            {
                // Nullable comparison: a null status, as when no card matched, counts as not
                // enabled.
                if (AutoChargeStatus == true)
                {
                    await ShowAutoChargeConfPopupInteraction.Handle(Unit.Default).GetAwaiter();
                    return false;
                }
            }
            return true;
        }

        public bool? AutoChargeStatus => _autoChargeStatus.Value;
        /// <summary>
        /// Maps each selected Cid to that card's auto-charge status in the card list, yielding null
        /// when no card matches.
        /// </summary>
        public IObservable<bool?> GetAutoChargeStatus()
        {
            return 
                _membershipMenuSelectedSuicaCardService
                .SelectedSuicaCid
                .Select(cid => 
                    _appStateService
                    .CardList
                    .FirstOrDefault(card => card.Cid == cid)?.UserInfo.Status.AutoChargeStatus);
        }
    }
}
