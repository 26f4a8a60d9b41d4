/*
 * Backs the screen where a reserved commuter pass gets its validity period, fare and start date.
 * Most properties are read-only mirrors built with ToProperty from the reservation service's
 * streams, chiefly its ticket-face stream, and several are derived again with WhenAnyValue; every
 * subscription goes into _disposeBag. User choices flow the other way: period commands and offpeak
 * switches set SelectedFare and SelectedPeriod, whose setters push into the service's streams, and
 * the shown values come back through them. The next command either routes to an offpeak agreement
 * screen or fetches ticket info in the background, after which a registered callback picks the
 * next screen from the flags.
 */
using MFCCommonLibrary;
using MobileSuicaNGAPI.API.NAKHTK;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.ChangeCommuterPass;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.CommuterPassStudent;
using Suica.Model.Reservation;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;
using System;
using System.Globalization;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterTicketInfo;
using PassTypeKind = Suica.Model.CommuterPassPurchase.PassType;

namespace Suica.ViewModel
{
    /// <summary>
    /// 予約通勤定期券期間選択ビュー モデルです。
    /// </summary>
    public class ReservationCommuterPassSelectPeriodViewModel : SuicaBaseViewModel
    {
        #region インスタンス変数

        /// <summary>
        /// 予約通勤定期券サービス
        /// </summary>
        private readonly IReservationCommuterPassService _reservationCommuterPassService;

        /// <summary>
        /// 購入情報サービス
        /// </summary>
        private readonly ICommuterPassStateProvider _commuterTicketInfoService;

        /// <summary>
        /// Student pass service; it is touched only when a modifiable school pass reservation
        /// exists, and is then reinitialized and seeded from the fetched ticket info before moving
        /// to the school info screen.
        /// </summary>
        private readonly ICommuterPassStudentService _commuterPassStudentService;

        #endregion インスタンス変数

        #region プロパティ

        /// <summary>
        /// キャンセルボタンのコマンド定義
        /// </summary>
        public ReactiveCommand<Unit, Unit> CancelCommand { get; private set; }

        /// <summary>
        /// フッターボタンのコマンド定義
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

        #region プロパティ

        /// <summary>
        /// ヘッダーバックボタンのコマンド定義
        /// </summary>
        public ReactiveCommand<Unit, Unit> HeaderBackButton_Click { get; private set; }

        /// <summary>
        /// Runs Cmd_ShowDatePickerImpl, which only raises Cmd_ShowDatePicker_Interaction, so the
        /// view has to register a handler for that interaction to show the picker.
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_ShowDatePicker { get; private set; }

        /// <summary>
        /// Re-reads the regular fare for the period that is currently checked; IsOffpeak itself is
        /// not changed by this command.
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_SwitchOffpeak_OnToOff { get; private set; }

        /// <summary>
        /// Re-reads the offpeak fare for the period that is currently checked; IsOffpeak itself is
        /// not changed by this command.
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_SwitchOffpeak_OffToOn { get; private set; }

        /// <summary>
        /// Each of the three period commands sets the fare, the period and the exclusive radio
        /// flags in one step.
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_rbPassPeriodOneMonth_Click { get; private set; }

        public ReactiveCommand<Unit, Unit> Cmd_rbPassPeriodThreeMonth_Click { get; private set; }

        public ReactiveCommand<Unit, Unit> Cmd_rbPassPeriodSixMonth_Click { get; private set; }
        #endregion
 
        /// <summary>
        /// タブが切り替わった(何かをクリックした)際の切符イメージ情報
        /// </summary>
        public IObservable<GetPassFareInfoResponse.TicketFace> _reservationPassTicketFace
        {
            // Public property with a field-style name; it is the single source of the ticket-face
            // data, and most display properties below are projections of it.
            get { return _reservationCommuterPassService.ReservationPassTicketFace; }
        }

        /// <summary>
        /// ICカードＩＤｍ
        /// </summary>
        public string ReservationCardIDm
        {
            // Card IDm from the service's PassIDm stream; it is sent with the cancel call and the
            // ticket info request.
            get { return _reservationCardIDm.Value; }
        }

        private readonly ObservableAsPropertyHelper<string> _reservationCardIDm;

        /// <summary>
        /// 法人ＣＩＤ
        /// </summary>
        public string ReservationCardCid
        {
            // Sent together with ReservationCardIDm to the cancel call and the ticket info
            // request.
            get { return _reservationCardCid.Value; }
        }

        private readonly ObservableAsPropertyHelper<string> _reservationCardCid;

        /// <summary>
        /// 発駅名
        /// </summary>
        private string DepartureStation
        {
            // Private, but WhenAnyValue still observes it because ToProperty raises change
            // notifications for it; Section depends on it.
            get { return _departureStation.Value; }
        }

        private readonly ObservableAsPropertyHelper<string> _departureStation;

        /// <summary>
        /// 着駅名
        /// </summary>
        private string ArrivalStation
        {
            get { return _arrivalStation.Value; }
        }

        private readonly ObservableAsPropertyHelper<string> _arrivalStation;
        
               
        /// <summary>
        /// セクション利用開始の発駅名
        /// </summary>
        private string DepartureStation2nd
        {
            // Second-section names drive Section2 and IsVisibleSection2.
            get { return _departureStation2nd.Value; }
        }

        private readonly ObservableAsPropertyHelper<string> _departureStation2nd;

        /// <summary>
        /// セクション利用開始の着駅名
        /// </summary>
        private string ArrivalStation2nd
        {
            get { return _arrivalStation2nd.Value; }
        }

        private readonly ObservableAsPropertyHelper<string> _arrivalStation2nd;

        /// <summary>
        /// 経由する発着駅の列
        /// </summary>
        public virtual string ViaStations
        {
            get { return _viaStations.Value; }
        }

        private readonly ObservableAsPropertyHelper<string> _viaStations;

