/*
 * Security-code screen for the charge flow. IDm and Cid follow the app state's current-card
 * subjects, and personal data is exported without initialization. A successful check leads to the
 * charge-flow card-info confirmation screen, the same target the charge number-entry screen uses
 * when no security code is needed.
 */
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.MemberShips;
using Suica.Model.RegisterCreditCard;
using Suica.Model.Services;
using Suica.ViewModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Unit = System.Reactive.Unit;
using Suica.Droid.Fragments.ADSC_05;
using MobileSuicaNGAPI.API.NACMSB;

namespace Suica.ViewModel
{
    public class InputSecurityCodeWhenChargeViewModel : InputSecurityCodeViewModelBase
    {
        public InputSecurityCodeWhenChargeViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IRegisterCreditCardService registerCreditCardService) : base(backgroundTaskService, appState, registerCreditCardService)
        {
            // Assigns the base class's _idm and _cid, which its IDm and Cid properties read, and
            // disposes them with the view model.
            _idm = _appStateService.CurrentSuicaCardIdmSubject.ToProperty(this, x => x.IDm).DisposeWith(_disposeBag);
            _cid = _appStateService.CurrentSuicaCardCidSubject.ToProperty(this, x => x.Cid).DisposeWith(_disposeBag);
        }
        public override string SecurityCodeConfirmationForNecessity => "03";
        public override string SecurityCodeConfirmationAfterInput => "13";
        public override CheckCreditCardInfoDataRequest.Personal CreatePersonal(IPersonalEntity personalEntity) => personalEntity.ExportPersonal();
        public override void Transition()
        {
            Transition<CheckCreditCardInfoWhenRegisterFromChargeViewModel>();
        }
    }
}
