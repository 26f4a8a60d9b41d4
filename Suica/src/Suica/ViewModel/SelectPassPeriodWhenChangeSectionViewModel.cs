/*
 * Drives the screen where a commuter pass whose section is being changed gets a validity period of
 * one, three or six months, a start date and, where offered, the off-peak option. Nearly every
 * value is mirrored from IChangePassSectionService into bindable properties through ToProperty.
 * Fare and period are written by pushing into the service's Fare and Period streams, and they are
 * read back through their helpers. The radio commands set fare, period and exclusive selection
 * flags, and the off-peak switch commands reprice whichever period is selected. The footer command
 * is enabled once fare, period and date are all set. It then either moves to the off-peak
 * agreement screen, or runs a background purchase and refund information request and picks the
 * next screen from the refund data.
 */
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Util;
using Newtonsoft.Json;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.ChangeCommuterPass;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.SearchBank;
using Suica.Model.SearchStation;
using Suica.Model.Services;
using Suica.ViewModel.Entities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Suica.ViewModel
{

    /// <summary>
    /// Every ToProperty helper built in the constructor is added to the inherited _disposeBag, so
    /// all of them stop updating when that bag is disposed.
    /// </summary>
    public class SelectPassPeriodWhenChangeSectionViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// 定期券期間（１ヶ月）
        /// </summary>
        private const int ONE_MONTH = 1;
        /// <summary>
        /// 定期券期間（３ヶ月）
        /// </summary>
        private const int THREE_MONTH = 3;
        /// <summary>
        /// 定期券期間（６ヶ月）
        /// </summary>
        private const int SIX_MONTH = 6;

        /// <summary>
        /// 変更定期券区間 に関するサービス
        /// </summary>
        private readonly IChangePassSectionService _changePassSectionService;

        /// <summary>
        /// Bound to RadioButtonOneMonth_ClickImpl in the constructor. The three radio commands are
        /// the only place in this class that changes the Radio…Selected flags.
        /// </summary>
        public ReactiveCommand<Unit, Unit> RadioButtonOneMonth_Click { get; private set; }

        /// <summary>
        /// Bound to RadioButtonThreeMonth_ClickImpl, which selects the three-month period and its
        /// fare.
        /// </summary>
        public ReactiveCommand<Unit, Unit> RadioButtonThreeMonth_Click { get; private set; }

        /// <summary>
        /// Bound to RadioButtonSixMonth_ClickImpl, which selects the six-month period and its fare.
        /// </summary>
        public ReactiveCommand<Unit, Unit> RadioButtonSixMonth_Click { get; private set; }

        /// <summary>
        /// Async command that hands the candidate date range to the view through
        /// ShowDatePickerInteraction.
        /// </summary>
        public ReactiveCommand<Unit, Unit> ButtonSelectDate_Click { get; private set; }

        /// <summary>
        /// Runs GetPurchaseInfoImpl. Its can-execute stream requires SelectedFare, SelectedPeriod
        /// and SelectedUsingStartDate to all have values.
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

        /// <summary>
        /// Runs HeaderBackButton_ClickImpl, which clears fare, period and start date in the
        /// service.
        /// </summary>
        public ReactiveCommand<Unit, Unit> HeaderBackButton_Click { get; private set; }

        /// <summary>
        /// Reprices the currently selected radio button from the regular fare list. It does not
        /// change IsOffpeak itself.
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_SwitchOffpeak_OnToOff { get; private set; }

        /// <summary>
        /// Counterpart that reprices the selected period from the off-peak fare list.
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_SwitchOffpeak_OffToOn { get; private set; }

        // 変更後定期券利用開始日表示区分（カレンダーから日付選択の時）
        private bool _clDateSelect_Visibility;

        /// <summary>
        /// Set once in the constructor to whether any start-date candidates exist.
        /// ClDateDisplay_Visibility receives the opposite value there, so one of the two date areas
        /// shows.
        /// </summary>
        public bool ClDateSelect_Visibility
        {
            get { return _clDateSelect_Visibility; }
            set { this.RaiseAndSetIfChanged(ref _clDateSelect_Visibility, value); }
        }

        // 変更後定期券利用開始日表示区分（日付選択完了後）
        private bool _clDateDisplay_Visibility;

        public bool ClDateDisplay_Visibility
        {
            get { return _clDateDisplay_Visibility; }
            set { this.RaiseAndSetIfChanged(ref _clDateDisplay_Visibility, value); }
        }

        // 定期券利用開始日
        private DateTime? _selectedUsingStartDate;
        /// <summary>
        /// The chosen start date, null until picked. It feeds both display strings and the footer's
        /// can-execute check, and it reaches the service's UsingStartDate only when the footer
        /// command runs.
        /// </summary>
        public DateTime? SelectedUsingStartDate
        {
            get { return _selectedUsingStartDate; }
            set { this.RaiseAndSetIfChanged(ref _selectedUsingStartDate, value); }
        }

        // 選択済み定期券利用開始日
        private readonly ObservableAsPropertyHelper<string> _selectedUsingStartDateDisplay;
        /// <summary>
        /// Shows the date formatted by ToJapaneseYearMonthDateString, or the prompt text while no
        /// date is chosen.
        /// </summary>
        public string SelectedUsingStartDateDisplay => _selectedUsingStartDateDisplay.Value;

        // 選択済み定期券利用開始日（曜日付き）
        private readonly ObservableAsPropertyHelper<string> _selectedUsingStartDateDisplayWithDayOfWeek;
        public string SelectedUsingStartDateDisplayWithDayOfWeek => _selectedUsingStartDateDisplayWithDayOfWeek.Value;

        /// <summary>
        /// 払戻情報
        /// </summary>
        private readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.RefundInfo> _refundInfo;
        /// <summary>
        /// Mirrors the service's RefundInfo. Its refund type decides whether bank codes are sent,
        /// and its TransferAccountFlg and RefundAmount choose the screen after a successful
        /// request.
        /// </summary>
        public GetPurchaseRefundPassInfoResponse.RefundInfo RefundInfo => _refundInfo.Value;

        /// <summary>
        /// 通勤定期券種別
        /// </summary>
        private readonly ObservableAsPropertyHelper<PassType> _commuterPassType;
        /// <summary>
        /// Holds the last non-null pass type from the service, because null values are filtered out
        /// before ToProperty. The footer command converts it into the numeric type sent in the
        /// request.
        /// </summary>
        public PassType CommuterPassType => _commuterPassType.Value;

        /// <summary>
        /// 変更前定期券区間 発駅名
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _departureStation;
        /// <summary>
        /// Private, yet still watched by WhenAnyValue to build Section, and sent as
        /// DepartureStationName1 in the request ticket.
        /// </summary>
        private string DepartureStation => _departureStation.Value;

        /// <summary>
        /// 変更前定期券区間 着駅名
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _arrivalStation;
        /// <summary>
        /// Combined with DepartureStation into Section and sent as ArrivalStationName1.
        /// </summary>
        private string ArrivalStation => _arrivalStation.Value;

        /// <summary>
        /// 変更前定期券区間 経由線名
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _viaStations;
        /// <summary>
        /// A non-empty text from RouteDisplayInformation becomes that text followed by " 経由". A
        /// null or empty text gives an empty string.
        /// </summary>
        public virtual string ViaStations => _viaStations.Value;

        /// <summary>
        /// 変更定期券経路情報
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _passRouteInfo;
        /// <summary>
        /// Takes PassRouteInfo from each value of SelectedRouteList. It is sent to
        /// GetPurchasePassInfo as the only element of the route list.
        /// </summary>
        private string PassRouteInfo => _passRouteInfo.Value;

        /// <summary>
        /// 選択済 定期券区間
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _section;
        /// <summary>
        /// Built as departure + " ⇔ " + arrival. A null name adds nothing, so two nulls give just "
        /// ⇔ ".
        /// </summary>
        public string Section => _section.Value;

        /// <summary>
        /// 定期券区間２ 発駅
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _departureStation2;
        /// <summary>
        /// Second-section stations only feed Section2 and IsVisibleSection2; they are not put into
        /// the request ticket.
        /// </summary>
        private string DepartureStation2 => _departureStation2.Value;

        /// <summary>
        /// 定期券区間２ 着駅
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _arrivalStation2;
        private string ArrivalStation2 => _arrivalStation2.Value;

        /// <summary>
        /// 定期券区間２ 選択済定期券区間
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _section2;
        /// <summary>
        /// Built the same way as Section, from the second-section names.
        /// </summary>
        public string Section2 => _section2.Value;

        /// <summary>
        /// 「定期券区間２」情報の表示
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isVisibleSection2;

        /// <summary>
        /// True only when both second-section names are non-empty, so a half-filled second section
        /// stays hidden.
        /// </summary>
        public bool IsVisibleSection2 => _isVisibleSection2.Value;

        /// <summary>
        /// 定期券区間(特定区間)定期券区間情報の表示
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _specialSectionText;
        /// <summary>
        /// Green pass types get the green label, the four bullet-train types get the bullet-train
        /// label, and any other type gets an empty string. The station names are read when a pass
        /// type arrives rather than watched, so a later name change alone does not refresh this
        /// text.
        /// </summary>
        public string SpecialSectionText => _specialSectionText.Value;

        /// <summary>
        /// 定期券区間（特定区間）発駅名
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _specialSectionDepartureStationName;
        public string SpecialSectionDepartureStationName => _specialSectionDepartureStationName.Value;


        /// <summary>
        /// 定期券区間（特定区間）着駅名
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _specialSectionArrivalStationName;
        public string SpecialSectionArrivalStationName => _specialSectionArrivalStationName.Value;

        /// <summary>
        /// 定期券特定区間情報の表示
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isVisibleSpecialSection;
        /// <summary>
        /// True for exactly the six pass types that SpecialSectionText labels, so the area shows
        /// only when that text is non-empty.
        /// </summary>
        public bool IsVisibleSpecialSection => _isVisibleSpecialSection.Value;

        /// <summary>
        /// 定期券利用開始日 変更前定期券開始日
        /// </summary>
        private DateTime? _usingDateCandidateStart;
        /// <summary>
        /// Taken in the constructor from the first element of StartDateForUsingCandidates. Together
        /// with UsingDateCandidateEnd, taken from the last element, it is passed to the date picker
        /// as the selectable range.
        /// </summary>
        public DateTime? UsingDateCandidateStart
        {
            get { return _usingDateCandidateStart; }
            set { this.RaiseAndSetIfChanged(ref _usingDateCandidateStart, value); }
        }

        /// <summary>
        /// 定期券利用開始日 変更前定期券終了日
        /// </summary>
        private DateTime? _usingDateCandidateEnd;
        public DateTime? UsingDateCandidateEnd
        {
            get { return _usingDateCandidateEnd; }
            set { this.RaiseAndSetIfChanged(ref _usingDateCandidateEnd, value); }
        }

        // 定期券期間１ヶ月 選択可能フラグ
        private bool _canSelectOneMonth;
        /// <summary>
        /// True when the regular fare list has an entry whose TermOfValidity is the string "1". In
        /// regular mode the one-month radio text is built only when this is true.
        /// </summary>
        public bool CanSelectOneMonth
        {
            get { return _canSelectOneMonth; }
            set { this.RaiseAndSetIfChanged(ref _canSelectOneMonth, value); }
        }

        // 定期券期間３ヶ月 選択可能フラグ
        private bool _canSelectThreeMonth;
        public bool CanSelectThreeMonth
        {
            get { return _canSelectThreeMonth; }
            set { this.RaiseAndSetIfChanged(ref _canSelectThreeMonth, value); }
        }

        // 定期券期間６ヶ月 選択可能フラグ
        private bool _canSelectSixMonth;
        public bool CanSelectSixMonth
        {
            get { return _canSelectSixMonth; }
            set { this.RaiseAndSetIfChanged(ref _canSelectSixMonth, value); }
        }
        /// <summary>
        /// 定期券期間１ヶ月 選択可能フラグ(オフピーク)
        /// </summary>
        private bool _canSelectOffpeakOneMonth;
        /// <summary>
        /// Off-peak counterpart taken from OffpeakFareListCandidates. It is used in place of
        /// CanSelectOneMonth whenever IsOffpeak is true.
        /// </summary>
        public bool CanSelectOffpeakOneMonth
        {
            get { return _canSelectOffpeakOneMonth; }
            set { this.RaiseAndSetIfChanged(ref _canSelectOffpeakOneMonth, value); }
        }

        /// <summary>
        /// 定期券期間３ヶ月 選択可能フラグ(オフピーク)
        /// </summary>
        private bool _canSelectOffpeakThreeMonth;
        public bool CanSelectOffpeakThreeMonth
        {
            get { return _canSelectOffpeakThreeMonth; }
            set { this.RaiseAndSetIfChanged(ref _canSelectOffpeakThreeMonth, value); }
        }

        /// <summary>
        /// 定期券期間６ヶ月 選択可能フラグ（オフピーク）
        /// </summary>
        private bool _canSelectOffpeakSixMonth;
        public bool CanSelectOffpeakSixMonth
        {
            get { return _canSelectOffpeakSixMonth; }
            set { this.RaiseAndSetIfChanged(ref _canSelectOffpeakSixMonth, value); }
        }

        // ラジオボタン 1ヶ月分
        private readonly ObservableAsPropertyHelper<string> _radioButtonOneMonthText;
        public string RadioButtonOneMonthText => _radioButtonOneMonthText.Value;
        // ラジオボタン 3ヶ月分
        private readonly ObservableAsPropertyHelper<string> _radioButtonThreeMonthText;
        public string RadioButtonThreeMonthText => _radioButtonThreeMonthText.Value;
        // ラジオボタン 6ヶ月分
        private readonly ObservableAsPropertyHelper<string> _radioButtonSixMonthText;
        public string RadioButtonSixMonthText => _radioButtonSixMonthText.Value;

        /// <summary>
        /// 定期券Cid(変更前証券と同じ)
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _currentCardCid;
        /// <summary>
        /// Passed to GetPurchasePassInfo together with CurrentCardIdm. It is read from the service
        /// cast to ITransitionConfirmationCheckable.
        /// </summary>
        public string CurrentCardCid => _currentCardCid.Value;

        /// <summary>
        /// 定期券Idm(変更前証券と同じ)
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _currentCardIdm;
        public string CurrentCardIdm => _currentCardIdm.Value;

        /// <summary>
        /// 乗継き特例フラグ
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _transitionTreatFlag;
        /// <summary>
        /// Sent twice in the request: once inside the ticket and once as a separate argument to
        /// GetPurchasePassInfo.
        /// </summary>
        public bool TransitionTreatFlag => _transitionTreatFlag.Value;

        /// <summary>
        /// 選択された銀行（解約有りの場合のみ。それ以外は常にnull）
        /// </summary>
        private readonly ObservableAsPropertyHelper<BankInfo> _decideBankInfo;
        /// <summary>
        /// Its Code is sent as BankCode only when the refund type is BankAccount and both this and
        /// DecideBranchInfo have non-empty codes.
        /// </summary>
        public BankInfo DecideBankInfo => _decideBankInfo.Value;

        /// <summary>
        /// 選択された銀行の支店（解約有りの場合のみ。それ以外は常にnull）
        /// </summary>
        private readonly ObservableAsPropertyHelper<BankInfo> _decideBranchInfo;
        public BankInfo DecideBranchInfo => _decideBranchInfo.Value;

        /// <summary>
        /// 定期券期間
        /// </summary>
        private ObservableAsPropertyHelper<int?> _selectedPeriod;
        /// <summary>
        /// The getter reads the helper fed by the service's Period stream. The setter pushes into
        /// that stream instead of storing a field, so the service holds the value and the getter
        /// shows it once the helper has received it.
        /// </summary>
        public int? SelectedPeriod
        {
            get { return _selectedPeriod.Value; }
            set
            {
                _changePassSectionService.Period.OnNext(value);
                // Raised explicitly, in addition to any notification the helper raises when the
                // stream's value changes.
                this.RaisePropertyChanged(nameof(SelectedPeriod));
            }
        }

        // 定期券期間（１ヶ月分） ラジオボタン選択フラグ
        private bool _radioButtonOneMonthSelected;
        /// <summary>
        /// The three flags are set together by the radio handlers, so at most one of them is true.
        /// The off-peak switch commands read them to know which period to reprice.
        /// </summary>
        public bool RadioButtonOneMonthSelected
        {
            get { return _radioButtonOneMonthSelected; }
            set { this.RaiseAndSetIfChanged(ref _radioButtonOneMonthSelected, value); }
        }

        // 定期券期間（３ヶ月分） ラジオボタン選択フラグ
        private bool _radioButtonThreeMonthSelected;
        public bool RadioButtonThreeMonthSelected
        {
            get { return _radioButtonThreeMonthSelected; }
            set { this.RaiseAndSetIfChanged(ref _radioButtonThreeMonthSelected, value); }
        }

        // 定期券期間（６ヶ月分） ラジオボタン選択フラグ
        private bool _radioButtonSixMonthSelected;
        public bool RadioButtonSixMonthSelected
        {
            get { return _radioButtonSixMonthSelected; }
            set { this.RaiseAndSetIfChanged(ref _radioButtonSixMonthSelected, value); }
        }

        /// <summary>
        /// 定期券料金
        /// </summary>
        private ObservableAsPropertyHelper<int?> _selectedFare;
        /// <summary>
        /// Same pattern as SelectedPeriod: the setter pushes into the service's Fare stream, and
        /// the getter reads the value back through the helper.
        /// </summary>
        public int? SelectedFare
        {
            get { return _selectedFare.Value; }
            set
            {
                _changePassSectionService.Fare.OnNext(value);
                this.RaisePropertyChanged(nameof(SelectedFare));
            }
        }

        /// <summary>
        /// 定期券利用開始日
        /// </summary>
        private readonly ObservableAsPropertyHelper<DateTime?> _usingStartDate;
        /// <summary>
        /// Mirrors the service's UsingStartDate. The footer command sets it from
        /// SelectedUsingStartDate, and the back button resets it to null.
        /// </summary>
        public DateTime? UsingStartDate => _usingStartDate.Value;

        /// <summary>
        /// 定期券開始日
        /// </summary>
        private string _passStartDate;
        /// <summary>
        /// Set once in the constructor to tomorrow's date as display text. It is independent of
        /// SelectedUsingStartDate.
        /// </summary>
        public string PassStartDate
        {
            get { return _passStartDate; }
            set { this.RaiseAndSetIfChanged(ref _passStartDate, value); }
        }

        /// <summary>
        /// オフピークへの切り替えが可能か判定（サーバレスポンスの値をそのまま表示）
        /// </summary>
        private bool _isOffpeak;
        /// <summary>
        /// Every change re-emits through WhenAnyValue and rebuilds all three radio texts from the
        /// matching fare list. When this and CanDisplayOffpeak are both true, the footer goes to
        /// the agreement screen without calling the server.
        /// </summary>
        public bool IsOffpeak
        {
            get { return _isOffpeak; }
            set { this.RaiseAndSetIfChanged(ref _isOffpeak, value); }
        }

        /// <summary>
        /// オフピーク特例ON/OFFのスイッチが表示可能か判定（サービスから取得した値をそのまま表示）
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _canDisplayOffpeak;
        /// <summary>
        /// Mirrors OffpeakDisplayFlg. The footer's off-peak path requires it together with
        /// IsOffpeak.
        /// </summary>
        public bool CanDisplayOffpeak => _canDisplayOffpeak.Value;

        /// <summary>
        /// オフピーク特例の切り替えスイッチが操作可能か判定（サービスから取得した値をそのまま表示）
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _canSwitchOffpeak;
        /// <summary>
        /// Mirrors OffpeakFlg. No other member of this class reads it.
        /// </summary>
        public bool CanSwitchOffpeak => _canSwitchOffpeak.Value;

        /// <summary>
        /// JR不正不当回避措置情報JRオフピーク（表示フラグ）
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isVisibleJrOffpeak;
        /// <summary>
        /// True only when both JROffpeak and JROffpeakInfo are non-empty. An empty server info
        /// value therefore hides the line even when JROffpeak is set.
        /// </summary>
        public bool IsVisibleJrOffpeak => _isVisibleJrOffpeak.Value;

        /// <summary>
        /// JR不正不当回避措置情報JRオフピーク
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _jROffpeak;
        /// <summary>
        /// Raw JROffpeak value of each OffpeakInfo item, or null when the item is null.
        /// </summary>
        public string JROffpeak => _jROffpeak.Value;

        /// <summary>
        /// JR不正不当回避措置情報JRオフピーク情報
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _jROffpeakInfo;
        public string JROffpeakInfo => _jROffpeakInfo.Value;

        /// <summary>
        /// JR不正不当回避措置情報私鉄等１オフピーク情報(表示フラグ)
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isVisibleSyasen1Offpeak;
        /// <summary>
        /// Shown under the same rule as the JR line: both the first other-railway label and its
        /// info text must be non-empty.
        /// </summary>
        public bool IsVisibleSyasen1Offpeak => _isVisibleSyasen1Offpeak.Value;

        /// <summary>
        /// JR不正不当回避措置情報私鉄等１オフピーク情報
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _syasen1Offpeak;
        public string Syasen1Offpeak => _syasen1Offpeak.Value;

        /// <summary>
        /// JR不正不当回避措置情報私鉄等１オフピーク情報
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _syasen1OffpeakInfo;
        public string Syasen1OffpeakInfo => _syasen1OffpeakInfo.Value;

        /// <summary>
        /// JR不正不当回避措置情報私鉄等２オフピーク情報(表示フラグ)
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isVisibleSyasen2Offpeak;
        /// <summary>
        /// Same rule for the second other-railway entry.
        /// </summary>
        public bool IsVisibleSyasen2Offpeak => _isVisibleSyasen2Offpeak.Value;

        /// <summary>
        /// JR不正不当回避措置情報私鉄等２オフピーク情報
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _syasen2Offpeak;
        public string Syasen2Offpeak => _syasen2Offpeak.Value;

        /// <summary>
        /// JR不正不当回避措置情報私鉄等２オフピーク情報
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _syasen2OffpeakInfo;
        public string Syasen2OffpeakInfo => _syasen2OffpeakInfo.Value;

        /// <summary>
        /// オフピーク設定（表示フラグ）
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _isVisibleOffpeakSetting;
        /// <summary>
        /// True only for the plain and off-peak commuter pass types, single or double section. A
        /// null or any other type gives false.
        /// </summary>
        public bool IsVisibleOffpeakSetting => _isVisibleOffpeakSetting.Value;

        /// <summary>
        /// 他社定期券希望立ち寄り駅設定
        /// </summary>
        private bool? _otherCompanyTermDisplayFlag;

        /// <summary>
        /// The view registers the handler for this interaction. The input carries the candidate
        /// start and end dates, and the handler returns Unit.
        /// </summary>
        public Interaction<PassUsingDateCandidateEntity, Unit> ShowDatePickerInteraction { get; private set; }
            = new Interaction<PassUsingDateCandidateEntity, Unit>();

        /// <summary>
        /// Order matters here. WhenAnyValue reads each watched property's current value when its
        /// ToProperty subscribes, so a helper or CanSelect flag must be assigned before any later
        /// stream reads it. For example, Section is built after the station helpers, and the radio
        /// texts after the CanSelect flags.
        /// </summary>
        public SelectPassPeriodWhenChangeSectionViewModel(IBackgroundTaskService backgroundTaskService,
                                                          IAppStateService appStateService,
                                                          IChangePassSectionService changePassSectionService)
            : base(backgroundTaskService, appStateService, null)
        {
            // Stored first because every later step of the constructor reads from the service.
            _changePassSectionService = changePassSectionService;

            // 定期券利用開始日 最小値
            UsingDateCandidateStart = _changePassSectionService.StartDateForUsingCandidates?.FirstOrDefault();

            // 定期券利用開始日 最大値
            UsingDateCandidateEnd = _changePassSectionService.StartDateForUsingCandidates?.LastOrDefault();

            // 「ClDateSelect」の表示判定
            bool clDateSelectDisplay = _changePassSectionService.StartDateForUsingCandidates.Count() > 0;

            // True when there is at least one start-date candidate. The date selection area then
            // shows and the fixed date display hides; an empty list gives the reverse.
            ClDateSelect_Visibility = clDateSelectDisplay;
            ClDateDisplay_Visibility = !clDateSelectDisplay;

            // TermOfValidity is compared as a string, so only an exact "1" matches. A null list
            // yields false through ?? false.
            CanSelectOneMonth = _changePassSectionService.FareListCandidates?
                                    .Any(fare => (fare.TermOfValidity == "1")) ?? false;

            CanSelectThreeMonth = _changePassSectionService.FareListCandidates?
                                    .Any(fare => (fare.TermOfValidity == "3")) ?? false;

            CanSelectSixMonth = _changePassSectionService.FareListCandidates?
                                    .Any(fare => (fare.TermOfValidity == "6")) ?? false;

            // The off-peak flags are computed the same way from OffpeakFareListCandidates, so each
            // mode enables only the periods found in its own list.
            CanSelectOffpeakOneMonth = _changePassSectionService.OffpeakFareListCandidates?
                                    .Any(fare => (fare.TermOfValidity == "1")) ?? false;

            CanSelectOffpeakThreeMonth = _changePassSectionService.OffpeakFareListCandidates?
                                    .Any(fare => (fare.TermOfValidity == "3")) ?? false;

            CanSelectOffpeakSixMonth = _changePassSectionService.OffpeakFareListCandidates?
                                    .Any(fare => (fare.TermOfValidity == "6")) ?? false;

            // ラジオボタンの表示（継続購入の期間選択画面と同じ「１箇月　6,800円」）。選べない期間は空のまま
            string PeriodText(bool offpeak, bool canSelect, string term, string label) => canSelect ? $"{label}　{(offpeak ? GetOffpeakFare(term) : GetFare(term)).ToString("#,0")}円" : null;
            // WhenAnyValue emits the current IsOffpeak at once and again on every change, so the
            // radio texts exist before the switch is touched.
            var isOffpeak = this.WhenAnyValue(vm => vm.IsOffpeak);
            // When IsOffpeak is true, this checks CanSelectOffpeakOneMonth and prices from the
            // off-peak list; otherwise it uses the regular flag and list. The CanSelect flags are
            // read at each emission, not watched.
            _radioButtonOneMonthText = isOffpeak.Select(o => PeriodText(o, o ? CanSelectOffpeakOneMonth : CanSelectOneMonth, "1", "１箇月")).ToProperty(this, vm => vm.RadioButtonOneMonthText).DisposeWith(_disposeBag);
            // Three-month text, built under the same mode rule as the one-month text.
            _radioButtonThreeMonthText = isOffpeak.Select(o => PeriodText(o, o ? CanSelectOffpeakThreeMonth : CanSelectThreeMonth, "3", "３箇月")).ToProperty(this, vm => vm.RadioButtonThreeMonthText).DisposeWith(_disposeBag);
            // Six-month text, built under the same mode rule.
            _radioButtonSixMonthText = isOffpeak.Select(o => PeriodText(o, o ? CanSelectOffpeakSixMonth : CanSelectSixMonth, "6", "６箇月")).ToProperty(this, vm => vm.RadioButtonSixMonthText).DisposeWith(_disposeBag);

            // Null pass types are dropped, so the CommuterPassType helper never receives null.
            _commuterPassType = _changePassSectionService.CommuterPassType
                .Where(type => type.HasValue)
                .Select(type => type.Value)
                .ToProperty(this, vm => vm.CommuterPassType)
                .DisposeWith(_disposeBag);

            // 変更前定期券区間 発駅
            _departureStation = _changePassSectionService.PurchasePassDepartureFormal
                                .ToProperty(this, vm => vm.DepartureStation)
                                .DisposeWith(_disposeBag);

            // 変更前定期券区間 着駅
            _arrivalStation = _changePassSectionService.PurchasePassArrivalFormal
                                .ToProperty(this, vm => vm.ArrivalStation)
                                .DisposeWith(_disposeBag);

            // 選択済 定期券区間
            _section = this.WhenAnyValue<SelectPassPeriodWhenChangeSectionViewModel, string, string, string>
                        (vm => vm.DepartureStation,
                         vm => vm.ArrivalStation,
                         (dep, arr) => (dep + " ⇔ " + arr)
                         )
                        .ToProperty(this, vm => vm.Section)
                        .DisposeWith(_disposeBag);

            // 定期券区間２ 発駅
            _departureStation2 = _changePassSectionService.PurchasePassDepartureFormal2
                            .ToProperty(this, vm => vm.DepartureStation2)
                            .DisposeWith(_disposeBag);
            // 定期券区間２ 着駅
            _arrivalStation2 = _changePassSectionService.PurchasePassArrivalFormal2
                            .ToProperty(this, vm => vm.ArrivalStation2)
                            .DisposeWith(_disposeBag);

            // 定期券区間２　選択済 定期券区間
            _section2 = this.WhenAnyValue(
                                vm => vm.DepartureStation2,
                                vm => vm.ArrivalStation2,
                                (dep, arr) => (dep + " ⇔ " + arr))
                            .ToProperty(this, vm => vm.Section2)
                            .DisposeWith(_disposeBag);

            // 「定期券区間２」の表示切替
            _isVisibleSection2 = this.WhenAnyValue(vm => vm.DepartureStation2, vm => vm.ArrivalStation2,
                (dep, arr) => (!String.IsNullOrEmpty(dep) && !String.IsNullOrEmpty(arr)))
                .ToProperty(this, vm => vm.IsVisibleSection2)
                .DisposeWith(_disposeBag);

            // 定期券区間（特定区間）発駅名
            _specialSectionDepartureStationName = _changePassSectionService.SpecialSectionDepartureStationName
                            .ToProperty(this, vm => vm.SpecialSectionDepartureStationName)
                            .DisposeWith(_disposeBag);
            // 定期券区間（特定区間）着駅名
            _specialSectionArrivalStationName = _changePassSectionService.SpecialSectionArrivalStationName
                            .ToProperty(this, vm => vm.SpecialSectionArrivalStationName)
                            .DisposeWith(_disposeBag);

            // 定期券区間（特定区間）のタイトル表示
            _specialSectionText = _changePassSectionService.CommuterPassType
            .Select(passType =>
            {
                // Green passes, single or double section, get the green-car title, e.g.
                // "グリーン定期券利用区間：A ⇔ B".
                if (passType == PassType.GreenPass || passType == PassType.GreenPassDoubleSection)
                {
                    return "グリーン定期券利用区間：" + SpecialSectionDepartureStationName + " ⇔ " + SpecialSectionArrivalStationName;
                }
                else if (passType == PassType.BulletPass ||
                         passType == PassType.StudentBulletPass ||
                         passType == PassType.BulletPassDoubleSection ||
                         passType == PassType.StudentBulletPassDoubleSection)
                {
                    // The four bullet-train types, regular or student and single or double
                    // section, share the bullet-train title.
                    return "新幹線定期券利用区間：" + SpecialSectionDepartureStationName + " ⇔ " + SpecialSectionArrivalStationName;
                }
                else
                {
                    // Any other type, including null, yields an empty title.
                    return "";
                }
            })
            .ToProperty(this, vm => vm.SpecialSectionText)
            .DisposeWith(_disposeBag);

            //「定期券特定区間情報」の表示判定
            _isVisibleSpecialSection = _changePassSectionService.CommuterPassType
                .Select(passType => (passType == PassType.GreenPass     ||
                                     passType == PassType.GreenPassDoubleSection    ||
                                     passType == PassType.BulletPass    ||
                                     passType == PassType.StudentBulletPass ||
                                     passType == PassType.BulletPassDoubleSection ||
                                     passType == PassType.StudentBulletPassDoubleSection))
                .ToProperty(this, vm => vm.IsVisibleSpecialSection)
                .DisposeWith(_disposeBag);

            // 定期券経路特定情報 経路特定情報（１件目）
            _passRouteInfo = _changePassSectionService.SelectedRouteList.Select(route => route.PassRouteInfo)
                             .ToProperty(this, vm => vm.PassRouteInfo)
                             .DisposeWith(_disposeBag);

            // 変更前定期券区間 経由線名（１件目）
            _viaStations = _changePassSectionService.RouteDisplayInformation
                    .Select(station => ((station != null) && (station.Any()))
                        ? string.Join("\n", new string[] { station }) + " 経由"
                        : string.Empty
                        )
                    .ToProperty(this, vm => vm.ViaStations)
                    .DisposeWith(_disposeBag);

            // 定期券料金
            _selectedFare = _changePassSectionService.Fare
                .ToProperty(this, vm => vm.SelectedFare)
                .DisposeWith(_disposeBag);

            // 定期券期間
            _selectedPeriod = _changePassSectionService.Period
                .ToProperty(this, vm => vm.SelectedPeriod)
                .DisposeWith(_disposeBag);

            // 選択済み定期券開始日
            _selectedUsingStartDateDisplay = this.WhenAnyValue(x => x.SelectedUsingStartDate)
                .Select(x => x.HasValue ? x.Value.ToJapaneseYearMonthDateString() : "日付を選択してください")
                .ToProperty(this, x => x.SelectedUsingStartDateDisplay)
                .DisposeWith(_disposeBag);
            // Same source as SelectedUsingStartDateDisplay with the weekday added. Both show the
            // same prompt while no date is chosen.
            _selectedUsingStartDateDisplayWithDayOfWeek = this.WhenAnyValue(x => x.SelectedUsingStartDate)
                .Select(x => x.HasValue ? x.Value.ToJapaneseYearMonthDateStringWithDayOfWeek() : "日付を選択してください")
                .ToProperty(this, x => x.SelectedUsingStartDateDisplayWithDayOfWeek)
                .DisposeWith(_disposeBag);

            // 定期券利用開始日
            _usingStartDate = _changePassSectionService.UsingStartDate
                .ToProperty(this, vm => vm.UsingStartDate)
                .DisposeWith(_disposeBag);

            // 払戻情報
            _refundInfo = _changePassSectionService.RefundInfo
                .ToProperty(this, vm => vm.RefundInfo)
                .DisposeWith(_disposeBag);

            // 変更前定期券Idm
            _currentCardIdm = _changePassSectionService.PassIDm
                .ToProperty(this, vm => vm.CurrentCardIdm)
                .DisposeWith(_disposeBag);
            // 変更前定期券Cid
            _currentCardCid = ((ITransitionConfirmationCheckable)_changePassSectionService).PassCid
                .ToProperty(this, vm => vm.CurrentCardCid)
                .DisposeWith(_disposeBag);

            // 乗継特例フラグ
            _transitionTreatFlag = _changePassSectionService.TransitionTreatFlag
                                    .ToProperty(this, vm => vm.TransitionTreatFlag)
                                    .DisposeWith(_disposeBag);

            // デビット銀行情報
            _decideBankInfo = _changePassSectionService.DecideBankInfo
                .ToProperty(this, vm => vm.DecideBankInfo)
                .DisposeWith(_disposeBag);

            // デビット銀行支店情報
            _decideBranchInfo = _changePassSectionService.DecideBranchInfo
                .ToProperty(this, vm => vm.DecideBranchInfo)
                .DisposeWith(_disposeBag);

            // Tomorrow is taken from the local clock at construction, so the text does not move
            // forward if the screen stays open past midnight.
            DateTime tomorrow = DateTime.Now + TimeSpan.FromDays(1);

            // Year, month and day are printed without zero padding. The weekday uses the ja-JP
            // abbreviated name inside full-width parentheses.
            PassStartDate = $"{tomorrow.Year} 年 {tomorrow.Month} 月 {tomorrow.Day} 日（{tomorrow.ToString("ddd", new CultureInfo("ja-JP"))}）";

            // オフピーク特例スイッチの表示判定
            _canDisplayOffpeak = _changePassSectionService.OffpeakDisplayFlg
                .ToProperty(this, x => x.CanDisplayOffpeak)
                .DisposeWith(_disposeBag);

            // オフピーク特例スイッチの操作可能判定
            _canSwitchOffpeak = _changePassSectionService.OffpeakFlg
                .ToProperty(this, x => x.CanSwitchOffpeak)
                .DisposeWith(_disposeBag);

            // Each OffpeakInfo value yields its JROffpeak text. A null item yields null, which
            // hides the JR line through IsVisibleJrOffpeak.
            _jROffpeak = _changePassSectionService.OffpeakInfo?.Select(info => info?.JROffpeak)
                .ToProperty(this, x => x.JROffpeak)
                .DisposeWith(_disposeBag);

            // A non-empty JROffpeakInfo gets a full-width colon in front, e.g. "X" becomes "：X",
            // so it can follow the JROffpeak label. Null or empty yields "".
            _jROffpeakInfo = _changePassSectionService.OffpeakInfo?.Select(info =>
            {
                if (info?.JROffpeakInfo != null && info?.JROffpeakInfo != "")
                {
                    return "：" + info.JROffpeakInfo;
                }
                return "";
            })
                .ToProperty(this, x => x.JROffpeakInfo)
                .DisposeWith(_disposeBag);

            // Recomputed whenever either JR text changes.
            _isVisibleJrOffpeak = this.WhenAnyValue(
                vm => vm.JROffpeak,
                vm => vm.JROffpeakInfo,
                (jr, jrInfo) => (!String.IsNullOrEmpty(jr) && !String.IsNullOrEmpty(jrInfo)))
                .ToProperty(this, vm => vm.IsVisibleJrOffpeak)
                .DisposeWith(_disposeBag);

            // First other-railway label, extracted the same way as the JR label.
            _syasen1Offpeak = _changePassSectionService.OffpeakInfo?.Select(info => info?.Syasen1Offpeak)
                .ToProperty(this, x => x.Syasen1Offpeak)
                .DisposeWith(_disposeBag);

            // Adds the colon prefix to the first other-railway info text in the same way; an empty
            // value gives "".
            _syasen1OffpeakInfo = _changePassSectionService.OffpeakInfo?.Select(info =>
            {
                if (info?.Syasen1OffpeakInfo != null && info?.Syasen1OffpeakInfo != "")
                {
                    return "：" + info.Syasen1OffpeakInfo;
                }
                return "";
            })
                .ToProperty(this, x => x.Syasen1OffpeakInfo)
                .DisposeWith(_disposeBag);

            // Requires both first other-railway texts to be non-empty.
            _isVisibleSyasen1Offpeak = this.WhenAnyValue(
                vm => vm.Syasen1Offpeak,
                vm => vm.Syasen1OffpeakInfo,
                (syasen1, syasen1Info) => (!String.IsNullOrEmpty(syasen1) && !String.IsNullOrEmpty(syasen1Info)))
                .ToProperty(this, vm => vm.IsVisibleSyasen1Offpeak)
                .DisposeWith(_disposeBag);

            // Second other-railway label, extracted the same way.
            _syasen2Offpeak = _changePassSectionService.OffpeakInfo?.Select(info => info?.Syasen2Offpeak)
                .ToProperty(this, x => x.Syasen2Offpeak)
                .DisposeWith(_disposeBag);

            // Colon-prefixed second other-railway info, or "" when the server value is null or
            // empty.
            _syasen2OffpeakInfo = _changePassSectionService.OffpeakInfo?.Select(info =>
            {
                if (info?.Syasen2OffpeakInfo != null && info?.Syasen2OffpeakInfo != "")
                {
                    return "：" + info.Syasen2OffpeakInfo;
                }
                return "";
            })
                .ToProperty(this, x => x.Syasen2OffpeakInfo)
                .DisposeWith(_disposeBag);

            // Requires both second other-railway texts to be non-empty.
            _isVisibleSyasen2Offpeak = this.WhenAnyValue(
                vm => vm.Syasen2Offpeak,
                vm => vm.Syasen2OffpeakInfo,
                (syasen2, syasen2Info) => (!String.IsNullOrEmpty(syasen2) && !String.IsNullOrEmpty(syasen2Info)))
                .ToProperty(this, vm => vm.IsVisibleSyasen2Offpeak)
                .DisposeWith(_disposeBag);

            // Only the four ordinary commuter types, with or without off-peak and single or double
            // section, return true. Green and bullet types and null return false.
            _isVisibleOffpeakSetting = _changePassSectionService.CommuterPassType
                .Select(passType =>
                {
                    if (passType.HasValue)
                    {
                        switch (passType)
                        {
                            case PassType.CommuterPass:
                            case PassType.OffpeakCommuterPass:
                            case PassType.CommuterPassDoubleSection:
                            case PassType.OffpeakCommuterPassDoubleSection:
                                return true;
                        }
                    }
                    return false;
                })
                .ToProperty(this, vm => vm.IsVisibleOffpeakSetting)
                .DisposeWith(_disposeBag);

            // The synchronous handlers are wrapped with CreateMSCommand and the date picker
            // handler with CreateMSAsyncCommand. None of them is given a can-execute stream here.
            RadioButtonOneMonth_Click = CreateMSCommand(RadioButtonOneMonth_ClickImpl);
            RadioButtonThreeMonth_Click = CreateMSCommand(RadioButtonThreeMonth_ClickImpl);
            RadioButtonSixMonth_Click = CreateMSCommand(RadioButtonSixMonth_ClickImpl);
            HeaderBackButton_Click = CreateMSCommand(HeaderBackButton_ClickImpl);
            Cmd_SwitchOffpeak_OffToOn = CreateMSCommand(Cmd_SwitchOffpeak_OffToOnImpl);
            Cmd_SwitchOffpeak_OnToOff = CreateMSCommand(Cmd_SwitchOffpeak_OnToOffImpl);
            ButtonSelectDate_Click = CreateMSAsyncCommand(ButtonSelectDate_ClickImpl);

            // Emits true only when fare, period and date all have values, e.g. after a radio click
            // and a date pick. The back button nulls fare and period through the service, which
            // disables the footer again.
            var canPurchase = this.WhenAnyValue(
                vm => vm.SelectedFare,
                vm => vm.SelectedPeriod,
                vm => vm.SelectedUsingStartDate,
                (fare, period, date) => fare.HasValue && period.HasValue && date.HasValue);

            // The footer is the only command here given a can-execute condition.
            FooterButton_Click = CreateMSAsyncCommand(GetPurchaseInfoImpl, canPurchase);
        }

        /// <summary>
        /// Wraps the current candidate range in a PassUsingDateCandidateEntity and waits for the
        /// view's handler. It does not set SelectedUsingStartDate itself.
        /// </summary>
        private async Task ButtonSelectDate_ClickImpl()
        {
            PassUsingDateCandidateEntity entity = new PassUsingDateCandidateEntity(UsingDateCandidateStart, 
                                                                                    UsingDateCandidateEnd);
            await ShowDatePickerInteraction.Handle(entity);
        }

        /// <summary>
        /// Reprices the selected radio from the off-peak list and sets the period again, which
        /// raises its change notification once more. With no radio selected, nothing changes.
        /// </summary>
        private void Cmd_SwitchOffpeak_OffToOnImpl()
        {
            if (RadioButtonOneMonthSelected)
            {
                // GetOffpeakFare throws ArgumentException when the off-peak list has no priced
                // one-month entry.
                SelectedFare = GetOffpeakFare(termOfValidity: "1");
                SelectedPeriod = ONE_MONTH;
            }
            else if (RadioButtonThreeMonthSelected)
            {
                SelectedFare = GetOffpeakFare(termOfValidity: "3");
                SelectedPeriod = THREE_MONTH;
            }
            else if (RadioButtonSixMonthSelected)
            {
                SelectedFare = GetOffpeakFare(termOfValidity: "6");
                SelectedPeriod = SIX_MONTH;
            }
        }

        /// <summary>
        /// Mirror image for the regular list, used when the switch turns off.
        /// </summary>
        private void Cmd_SwitchOffpeak_OnToOffImpl()
        {
            if (RadioButtonOneMonthSelected)
            {
                SelectedFare = GetFare(termOfValidity: "1");
                SelectedPeriod = ONE_MONTH;
            }
            else if (RadioButtonThreeMonthSelected)
            {
                SelectedFare = GetFare(termOfValidity: "3");
                SelectedPeriod = THREE_MONTH;
            }
            else if (RadioButtonSixMonthSelected)
            {
                SelectedFare = GetFare(termOfValidity: "6");
                SelectedPeriod = SIX_MONTH;
            }
        }

        // 「１ヶ月」ラジオボタン
        private void RadioButtonOneMonth_ClickImpl()
        {
            // Picks the list by the current IsOffpeak. The fare is set first, so if the lookup
            // throws, neither the period nor the radio flags change.
            if (IsOffpeak)
            {
                SelectedFare = GetOffpeakFare(termOfValidity: "1");
            }
            else
            {
                SelectedFare = GetFare(termOfValidity: "1");
            }
            SelectedPeriod = ONE_MONTH;

            // Clearing the other two flags keeps at most one selection flag true, which the
            // off-peak switch commands rely on.
            RadioButtonOneMonthSelected = true;
            RadioButtonThreeMonthSelected = false;
            RadioButtonSixMonthSelected = false;
        }

        // 「３ヶ月」ラジオボタン
        private void RadioButtonThreeMonth_ClickImpl()
        {
            // Same pricing rule as the one-month handler, using term "3".
            if (IsOffpeak)
            {
                SelectedFare = GetOffpeakFare(termOfValidity: "3");
            }
            else
            {
                SelectedFare = GetFare(termOfValidity: "3");
            }
            SelectedPeriod = THREE_MONTH;

            RadioButtonOneMonthSelected = false;
            RadioButtonThreeMonthSelected = true;
            RadioButtonSixMonthSelected = false;            
        }

        // 「６ヶ月」ラジオボタン
        private void RadioButtonSixMonth_ClickImpl()
        {
            // Same pricing rule, using term "6".
            if (IsOffpeak)
            {
                SelectedFare = GetOffpeakFare(termOfValidity: "6");
            }
            else
            {
                SelectedFare = GetFare(termOfValidity: "6");
            }
            SelectedPeriod = SIX_MONTH;

            RadioButtonOneMonthSelected = false;
            RadioButtonThreeMonthSelected = false;
            RadioButtonSixMonthSelected = true;            
        }

        // 「申込む」ボタン
        private async Task<Unit> GetPurchaseInfoImpl()
        {
            // PassTypeExtensions.TryParse turns CommuterPassType into typeNumber for the request.
            // A type it cannot convert is logged and ends in InvalidOperationException.
            if (PassTypeExtensions.TryParse(CommuterPassType, out int typeNumber))
            {
                // The chosen date is pushed into the service before branching, so both the
                // agreement path and the request path find it there.
                _changePassSectionService.UsingStartDate.OnNext(SelectedUsingStartDate);

                // The off-peak path makes no server call here. It only registers the callback that
                // moves to the off-peak agreement screen.
                if (CanDisplayOffpeak && IsOffpeak)
                {
                    RegisterCallBack(OffeakCommuterPassAgreementCallback);
                }
                else
                {
                    // Run by the background task service. Its bool result tells whether the
                    // response header counts as success.
                    async Task<bool> GetPurchaseInfoImplAsync(System.Threading.CancellationToken token)
                    {
                        // The ticket describes the first section only; the second-section stations
                        // are not included.
                        GetPurchaseRefundPassInfoRequest.TicketFace ticket = new GetPurchaseRefundPassInfoRequest.TicketFace
                        {
                            DepartureStationName1 = DepartureStation,
                            ArrivalStationName1 = ArrivalStation,
                            PassType = typeNumber,
                            StartDate = SelectedUsingStartDate,
                            TermOfValidity = SelectedPeriod,
                            Fare = SelectedFare,
                            TransitionTreatFlag = TransitionTreatFlag
                        };

                        // Both stay null unless the refund goes to a bank account and the bank and
                        // branch codes are both non-empty. Otherwise the request carries no bank
                        // data.
                        GetPurchaseRefundPassInfoRequest.BankAccount bankInfo = null;
                        string bankAccountType = null;
                        // 解約ありの場合選択された銀行情報を詰める
                        if (RefundInfo?.Pass?.Contents?.RefundType == MobileSuicaNGAPI.Constants.eRefundType.BankAccount)
                        {
                            if (!String.IsNullOrEmpty(DecideBankInfo?.Code))
                            {
                                if (!String.IsNullOrEmpty(DecideBranchInfo?.Code))
                                {
                                    bankInfo = new GetPurchaseRefundPassInfoRequest.BankAccount()
                                    {
                                        BankCode = DecideBankInfo?.Code,
                                        BranchCode = DecideBranchInfo?.Code
                                    };
                                    bankAccountType = "bankAccount";
                                }
                            }
                        }
                        
                        // The card identifiers, the ticket, a one-element route list, the
                        // transition flag and the optional bank data go to the service in a single
                        // call.
                        GetPurchaseRefundPassInfoResponse response = await _changePassSectionService.GetPurchasePassInfo(
                                                                    CurrentCardIdm,
                                                                    CurrentCardCid,
                                                                    ticket,
                                                                    new List<string> { PassRouteInfo },
                                                                    TransitionTreatFlag,
                                                                    bankAccountType,
                                                                    bankInfo);

                        // Taken from the first card's pass conditions. Any missing level leaves it
                        // null, which the completion callback treats as not true.
                        _otherCompanyTermDisplayFlag = response?.CardList?.FirstOrDefault()?.CommuterPassInfo?.Condition?.OtherCompanyTermDisplayFlag;

                        return WebApiUtil.Succeeded(response?.Header);
                    }

                    // Only a true result registers the completion callback. On false, no
                    // transition is registered.
                    bool result = await _backgroundTaskService.ExecuteBackGroundTask(GetPurchaseInfoImplAsync);
                    if (result)
                    {
                        RegisterCallBack(GetPurchasePassInfoCompletedCallback);
                    }
                }
            }
            else
            {
                // Logged before throwing so that the bad type value shows up in debug output.
                Logger.Debug($"Invalid value PurchaseCommuterPassType :{CommuterPassType}");
                throw new InvalidOperationException($"Invalid value PurchaseCommuterPassType :{CommuterPassType}");
            }

            return Unit.Default;
        }

        /// <summary>
        /// 購入情報取得処理結果受け取り関数。払戻情報に応じて次の画面へ遷移する。
        /// </summary>
        private void GetPurchasePassInfoCompletedCallback()
        {
            //小規模かつ解約有りの場合、銀行情報入力画面は解約の前に遷移する
            if (RefundInfo?.Pass?.TransferAccountFlg == true)
            {
                // With TransferAccountFlg true, only a positive RefundAmount leads to the bank
                // account guide. An amount of 0 or null falls through, and because the next check
                // needs TransferAccountFlg false, it ends at the confirmation screen.
                if (RefundInfo?.Pass?.Contents?.RefundAmount > 0)
                {
                    Transition<GuideRegisterBankAccountForChangePassSectionViewModel>();
                    return;
                }
            }

            //他社定期券希望立ち寄り駅申請案内
            if (RefundInfo?.Pass?.TransferAccountFlg == false && _otherCompanyTermDisplayFlag == true)
            {
                // The other-company guide needs TransferAccountFlg exactly false. A null
                // RefundInfo or a null flag skips it and goes to confirmation.
                Transition<OtherCompanyPassGuideViewModel>();
                return;
            }                       

            //指定項目選択画面遷移への変更
            Transition<ChangePassSectionConfirmViewModel>();
            
        }

        /// <summary>
        /// オフピーク適用時の受け取り関数．「定期券規約表示画面(変更)」へ遷移する。
        /// </summary>
        private void OffeakCommuterPassAgreementCallback()
        {
            // 「定期券規約表示画面(変更)」へ遷移
            Transition<OffpeakCommuterPassAgreementForChangeSectionViewModel>();     
        }
               
        /// <summary>
        /// 「HeaderBack」ボタン処理
        /// </summary>
        private void HeaderBackButton_ClickImpl()
        {
            // Resetting the service streams makes SelectedFare, SelectedPeriod and UsingStartDate
            // read null through their helpers. The radio flags and SelectedUsingStartDate are left
            // as they are, and no transition happens here.
            _changePassSectionService.Fare.OnNext(null);
            _changePassSectionService.Period.OnNext(null);
            _changePassSectionService.UsingStartDate.OnNext(null);

        }

        /// <summary>
        /// Returns the regular fare for a TermOfValidity string, using the first entry whose fare
        /// is non-null and whose term matches. For example, with entries ("3", null) and ("3",
        /// 19380), GetFare("3") skips the first entry and returns 19380.
        /// </summary>
        public int GetFare(string termOfValidity)
        {
            var fare = _changePassSectionService?.FareListCandidates?
                .Where(fare => (fare?.Fare != null))
                .FirstOrDefault(fare => (String.Compare(fare.TermOfValidity, termOfValidity) == 0))?
                .Fare;

            // A null service, a null list or no priced match all arrive here and throw
            // ArgumentException carrying the parameter name.
            if (!fare.HasValue)
            {
                Logger.Debug($"Invalid parameter. (termOfValidity:{termOfValidity})");
                throw new ArgumentException(nameof(termOfValidity));
            }

            return fare.Value;
        }

        /// <summary>
        /// Same lookup on the off-peak list. Callers choose between the two lookups by IsOffpeak.
        /// </summary>
        public int GetOffpeakFare(string termOfValidity)
        {
            var fare = _changePassSectionService?.OffpeakFareListCandidates?
                .Where(fare => (fare?.Fare != null))
                .FirstOrDefault(fare => (String.Compare(fare.TermOfValidity, termOfValidity) == 0))?
                .Fare;

            // Fails the same way as GetFare when no priced off-peak entry matches.
            if (!fare.HasValue)
            {
                Logger.Debug($"Invalid parameter. (termOfValidity:{termOfValidity})");
                throw new ArgumentException(nameof(termOfValidity));
            }

            return fare.Value;
        }
    }
}