        /// <summary>
        /// 駅変更フラグ
        /// </summary>
        public bool ReservationChangeSectionFlag
        {
            // Decides at the end of the next step whether the flow goes to the change-section
            // screens rather than the purchase confirmation.
            get { return _reservationChangeSectionFlag.Value; }
        }

        private readonly ObservableAsPropertyHelper<bool> _reservationChangeSectionFlag;
        
        /// <summary>
        /// 全て選択されたかどうか。
        /// </summary>
        public bool AllSelect
        {
            // True only when fare, period and start date all have values.
            get { return _allSelect.Value; }
        }

        private readonly ObservableAsPropertyHelper<bool> _allSelect;

        /// <summary>
        /// 用途開始分区間表示文
        /// </summary>
        public string Section
        {
            get { return _section.Value; }
        }

        private readonly ObservableAsPropertyHelper<string> _section;

        /// <summary>
        /// セクション利用開始分区間表示文
        /// </summary>
        public string Section2
        {
            get { return _section2.Value; }
        }

        private readonly ObservableAsPropertyHelper<string> _section2;
        
        /// <summary>
        /// セクション利用開始分の駅区間
        /// </summary>
        public bool IsVisibleSection2
        {
            get { return _isVisibleSection2.Value; }
        }

        private readonly ObservableAsPropertyHelper<bool> _isVisibleSection2;

        /// <summary>
        /// 特別措置区間テキスト
        /// </summary>
        public string SpecialSectionText
        {
            get { return _specialSectionText.Value; }
        }

        private readonly ObservableAsPropertyHelper<string> _specialSectionText;

        /// <summary>
        /// 特別措置区間表示フラグ
        /// </summary>
        public bool IsVisibleSpecialSection
        {
            get { return _isVisibleSpecialSection.Value; }
        }

        private readonly ObservableAsPropertyHelper<bool> _isVisibleSpecialSection;

        /// <summary>
        /// 確認チェックフラグ
        /// </summary>
        public bool TransitionConfirmationFlag
        {
            get { return _transitionConfirmationFlag.Value; }
        }

        private readonly ObservableAsPropertyHelper<bool> _transitionConfirmationFlag;
        
        /// <summary>
        /// 補正日数
        /// </summary>
        public int? AdjustmentDayCount
        {
            // Read by the header back button: only a value of exactly 0 clears the period or start
            // date; null never matches.
            get { return _adjustmentDayCount.Value; }
        }

        private readonly ObservableAsPropertyHelper<int?> _adjustmentDayCount;

        /// <summary>
        /// 利用開始日候補日付最初
        /// </summary>
        public DateTime? UsingDateCandidateStart
        {
            // First element of the service's start date candidates, or the element type's default
            // when there are none.
            get { return _reservationCommuterPassService.UsingStartDateCandidates.FirstOrDefault(); }
        }

        /// <summary>
        /// 利用開始日候補日付最後
        /// </summary>
        public DateTime? UsingDateCandidateEnd
        {
            // Last element of the same candidate list, or the default when it is empty.
            get { return _reservationCommuterPassService.UsingStartDateCandidates.LastOrDefault(); }
        }

        /// <summary>
        /// 一か月定期表示選択可能フラグ
        /// </summary>
        public bool CanSelectOneMonth
        {
            // True when any fare entry has term "1"; the three regular flags differ only in the
            // term string they look for.
            get { return _reservationCommuterPassService.Fares.Any(fare => fare.TermOfValidity == "1"); }
        }

        /// <summary>
        /// 三か月定期表示選択可能フラグ
        /// </summary>
        public bool CanSelectThreeMonth
        {
            get { return _reservationCommuterPassService.Fares.Any(fare => fare.TermOfValidity == "3"); }
        }

        /// <summary>
        /// 六か月定期表示選択可能フラグ
        /// </summary>
        public bool CanSelectSixMonth
        {
            get { return _reservationCommuterPassService.Fares.Any(fare => fare.TermOfValidity == "6"); }
        }

        /// <summary>
        /// 一か月定期表示選択オフ可能フラグ
        /// </summary>
        public bool CanSelectOffpeakOneMonth
        {
            // Same test as CanSelectOneMonth, but over the offpeak fare candidates instead of the
            // regular fares.
            get { return _reservationCommuterPassService.OffpeakFareListCandidates.Any(fare => fare.TermOfValidity == "1"); }
        }

        /// <summary>
        /// 三か月定期表示選択オフ可能フラグ
        /// </summary>
        public bool CanSelectOffpeakThreeMonth
        {
            get { return _reservationCommuterPassService.OffpeakFareListCandidates.Any(fare => fare.TermOfValidity == "3"); }
        }

        /// <summary>
        /// 六か月定期表示選択オフ可能フラグ
        /// </summary>
        public bool CanSelectOffpeakSixMonth
        {
            get { return _reservationCommuterPassService.OffpeakFareListCandidates.Any(fare => fare.TermOfValidity == "6"); }
        }

        /// <summary>
        /// 精算情報
        /// </summary>
        private GetPurchaseRefundPassInfoResponse.RefundInfo RefundInfo
        {
            // Refund info from the service; its Pass.TransferAccountFlg picks the bank account
            // guide screen when a section is changed.
            get { return _refundInfo.Value; }
        }

        private readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.RefundInfo> _refundInfo;

        /// <summary>
        /// 乗継ボタン表示フラグ
        /// </summary>
        public bool TransitionTreatFlag
        {
            // Passed on to the ticket info request together with ReservationChangeSectionFlag.
            get { return _transitionTreatFlag.Value; }
        }

        private readonly ObservableAsPropertyHelper<bool> _transitionTreatFlag;

        /// <summary>
        /// 中高生予約済通勤定期券有無
        /// </summary>
        public bool ExistsReservationSchoolPassModifiable
        {
            // When true, the next step seeds the student pass service and moves to the school info
            // screen before any other branch is checked.
            get { return _existsReservationSchoolPassModifiable.Value; }
        }
        
        private readonly ObservableAsPropertyHelper<bool> _existsReservationSchoolPassModifiable;

