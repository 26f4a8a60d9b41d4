/*
 * Builds the confirmation screen for a student commuter pass reservation from streams held by the
 * commuter pass student service. The ticket face, both student card images, school and customer
 * details and the business type become read-only properties, and checkbox flags combine with the
 * business type into IsAllCheckValid. Commands hand UI work (browser, cancel dialog, card preview,
 * image-to-Base64 conversion, completion popup) to Interactions, and the view must register
 * handlers for them. The footer command converts both card images, submits the reservation in a
 * background task, then registers a callback that shows the completion popup and returns to main.
 */
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.CommuterPassStudent;
using Suica.Model.Enum;
using Suica.Model.Services;
using Suica.Model.Utils;
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    public class CommuterPassStudentConfirmReservationViewModel : SuicaBaseViewModel
    {
        readonly ICommuterPassStudentService _commuterPassStudentService;
        readonly IJapaneseCharacterConverter _japaneseCharacterConverter;

        /// <summary>
        /// Mirrors the service's front card stream. Cmd_BackButtonImpl pushes null into that
        /// stream, so this can become null.
        /// </summary>
        readonly ObservableAsPropertyHelper<byte[]> _frontCardData;
        public byte[] FrontCardData => _frontCardData.Value;
        readonly ObservableAsPropertyHelper<byte[]> _backCardData;
        public byte[] BackCardData => _backCardData.Value;

        /// <summary>
        /// Name is built from this value once, in the constructor. Later ticket face updates leave
        /// Name unchanged.
        /// </summary>
        readonly ObservableAsPropertyHelper<MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.TicketFace> _ticketFace;
        public MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.TicketFace TicketFace => _ticketFace.Value;

        /// <summary>
        /// A plain public field rather than a notifying property: it is set once in the constructor
        /// and raises no change notification.
        /// </summary>
        public string GraduationDate;

        readonly ObservableAsPropertyHelper<bool> _isVisibilitySchoolInfo;
        public bool IsVisibilitySchoolInfo => _isVisibilitySchoolInfo.Value;
        readonly ObservableAsPropertyHelper<string> _schoolName;
        public string SchoolName => _schoolName.Value;
        readonly ObservableAsPropertyHelper<string> _schoolAddress;
        public string SchoolAddress => _schoolAddress.Value;
        readonly ObservableAsPropertyHelper<string> _schoolNearestStation;
        public string SchoolNearestStation => _schoolNearestStation.Value;
        readonly ObservableAsPropertyHelper<string> _customerAddress;
        public string CustomerAddress => _customerAddress.Value;
        readonly ObservableAsPropertyHelper<string> _customerNearestStation;
        public string CustomerNearestStation => _customerNearestStation.Value;

        string _name;
        public string Name
        {
            get => _name;
            set => this.RaiseAndSetIfChanged(ref _name, value);
        }

        /// <summary>
        /// These checkbox flags are read only by IsAllCheck. Which of them count depends on
        /// IsVisibilitySchoolInfo.
        /// </summary>
        bool _cbFirstCheck;
        public bool CbFirstCheck
        {
            get => _cbFirstCheck;
            set => this.RaiseAndSetIfChanged(ref _cbFirstCheck, value);
        }
        bool _cbSecondCheck;
        public bool CbSecondCheck
        {
            get => _cbSecondCheck;
            set => this.RaiseAndSetIfChanged(ref _cbSecondCheck, value);
        }
        bool _cbThirdCheck;
        public bool CbThirdCheck
        {
            get => _cbThirdCheck;
            set => this.RaiseAndSetIfChanged(ref _cbThirdCheck, value);
        }
        bool _cbFifthCheck;
        public bool CbFifthCheck
        {
            get => _cbFifthCheck;
            set => this.RaiseAndSetIfChanged(ref _cbFifthCheck, value);
        }
        bool _cbSixthCheck;
        public bool CbSixthCheck
        {
            get => _cbSixthCheck;
            set => this.RaiseAndSetIfChanged(ref _cbSixthCheck, value);
        }
        bool _cbEight1Check;
        public bool CbEight1Check
        {
            get => _cbEight1Check;
            set => this.RaiseAndSetIfChanged(ref _cbEight1Check, value);
        }
        bool _cbEight2Check;
        public bool CbEight2Check
        {
            get => _cbEight2Check;
            set => this.RaiseAndSetIfChanged(ref _cbEight2Check, value);
        }

        /// <summary>
        /// True only when every checkbox required by the current business type is ticked.
        /// </summary>
        readonly ObservableAsPropertyHelper<bool> _isAllCheckValid;
        public bool IsAllCheckValid => _isAllCheckValid.Value;
        /// <summary>
        /// With school info visible, First, Second, Third, Fifth and Eight1 must all be true, and
        /// Sixth and Eight2 are ignored. With it hidden, only Sixth and Eight2 matter. Each read of
        /// this getter builds a new pipeline, and the constructor reads it once.
        /// Publish().RefCount() shares a single WhenAnyValue subscription among that pipeline's
        /// subscribers.
        /// </summary>
        IObservable<bool> IsAllCheck => this
                .WhenAnyValue(
                    _ => _.CbFirstCheck,
                    _ => _.CbSecondCheck,
                    _ => _.CbThirdCheck,
                    _ => _.CbFifthCheck,
                    _ => _.CbSixthCheck,
                    _ => _.CbEight1Check,
                    _ => _.CbEight2Check,
                    _ => _.IsVisibilitySchoolInfo,
                    (cbFirstCheck, cbSecondCheck, cbThirdCheck,
                     cbFifthCheck, cbSixthCheck, cbEight1Check,
                     cbEight2Check, isVisibilitySchoolInfo
                     ) => (isVisibilitySchoolInfo && cbFirstCheck && cbSecondCheck && cbThirdCheck &&
                            cbFifthCheck && cbEight1Check) ||
                           (!isVisibilitySchoolInfo && cbSixthCheck && cbEight2Check))
                .Publish()
                .RefCount();

        #region Command
        public ReactiveCommand<Unit, Unit> Cmd_BackButton { get; }
        public ReactiveCommand<Unit, Unit> Cmd_DisablePhotographLink { get; }
        public ReactiveCommand<Unit, Unit> Cmd_CancelApplyButton { get; }
        public ReactiveCommand<Unit, Unit> Cmd_FooterMainButton { get; }
        public ReactiveCommand<Unit, Unit> Cmd_FrontCardImage { get; }
        public ReactiveCommand<Unit, Unit> Cmd_BackCardImage { get; }
        #endregion
        #region Interaction
        /// <summary>
        /// Handle on a ReactiveUI Interaction with no registered handler throws
        /// UnhandledInteractionException, so the view has to register these before the commands
        /// run.
        /// </summary>
        public Interaction<Unit, Unit> LaunchBrowserInteraction = new Interaction<Unit, Unit>();
        /// <summary>
        /// The view answers true to confirm cancelling. Only true leads to GoMainImpl.
        /// </summary>
        public Interaction<Unit, bool> CancelApplyInteraction = new Interaction<Unit, bool>();
        /// <summary>
        /// Called once per card side. The returned string is what the reservation call receives.
        /// </summary>
        public Interaction<byte[], string> ConvertCardImageToBase64Interaction = new Interaction<byte[], string>();
        /// <summary>
        /// The input selects the card side: 0 for front, 1 for back, as passed by the two card
        /// image commands.
        /// </summary>
        public Interaction<int, bool> ShowCardPreviewInteraction { get; } = new Interaction<int, bool>();
        public Interaction<Unit, Unit> ShowReservationCompletePopup = new Interaction<Unit, Unit>();
        #endregion

        public CommuterPassStudentConfirmReservationViewModel(
            IBackgroundTaskService backgroundTaskService,
            Model.ApplicationStates.IAppStateService appStateService,
            ICommuterPassStudentService commuterPassStudentService,
            IJapaneseCharacterConverter japaneseCharacterConverter
            ) : base(backgroundTaskService, appStateService)
        {
            _commuterPassStudentService = commuterPassStudentService;
            _japaneseCharacterConverter = japaneseCharacterConverter;

            // 表示データAPI入手用購入情報
            _ticketFace = _commuterPassStudentService.PurchaseTicketFace
                .ToProperty(this, vm => vm.TicketFace)
                .DisposeWith(_disposeBag);

            _frontCardData = _commuterPassStudentService.StudentCardFrontData
                .ToProperty(this, vm => vm.FrontCardData)
                .DisposeWith(_disposeBag);
            _backCardData = _commuterPassStudentService.StudentCardBackData
                .ToProperty(this, vm => vm.BackCardData)
                .DisposeWith(_disposeBag);

            // School details are shown for every business type except History and Continue;
            // this value also decides which checkbox set IsAllCheck requires.
            _isVisibilitySchoolInfo = _commuterPassStudentService.ReservationStudentPassBusinessType
                .Select(businessType =>
                    businessType != CommuterPassStudentBusinessType.History &&
                    businessType != CommuterPassStudentBusinessType.Continue
                )
                .ToProperty(this, vm => vm.IsVisibilitySchoolInfo)
                .DisposeWith(_disposeBag);
            // The null-conditional ?. keeps a null name as null instead of throwing. Otherwise
            // surrounding whitespace is removed before display. The same applies to the four
            // streams below.
            _schoolName = _commuterPassStudentService.SchoolName
                .Select(value => value?.Trim())
                .ToProperty(this, vm => vm.SchoolName)
                .DisposeWith(_disposeBag);
            _schoolAddress = _commuterPassStudentService.SchoolAddress
                .Select(value => value?.Trim())
                .ToProperty(this, vm => vm.SchoolAddress)
                .DisposeWith(_disposeBag);
            _schoolNearestStation = _commuterPassStudentService.SchoolNearestStation
                .Select(value => value?.Trim())
                .ToProperty(this, vm => vm.SchoolNearestStation)
                .DisposeWith(_disposeBag);
            _customerAddress = _commuterPassStudentService.CustomerAddress
                .Select(value => value?.Trim())
                .ToProperty(this, vm => vm.CustomerAddress)
                .DisposeWith(_disposeBag);
            _customerNearestStation = _commuterPassStudentService.CustomerNearestStation
                .Select(value => value?.Trim())
                .ToProperty(this, vm => vm.CustomerNearestStation)
                .DisposeWith(_disposeBag);

            // GraduationYM is read as four year digits followed by the month. A null value, or one
            // shorter than four characters, throws here, inside the constructor.
            var yearGraduationDate = _commuterPassStudentService.GraduationYM.Substring(0, 4);
            var monthGraduationDate = _commuterPassStudentService.GraduationYM.Substring(4);

            // Int32.Parse drops a leading zero, so a month part of 07 prints as 7. An empty or
            // non-numeric month part throws FormatException.
            GraduationDate = $"{yearGraduationDate}年{Int32.Parse(monthGraduationDate)}月";

            // Joins last then first name kana with a space after half-width conversion. If
            // TicketFace is still null, ?. passes null to the converter for both parts.
            Name = $"{_japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(TicketFace?.LastNameKana)} {_japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(TicketFace?.FirstNameKana)}";
            // Created after Name and GraduationDate, so IsAllCheckValid starts from the checkbox
            // defaults of false.
            _isAllCheckValid = IsAllCheck
                .ToProperty(this, vm => vm.IsAllCheckValid)
                .DisposeWith(_disposeBag);

            #region Command
            // 戻る
            Cmd_BackButton = CreateMSCommand(Cmd_BackButtonImpl);
            // リンクを無効にする表示
            Cmd_DisablePhotographLink = CreateMSAsyncCommand(Cmd_DisablePhotographLinkImpl);
            // 申込みをやめる
            Cmd_CancelApplyButton = CreateMSAsyncCommand(Cmd_CancelApplyButtonImpl);
            // フッター右ボタン
            Cmd_FooterMainButton = CreateMSAsyncCommand(Cmd_FooterMainButtonImpl);
            // 表面
            Cmd_FrontCardImage = CreateMSAsyncCommand(Cmd_FrontCardImageImpl);
            // 裏面
            Cmd_BackCardImage = CreateMSAsyncCommand(Cmd_BackCardImageImpl);
            #endregion
        }

        #region Command setup
        /// <summary>
        /// Pushes null into both shared card image streams before transitioning. This clears
        /// FrontCardData and BackCardData here and for any other subscriber to those streams.
        /// </summary>
        void Cmd_BackButtonImpl()
        {
            _commuterPassStudentService.StudentCardFrontData.OnNext(null);
            _commuterPassStudentService.StudentCardBackData.OnNext(null);

            Transition(PopStackKeys.StudentPassGuide);
        }
        /// <summary>
        /// The view decides what the link opens; this only awaits its handler.
        /// </summary>
        async Task Cmd_DisablePhotographLinkImpl()
        {
            await LaunchBrowserInteraction.Handle(Unit.Default);
        }

        /// <summary>
        /// A false answer leaves the user on this screen with nothing changed.
        /// </summary>
        async Task Cmd_CancelApplyButtonImpl()
        {
            if (await CancelApplyInteraction.Handle(Unit.Default))
            {
                await GoMainImpl();
            }
        }

        /// <summary>
        /// Inside the background task the front image is converted, then the back image, and only
        /// then is the reservation sent with both Base64 strings. The cancellation token is not
        /// used. The completion callback is registered only after the awaited background task
        /// returns.
        /// </summary>
        async Task Cmd_FooterMainButtonImpl()
        {
            await ExecuteBackGroundTask(async (token) =>
            {
                var frontCardData = await ConvertCardImageToBase64Interaction.Handle(FrontCardData);
                var backCardData = await ConvertCardImageToBase64Interaction.Handle(BackCardData);

                await _commuterPassStudentService.ReservationCommuterPassStudent(frontCardData, backCardData);
            });

            await RegisterCallBack(ReservationCompletedCallback);
        }

        async Task Cmd_FrontCardImageImpl()
        {
            // Index 0 asks the view to preview the front side.
            await ShowCardPreviewInteraction.Handle(0);
        }

        async Task Cmd_BackCardImageImpl()
        {
            // Index 1 asks the view to preview the back side.
            await ShowCardPreviewInteraction.Handle(1);
        }

        /// <summary>
        /// The popup is awaited first, so navigation to main waits until the view's popup handler
        /// completes.
        /// </summary>
        async Task ReservationCompletedCallback()
        {
            await ShowReservationCompletePopup.Handle(Unit.Default);
            await GoMainImpl();
        }
        #endregion
    }
}
