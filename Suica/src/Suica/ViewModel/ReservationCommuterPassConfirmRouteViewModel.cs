/*
 * Drives the screen that confirms the route of a reserved commuter pass, and lets the user either
 * go on or cancel the reservation. The constructor turns streams from the reservation service and
 * the commuter pass state provider into read-only properties. It then builds RouteCandidates once
 * from their current values. The main footer command shows a confirmation dialog and picks the
 * next screen from the flags and pass type; in the remaining case it first fetches reservation
 * ticket info in a background task, and a callback chooses the screen. The link command asks for
 * confirmation, cancels the reservation on the server and returns to the main screen.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.ChangeCommuterPass;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.CommuterPassStudent;
using Suica.Model.CommuterTicketInfo;
using Suica.Model.Reservation;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_Main;
using Suica.ViewModel.Entities;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Suica.ViewModel {
    /// <summary>
    /// 予約挿入_通定期券ルート確認ViewModel
    /// </summary>
    public class ReservationCommuterPassConfirmRouteViewModel : SuicaBaseViewModel {
        /// <summary>
        /// 確認dialog。
        /// </summary>
        public Interaction<Unit, bool> ShowCancelDialog { get; } = new();
        /// <summary>
        /// 販売対象変更通知ダイアログ表示用Interction
        /// </summary>
        public Interaction<System.Reactive.Unit,bool> ShowConfirmReservationNewPassDialogInterction  { get; }  = new();
        /// <summary>
        /// 予約時点では購入できかったのに次の日以降は購入できるエラーPopup
        /// </summary>
        public Interaction<Unit, Unit> ShowReservationNewPassErrorDialogInterction { get; } = new();
        /// <summary>
        /// 予約サービス
        /// </summary>
        private readonly IReservationCommuterPassService _reservationCommuterPassService;

        /// <summary>
        /// メインViewModel連携パラメータ
        /// </summary>
        private readonly IMainViewModelParam _mainViewModelParam;

        /// <summary>
        /// 通定期券情報のサービス
        /// </summary>
        readonly ICommuterPassStateProvider _commuterTicketInfoService;

        /// <summary>
        /// 通学定期券学生入力情報サービス
        /// </summary>
        private readonly ICommuterPassStudentService _commuterPassStudentService;
        #region ReactiveProperty
        /// <summary>
        /// Backing field for the display model built by SetRouteCandidates; unlike the
        /// helper-backed properties below, it is assigned directly and raises change notification
        /// only when the new value differs.
        /// </summary>
        private RouteCandidate _routeCandidates;
        /// <summary>
        ///　ルート候補プロパティ
        /// </summary>
        public RouteCandidate RouteCandidates { get => _routeCandidates; set => this.RaiseAndSetIfChanged(ref this._routeCandidates, value); }

        /// <summary>
        /// Latest first-section route list from the reservation service; both branches of
        /// SetRouteCandidates read it, and the single-section branch drops it when it is null.
        /// </summary>
        private readonly ObservableAsPropertyHelper<GetPassFareInfoResponse.RouteList?> _ReservationRouteList;

        public GetPassFareInfoResponse.RouteList ReservationRouteList => _ReservationRouteList.Value;

        /// <summary>
        /// Latest second-section route list; only the double-section branch of SetRouteCandidates
        /// passes it on, together with the first list.
        /// </summary>
        private readonly ObservableAsPropertyHelper<GetPassFareInfoResponse.RouteList?> _ReservationRouteListDoubleSection;

        public GetPassFareInfoResponse.RouteList ReservationRouteListDoubleSection => _ReservationRouteListDoubleSection.Value;


        /// <summary>
        /// Pass type derived from the ticket face. It selects the display branch in
        /// SetRouteCandidates and decides whether the main button goes straight to period
        /// selection.
        /// </summary>
        private readonly ObservableAsPropertyHelper<PassType?> _commuterPassType;
        public PassType? CommuterPassType => _commuterPassType.Value;
        /// <summary>
        /// First-section station names from the ticket face's first name pair; SetRouteCandidates
        /// joins them as departure ⇔ arrival.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string?> _arrivalStationFormal;
        public string? ArrivalStationFormal => _arrivalStationFormal.Value;
        private readonly ObservableAsPropertyHelper<string?> _departureStationFormal;
        public string? DepartureStationFormal => _departureStationFormal.Value;
        /// <summary>
        /// Second-section station names, joined into a label only for double-section and combined
        /// student types.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string?> _arrivalStationFormal2nd;
        public string? ArrivalStationFormal2nd => _arrivalStationFormal2nd.Value;
        private readonly ObservableAsPropertyHelper<string?> _departureStationFormal2nd;
        public string? DepartureStationFormal2nd => _departureStationFormal2nd.Value;
        /// <summary>
        /// Special-section station names, handed to RouteCandidate unchanged in both branches.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string?> _arrivalSpecialStationFormal;
        public string? ArrivalSpecialStationFormal => _arrivalSpecialStationFormal.Value;
        private readonly ObservableAsPropertyHelper<string?> _departureSpecialStationFormal;
        public string? DepartureSpecialStationFormal => _departureSpecialStationFormal.Value;

        private readonly ObservableAsPropertyHelper<string?> _routedStationSummaryDisplay;
        public string? RoutedStationSummaryDisplay => _routedStationSummaryDisplay.Value;

        /// <summary>
        /// IDm and CID together identify the card in both the ticket info request and the
        /// cancellation request.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string?> _reservationCardIDm;
        /// <summary>
        /// カードIDm
        /// </summary>
        public string? ReservationCardIDm => _reservationCardIDm.Value;

        private readonly ObservableAsPropertyHelper<string?> _reservationCardCid;
        /// <summary>
        /// 連携サーバー用カードCID
        /// </summary>
        public string? ReservationCardCid => _reservationCardCid.Value;

        private readonly ObservableAsPropertyHelper<bool> _transitionConfirmationFlag;
        /// <summary>
        /// ExistsReservationForTransitionConfirmation = trueかつ購入状態フラグ=trueならばtrueとする
        /// </summary>
        public bool TransitionConfirmationFlag => _transitionConfirmationFlag.Value;
        /// <summary>
        /// Passed unchanged as the fourth argument of the ticket info request.
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _transitionTreatFlag;
        public bool TransitionTreatFlag => _transitionTreatFlag.Value;
        private readonly ObservableAsPropertyHelper<bool> _selectDateOperationFlag;
        /// <summary>
        /// 開始日選択対象の操作可否
        /// </summary>
        public bool SelectDateOperationFlag => _selectDateOperationFlag.Value;
        /// <summary>
        /// Refund details. Only Pass.TransferAccountFlg is read, to decide whether a section change
        /// first leads to the bank account guidance screen.
        /// </summary>
        private readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.RefundInfo?> _refundInfo;
        private GetPurchaseRefundPassInfoResponse.RefundInfo? RefundInfo => _refundInfo.Value;


        /// <summary>
        /// Marks a section change of an existing reservation. It skips the new-pass dialog, is sent
        /// with the ticket info request and routes the completion callback to the section-change
        /// screens.
        /// </summary>
        private  readonly ObservableAsPropertyHelper<bool> _reservationChangeSectionFlag;
        public bool ReservationChangeSectionFlag => _reservationChangeSectionFlag.Value;

        /// <summary>
        /// 予約時点は表示し購入可能、でも次の日以降は販売対象外(予約時点と購入時点で販売対象が変わっているか)
        /// ExistsReservationをサーバーから返ってきているか
        /// トークンを持っていなくて予約はできるが購入はできないパス
        /// </summary>

        private readonly ObservableAsPropertyHelper<bool> _reservationNonPurchaseFlag  ;
        public bool ReservationNonPurchaseFlag => _reservationNonPurchaseFlag.Value;
        /// <summary>
        /// 未審査の通学定期券をサーバーから受けとっているか
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _reservationSchoolPassUnApprovedFlag;
        public bool ReservationSchoolPassUnApprovedFlag => _reservationSchoolPassUnApprovedFlag.Value;
        /// <summary>
        /// 通定期券販売種別判定ロジックで判定した結果を通知するイベントストリーム
        /// </summary>
        private readonly ObservableAsPropertyHelper<eReservationNewPass> _reservationNewPass;
        /// <summary>
        /// Only the Unavailable value is acted on here, and only when no section change is under
        /// way.
        /// </summary>
        public eReservationNewPass ReservationNewPass => _reservationNewPass.Value;
        private readonly ObservableAsPropertyHelper<bool> _FooterEnabled;
        /// <summary>
        /// フッター選択可否
        /// </summary>
        public bool FooterEnabled => _FooterEnabled.Value;
        /// <summary>
        /// When true this flag overrides the others. The footer stays enabled, the
        /// transition-confirmation branch is skipped, the student service is seeded and the
        /// callback goes to school info entry.
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _existsReservationSchoolPassModifiable;
        /// <summary>
        /// 訂正対象学割が存在するかどうか
        /// </summary>
        public bool ExistsReservationSchoolPassModifiable => _existsReservationSchoolPassModifiable.Value;
        #endregion
        #region ReactiveCommand
        /// <summary>
        /// Bound to the main footer button and runs GetReservationTicketInfoImpl; the link command
        /// below runs the cancel flow.
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterMainButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> Cmd_FooterLinkButton_Click { get; private set; }
        #endregion
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ReservationCommuterPassConfirmRouteViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IReservationCommuterPassService reservationCommuterPassService, ICommuterPassStateProvider commuterTicketInfoService, IMainViewModelParam mainViewModelParam, ICommuterPassStudentService commuterPassStudentService)
            : base(backgroundTaskService, appStateService) {
            // The services are stored before any property is built, because the helper properties
            // below read the stored fields.
            _reservationCommuterPassService = reservationCommuterPassService;
            _mainViewModelParam = mainViewModelParam;
            _commuterTicketInfoService = commuterTicketInfoService;
            _commuterPassStudentService = commuterPassStudentService;
            // Each ticket-face property subscribes to the same stream and projects one member, so
            // a null face yields null for every name. Each subscription goes into _disposeBag and
            // is released with the rest of the bag.
            _departureStationFormal = _reservationCommuterPassService.ReservationPassTicketFace?.Select(f => f?.DepartureStationName1).ToProperty(this, vm => vm.DepartureStationFormal).DisposeWith(_disposeBag);
            _arrivalStationFormal = _reservationCommuterPassService.ReservationPassTicketFace?.Select(f => f?.ArrivalStationName1).ToProperty(this, vm => vm.ArrivalStationFormal).DisposeWith(_disposeBag);
            _departureStationFormal2nd = _reservationCommuterPassService.ReservationPassTicketFace?.Select(f => f?.DepartureStationName2).ToProperty(this, vm => vm.DepartureStationFormal2nd).DisposeWith(_disposeBag);
            _arrivalStationFormal2nd = _reservationCommuterPassService.ReservationPassTicketFace?.Select(f => f?.ArrivalStationName2).ToProperty(this, vm => vm.ArrivalStationFormal2nd).DisposeWith(_disposeBag);
            _departureSpecialStationFormal = _reservationCommuterPassService.ReservationPassTicketFace?.Select(f => f?.SpecialSectionDepartureStationName).ToProperty(this, vm => vm.DepartureSpecialStationFormal).DisposeWith(_disposeBag);
            _arrivalSpecialStationFormal = _reservationCommuterPassService.ReservationPassTicketFace?.Select(f => f?.SpecialSectionArrivalStationName).ToProperty(this, vm => vm.ArrivalSpecialStationFormal).DisposeWith(_disposeBag);
            _routedStationSummaryDisplay = _reservationCommuterPassService.ReservationPassTicketFace?.Select(f => f?.RoutedStationSummaryDisplay).ToProperty(this, vm => vm.RoutedStationSummaryDisplay).DisposeWith(_disposeBag);
            // The nullable pass type goes through ConvertCommuterPassType; a missing face passes
            // null into that conversion.
            _commuterPassType = _reservationCommuterPassService.ReservationPassTicketFace?.Select(f => (f?.PassType).ConvertCommuterPassType()).ToProperty(this, vm => vm.CommuterPassType).DisposeWith(_disposeBag);
            _transitionConfirmationFlag = reservationCommuterPassService.TransitionConfirmationFlag.ToProperty(this, vm => vm.TransitionConfirmationFlag).DisposeWith(_disposeBag);
            _reservationCardIDm = _reservationCommuterPassService.PassIDm.ToProperty(this, vm => vm.ReservationCardIDm).DisposeWith(_disposeBag);
            _reservationCardCid = _reservationCommuterPassService.PassCid.ToProperty(this, vm => vm.ReservationCardCid).DisposeWith(_disposeBag);

            // Both commands are built through the base class helper, so dialogs and server work
            // run inside the command's execution.
            FooterMainButton_Click =
                        CreateMSAsyncCommand(GetReservationTicketInfoImpl);
            Cmd_FooterLinkButton_Click = CreateMSAsyncCommand(FooterLinkButton_Click);

            // These flags and route lists come straight from the reservation service and are only
            // read later, when a button is pressed or SetRouteCandidates runs.
            _refundInfo = _reservationCommuterPassService.RefundInfo.ToProperty(this, vm => vm.RefundInfo).DisposeWith(_disposeBag);
            _transitionTreatFlag = _reservationCommuterPassService.TransitionTreatFlag.ToProperty(this, vm => vm.TransitionTreatFlag).DisposeWith(_disposeBag);
            _reservationChangeSectionFlag = _reservationCommuterPassService.ReservationChangeSectionFlag.ToProperty(this, vm => vm.ReservationChangeSectionFlag).DisposeWith(_disposeBag);
            _ReservationRouteList = _reservationCommuterPassService.ReservationRouteList.ToProperty(this, vm => vm.ReservationRouteList).DisposeWith(_disposeBag);
            _ReservationRouteListDoubleSection = _reservationCommuterPassService.ReservationRouteListDoubleSection.ToProperty(this, vm => vm.ReservationRouteListDoubleSection).DisposeWith(_disposeBag);

            // Combines three provider flags. CombineLatest emits only after all three have
            // emitted, so until then FooterEnabled keeps its default of false.
            _FooterEnabled =
                _commuterTicketInfoService.ExistsReservationNonPurchase.
                ObserveOn(RxApp.MainThreadScheduler).
                CombineLatest(_commuterTicketInfoService.ExistsReservationSchoolPassUnApproved,
                 _commuterTicketInfoService.ExistsReservationSchoolPassModifiable,
                (existsReservationNonPurchase, existsReservationSchoolPassUnApproved, existsReservationSchoolPassModifiable) => {
                    // A correctable student pass enables the footer even when the blocking flags
                    // are set; for example (true, true, true) gives true.
                    if (existsReservationSchoolPassModifiable) return true;

                    // Equivalent to !(nonPurchase || unapproved). For example, nonPurchase false
                    // and unapproved true gives false, and false with false gives true.
                    return (existsReservationNonPurchase || existsReservationSchoolPassUnApproved) ? false : true;
                })
                .ToProperty(this, vm => vm.FooterEnabled).DisposeWith(_disposeBag);

            _selectDateOperationFlag = _reservationCommuterPassService.SelectDateOperationFlag.
                                       ToProperty(this, vm => vm.SelectDateOperationFlag).DisposeWith(_disposeBag);

            // The same provider streams also back separate flags, which SetRouteCandidates copies
            // into RouteCandidate for display.
            _reservationNonPurchaseFlag = _commuterTicketInfoService.ExistsReservationNonPurchase.ToProperty(this, vm => vm.ReservationNonPurchaseFlag).DisposeWith(_disposeBag);
            _reservationSchoolPassUnApprovedFlag = _commuterTicketInfoService.ExistsReservationSchoolPassUnApproved.ToProperty(this, vm => vm.ReservationSchoolPassUnApprovedFlag).DisposeWith(_disposeBag);
            _reservationNewPass = _commuterTicketInfoService.ReservationNewPass.ToProperty(this, vm => vm.ReservationNewPass).DisposeWith(_disposeBag);
            _existsReservationSchoolPassModifiable = commuterTicketInfoService.ExistsReservationSchoolPassModifiable.ToProperty(this, x => x.ExistsReservationSchoolPassModifiable).DisposeWith(_disposeBag);
            // Must stay last. It reads the helper fields assigned above, and calling it before
            // they exist would dereference null fields. It runs only here, so RouteCandidates is
            // not rebuilt when the sources later change.
            SetRouteCandidates();
        }
        /// <summary>
        /// 予約情報取得
        /// </summary>
        private async Task GetReservationTicketInfoImpl() {
            // The new-pass confirmation is skipped on a section change; otherwise an
            // Unavailable result must be accepted by the user before any transition, and
            // declining ends the click with no navigation or server call.
            if (this.ReservationChangeSectionFlag == false && this.ReservationNewPass == eReservationNewPass.Unavailable) {
                //予約時点では購入できかったのに次の日以降は購入できる
                var interaction = await ShowConfirmReservationNewPassDialogInterction.Handle(System.Reactive.Unit.Default);
                if (interaction == false) return;
            }
            // With no correctable student pass, a pending transition confirmation takes precedence
            // over every pass-type route below.
            if (ExistsReservationSchoolPassModifiable == false && TransitionConfirmationFlag) {
                Transition<TransitionConfirmationViewModel>();
                return;
            }
            // Regular and off-peak commuter types, single or double section, go to period
            // selection here without any server call; a null type matches none of these and falls
            // through.
            if(CommuterPassType == Suica.Model.CommuterPassPurchase.PassType.CommuterPass ||
            CommuterPassType == Suica.Model.CommuterPassPurchase.PassType.OffpeakCommuterPass ||
            CommuterPassType == Suica.Model.CommuterPassPurchase.PassType.CommuterPassDoubleSection ||
            CommuterPassType == Suica.Model.CommuterPassPurchase.PassType.OffpeakCommuterPassDoubleSection)
            {
                Transition<ReservationCommuterPassSelectPeriodViewModel>();
                return;
            }
            if (SelectDateOperationFlag == true) {
                //開始日操作可の場合は開始日/案内区境選択画面へ
                Transition<ReservationCommuterPassSelectPeriodViewModel>();
                return;
            }
            // Only other types with a fixed start date reach the server request; the last argument
            // is always passed as false from this screen.
            await this.ExecuteBackGroundTask(
                async token => {
                    var result = await _reservationCommuterPassService.GetReservationTicketInfoAsync(
                    ReservationCardIDm,
                    ReservationCardCid,
                    ReservationChangeSectionFlag,
                    TransitionTreatFlag, false);
                    //通学定期
                    if (ExistsReservationSchoolPassModifiable == true) {
                        // Student pass state is seeded from the first card in the response, after
                        // Initialize: its purchase condition, its ticket face and the Reservation
                        // business type.
                        _commuterPassStudentService.Initialize();
                        _commuterPassStudentService.PurchaseCondition = result.CardList.FirstOrDefault().CommuterPassInfo.Condition;
                        _commuterPassStudentService.PurchaseTicketFace.OnNext(result.CardList.FirstOrDefault().CommuterPassInfo.TicketFace);
                        _commuterPassStudentService.ReservationStudentPassBusinessType.OnNext(CommuterPassStudentBusinessType.Reservation);
                    }
                }
            );

            // The next screen is chosen in GetReservationTicketInfoCompletedCallback, registered
            // after the background task.
            RegisterCallBack(GetReservationTicketInfoCompletedCallback);
        }
        /// <summary>
        /// 予約情報取得コールバック
        /// </summary>
        private void GetReservationTicketInfoCompletedCallback() {
            // The checks are ordered. A correctable student pass wins first, then a section
            // change, and everything else goes to purchase confirmation.
            if (this.ExistsReservationSchoolPassModifiable) {
                Transition<CommuterPassStudentInputSchoolInfoViewModel>();
                return;
            }
            if (ReservationChangeSectionFlag) {
                // A true TransferAccountFlg leads to bank account guidance; false, or missing
                // refund info, goes to section-change confirmation.
                if (RefundInfo?.Pass?.TransferAccountFlg == true) {
                    //同じ口座で払い戻しされない時
                    Transition<GuideRegisterBankAccountForReservationChangePassSectionViewModel>();
                    return;
                }
                Transition<Suica.ViewModel.ADSC_06.ReservationChangePassSectinConfimViewModel>();
                return;
            }


            // Remaining case: an ordinary reservation purchase goes to its confirmation screen.
            Transition<ConfirmPurchaseReservationCommuterPassViewModel>();
        }

        /// <summary>
        /// 予約キャンセル
        /// </summary>
        private async Task CancelReservationImpl() {
            // Sends the cancellation for the current card's IDm and CID inside the base class
            // background task.
            await this.ExecuteBackGroundTask(async (token) => {
                return await this._reservationCommuterPassService.CancelReservationAsync(
                    this.ReservationCardIDm,
                    this.ReservationCardCid
                    );
            });
            // After the cancellation, the registered callback returns to the main screen.
            await RegisterCallBack(CancelReservationCompletedCallback);
        }

        /// <summary>
        /// 予約キャンセル後コールバック
        /// </summary>
        private async Task CancelReservationCompletedCallback() {
            // Returning to the main screen is the only step after a cancellation.
            await GoMainImpl();
        }

        /// <summary>
        /// リンクボタン押下時
        /// </summary>
        /// <returns></returns>
        private async Task<Unit> FooterLinkButton_Click() {

            // キャンセル確認ダイアログを表示
            if (await ShowCancelDialog.Handle(Unit.Default)) {
                // 予約キャンセル実行
                await this.CancelReservationImpl();
            }

            // Unit.Default fits the ReactiveCommand<Unit, Unit> signature whether or not the user
            // confirmed; declining does nothing else.
            return Unit.Default;
        }

        /// <summary>
        /// 路線候補を整形してセットする
        /// </summary>
        private void SetRouteCandidates() {

            // These pass types show two sections, built from both route lists; every other type,
            // including CommuterPass and a null type, shows only the first route list.
            switch (this.CommuterPassType) {
                // StudentCommuterPass and the junior and high school commuter types also take this
                // branch, because each pairs a student section with a commuter section.
                case PassType.BulletPassDoubleSection:
                case PassType.CommuterPassDoubleSection:
                case PassType.GreenPassDoubleSection:
                case PassType.StudentBulletPassDoubleSection:
                case PassType.StudentCommuterPass:
                case PassType.StudentPassDoubleSection:
                case PassType.OffpeakCommuterPassDoubleSection:
                case PassType.JuniorHighSchoolStudentPassDoubleSection:
                case PassType.HighSchoolStudentPassDoubleSection:
                case PassType.JuniorHighSchoolStudentCommuterPass:
                case PassType.HighSchoolStudentCommuterPass:
                    // Start empty. Each type in the outer case list has an inner case that
                    // overwrites both.
                    string _passDisplayNameFirstSection = "";
                    string _passDisplayNameSecondSection = "";
                    // Labels per section for the double-section display. StudentPassDoubleSection and the
                    // student junior and high types repeat the same label for both sections; the
                    // rest pair a first-section label with 通勤 for the second, except
                    // the regular and off-peak double-section types, which use 通勤 for both.
                    switch (this.CommuterPassType) {
                        case PassType.CommuterPassDoubleSection:
                        case PassType.OffpeakCommuterPassDoubleSection:
                            _passDisplayNameFirstSection = "通勤";
                            _passDisplayNameSecondSection = "通勤";
                            break;
                        case PassType.GreenPassDoubleSection:
                            _passDisplayNameFirstSection = "グリーン";
                            _passDisplayNameSecondSection = "通勤";
                            break;
                        case PassType.BulletPassDoubleSection:
                            _passDisplayNameFirstSection = "新幹線";
                            _passDisplayNameSecondSection = "通勤";
                            break;
                        case PassType.StudentPassDoubleSection:
                            _passDisplayNameFirstSection = "通学（大学生）";
                            _passDisplayNameSecondSection = "通学（大学生）";
                            break;
                        case PassType.StudentBulletPassDoubleSection:
                            _passDisplayNameFirstSection = "新幹線通学";
                            _passDisplayNameSecondSection = "通学（大学生）";
                            break;
                        case PassType.StudentCommuterPass:
                            _passDisplayNameFirstSection = "通学（大学生）";
                            _passDisplayNameSecondSection = "通勤";
                            break;
                        case PassType.JuniorHighSchoolStudentPassDoubleSection:
                            _passDisplayNameFirstSection = "通学（中学生）";
                            _passDisplayNameSecondSection = "通学（中学生）";
                            break;
                        case PassType.HighSchoolStudentPassDoubleSection:
                            _passDisplayNameFirstSection = "通学（高校生）";
                            _passDisplayNameSecondSection = "通学（高校生）";
                            break;
                        case PassType.JuniorHighSchoolStudentCommuterPass:
                            _passDisplayNameFirstSection = "通学（中学生）";
                            _passDisplayNameSecondSection = "通勤";
                            break;
                        case PassType.HighSchoolStudentCommuterPass:
                            _passDisplayNameFirstSection = "通学（高校生）";
                            _passDisplayNameSecondSection = "通勤";
                            break;
                    }
                    // The primary label joins the first pair. For example, departure A and arrival
                    // B give A ⇔ B, and null names concatenate as empty, so a missing departure
                    // gives ⇔ B. The second pair is joined the same way.
                    RouteCandidates = new RouteCandidate(
                        this.CommuterPassType,
                        this.DepartureStationFormal + " ⇔ " + this.ArrivalStationFormal,
                        this.DepartureSpecialStationFormal,
                        this.ArrivalSpecialStationFormal,
                        this.RoutedStationSummaryDisplay,
                        Route.GetRoutesDoubleSection(this.ReservationRouteList, ReservationRouteListDoubleSection, _passDisplayNameFirstSection, _passDisplayNameSecondSection),
                        true,
                         false,
                         this.DepartureStationFormal2nd + " ⇔ " + this.ArrivalStationFormal2nd,
                         this.ReservationNonPurchaseFlag,
                         this.ReservationSchoolPassUnApprovedFlag,
                         this.ExistsReservationSchoolPassModifiable);
                    break;
                default:
                    // Holds zero or one list: a null first-section list gives an empty list to
                    // Route.GetRoutes.
                    var _list = new List<GetPassFareInfoResponse.RouteList>();
                    if (ReservationRouteList != null) {
                        _list.Add(ReservationRouteList);
                    }

                    // Unlike the double-section branch, no second-section label is built, and null
                    // is passed in its place.
                    RouteCandidates = new RouteCandidate(
                        this.CommuterPassType,
                        this.DepartureStationFormal + " ⇔ " + this.ArrivalStationFormal,
                        this.DepartureSpecialStationFormal,
                        this.ArrivalSpecialStationFormal,
                        this.RoutedStationSummaryDisplay,
                        Route.GetRoutes(_list),
                        true,
                         false,
                         null,
                         this.ReservationNonPurchaseFlag,
                         this.ReservationSchoolPassUnApprovedFlag,
                         this.ExistsReservationSchoolPassModifiable);

                    break;
            }

        }


    }
}