        /// <summary>
        /// 中高生予約済通勤定期券申請有無
        /// </summary>
        public bool ReservationSchoolPassUnApprovedFlag
        {
            get { return _reservationSchoolPassUnApprovedFlag.Value; }
        }

        private readonly ObservableAsPropertyHelper<bool> _reservationSchoolPassUnApprovedFlag;

        #endregion プロパティ

        #region 予約通勤定期券期間選択を使う処理

        /// <summary>
        /// 期間に合ったFareを選択するメソッド。
        /// </summary>
        /// <param name="termOfValidity">選択の期間</param>
        /// <returns></returns>
        public int GetFare(string termOfValidity)
        {
            // Skips entries whose Fare is null, then takes the first with an equal term. If the
            // service or its list is null, or nothing matches, the ?? falls through to shortcut,
            // which throws. Example: terms "1" with 10000 and "3" with null: GetFare("1") gives
            // 10000, GetFare("3") throws ArgumentException.
            return _reservationCommuterPassService?.Fares?.Where(fare
                => fare.Fare != null).FirstOrDefault(fare
                => string.Compare(fare.TermOfValidity, termOfValidity) == 0)?.Fare ?? shortcut();

            // Returns int only so it can stand on the right of ??; it never returns, it logs the
            // term and throws.
            int shortcut()
            {
                Logger.Debug("Invalid parameter. (termOfValidity:" + termOfValidity + ")");
                throw new ArgumentException("termOfValidity");
            }
        }

        /// <summary>
        /// 期間に合ったOffpeakFareを選択するメソッド。
        /// </summary>
        /// <param name="termOfValidity">選択の期間</param>
        /// <returns></returns>
        public int GetOffpeakFare(string termOfValidity)
        {
            // Same lookup as GetFare over OffpeakFareListCandidates, so a period with no usable
            // offpeak fare throws from the caller's command.
            return _reservationCommuterPassService?.OffpeakFareListCandidates?.Where(fare
                => fare.Fare != null).FirstOrDefault(fare
                => string.Compare(fare.TermOfValidity, termOfValidity) == 0)?.Fare ?? shortcut();

            int shortcut()
            {
                Logger.Debug("Invalid parameter. (termOfValidity:" + termOfValidity + ")");
                throw new ArgumentException("termOfValidity");
            }
        }

        /// <summary>
        /// 日付選択ポップアップを表示します。
        /// </summary>
        public Interaction<Unit, Unit> Cmd_ShowDatePicker_Interaction = new Interaction<Unit, Unit>();

        /// <summary>
        /// Awaits the interaction until the view's handler finishes; the Unit result is discarded.
        /// </summary>
        private async Task Cmd_ShowDatePickerImpl()
        {
            await Cmd_ShowDatePicker_Interaction.Handle(Unit.Default);
        }

        /// <summary>
        /// 有効期限
        /// </summary>
        public int? SelectedPeriod
        {
            // The getter reads the value mirrored back from the service, so it changes only once
            // the service's Period stream emits what the setter pushed.
            get { return _selectedPeriod.Value; }
            set
            {
                // Does not touch _selectedPeriod directly; the value returns through the
                // ToProperty subscription on the same stream.
                _reservationCommuterPassService.Period.OnNext(value);
                this.RaisePropertyChanged();
            }
        }

        private ObservableAsPropertyHelper<int?> _selectedPeriod;

        /// <summary>
        /// 運賃
        /// </summary>
        public int? SelectedFare
        {
            get { return _selectedFare.Value; }
            set
            {
                // The fare goes to the service first; SelectedFare reflects it when the Fare
                // stream emits back.
                _reservationCommuterPassService.Fare.OnNext(value);
                this.RaisePropertyChanged();
            }
        }

        private ObservableAsPropertyHelper<int?> _selectedFare;

        /// <summary>
        /// 利用開始日
        /// </summary>
        public DateTime? UsingStartDate
        {
            get { return _usingStartDate.Value; }
            set
            {
                // Setting null here is how the back button clears the start date, through the
                // service stream rather than this setter.
                _reservationCommuterPassService.UsingStartDate.OnNext(value);
                this.RaisePropertyChanged();
            }
        }

        private ObservableAsPropertyHelper<DateTime?> _usingStartDate;

        /// <summary>
        /// 定期券種別名称
        /// </summary>
        public string PassTypeString
        {
            get { return _passTypeString.Value; }
        }

        private readonly ObservableAsPropertyHelper<string> _passTypeString;

        /// <summary>
        /// 定期券種別（定期券発売API）
        /// </summary>
        public PassType? PassType
        {
            // Kept even when conversion gives null, unlike PassTypeString, which skips nulls; the
            // back button passes this value to the student pass check.
            get { return _passType.Value; }
        }

        private readonly ObservableAsPropertyHelper<PassType?> _passType;

        protected DateTime PassStartDateBody { get; set; }

        /// <summary>
        /// 予約通勤定期券の利用開始日
        /// </summary>
        public string PassStartDate
        {
            get { return _passStartDate.Value; }
        }

        private readonly ObservableAsPropertyHelper<string> _passStartDate;

        private bool _oneMonthChecked;

        /// <summary>
        /// The three period flags are set together by the period commands so that at most one is
        /// true there; the offpeak switches read them in the order one, three, six.
        /// </summary>
        public bool OneMonthChecked
        {
            get { return _oneMonthChecked; }
            set
            {
                this.RaiseAndSetIfChanged(ref _oneMonthChecked, value);
            }
        }

        private bool _threeMonthChecked;

        public bool ThreeMonthChecked
        {
            get { return _threeMonthChecked; }
            set
            {
                this.RaiseAndSetIfChanged(ref _threeMonthChecked, value);
            }
        }

        private bool _sixMonthChecked;

        public bool SixMonthChecked
        {
            get { return _sixMonthChecked; }
            set
            {
                this.RaiseAndSetIfChanged(ref _sixMonthChecked, value);
            }
        }
        #region オフピーク

