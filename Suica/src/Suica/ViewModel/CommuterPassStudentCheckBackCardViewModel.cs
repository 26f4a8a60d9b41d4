/*
 * Shows the photographed back side of a student card, held by the student pass service, and offers
 * three actions. Cancelling asks the view to confirm, then clears both card images and returns to
 * the student pass guide. Retaking clears only the back image and opens the camera screen.
 * Completing moves on to reservation confirmation with the stored images left in place.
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
    public class CommuterPassStudentCheckBackCardViewModel : SuicaBaseViewModel
    {
        public byte[] BackCardData => _backCardData.Value;
        public ReactiveCommand<Unit, Unit> Cmd_CancelButton { get; }
        public ReactiveCommand<Unit, Unit> Cmd_ReTakeBackCard { get; }
        public ReactiveCommand<Unit, Unit> Cmd_CompleteTakingPicture { get; }
        /// <summary>
        /// The view must register a handler that returns whether the user confirmed the cancel; the
        /// cancel command awaits this before it changes anything.
        /// </summary>
        public Interaction<Unit, bool> CancelButtonInteraction = new();

        private readonly ICommuterPassStudentService _commuterPassStudentService;
        private readonly ObservableAsPropertyHelper<byte[]> _backCardData;

        public CommuterPassStudentCheckBackCardViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            ICommuterPassStudentService commuterPassStudentService) : base(backgroundTaskService, appStateService)
        {
            _commuterPassStudentService = commuterPassStudentService;
            _backCardData = _commuterPassStudentService.StudentCardBackData
                .ToProperty(this, vm => vm.BackCardData).DisposeWith(_disposeBag);
            Cmd_CancelButton = CreateMSAsyncCommand(Cmd_CancelButtonImpl, null, null);
            Cmd_ReTakeBackCard = CreateMSCommand(Cmd_ReTakeBackCardImpl);
            Cmd_CompleteTakingPicture = CreateMSCommand(Transition<CommuterPassStudentConfirmReservationViewModel>);
        }

        private async Task Cmd_CancelButtonImpl()
        {
            // A false answer returns at once, so both stored images stay as they are.
            var result = await CancelButtonInteraction.Handle(Unit.Default);
            if (!result)
            {
                return;
            }
            // Both sides are cleared, not just the back, so a later reservation starts with no
            // leftover images.
            _commuterPassStudentService.StudentCardFrontData.OnNext(null);
            _commuterPassStudentService.StudentCardBackData.OnNext(null);
            // The transition runs as a registered callback to the guide screen's pop-stack key,
            // not as a direct call.
            RegisterCallBack(() => Transition(PopStackKeys.StudentPassGuide));
        }

        private void Cmd_ReTakeBackCardImpl()
        {
            // Only the back image is reset, so the front photo already taken is kept for the
            // retake.
            _commuterPassStudentService.StudentCardBackData.OnNext(null);
            Transition<CommuterPassStudentTakePictureViewModel>();
        }
    }
}
