/*
 * Shows the photographed front side of a student card, held by the student pass service, and
 * routes the user to the next step. It also exposes whether the current reservation is a new one,
 * derived from the service's business type stream, which the view can use to choose between going
 * on to the back card and finishing. Cancelling asks the view to confirm, then clears both card
 * images and returns to the student pass guide. Retaking clears only the front image.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassStudent;
using Suica.Model.Services;

namespace Suica.ViewModel
{
    public class CommuterPassStudentCheckFrontCardViewModel : SuicaBaseViewModel
    {
        public byte[] FrontCardData => _frontCardData.Value;
        public ReactiveCommand<Unit, Unit> Cmd_CancelButton { get; }
        public ReactiveCommand<Unit, Unit> Cmd_TakeBackCard { get; }
        public ReactiveCommand<Unit, Unit> Cmd_ReTakeFrontCard { get; }
        public ReactiveCommand<Unit, Unit> Cmd_CompleteTakingPicture { get; }
        /// <summary>
        /// For example, a History or Continue business type gives false, and any other type gives
        /// true.
        /// </summary>
        public bool IsNewReservationFlow => _isNewReservationFlow.Value;
        /// <summary>
        /// The view must supply the handler; its bool result decides whether the cancel goes ahead.
        /// </summary>
        public Interaction<Unit, bool> CancelButtonInteraction = new();

        private readonly ICommuterPassStudentService _commuterPassStudentService;
        private readonly ObservableAsPropertyHelper<byte[]> _frontCardData;
        private readonly ObservableAsPropertyHelper<bool> _isNewReservationFlow;

        public CommuterPassStudentCheckFrontCardViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            ICommuterPassStudentService commuterPassStudentService) : base(backgroundTaskService, appStateService)
        {
            _commuterPassStudentService = commuterPassStudentService;
            _frontCardData = _commuterPassStudentService.StudentCardFrontData
                .ToProperty(this, vm => vm.FrontCardData).DisposeWith(_disposeBag);
            // The value is true for every business type other than History and
            // Continue.
            _isNewReservationFlow = _commuterPassStudentService.ReservationStudentPassBusinessType
                .Select(businessType => { return businessType != CommuterPassStudentBusinessType.History && businessType != CommuterPassStudentBusinessType.Continue; })
                .ToProperty(this, vm => vm.IsNewReservationFlow).DisposeWith(_disposeBag);
            Cmd_CancelButton = CreateMSAsyncCommand(Cmd_CancelButtonImpl, null, null);
            // This opens the camera screen without clearing any image, unlike the front retake,
            // which clears the front image first.
            Cmd_TakeBackCard = CreateMSCommand(Transition<CommuterPassStudentTakePictureViewModel>);
            Cmd_ReTakeFrontCard = CreateMSCommand(Cmd_ReTakeFrontCardImpl);
            // Skips the back card step and goes straight to reservation confirmation with the
            // images currently stored.
            Cmd_CompleteTakingPicture = CreateMSCommand(Transition<CommuterPassStudentConfirmReservationViewModel>);
        }

        private async Task Cmd_CancelButtonImpl()
        {
            var result = await CancelButtonInteraction.Handle(Unit.Default);
            // A declined confirmation leaves both images and the current screen unchanged.
            if (!result)
            {
                return;
            }
            // Clears both sides so that no image from this attempt carries over into a new start
            // from the guide.
            _commuterPassStudentService.StudentCardFrontData.OnNext(null);
            _commuterPassStudentService.StudentCardBackData.OnNext(null);
            RegisterCallBack(() => Transition(PopStackKeys.StudentPassGuide));
        }

        private void Cmd_ReTakeFrontCardImpl()
        {
            // Clearing the front image first means the camera screen starts without the old front
            // photo, while the back image, if any, is kept.
            _commuterPassStudentService.StudentCardFrontData.OnNext(null);
            Transition<CommuterPassStudentTakePictureViewModel>();
        }
    }
}