        public bool CanDisplayOffpeak
        {
            get { return _canDisplayOffpeak.Value; }
        }
        private readonly ObservableAsPropertyHelper<bool> _canDisplayOffpeak;

        public bool CanSwitchOffpeak
        {
            get { return _canSwitchOffpeak.Value; }
        }
        private readonly ObservableAsPropertyHelper<bool> _canSwitchOffpeak;

        private bool _isOffpeak;
        /// <summary>
        /// Chooses between offpeak and regular fares in the period commands, and together with
        /// CanDisplayOffpeak sends the next step to the offpeak agreement screen.
        /// </summary>
        public bool IsOffpeak
        {
            get { return _isOffpeak; }
            set
            {
                this.RaiseAndSetIfChanged(ref _isOffpeak, value);
            }
        }

        /// <summary>
        /// JRオフピーク料金
        /// </summary>
        public bool IsVisibleJrOffpeak
        {
            // True only when both the JR offpeak text and its note are non-empty, so a text
            // without a note stays hidden.
            get { return _isVisibleJrOffpeak.Value; }
        }

        private readonly ObservableAsPropertyHelper<bool> _isVisibleJrOffpeak;

        /// <summary>
        /// JRオフピーク料金文言
        /// </summary>
        public string JROffpeak
        {
            get
            {
                return _jROffpeak.Value;
            }
        }

        private readonly ObservableAsPropertyHelper<string> _jROffpeak;

        /// <summary>
        /// JRオフピーク料金備考文言
        /// </summary>
        public string JROffpeakInfo
        {
            get
            {
                return _jROffpeakInfo.Value;
            }
        }

        private readonly ObservableAsPropertyHelper<string> _jROffpeakInfo;

        /// <summary>
        /// 私鉄1オフピーク料金
        /// </summary>
        public bool IsVisibleSyasen1Offpeak
        {
            get { return _isVisibleSyasen1Offpeak.Value; }
        }

        private readonly ObservableAsPropertyHelper<bool> _isVisibleSyasen1Offpeak;

        /// <summary>
        /// 私鉄1オフピーク料金文言
        /// </summary>
        public string Syasen1Offpeak
        {
            get
            {
                return _syasen1Offpeak.Value;
            }
        }

        private readonly ObservableAsPropertyHelper<string> _syasen1Offpeak;

        /// <summary>
        /// 私鉄1オフピーク料金備考文言
        /// </summary>
        public string Syasen1OffpeakInfo
        {
            get
            {
                return _syasen1OffpeakInfo.Value;
            }
        }

        private readonly ObservableAsPropertyHelper<string> _syasen1OffpeakInfo;

        /// <summary>
        /// 私鉄2オフピーク料金
        /// </summary>
        public bool IsVisibleSyasen2Offpeak
        {
            get { return _isVisibleSyasen2Offpeak.Value; }
        }

        private readonly ObservableAsPropertyHelper<bool> _isVisibleSyasen2Offpeak;

        /// <summary>
        /// 私鉄2オフピーク料金文言
        /// </summary>
        public string Syasen2Offpeak
        {
            get
            {
                return _syasen2Offpeak.Value;
            }
        }

        private readonly ObservableAsPropertyHelper<string> _syasen2Offpeak;

        /// <summary>
        /// 私鉄2オフピーク料金備考文言
        /// </summary>
        public string Syasen2OffpeakInfo
        {
            get
            {
                return _syasen2OffpeakInfo.Value;
            }
        }

        private readonly ObservableAsPropertyHelper<string> _syasen2OffpeakInfo;

        /// <summary>
        /// オフピークボタン表示フラグ
        /// </summary>
        public bool IsVisibleOffpeakSetting
        {
            // True only for the four regular and offpeak commuter pass types, single or double
            // section.
            get { return _isVisibleOffpeakSetting.Value; }
        }

        private readonly ObservableAsPropertyHelper<bool> _isVisibleOffpeakSetting;

        #endregion

        /// <summary>
        /// 利用開始日を選択可能かどうか。
        /// </summary>
        public virtual bool CanSelectUsingStartDate
        {
            // Combines the service flag with a non-empty candidate list.
            get { return _canSelectUsingStartDate.Value; }
        }

        private readonly ObservableAsPropertyHelper<bool> _canSelectUsingStartDate;

        public object GoNext { get; set; }

        #endregion プロパティ

