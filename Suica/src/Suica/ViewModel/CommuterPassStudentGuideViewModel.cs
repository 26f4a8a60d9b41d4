/*
 * View model for a student commuter pass guide screen: its commands mostly raise an Interaction so
 * the bound view can show a popup, open a link or check camera permission. A graduation-year
 * picker is offered only in the renewal flow, which is decided from the service's business-type
 * stream. That flow flag controls whether the year list is built, whether the input counts as
 * valid and whether a year is saved before the take-picture screen opens. Both the purchase
 * condition and the graduation value live on the shared commuter pass service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using Splat;
using Suica.Model.CommuterPassStudent;
using Suica.Model.Services;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive;
using Suica.Model.ApplicationStates;
using DynamicData;
using Suica.ViewModel.Utility;
using Suica.ViewModel.Extensions;

namespace Suica.ViewModel
{
    public class CommuterPassStudentGuideViewModel : SuicaBaseViewModel
    {
        private readonly ICommuterPassStudentService _commuterPassStudentService;
        public Interaction<Unit, Unit> ShowDetailsPopupInteraction = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> LaunvhBrowserInteraction = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ConfirmCameraPermissionInteraction = new Interaction<Unit, Unit>();
        public Interaction<Unit,Unit> LinkAboutCertificateInteraction = new Interaction<Unit, Unit>();
        public Interaction<Unit,bool> ShowGraduationConfirmPopupInteraction = new Interaction<Unit, bool>();
        public Interaction<Unit,Unit> ShowCameraErrorDialogInteraction { get; } = new Interaction<Unit, Unit>();

        public ReactiveCommand<Unit, Unit> Cmd_ShowDetailsPopup { get; }
        public ReactiveCommand<Unit, Unit> Cmd_FooterLinkButton { get; }
        public ReactiveCommand<Unit, Unit> Cmd_DisablePhotographButton { get; }
        public ReactiveCommand<Unit, Unit> Cmd_ConfirmPermission{ get; }
        public ReactiveCommand<Unit, Unit> Cmd_StartTakingPicture{ get; }
        public ReactiveCommand<Unit, Unit> Cmd_LinkAboutCertificate { get; }
        public ReactiveCommand<Unit,Unit> Cmd_ShowCameraErrorDialog { get; }

        private readonly ObservableAsPropertyHelper<bool> _isNewReservationFlow;
        private IList<IntValueArrayData> _yearArray {  get; set; }
        private int _yearSelectedIndex;
        private readonly ObservableAsPropertyHelper<bool> _isAllInputValid;
        public IList<IntValueArrayData> YearArray => _yearArray;
        public bool IsNewReservationFlow => _isNewReservationFlow.Value;
        public int YearSelectedIndex { get => _yearSelectedIndex; set => this.RaiseAndSetIfChanged(ref _yearSelectedIndex, value); }
        public bool IsAllInputValid => _isAllInputValid.Value;

        /// <summary>
        /// Input counts as valid in a new reservation, or when the year index is not 0, so index 0
        /// stands for no selection. IsNewReservationFlow is read inside Select rather than
        /// observed, so a later change of business type is only picked up when YearSelectedIndex
        /// next changes.
        /// </summary>
        private IObservable<bool> IsAllInput =>
            this.WhenAnyValue(@_=>@_.YearSelectedIndex)
                .Select(yearSelectedIndex=>(IsNewReservationFlow) || yearSelectedIndex != 0)
                .Publish()
                .RefCount();

        public CommuterPassStudentGuideViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService,ICommuterPassStudentService commuterPassStudentService) : base(backgroundTaskService,appStateService)
        {
            _commuterPassStudentService = commuterPassStudentService;

            // History and Continue count as the renewal flow; every other business type counts as a new
            // reservation and needs no graduation year.
            _isNewReservationFlow = commuterPassStudentService
                .ReservationStudentPassBusinessType
                .Select(businessType => businessType != CommuterPassStudentBusinessType.History && businessType != CommuterPassStudentBusinessType.Continue)
                .ToProperty(this, vm=>vm.IsNewReservationFlow)
                .DisposeWith(_disposeBag);

            _isAllInputValid = IsAllInput
                .ToProperty(this, vm => vm.IsAllInputValid)
                .DisposeWith(_disposeBag);

            Cmd_ShowDetailsPopup = CreateMSAsyncCommand(Cmd_ShowDetailsPopupImpl);
            Cmd_FooterLinkButton = CreateMSAsyncCommand(Cmd_FooterLinkButtonImpl);
            Cmd_DisablePhotographButton = CreateMSAsyncCommand(Cmd_DisablePhotographButtonImpl);
            Cmd_ConfirmPermission = CreateMSAsyncCommand(Cmd_ConfirmPermissionImpl);
            Cmd_StartTakingPicture = CreateMSAsyncCommand(Cmd_StartTakingPictureImpl);
            Cmd_LinkAboutCertificate = CreateMSAsyncCommand(Cmd_LinkAboutCertificateImpl);
            Cmd_ShowCameraErrorDialog = CreateMSAsyncCommand(Cmd_ShowCameraErrorDialogImpl);

            // The flag holds whatever the business-type stream has emitted by now; before any
            // emission it is false, so the year list is built. int.Parse throws if OptionFrom or
            // OptionTo is not a plain integer.
            if (!IsNewReservationFlow)
            {
                var condition = _commuterPassStudentService.PurchaseCondition;
                var start = int.Parse(condition.OptionFrom);
                var end = int.Parse(condition.OptionTo);
                _yearArray = DateExtension.GetYearArray(start,end,true,"卒業年を選択");
            }
        }

        private async Task Cmd_ShowDetailsPopupImpl()
        {
            await ShowDetailsPopupInteraction.Handle(Unit.Default);
        }
        private async Task Cmd_FooterLinkButtonImpl()
        {
            await GoMainImpl();
        }

        private async Task Cmd_DisablePhotographButtonImpl()
        {
            await LaunvhBrowserInteraction.Handle(Unit.Default);
        }

        private async Task Cmd_ConfirmPermissionImpl()
        {
            await ConfirmCameraPermissionInteraction.Handle(Unit.Default);
        }

        private async Task Cmd_StartTakingPictureImpl()
        {
            if(!IsNewReservationFlow)
            {
                // YearArray is only built outside the new-reservation flow, which is why it is
                // only read inside this branch. The selected index is used as is, without a bounds
                // check.
                var yearValue = YearArray[YearSelectedIndex].IntValue;
                var graduationYM = yearValue.ToString();
                // The confirmation is shown only when OptionPopUpControl is "1" and the chosen
                // year, as text, equals OptionTo. For example, with OptionTo "2028" and 2028
                // selected, the popup is shown.
                if (_commuterPassStudentService?.PurchaseCondition?.OptionPopUpControl == "1")
                {
                    if (graduationYM == _commuterPassStudentService?.PurchaseCondition?.OptionTo)
                    {
                        //confirm
                        var result = await ShowGraduationConfirmPopupInteraction.Handle(Unit.Default);
                        // If the user declines, the command returns before GraduationYM is set and
                        // before any transition, so the user stays on this screen.
                        if (!result)
                            return;
                    }
                }

                // The year is stored with "03" appended, so 2028 becomes "202803".
                _commuterPassStudentService!.GraduationYM = graduationYM + "03";
            }

            // This step runs in both flows; a new reservation goes straight here without storing a
            // year.
            Transition<CommuterPassStudentTakePictureViewModel>();
        }

        private async Task Cmd_LinkAboutCertificateImpl()
        {
            await LinkAboutCertificateInteraction.Handle(Unit.Default);
        }

        private async Task Cmd_ShowCameraErrorDialogImpl()
        {
            // The service flag is cleared before the dialog is awaited, so each camera error shows
            // the dialog only once, even if the command runs again while the dialog is open.
            if(_commuterPassStudentService.IsCameraError)
            {
                _commuterPassStudentService.IsCameraError = false;
                await ShowCameraErrorDialogInteraction.Handle(Unit.Default);
            }
        }
    }
}
