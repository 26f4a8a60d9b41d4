/*
 * Security-code screen for the management-menu flow. IDm and Cid follow the card selected in the
 * membership menu service rather than the app's current card. Personal data is initialized before
 * export, and a successful check leads to the management-flow confirmation screen.
 */
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.API.NACMSB;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.MemberShips;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.RegisterCreditCard;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_10;
using System.Reactive.Disposables;

namespace Suica.ViewModel
{
    public class InputSecurityCodeWhenRegisterFromSuicaManagementViewModel : InputSecurityCodeViewModelBase
    {
        private readonly IMembershipMenuSelectedSuicaCardService _membershipMenuSelectedSuicaCardService;
        public InputSecurityCodeWhenRegisterFromSuicaManagementViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IRegisterCreditCardService registerCreditCardService, IMembershipMenuSelectedSuicaCardService membershipMenuSelectedSuicaCardService) : base(backgroundTaskService, appState, registerCreditCardService)
        {
            _membershipMenuSelectedSuicaCardService = membershipMenuSelectedSuicaCardService;
            // Fills in the _idm and _cid that the base constructor leaves unassigned; both
            // subscriptions are disposed with the view model.
            _idm = membershipMenuSelectedSuicaCardService.SelectedSuicaIDm.ToProperty(this, x => x.IDm).DisposeWith(_disposeBag);
            _cid = membershipMenuSelectedSuicaCardService.SelectedSuicaCid.ToProperty(this, x => x.Cid).DisposeWith(_disposeBag);
        }
        public override string SecurityCodeConfirmationForNecessity => "03";
        public override string SecurityCodeConfirmationAfterInput => "13";
        public override CheckCreditCardInfoDataRequest.Personal CreatePersonal(IPersonalEntity personalEntity)
        {
            // Initialize runs before ExportPersonal, as on the management number-entry screen,
            // while the charge-flow variants export without it.
            personalEntity.Initialize();
            return personalEntity.ExportPersonal();
        }
        public override void Transition()
        {
            Transition<CheckCreditCardInfoWhenRegisterFromSuicaManagementViewModel>();
        }
    }
}