        #region コンストラクタ

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="backgroundTaskService">バックグラウンドタスクサービスです。</param>
        /// <param name="appStateService">アプリケーション状態サービスです。</param>
        /// <param name="reservationCommuterPassService">予約通勤定期券サービスです。</param>
        public ReservationCommuterPassSelectPeriodViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IReservationCommuterPassService reservationCommuterPassService,
            ITextResourceProvider textResourceProvider,
            ICommuterPassStateProvider commuterTicketInfoService,
            ICommuterPassStudentService commuterPassStudentService
            ) : base(backgroundTaskService, appStateService)
        {
            // The services must be stored before any stream is built, because
            // _reservationPassTicketFace reads _reservationCommuterPassService and would otherwise
            // hit a null reference.
            _reservationCommuterPassService = reservationCommuterPassService;
            _commuterTicketInfoService = commuterTicketInfoService;

            _commuterPassStudentService = commuterPassStudentService;

            // 「キャンセル」ボタンが押下された場合。
            CancelCommand
                = CreateMSAsyncCommand(
                    this.CancelReservationImpl
                    );

            // 「次へ」ボタンが押下された場合。
            FooterButton_Click
                = CreateMSAsyncCommand(
                    this.GetReservationTicketInfoImpl
                    );

            // The back button uses the synchronous command helper because its handler only pushes
            // nulls into service streams.
            HeaderBackButton_Click
                = CreateMSCommand(
                    this.HeaderBackButton_ClickImpl
                    );

            Cmd_ShowDatePicker = CreateMSAsyncCommand(
                Cmd_ShowDatePickerImpl
                );

            // Period radio buttons; each handler picks the fare before anything else, so a failed
            // lookup leaves the period and check flags unchanged.
            Cmd_rbPassPeriodOneMonth_Click = CreateMSCommand(
                Cmd_rbPassPeriodOneMonth_ClickImpl
                );

            Cmd_rbPassPeriodThreeMonth_Click = CreateMSCommand(
                Cmd_rbPassPeriodThreeMonth_ClickImpl
                );

            Cmd_rbPassPeriodSixMonth_Click = CreateMSCommand(
                Cmd_rbPassPeriodSixMonth_ClickImpl
                );

            // The offpeak switch pair re-prices the checked period; with no period checked neither
            // command does anything.
            Cmd_SwitchOffpeak_OffToOn = CreateMSCommand(
                Cmd_SwitchOffpeak_OffToOnImpl
            );

            Cmd_SwitchOffpeak_OnToOff = CreateMSCommand(
                Cmd_SwitchOffpeak_OnToOffImpl
            );

            // First-section station names; each ticket-face emission updates them, and Section
            // recombines them.
            _departureStation
                = _reservationPassTicketFace
                .Select(route => route.DepartureStationName1)
                .ToProperty(this, vm => vm.DepartureStation)
                .DisposeWith(_disposeBag);

            _arrivalStation
                = _reservationPassTicketFace
                .Select(route => route.ArrivalStationName1)
                .ToProperty(this, vm => vm.ArrivalStation)
                .DisposeWith(_disposeBag);


            // Joins the two names with " ⇔ ", e.g. "A" and "B" give "A ⇔ B"; null names
            // concatenate as empty, giving " ⇔ " before data arrives.
            _section
                = this.WhenAnyValue(
                    vm => vm.DepartureStation,
                    vm => vm.ArrivalStation,
                    (dep, arr) => dep + " ⇔ " + arr)
                .ToProperty(this, vm => vm.Section)
                .DisposeWith(_disposeBag);
                
            // Second-section names, empty when the pass has a single section.
            _departureStation2nd = _reservationPassTicketFace
                .Select(route => route.DepartureStationName2)
                .ToProperty(this, vm => vm.DepartureStation2nd)
                .DisposeWith(_disposeBag);

            _arrivalStation2nd = _reservationPassTicketFace
                .Select(route => route.ArrivalStationName2)
                .ToProperty(this, vm => vm.ArrivalStation2nd)
                .DisposeWith(_disposeBag);

            _section2
                = this.WhenAnyValue(
                    vm => vm.DepartureStation2nd,
                    vm => vm.ArrivalStation2nd,
                    (dep, arr) => dep + " ⇔ " + arr)
                .ToProperty(this, vm => vm.Section2)
                .DisposeWith(_disposeBag);

            // True only when both second-section names are non-empty, so the " ⇔ " that Section2
            // builds from blanks is hidden.
            _isVisibleSection2
                = this.WhenAnyValue(
                    vm => vm.DepartureStation2nd,
                    vm => vm.ArrivalStation2nd,
                    (dep, arr) => !string.IsNullOrEmpty(dep) && !string.IsNullOrEmpty(arr))
                .ToProperty(this, vm => vm.IsVisibleSection2)
                .DisposeWith(_disposeBag);

            // Puts each via station on its own line and appends " 経由"; ["X", "Y"] gives "X\nY 経由",
            // and an empty list gives an empty string.
            _viaStations
                = _reservationPassTicketFace
                    .Select(route => route.RoutedStationSummaryDisplay)
                    .Select(
                        station => station.Any()
                                   ? String.Join("\n", station) + " 経由"
                                   : string.Empty)
                    .ToProperty(this, vm => vm.ViaStations)
                    .DisposeWith(_disposeBag);

            _viaStations
                = _reservationPassTicketFace
                    .Select(route => route.RoutedStationSummaryDisplay)
                    .Select(
                        station => station.Any()
                                   ? string.Join("\n", station) + " 経由"
                                   : string.Empty)
                    .ToProperty(this, vm => vm.ViaStations)
                    .DisposeWith(_disposeBag);

            // Null conversions are filtered out, so the previous display name stays when a ticket
            // face has no known pass type.
            _passTypeString
                = _reservationPassTicketFace
                    .Select(c => (c?.PassType).ConvertCommuterPassType())
                    .Where(x => x != null)
                    .Select(x => x.Value.GetDisplayName(textResourceProvider))
                    .ToProperty(this, vm => vm.PassTypeString)
                    .DisposeWith(_disposeBag);

            _passType
                = _reservationPassTicketFace
                .Select(c => (c?.PassType).ConvertCommuterPassType())
                .ToProperty(this, vm => vm.PassType)
                .DisposeWith(_disposeBag);

            // The candidate list is read only when the flag emits, so a later change to the
            // candidates alone does not update this value.
            _canSelectUsingStartDate = _reservationCommuterPassService.SelectDateOperationFlag.Select(
                (canSelect => canSelect && _reservationCommuterPassService.UsingStartDateCandidates?.Any() == true)
            ).ToProperty(
                this,
                vm => vm.CanSelectUsingStartDate
            ).DisposeWith(_disposeBag);

            // These three mirrors close the loop for the SelectedFare, SelectedPeriod and
            // UsingStartDate setters, which write to the same service streams.
            _selectedFare = _reservationCommuterPassService.Fare
                .ToProperty(
                    this,
                    vm => vm.SelectedFare
                ).DisposeWith(_disposeBag);

            _selectedPeriod = _reservationCommuterPassService.Period
                .ToProperty(
                    this,
                    vm => vm.SelectedPeriod
                ).DisposeWith(_disposeBag);

            _usingStartDate = _reservationCommuterPassService.UsingStartDate
                .ToProperty(
                    this,
                    vm => vm.UsingStartDate
                ).DisposeWith(_disposeBag);


            _reservationCardIDm
                = _reservationCommuterPassService.PassIDm
                .ToProperty(this, vm => vm.ReservationCardIDm)
                .DisposeWith(_disposeBag);

            _reservationCardCid
                = _reservationCommuterPassService.PassCid
                .ToProperty(this, vm => vm.ReservationCardCid)
                .DisposeWith(_disposeBag);

            _reservationChangeSectionFlag
                = _reservationCommuterPassService.ReservationChangeSectionFlag
                .ToProperty(this, vm => vm.ReservationChangeSectionFlag)
                .DisposeWith(_disposeBag);

            // Example: fare 12000, period 3 and no start date give false; setting the date makes
            // it true.
            _allSelect =
                this.WhenAnyValue(
                    vm => vm.SelectedFare,
                    vm => vm.SelectedPeriod,
                    vm => vm.UsingStartDate,
                    (fare, period, date) => fare.HasValue && period.HasValue && date.HasValue
                ).ToProperty(this, x => x.AllSelect)
                .DisposeWith(_disposeBag);

            _refundInfo
                = _reservationCommuterPassService.RefundInfo
                .ToProperty(this, vm => vm.RefundInfo)
                .DisposeWith(_disposeBag);

            _transitionTreatFlag
                = _reservationCommuterPassService.TransitionTreatFlag
                .ToProperty(this, vm => vm.TransitionTreatFlag)
                .DisposeWith(_disposeBag);

            // Green types give the green usage section, the four bullet train types give the
            // bullet train section, and every other type gives an empty string.
            _specialSectionText
                = _reservationPassTicketFace
                .Select(route =>
                {
                    var passType = (route?.PassType).ConvertCommuterPassType();

                    if (passType == PassTypeKind.GreenPass ||
                    passType == PassTypeKind.GreenPassDoubleSection)
                    {
                        return "グリーン定期券利用区間：" + route.SpecialSectionDepartureStationName + " ⇔ " + route.SpecialSectionArrivalStationName;
                    }

                    if (passType == PassTypeKind.BulletPass ||
                    passType == PassTypeKind.StudentBulletPass ||
                    passType == PassTypeKind.BulletPassDoubleSection ||
                    passType == PassTypeKind.StudentBulletPassDoubleSection)
                    {
                        return "新幹線定期券利用区間：" + route.SpecialSectionDepartureStationName + " ⇔ " + route.SpecialSectionArrivalStationName;
                    }

                    return "";
                })
                .ToProperty(this, vm => vm.SpecialSectionText)
                .DisposeWith(_disposeBag);

            // True for exactly the six types that get text in SpecialSectionText; a type added to
            // one list needs adding to the other.
            _isVisibleSpecialSection
                = _reservationPassTicketFace
                .Select(route => 
                    {
                        var passType = (route?.PassType).ConvertCommuterPassType();

                        if (passType == PassTypeKind.GreenPass ||
                        passType == PassTypeKind.GreenPassDoubleSection ||
                        passType == PassTypeKind.BulletPass ||
                        passType == PassTypeKind.StudentBulletPass ||
                        passType == PassTypeKind.BulletPassDoubleSection ||
                        passType == PassTypeKind.StudentBulletPassDoubleSection)
                        {
                            return true;
                        }
                        return false;
                    })
                .ToProperty(this, vm => vm.IsVisibleSpecialSection)
                .DisposeWith(_disposeBag);

            _transitionConfirmationFlag
                = _reservationCommuterPassService.TransitionConfirmationFlag
                .ToProperty(this, vm => vm.TransitionConfirmationFlag)
                .DisposeWith(_disposeBag);

            // Taken straight from each ticket face; no default is applied.
            _adjustmentDayCount
                = _reservationPassTicketFace
                .Select(ticektFace => ticektFace.AdjustmentDayCount)
                .ToProperty(this, vm => vm.AdjustmentDayCount)
                .DisposeWith(_disposeBag);

            // Formats year, month, day and the Japanese short weekday, so a Monday ends with
            // "（月）". With no date every field is empty and the frame text remains, not an empty
            // string.
            _passStartDate
                = this.WhenAnyValue(x => x.UsingStartDate)
                .Select((date) =>
                {
                    var dateString = string.Format(
                        "{0} 年 {1} 月 {2} 日（{3}）",
                        date?.Year.ToString() ?? "",
                        date?.Month.ToString(),
                        date?.Day.ToString(),
                        date?.ToString("ddd", new CultureInfo(@"ja-JP"))
                        );
                    return dateString ?? "";
                })
                .ToProperty(this, x => x.PassStartDate)
                .DisposeWith(_disposeBag);

            // CanDisplayOffpeak and CanSwitchOffpeak come from two separate service flags.
            _canDisplayOffpeak = _reservationCommuterPassService.OffpeakDisplayFlg
                .ToProperty(
                    this,
                    x => x.CanDisplayOffpeak
                )
                .DisposeWith(_disposeBag);

            _canSwitchOffpeak = _reservationCommuterPassService.OffpeakFlg
                .ToProperty(
                    this,
                    x => x.CanSwitchOffpeak
                )
                .DisposeWith(_disposeBag);

            // Raw JR offpeak text, or null when the info itself is null.
            _jROffpeak = _reservationCommuterPassService.OffpeakInfo?
                .Select(
                    (info) =>
                    {
                        return info?.JROffpeak;
                    })
                .ToProperty(this, x => x.JROffpeak)
                .DisposeWith(_disposeBag);

            _jROffpeakInfo = _reservationCommuterPassService.OffpeakInfo?
                .Select(
                    (info) =>
                    {
                        // Prefixes a non-empty note with "："; "abc" gives "：abc", while null or ""
                        // gives an empty string.
                        return info?.JROffpeakInfo != null && info?.JROffpeakInfo != "" ? "：" + info.JROffpeakInfo : "";
                    })
                .ToProperty(this, x => x.JROffpeakInfo)
                .DisposeWith(_disposeBag);

            _isVisibleJrOffpeak
                = this.WhenAnyValue(
                    vm => vm.JROffpeak,
                    vm => vm.JROffpeakInfo,
                    (jr, jrInfo) => { return !string.IsNullOrEmpty(jr) && !string.IsNullOrEmpty(jrInfo); })
                .ToProperty(this, vm => vm.IsVisibleJrOffpeak)
                .DisposeWith(_disposeBag);

            // Same label, note and visibility pattern as the JR offpeak values, for the first
            // private railway.
            _syasen1Offpeak = _reservationCommuterPassService.OffpeakInfo?
                .Select(
                    (info) =>
                    {
                        return info?.Syasen1Offpeak;
                    })
                .ToProperty(this, x => x.Syasen1Offpeak)
                .DisposeWith(_disposeBag);

            _syasen1OffpeakInfo = _reservationCommuterPassService.OffpeakInfo?
                .Select(
                    (info) =>
                    {
                        return info?.Syasen1OffpeakInfo != null && info?.Syasen1OffpeakInfo != "" ? "：" + info.Syasen1OffpeakInfo : "";
                    })
                .ToProperty(this, x => x.Syasen1OffpeakInfo)
                .DisposeWith(_disposeBag);

            _isVisibleSyasen1Offpeak
                = this.WhenAnyValue(
                    vm => vm.Syasen1Offpeak,
                    vm => vm.Syasen1OffpeakInfo,
                    (syasen1, syasen1Info) => { return !string.IsNullOrEmpty(syasen1) && !string.IsNullOrEmpty(syasen1Info); })
                .ToProperty(this, vm => vm.IsVisibleSyasen1Offpeak)
                .DisposeWith(_disposeBag);

            // Same pattern again for the second private railway.
            _syasen2Offpeak = _reservationCommuterPassService.OffpeakInfo?
                .Select(
                    (info) =>
                    {
                        return info?.Syasen2Offpeak;
                    })
                .ToProperty(this, x => x.Syasen2Offpeak)
                .DisposeWith(_disposeBag);

            _syasen2OffpeakInfo = _reservationCommuterPassService.OffpeakInfo?
                .Select(
                    (info) =>
                    {
                        return info?.Syasen2OffpeakInfo != null && info?.Syasen2OffpeakInfo != "" ? "：" + info.Syasen2OffpeakInfo : "";
                    })
                .ToProperty(this, x => x.Syasen2OffpeakInfo)
                .DisposeWith(_disposeBag);

            _isVisibleSyasen2Offpeak
                = this.WhenAnyValue(
                    vm => vm.Syasen2Offpeak,
                    vm => vm.Syasen2OffpeakInfo,
                    (syasen2, syasen2Info) => { return !string.IsNullOrEmpty(syasen2) && !string.IsNullOrEmpty(syasen2Info); })
                .ToProperty(this, vm => vm.IsVisibleSyasen2Offpeak)
                .DisposeWith(_disposeBag);

            _isVisibleOffpeakSetting
                = _reservationPassTicketFace
                .Select(route =>
                {
                    // Any other type, or a ticket face without a convertible type, hides the
                    // offpeak setting.
                    switch ((route?.PassType).ConvertCommuterPassType())
                    {
                        case PassTypeKind.CommuterPass:
                        case PassTypeKind.OffpeakCommuterPass:
                        case PassTypeKind.CommuterPassDoubleSection:
                        case PassTypeKind.OffpeakCommuterPassDoubleSection:
                            return true;
                        default:
                            return false;
                    }
                })
                .ToProperty(this, vm => vm.IsVisibleOffpeakSetting)
                .DisposeWith(_disposeBag);


            // Both school pass flags come from the commuter pass state provider rather than the
            // reservation service.
            _reservationSchoolPassUnApprovedFlag 
                = _commuterTicketInfoService.ExistsReservationSchoolPassUnApproved
                .ToProperty(this, vm => vm.ReservationSchoolPassUnApprovedFlag)
                .DisposeWith(_disposeBag);

            _existsReservationSchoolPassModifiable
                = commuterTicketInfoService.ExistsReservationSchoolPassModifiable
                    .ToProperty(this, x => x.ExistsReservationSchoolPassModifiable)
                    .DisposeWith(_disposeBag);

        }

