/*
 * Sets up the shared credit-card number entry screen for the charge flow. IDm and Cid follow the
 * app state's current-card subjects, and the mail address comes from the card list entry with that
 * Cid. The two transition overrides send the user either to security-code input or straight to
 * card-info confirmation, depending on which one the base class calls.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.RegisterCreditCard;
using Suica.Model.Services;
using ReactiveUI;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Suica.Droid.Fragments.ADSC_05;
using Suica.ViewModel;
using Suica.Model.MemberShips;
using MobileSuicaNGAPI.API.NACMSB;

namespace Suica.ViewModel
{
    public class InputCreditCardNumberWhenChargeViewModel : InputCreditCardNumberBaseViewModel
    {
        public InputCreditCardNumberWhenChargeViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IRegisterCreditCardService registerCreditCardService) : base(backgroundTaskService, appStateService, registerCreditCardService)
        {

            _idm = _appStateService.CurrentSuicaCardIdmSubject.ToProperty(this, x => x.IDm).DisposeWith(_disposeBag);
            _cid = _appStateService.CurrentSuicaCardCidSubject.ToProperty(this, x => x.Cid).DisposeWith(_disposeBag);
            // Reads Cid after _cid has been assigned above; the null-conditional leaves
            // _mailAddress null when no card in the list has that Cid.
            _mailAddress = _appStateService.CardList.FirstOrDefault(card => card.Cid == Cid)?.UserInfo.Personal.MailAddress;
        }
        public override string SecurityCodeConfirmationForNecessity => "03";
        public override string SecurityCodeConfirmationAfterInput => "13";
        /// <summary>
        /// Exports personal data as it stands, without the Initialize call that the management-menu
        /// variant makes first.
        /// </summary>
        public override CheckCreditCardInfoDataRequest.Personal CreatePersonal(IPersonalEntity personalEntity) => personalEntity.ExportPersonal();

        public override void Transition()
        {
            Transition<InputSecurityCodeWhenChargeViewModel>();
        }
        public override void NonRequireSecurityCodeTransition()
        {
            Transition<CheckCreditCardInfoWhenRegisterFromChargeViewModel>();
        }
    }
}
