/*
 * Edits two mail notification choices, credit card expiry and pass expiry, which are held as eHope
 * streams in the shared change-membership service, and sends them to the service when the footer
 * command runs. Each bool property reads through a helper that follows its service stream, and
 * writes by pushing hope or noHope into that same stream. On submit the update runs as a
 * background task. Success shows a dialog, switches the main view to membership and navigates
 * there. Failure shows only the error dialog and stays on the page.
 */
using ReactiveUI;
using Xamarin.Essentials;
using Suica.Model.ApplicationStates;
using Suica.Model.ChangeMembership;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_Main;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Suica.ViewModel
{
    public class ChangeMailSendSettingViewModel : SuicaBaseViewModel
    {
        private Model.ChangeMembership.IChangeMembershipService _changeMembershipService;
        private IMainViewModelParam _mainViewModelParam;


        public Interaction<Unit, Unit> ShowUpdateErrorDialog { get; } = new Interaction<Unit, Unit>();


        public Interaction<Unit, Unit> ShowUpdateSuccessDialog { get; } = new Interaction<Unit, Unit>();


        /// <summary>
        /// The setter maps true to hope and false to noHope and pushes the result to the service.
        /// The getter changes only once the service stream emits that value back through
        /// _creditCardExpiredMail.
        /// </summary>
        public bool IsCreditCardExpiredMail { get => _creditCardExpiredMail.Value; set { _changeMembershipService.IsCreditCardExpiredMail.OnNext(value ? MobileSuicaNGAPI.API.NAKAMD.GetUserInfoDataResponse.eHope.hope : MobileSuicaNGAPI.API.NAKAMD.GetUserInfoDataResponse.eHope.noHope); this.RaisePropertyChanged(); } }
        private readonly ObservableAsPropertyHelper<bool> _creditCardExpiredMail;


        /// <summary>
        /// Same round trip as IsCreditCardExpiredMail, through the pass-expiry stream and
        /// _passExpiredMail.
        /// </summary>
        public bool IsPassExpiredMail { get => _passExpiredMail.Value; set { _changeMembershipService.IsPassExpiredMail.OnNext(value ? MobileSuicaNGAPI.API.NAKAMD.GetUserInfoDataResponse.eHope.hope : MobileSuicaNGAPI.API.NAKAMD.GetUserInfoDataResponse.eHope.noHope); this.RaisePropertyChanged(); } }
        private readonly ObservableAsPropertyHelper<bool> _passExpiredMail;


        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FooterButton_Click { get; set; }


        public ChangeMailSendSettingViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, Model.ChangeMembership.IChangeMembershipService changeMembershipService, IMainViewModelParam mainViewModelParam) :
            base(backgroundTaskService, appStateService)
        {
            _changeMembershipService = changeMembershipService;
            _mainViewModelParam = mainViewModelParam;

            // The pattern "c is hope is true" is true only when the emitted value equals hope;
            // noHope maps to false.
            _creditCardExpiredMail = _changeMembershipService.IsCreditCardExpiredMail.Select(c => c is MobileSuicaNGAPI.API.NAKAMD.GetUserInfoDataResponse.eHope.hope is true).ToProperty(this, vm => vm.IsCreditCardExpiredMail).DisposeWith(_disposeBag);
            _passExpiredMail = _changeMembershipService.IsPassExpiredMail.Select(c => c is MobileSuicaNGAPI.API.NAKAMD.GetUserInfoDataResponse.eHope.hope is true).ToProperty(this, vm => vm.IsPassExpiredMail).DisposeWith(_disposeBag);

            FooterButton_Click = CreateMSAsyncCommand(async () =>
            {
                // Each outcome gets its own dialog; only success changes the main view display and
                // navigates away.
                if (await UpdateSendMailSettingImpl())
                {
                    await ShowUpdateSuccessDialog.Handle(Unit.Default);
                    _mainViewModelParam.MainViewDisplayType = MainViewDisplayType.Membership;
                    await GoMainImpl();
                }
                else
                {
                    await ShowUpdateErrorDialog.Handle(Unit.Default);
                }
            });
        }


        private async System.Threading.Tasks.Task<bool> UpdateSendMailSettingImpl()
        {
            return await ExecuteBackGroundTask<bool>(async (cancellationToken) =>
            {
                // Both property values are read at submit time and passed to the service. The
                // awaited bool becomes the result that picks the dialog.
                return await _changeMembershipService.UpdateSendMailSettingObservable(IsCreditCardExpiredMail, IsPassExpiredMail);
            }, "");
        }
    }
}