        /// <summary>
        /// Keeps the checked period and switches its fare to the offpeak price; the period is set
        /// again with the same value.
        /// </summary>
        private void Cmd_SwitchOffpeak_OffToOnImpl()
        {
            if (OneMonthChecked)
            {
                this.SelectedFare = GetOffpeakFare("1");
                this.SelectedPeriod = 1;
            }
            else if (ThreeMonthChecked)
            {
                this.SelectedFare = GetOffpeakFare("3");
                this.SelectedPeriod = 3;
            }
            else if (SixMonthChecked)
            {
                this.SelectedFare = GetOffpeakFare("6");
                this.SelectedPeriod = 6;
            }
        }

        /// <summary>
        /// Inverse of the switch above: re-reads the regular fare for the checked period.
        /// </summary>
        private void Cmd_SwitchOffpeak_OnToOffImpl()
        {
            if (OneMonthChecked)
            {
                this.SelectedFare = GetFare("1");
                this.SelectedPeriod = 1;
            }
            else if (ThreeMonthChecked)
            {
                this.SelectedFare = GetFare("3");
                this.SelectedPeriod = 3;
            }
            else if (SixMonthChecked)
            {
                this.SelectedFare = GetFare("6");
                this.SelectedPeriod = 6;
            }
        }

        /// <summary>
        /// Fare is resolved first, then the period, then the flags that make one month the only
        /// checked period.
        /// </summary>
        private void Cmd_rbPassPeriodOneMonth_ClickImpl()
        {
            if (IsOffpeak)
            {
                this.SelectedFare = GetOffpeakFare("1");
            }
            else
            {
                this.SelectedFare = GetFare("1");
            }
            this.SelectedPeriod = 1;
            this.OneMonthChecked = true;
            this.ThreeMonthChecked = false;
            this.SixMonthChecked = false;
        }

