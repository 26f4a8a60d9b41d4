/*
 * Drives the student-card photo step of the student commuter pass flow. The view writes captured
 * images through FrontCardData and BackCardData, which push them into the shared service streams.
 * The commands either hand control to the view through interactions or queue a screen transition
 * with RegisterCallBack. The service holds the shared state, so cancelling or a camera error
 * clears both images there before returning to the StudentPassGuide stack.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassStudent;
using Suica.Model.Services;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    public class CommuterPassStudentTakePictureViewModel : SuicaBaseViewModel
    {
        readonly ICommuterPassStudentService _commuterPassStudentService;
        /// <summary>
        /// Tracks whether the latest value on StudentCardFrontData is a non-empty array; null and
        /// zero-length both count as absent.
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _exsistFrontCardData;
        private bool ExsistFrontCardData => _exsistFrontCardData.Value;
        /// <summary>
        /// Backing value for ExsistFrontCard. It is seeded once from ExsistFrontCardData in the
        /// constructor, and afterwards changes only through the setter, not through the service
        /// stream.
        /// </summary>
        private bool _exsistFrontCard;
        private readonly ObservableAsPropertyHelper<bool> _isNewReservationFlow;

        // 遷移先のViewにイベントを飛ばす
        public Interaction<Unit,bool> CancelButtonInteraction = new Interaction<Unit, bool>();
        /// <summary>
        /// Raised by Cmd_TakePicture so the view can open the capture screen; the command completes
        /// only after the view's handler does.
        /// </summary>
        public Interaction<Unit, Unit> TakePictureInteraction = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> FailureTakePictureInteraction = new Interaction<Unit, Unit>();

        public ReactiveCommand<Unit, Unit> Cmd_CancelButton { get; }
        public ReactiveCommand<Unit, Unit> Cmd_TakePicture { get; }
        public ReactiveCommand<Unit, Unit> Cmd_NextScreen { get; }
        public ReactiveCommand<Unit, Unit> Cmd_FailureTakePicture { get; }
        public ReactiveCommand<Unit, Unit> Cmd_CameraError { get; }

        public bool ExsistFrontCard
        {
            get => _exsistFrontCard;
            set => this.RaiseAndSetIfChanged(ref _exsistFrontCard, value);
        }


        /// <summary>
        /// Write-only: each assignment, including null, is forwarded to the service stream, so the
        /// image lives in the service rather than here, and ExsistFrontCardData recomputes from it.
        /// </summary>
        public byte[] FrontCardData
        {
            set
            {
                _commuterPassStudentService.StudentCardFrontData.OnNext(value);
                this.RaisePropertyChanged(nameof(FrontCardData));
            }
        }

        public byte[] BackCardData
        {
            set
            {
                _commuterPassStudentService.StudentCardBackData.OnNext(value);
                this.RaisePropertyChanged(nameof(BackCardData));
            }
        }

        public bool IsNewReservationFlow => _isNewReservationFlow.Value;

        public CommuterPassStudentTakePictureViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            ICommuterPassStudentService commuterPassStudentService
            )
            : base(backgroundTaskService, appStateService)
        {
            this._commuterPassStudentService = commuterPassStudentService;

            _exsistFrontCardData = _commuterPassStudentService.StudentCardFrontData
                .Select(data => data != null && data.Length != 0)
                .ToProperty(this, vm => vm.ExsistFrontCardData)
                .DisposeWith(_disposeBag);

                // True for every business type except History and Continue, so an unset or
                // unknown type is treated as a new reservation.
                _isNewReservationFlow = _commuterPassStudentService.ReservationStudentPassBusinessType
                .Select( businessType => businessType != CommuterPassStudentBusinessType.History && businessType != CommuterPassStudentBusinessType.Continue)
                .ToProperty( this , vm => vm.IsNewReservationFlow)
                .DisposeWith(_disposeBag);


            // Snapshot taken at construction. If the stream has not produced a value yet, the
            // helper still holds its default false, and the next screen would then be the
            // front-card check.
            ExsistFrontCard = ExsistFrontCardData;

            Cmd_TakePicture = CreateMSAsyncCommand(Cmd_TakePictureImpl);
            Cmd_CancelButton = CreateMSAsyncCommand(Cmd_CancelButtonImpl);
            Cmd_NextScreen = CreateMSAsyncCommand(Cmd_NextScreenImpl);
            Cmd_CameraError = CreateMSAsyncCommand(Cmd_CameraErrorImpl);
            Cmd_FailureTakePicture = CreateMSAsyncCommand(Cmd_FailureTakePictureImpl);
        }


        // カードを撮影する
        private async Task Cmd_TakePictureImpl()
        {
            // カード撮影中画面に遷移
            await TakePictureInteraction.Handle(Unit.Default).ToTask();
        }


        // 「中断する」ボタンの処理
        private async Task Cmd_CancelButtonImpl()
        {
            // ダイアログ表示
            var ret = await CancelButtonInteraction.Handle(Unit.Default).ToTask();
            // Only a true answer from the dialog discards both images and leaves; false keeps them
            // and stays on this screen.
            if (ret)
            {
                // 保存データをクリアする
                _commuterPassStudentService.StudentCardFrontData.OnNext(null);
                _commuterPassStudentService.StudentCardBackData.OnNext(null);

                // 購入タスクキャンセルと画面遷移
                RegisterCallBack(() => {
                    Transition(PopStackKeys.StudentPassGuide);
                });
            }
        }


        // 表面のカードの手続きが終わったのでカード情報の内容をチェック
        private Task Cmd_NextScreenImpl()
        {
            // The branch is chosen when the callback runs, so it reads ExsistFrontCard at that
            // moment, not when the command was invoked. For example, if the front image is
            // present, it goes to the back-card check.
            RegisterCallBack(NextScreenImplCallback);
            return Task.CompletedTask;
        }

        // 表面のカードの撮影が終了し、カードの内容をチェック画面に遷移する
        private void NextScreenImplCallback()
        {
            // 表カードのデータが存在する場合は、裏カードをチェックする画面に遷移
            if (ExsistFrontCard)
            {
                Transition<CommuterPassStudentCheckBackCardViewModel>();
            }
            else// 表カードのデータが存在しない場合は、表カードをチェックする画面に遷移
            {
                Transition<CommuterPassStudentCheckFrontCardViewModel>();
            }
        }


        // カメラエラーの処理
        private async Task Cmd_CameraErrorImpl()
        {
            await Task.Delay(0);
            _commuterPassStudentService.StudentCardFrontData.OnNext(null);
            _commuterPassStudentService.StudentCardBackData.OnNext(null);
            // Set after both images are cleared and before the transition is queued, so the flag
            // is already in place when that transition runs.
            _commuterPassStudentService.IsCameraError = true;
            RegisterCallBack(() => { Transition(PopStackKeys.StudentPassGuide); });
        }


        // カメラの手続きが失敗した場合の処理
        private async Task Cmd_FailureTakePictureImpl()
        {
            // RegisterCallBack's result is awaited, so the command stays busy until whatever it
            // returns for this callback completes.
            await RegisterCallBack(Cmd_FailureTakePictureCallback);
        }


        private async Task Cmd_FailureTakePictureCallback()
        {
            await FailureTakePictureInteraction.Handle(Unit.Default).ToTask();
        }
    }
}