        /// <summary>
        /// Same steps as the one-month handler for term "3".
        /// </summary>
        private void Cmd_rbPassPeriodThreeMonth_ClickImpl()
        {
            if (IsOffpeak)
            {
                this.SelectedFare = GetOffpeakFare("3");
            }
            else
            {
                this.SelectedFare = GetFare("3");
            }
            this.SelectedPeriod = 3;
            this.OneMonthChecked = false;
            this.ThreeMonthChecked = true;
            this.SixMonthChecked = false;
        }

        /// <summary>
        /// Same steps for term "6".
        /// </summary>
        private void Cmd_rbPassPeriodSixMonth_ClickImpl()
        {
            if (IsOffpeak)
            {
                this.SelectedFare = GetOffpeakFare("6");
            }
            else
            {
                this.SelectedFare = GetFare("6");
            }
            this.SelectedPeriod = 6;
            this.OneMonthChecked = false;
            this.ThreeMonthChecked = false;
            this.SixMonthChecked = true;
        }

        /// <summary>
        /// キャンセルボタン押下でメインの画面に遷移します。
        /// </summary>
        /// <returns></returns>
        private async Task CancelReservationImpl()
        {
            // Cancels the reservation in the background for the current card IDm and CID.
            await ExecuteBackGroundTask(
                async (token) =>
                {
                    return await
                    this._reservationCommuterPassService.CancelReservationAsync(ReservationCardIDm, ReservationCardCid);
                }, ""
                );

            // バックグラウンドタスクで実行したい後処理コールバック用処理を登録
            await RegisterCallBack(
                CancelReservationCompletedCallback,
                nameof(CancelReservationImpl)
                );
        }

        /// <summary>
        /// Runs after the cancel task completes and returns to the main screen.
        /// </summary>
        private async Task CancelReservationCompletedCallback()
        {
            await GoMainImpl();
        }
        
        /// <summary>
        /// 次へボタン押下で予約通勤定期券の情報を取得します。
        /// </summary>
        /// <returns></returns>
        private async Task GetReservationTicketInfoImpl()
        {
            // Offpeak purchase stops here: no ticket info is fetched, and only the agreement
            // screen callback is registered.
            if (this.CanDisplayOffpeak == true && IsOffpeak == true)
            {
                RegisterCallBack(OffeakCommuterPassAgreementCallback,
                nameof(GetReservationTicketInfoImpl));
                return;
            }

            await ExecuteBackGroundTask(
                async (token) =>
                {
                    // Sends the change-section and transition flags with false and two nulls for
                    // the remaining arguments.
                    var response = await _reservationCommuterPassService.GetReservationTicketInfoAsync(ReservationCardIDm,
                        ReservationCardCid,
                        this.ReservationChangeSectionFlag, this.TransitionTreatFlag, false, null,
                        null);

                    // The student service is reset before seeding, and the condition and ticket
                    // face come from the first card in the response.
                    if (ExistsReservationSchoolPassModifiable)
                    {
                        _commuterPassStudentService.Initialize();
                        _commuterPassStudentService.PurchaseCondition = response.CardList.FirstOrDefault().CommuterPassInfo.Condition;
                        _commuterPassStudentService.PurchaseTicketFace.OnNext(response.CardList.FirstOrDefault().CommuterPassInfo.TicketFace);
                        _commuterPassStudentService.ReservationStudentPassBusinessType.OnNext(CommuterPassStudentBusinessType.Reservation);
                    }
                }, "");

            // Registered after the background task so the next screen is chosen once the ticket
            // info and student seeding are done.
            RegisterCallBack(GetReservationTicketInfoCompletedCallback,
                nameof(GetReservationTicketInfoImpl));
        }

        /// <summary>
        /// 情報取得完了後、次の画面に遷移します。
        /// 区間変更で口座振込の場合は預金口座登録の案内を表示します。
        /// </summary>
        private void GetReservationTicketInfoCompletedCallback()
        {
            // Order matters: a modifiable school pass wins first, then a section change, then
            // plain purchase confirmation.
            if (ExistsReservationSchoolPassModifiable)
            {
                Transition<CommuterPassStudentInputSchoolInfoViewModel>();
            }
            else if (ReservationChangeSectionFlag)// 予約通勤定期の変更
            {
                // 払戻情報にパスと口座。
                if (RefundInfo?.Pass?.TransferAccountFlg == true)
                {
                    // The == true test treats missing refund info or pass data as no transfer
                    // account, which leads to the change confirmation screen.
                    Transition<GuideRegisterBankAccountForReservationChangePassSectionViewModel>();
                }
                else
                {
                    Transition<ADSC_06.ReservationChangePassSectinConfimViewModel>();
                }
            }
            else
            {
                Transition<ConfirmPurchaseReservationCommuterPassViewModel>();
            }
        }

        /// <summary>
        /// Target of the offpeak branch of the next step.
        /// </summary>
        private void OffeakCommuterPassAgreementCallback()
        {
            Transition<OffpeakCommuterPassAgreementForReservationPurchaseViewModel>();
        }

        /// <summary>
        /// ヘッダーバックボタン押下
        /// </summary>
        private void HeaderBackButton_ClickImpl()
        {
            // 乗越負担金確認チェック完了でない場合
            if (this.TransitionConfirmationFlag != true)
            {
                // 補正日数が0日で学生定期でない場合、有効期間を空白にする。
                if (AdjustmentDayCount == 0 && PassTypeExtensions.IsStudentPass(PassType) != true)
                {
                    // Example: flag false, AdjustmentDayCount 0 and a non-student type clear both
                    // the period here and the start date below; a student type clears only the
                    // start date; a count of 5 or null clears nothing.
                    this._reservationCommuterPassService.Period.OnNext(null);
                }
            }

            if (this.TransitionConfirmationFlag == false)
            {
                if (AdjustmentDayCount == 0)
                {
                    // TransitionConfirmationFlag is a plain bool, so this condition matches the
                    // one above and only the student test separates the two clears.
                    this._reservationCommuterPassService.UsingStartDate.OnNext(null);
                }
            }
        }
        #endregion コンストラクタ
    }
}
