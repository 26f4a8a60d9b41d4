/*
 * Backs the screen where, while issuing a new Suica, the user picks a validity period of 1, 3 or 6
 * months, a start date and optionally the off-peak fare for a commuter pass already searched.
 * Nearly every displayed value is an ObservableAsPropertyHelper fed by a stream of the injected
 * purchase service. The period, fare and start date setters push back into those same service
 * streams, so the service holds the shared purchase state and this view model reads it back from
 * there. The radio and off-peak commands look up the fare for the chosen period in the service's
 * fare candidate lists and store it together with the period. The footer command either moves to
 * the off-peak agreement screen or asks the server for the pass's ticket-face info and picks the
 * next screen from the reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using DynamicData;
using MobileSuicaNGAPI.API.NAKHTK;
using ReactiveUI;
using MobileSuicaNGAPI.Util;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.NewIssueSuica;
using Suica.Model.Services;
using System.Threading.Tasks;
using static MobileSuicaNGAPI.API.NAKHTK.GetPassFareInfoResponse;
using Suica.Model.SearchStation;

namespace Suica.ViewModel
{
    /// <summary>
    /// Relies on SuicaBaseViewModel for the command factories, _disposeBag, Logger, Transition,
    /// RegisterCallBack and _backgroundTaskService used throughout.
    /// </summary>
    public class CommuterPassSelectPeriod_WhenIssueNewSuicaViewModel : SuicaBaseViewModel
    {
        // 定期購入情報を取得するためのサービス。定期券金額の取得や設定などを行うもの。
        private readonly ICommuterPassPurchaseWhenIssueNewSuicaService _commuterPassPurchaseService;

        #region ReadonlyProperties
        // 定期券種別。画面データ取得用。
        private readonly ObservableAsPropertyHelper<PassType> _commuterPassType;
        // 乗車駅駅名。画面データ取得用。
        private readonly ObservableAsPropertyHelper<string> _departureStation;
        // 降車駅駅名。画面データ取得用。
        private readonly ObservableAsPropertyHelper<string> _arrivalStation;
        // 経由駅駅名。画面データ取得用。
        private readonly ObservableAsPropertyHelper<string> _viaStations;
        // 選択された定期券有効期間種別コード。
        private readonly ObservableAsPropertyHelper<int?> _selectedPeriod;
        // 選択された定期券金額。
        private readonly ObservableAsPropertyHelper<int?> _selectedFare;
        // 選択されている使用開始日。
        private readonly ObservableAsPropertyHelper<DateTime?> _usingStartDate;
        // 選択された経路の経路情報。
        private ObservableAsPropertyHelper<string> _passRouteInfo;
        #endregion

        #region FlagProperties
        // ラジオボタン(1か月)が選択されているか。
        private bool _radioButtonOneMonthSelected;
        // ラジオボタン(3か月)が選択されているか。
        private bool _radioButtonThreeMonthSelected;
        // ラジオボタン(6か月)が選択されているか。
        private bool _radioButtonSixMonthSelected;
        // 使用開始日が選択されているか。
        private bool _dateSelected;
        // ラジオボタンやボタンが選択可能になっているか。
        private IObservable<bool> isSelected => this.WhenAnyValue(x => x.RadioButtonOneMonthSelected, x => x.RadioButtonThreeMonthSelected, x => x.RadioButtonSixMonthSelected, x => x.DateSelected, (x, y, z, a) => (x || y || z) && a);
        /// <summary>
        /// The three period flags stay mutually exclusive only because each radio command sets its
        /// own flag to true and the other two to false. They also decide which period the off-peak
        /// switch commands re-price.
        /// </summary>
        public bool RadioButtonOneMonthSelected
        {
            get { return _radioButtonOneMonthSelected; }
            set { this.RaiseAndSetIfChanged(ref _radioButtonOneMonthSelected, value); }
        }
        public bool RadioButtonThreeMonthSelected
        {
            get { return _radioButtonThreeMonthSelected; }
            set { this.RaiseAndSetIfChanged(ref _radioButtonThreeMonthSelected, value); }
        }
        public bool RadioButtonSixMonthSelected
        {
            get { return _radioButtonSixMonthSelected; }
            set { this.RaiseAndSetIfChanged(ref _radioButtonSixMonthSelected, value); }
        }
        /// <summary>
        /// Kept in step with UsingStartDate by that property's setter; it is one of the inputs of
        /// the footer command's enabling observable.
        /// </summary>
        public bool DateSelected
        {
            get { return _dateSelected; }
            set { this.RaiseAndSetIfChanged(ref _dateSelected, value); }
        }
        // オフピークスイッチが表示可能であるか否か。
        private readonly ObservableAsPropertyHelper<bool> _canDisplayOffpeak;
        /// <summary>
        /// Mirrors the service's OffpeakDisplayFlg; together with IsOffpeak it sends the footer
        /// button down the off-peak agreement path.
        /// </summary>
        public bool CanDisplayOffpeak
        {
            get { return _canDisplayOffpeak.Value; }
        }
        // オフピークスイッチの切り替えを行えるか否か。
        private readonly ObservableAsPropertyHelper<bool> _canSwitchOffpeak;
        public bool CanSwitchOffpeak
        {
            get { return _canSwitchOffpeak.Value; }
        }
        // オフピークスイッチがオンになっているか（画面表示・金額参照用）。
        private bool _isOffpeak;
        /// <summary>
        /// Chooses which candidate list the radio commands read: the off-peak list when true, the
        /// regular list otherwise. Changing it does not re-price the current selection by itself;
        /// the Cmd_SwitchOffpeak commands do that.
        /// </summary>
        public bool IsOffpeak
        {
            get { return _isOffpeak; }
            set { this.RaiseAndSetIfChanged(ref _isOffpeak, value); }
        }
        // JRオフピークを表示するかの表示可否。
        private readonly ObservableAsPropertyHelper<bool> _isVisibleJrOffpeak;
        public bool IsVisibleJrOffpeak
        {
            get { return _isVisibleJrOffpeak.Value; }
        }
        // JRオフピーク情報。
        private readonly ObservableAsPropertyHelper<string> _jROffpeak;
        public string JROffpeak
        {
            get { return _jROffpeak.Value; }
        }
        // JRオフピーク適用条件情報。
        private readonly ObservableAsPropertyHelper<string> _jROffpeakInfo;
        public string JROffpeakInfo
        {
            get { return _jROffpeakInfo.Value; }
        }
        // 新幹線（指定席・1回目）オフピークを表示するかの表示可否。
        private readonly ObservableAsPropertyHelper<bool> _isVisibleSyasen1Offpeak;
        public bool IsVisibleSyasen1Offpeak
        {
            get { return _isVisibleSyasen1Offpeak.Value; }
        }
        // 新幹線（指定席・1回目）オフピーク情報。
        private readonly ObservableAsPropertyHelper<string> _syasen1Offpeak;
        public string Syasen1Offpeak
        {
            get { return _syasen1Offpeak.Value; }
        }
        // 新幹線（指定席・1回目）オフピーク条件情報。
        private readonly ObservableAsPropertyHelper<string> _syasen1OffpeakInfo;
        public string Syasen1OffpeakInfo
        {
            get { return _syasen1OffpeakInfo.Value; }
        }
        // 新幹線（指定席・2回目）オフピークを表示するかの表示可否。
        private readonly ObservableAsPropertyHelper<bool> _isVisibleSyasen2Offpeak;
        public bool IsVisibleSyasen2Offpeak
        {
            get { return _isVisibleSyasen2Offpeak.Value; }
        }
        // 新幹線（指定席・2回目）オフピーク情報。
        private readonly ObservableAsPropertyHelper<string> _syasen2Offpeak;
        public string Syasen2Offpeak
        {
            get { return _syasen2Offpeak.Value; }
        }
        // 新幹線（指定席・2回目）オフピーク条件情報。
        private readonly ObservableAsPropertyHelper<string> _syasen2OffpeakInfo;
        public string Syasen2OffpeakInfo
        {
            get { return _syasen2OffpeakInfo.Value; }
        }
        // オフピーク設定欄を表示するかの表示可否。
        private readonly ObservableAsPropertyHelper<bool> _isVisibleOffpeakSetting;
        /// <summary>
        /// True for the regular and off-peak commuter pass types, double-section ones included, and
        /// false for any other type.
        /// </summary>
        public bool IsVisibleOffpeakSetting
        {
            get { return _isVisibleOffpeakSetting.Value; }
        }
        #endregion

        /// <summary>
        /// Commands are created first, then each output helper is subscribed to its service stream.
        /// Each subscription is added to _disposeBag, so it ends when that bag is disposed.
        /// </summary>
        public CommuterPassSelectPeriod_WhenIssueNewSuicaViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ICommuterPassPurchaseWhenIssueNewSuicaService commuterPassPurchaseService)
            : base(backgroundTaskService, appStateService, null)
        {
            _commuterPassPurchaseService = commuterPassPurchaseService;

            // Only the footer command receives isSelected, which is true when one of the three
            // period flags is on and DateSelected is true. For example, three months plus a date
            // gives true, while a date with no period gives false. The other commands get null in
            // that slot.
            FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl, isSelected, null, true, true);
            RadioButtonOneMonth_Click = CreateMSCommand(RadioButtonOneMonth_ClickImpl, null, null, true);
            RadioButtonThreeMonth_Click = CreateMSCommand(RadioButtonThreeMonth_ClickImpl, null, null, true);
            RadioButtonSixMonth_Click = CreateMSCommand(RadioButtonSixMonth_ClickImpl, null, null, true);
            Cmd_HeaderBackButton_Click = CreateMSCommand(Cmd_HeaderBackButton_ClickImpl, null, null, true);
            Cmd_ShowDatePicker = CreateMSAsyncCommand(Cmd_ShowDatePickerImpl, null, null, true, true);
            Cmd_SwitchOffpeak_OffToOn = CreateMSCommand(Cmd_SwitchOffpeak_OffToOnImpl, null, null, true);
            Cmd_SwitchOffpeak_OnToOff = CreateMSCommand(Cmd_SwitchOffpeak_OnToOffImpl, null, null, true);

            // The service is cast to ICommuterPassSearchable to reach its pass-type stream, which
            // throws InvalidCastException at construction if the service does not implement it.
            // Null types are filtered out, so CommuterPassType keeps the last non-null type.
            _commuterPassType = ((ICommuterPassSearchable)_commuterPassPurchaseService).CommuterPassType
                .Where(type => type.HasValue)
                .Select(type => type.Value)
                .ToProperty(this, vm => vm.CommuterPassType)
                .DisposeWith(_disposeBag);
            _departureStation = _commuterPassPurchaseService.PurchasePassDeparture
                .ToProperty(this, vm => vm.DepartureStation)
                .DisposeWith(_disposeBag);
            // Appends the via suffix to the routed-station summary. When the back button pushes
            // null, string concatenation treats null as empty, and the text becomes just " 経由".
            _viaStations = _commuterPassPurchaseService.RoutedStationSummaryDisplay
                .Select(routedStationSummaryDisplay => routedStationSummaryDisplay + " 経由")
                .ToProperty(this, vm => vm.ViaStations)
                .DisposeWith(_disposeBag);
            _arrivalStation = _commuterPassPurchaseService.PurchasePassArrival
                .ToProperty(this, vm => vm.ArrivalStation)
                .DisposeWith(_disposeBag);
            // Only the PassRouteInfo of the selected route is kept; it becomes the single route
            // entry sent with the ticket-face request in the footer command.
            _passRouteInfo = _commuterPassPurchaseService.SelectedRouteList
                .Select(route => route.PassRouteInfo)
                .ToProperty(this, vm => vm.PassRouteInfo)
                .DisposeWith(_disposeBag);
            // Fare, period and start date are read back from the same service streams that their
            // setters below push into.
            _selectedFare = _commuterPassPurchaseService.Fare
                .ToProperty(this, vm => vm.SelectedFare)
                .DisposeWith(_disposeBag);
            _selectedPeriod = _commuterPassPurchaseService.Period
                .ToProperty(this, vm => vm.SelectedPeriod)
                .DisposeWith(_disposeBag);
            _usingStartDate = _commuterPassPurchaseService.UsingStartDate
                .ToProperty(this, vm => vm.UsingStartDate)
                .DisposeWith(_disposeBag);
            // Both off-peak flags come straight from the service; this class only reads
            // CanDisplayOffpeak in its own logic.
            _canDisplayOffpeak = _commuterPassPurchaseService.OffpeakDisplayFlg
                .ToProperty(this, x => x.CanDisplayOffpeak)
                .DisposeWith(_disposeBag);
            _canSwitchOffpeak = _commuterPassPurchaseService.OffpeakFlg
                .ToProperty(this, x => x.CanSwitchOffpeak)
                .DisposeWith(_disposeBag);

            // Each off-peak name stream reads one field of the latest OffpeakInfo and yields null
            // when the info itself is null.
            _jROffpeak = _commuterPassPurchaseService.OffpeakInfo?
                .Select(info => info?.JROffpeak)
                .ToProperty(this, x => x.JROffpeak)
                .DisposeWith(_disposeBag);
            // The condition text gets the full-width colon prefix only when it is non-empty, so
            // "X" becomes "：X". Null and empty both become "", which the visibility check below
            // treats as empty.
            _jROffpeakInfo = _commuterPassPurchaseService.OffpeakInfo?
                .Select(info =>
                {
                    if (info?.JROffpeakInfo != null && info?.JROffpeakInfo != "")
                    {
                        return "：" + info.JROffpeakInfo;
                    }
                    return "";
                })
                .ToProperty(this, x => x.JROffpeakInfo)
                .DisposeWith(_disposeBag);
            // The JR row shows only when both the name and the prefixed condition are non-empty,
            // so a name without a condition stays hidden.
            _isVisibleJrOffpeak = this.WhenAnyValue(vm => vm.JROffpeak, vm => vm.JROffpeakInfo,
                    (jr, jrInfo) => !string.IsNullOrEmpty(jr) && !string.IsNullOrEmpty(jrInfo))
                .ToProperty(this, vm => vm.IsVisibleJrOffpeak)
                .DisposeWith(_disposeBag);

            // The Syasen1 and Syasen2 blocks repeat the JR pattern field for field, each feeding
            // its own visibility flag.
            _syasen1Offpeak = _commuterPassPurchaseService.OffpeakInfo?
                .Select(info => info?.Syasen1Offpeak)
                .ToProperty(this, x => x.Syasen1Offpeak)
                .DisposeWith(_disposeBag);
            _syasen1OffpeakInfo = _commuterPassPurchaseService.OffpeakInfo?
                .Select(info =>
                {
                    if (info?.Syasen1OffpeakInfo != null && info?.Syasen1OffpeakInfo != "")
                    {
                        return "：" + info.Syasen1OffpeakInfo;
                    }
                    return "";
                })
                .ToProperty(this, x => x.Syasen1OffpeakInfo)
                .DisposeWith(_disposeBag);
            _isVisibleSyasen1Offpeak = this.WhenAnyValue(vm => vm.Syasen1Offpeak, vm => vm.Syasen1OffpeakInfo,
                    (syasen1, syasen1Info) => !string.IsNullOrEmpty(syasen1) && !string.IsNullOrEmpty(syasen1Info))
                .ToProperty(this, vm => vm.IsVisibleSyasen1Offpeak)
                .DisposeWith(_disposeBag);

            _syasen2Offpeak = _commuterPassPurchaseService.OffpeakInfo?
                .Select(info => info?.Syasen2Offpeak)
                .ToProperty(this, x => x.Syasen2Offpeak)
                .DisposeWith(_disposeBag);
            _syasen2OffpeakInfo = _commuterPassPurchaseService.OffpeakInfo?
                .Select(info =>
                {
                    if (info?.Syasen2OffpeakInfo != null && info?.Syasen2OffpeakInfo != "")
                    {
                        return "：" + info.Syasen2OffpeakInfo;
                    }
                    return "";
                })
                .ToProperty(this, x => x.Syasen2OffpeakInfo)
                .DisposeWith(_disposeBag);
            _isVisibleSyasen2Offpeak = this.WhenAnyValue(vm => vm.Syasen2Offpeak, vm => vm.Syasen2OffpeakInfo,
                    (syasen2, syasen2Info) => !string.IsNullOrEmpty(syasen2) && !string.IsNullOrEmpty(syasen2Info))
                .ToProperty(this, vm => vm.IsVisibleSyasen2Offpeak)
                .DisposeWith(_disposeBag);

            // Unlike CommuterPassType, this stream is not filtered for null. A null type falls to
            // the default branch and hides the off-peak setting.
            _isVisibleOffpeakSetting = ((ICommuterPassSearchable)_commuterPassPurchaseService).CommuterPassType
                .Select(passType =>
                {
                    switch (passType)
                    {
                        case PassType.CommuterPass:
                        case PassType.OffpeakCommuterPass:
                        case PassType.CommuterPassDoubleSection:
                        case PassType.OffpeakCommuterPassDoubleSection:
                            return true;
                        default:
                            return false;
                    }
                })
                .ToProperty(this, vm => vm.IsVisibleOffpeakSetting)
                .DisposeWith(_disposeBag);
        }

        #region Commands
        public ReactiveCommand<Unit, Unit> Cmd_HeaderBackButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; }
        public ReactiveCommand<Unit, Unit> Cmd_SwitchOffpeak_OnToOff { get; private set; }
        public ReactiveCommand<Unit, Unit> Cmd_SwitchOffpeak_OffToOn { get; private set; }
        #endregion
        #region Properties

        public PassType CommuterPassType
        {
            get { return _commuterPassType.Value; }
        }

        /// <summary>
        /// Kept private because they are only needed to build Section and the ticket-face request.
        /// </summary>
        private string DepartureStation
        {
            get { return _departureStation.Value; }
        }

        public virtual string ViaStations
        {
            get { return _viaStations.Value; }
        }

        private string ArrivalStation
        {
            get { return _arrivalStation.Value; }
        }

        private string PassRouteInfo
        {
            get { return _passRouteInfo.Value; }
        }

        /// <summary>
        /// Joins the two stations with a two-way arrow, so A and B give "A ⇔ B". A null station
        /// contributes empty text.
        /// </summary>
        public string Section
        {
            get { return DepartureStation + " ⇔ " + ArrivalStation; }
        }

        /// <summary>
        /// Taken by position from the service's start-date candidates. LINQ's First and Last throw
        /// InvalidOperationException if that sequence is empty.
        /// </summary>
        public DateTime? UsingDateCandidateStart
        {
            get { return _commuterPassPurchaseService.StartDateForUsingCandidates.First(); }
        }
        public DateTime? UsingDateCandidateEnd
        {
            get { return _commuterPassPurchaseService.StartDateForUsingCandidates.Last(); }
        }

        /// <summary>
        /// A period is selectable when any candidate has the matching TermOfValidity string "1",
        /// "3" or "6". These getters are recomputed on every read and raise no change notification
        /// of their own.
        /// </summary>
        public bool CanSelectOneMonth
        {
            get
            {
                return _commuterPassPurchaseService.FareListCandidates.Any(x => x.TermOfValidity == "1");
            }
        }
        public bool CanSelectThreeMonth
        {
            get
            {
                return _commuterPassPurchaseService.FareListCandidates.Any(x => x.TermOfValidity == "3");
            }
        }
        public bool CanSelectSixMonth
        {
            get
            {
                return _commuterPassPurchaseService.FareListCandidates.Any(x => x.TermOfValidity == "6");
            }
        }
        /// <summary>
        /// The same tests run against the off-peak candidate list.
        /// </summary>
        public bool CanSelectOffpeakOneMonth
        {
            get
            {
                return _commuterPassPurchaseService.OffpeakFareListCandidates.Any(x => x.TermOfValidity == "1");
            }
        }
        public bool CanSelectOffpeakThreeMonth
        {
            get
            {
                return _commuterPassPurchaseService.OffpeakFareListCandidates.Any(x => x.TermOfValidity == "3");
            }
        }
        public bool CanSelectOffpeakSixMonth
        {
            get
            {
                return _commuterPassPurchaseService.OffpeakFareListCandidates.Any(x => x.TermOfValidity == "6");
            }
        }
        /// <summary>
        /// Skips null entries and entries without a fare, then takes the first entry whose
        /// TermOfValidity equals the argument. It returns 0 when the service, the list or a match
        /// is missing. For example, entries ("1", no fare) and ("1", 9000) give 9000 for "1", while
        /// "12" gives 0.
        /// </summary>
        public Int32 GetFare(string termOfValidity)
        {
            var fareList = _commuterPassPurchaseService?.FareListCandidates?.Where(
                fare =>
                {
                    if (fare == null)
                        return false;
                    return fare.Fare.HasValue;
                })?.FirstOrDefault(fare =>
                {
                    return string.Compare(fare.TermOfValidity, termOfValidity) == 0;
                });
            return fareList?.Fare ?? 0;
        }
        /// <summary>
        /// Does the same lookup on the off-peak list, but a missing match is not turned into 0. It
        /// is logged and thrown as ArgumentException, so a calling command stops before it changes
        /// SelectedPeriod or the radio flags.
        /// </summary>
        public Int32 GetOffpeakFare(string termOfValidity)
        {
            var fareList = _commuterPassPurchaseService?.OffpeakFareListCandidates?.Where(
                fare =>
                {
                    if (fare == null)
                        return false;
                    return fare.Fare.HasValue;
                })?.FirstOrDefault(fare =>
                {
                    return string.Compare(fare.TermOfValidity, termOfValidity) == 0;
                });

            int? result = fareList?.Fare;
            if(result == null)
            {
                Logger.Debug("Invalid parameter. (termOfValidity:" + termOfValidity + ")");
                throw new ArgumentException("termOfValidity");
            }

            return result.Value;
        }


        /// <summary>
        /// The getter reads the helper, which changes only once the service's Period stream emits.
        /// The setter pushes into that stream and then raises the change notification itself.
        /// </summary>
        public Int32? SelectedPeriod
        {
            get { return _selectedPeriod.Value; }
            set
            {
                _commuterPassPurchaseService.Period.OnNext(value);
                this.RaisePropertyChanged("SelectedPeriod");
            }
        }
        /// <summary>
        /// Makes the same round trip through the service's Fare stream.
        /// </summary>
        public Int32? SelectedFare
        {
            get { return _selectedFare.Value; }
            set
            {
                _commuterPassPurchaseService.Fare.OnNext(value);
                this.RaisePropertyChanged("SelectedFare");
            }
        }
        /// <summary>
        /// Besides pushing the date to the service, the setter rebuilds the display text as year,
        /// month and day without zero padding, or as the placeholder prompt for null. It also sets
        /// DateSelected, which the footer command's enabling observable depends on.
        /// </summary>
        public DateTime? UsingStartDate
        {
            get { return _usingStartDate.Value; }
            set
            {
                _commuterPassPurchaseService.UsingStartDate.OnNext(value);
                StartDateString = value.HasValue ? String.Format("{0} 年 {1} 月 {2} 日", value.Value.Year, value.Value.Month, value.Value.Day) : "日付を選択してください";
                DateSelected = value.HasValue;
                this.RaisePropertyChanged("UsingStartDate");
            }
        }
        /// <summary>
        /// The initial text matches the setter's null case, so the prompt shows before any date is
        /// chosen.
        /// </summary>
        private String _startDateString = "日付を選択してください";
        public String StartDateString
        {
            get { return _startDateString; }
            set { this.RaiseAndSetIfChanged(ref _startDateString, value); }
        }
        public ReactiveCommand<Unit, Unit> RadioButtonOneMonth_Click { get; }
        /// <summary>
        /// The fare is looked up before anything else changes, so if GetOffpeakFare throws, the
        /// period and the flags keep their old values. The period code sent to the service is the
        /// month count, 1 here.
        /// </summary>
        private void RadioButtonOneMonth_ClickImpl()
        {
            if (IsOffpeak)
            {
                SelectedFare = GetOffpeakFare("1");
            }
            else
            {
                SelectedFare = GetFare("1");
            }
            SelectedPeriod = 1;
            RadioButtonOneMonthSelected = true;
            RadioButtonThreeMonthSelected = false;
            RadioButtonSixMonthSelected = false;
        }

        public ReactiveCommand<Unit, Unit> RadioButtonThreeMonth_Click { get; }
        /// <summary>
        /// Does the same as the one-month handler with term "3" and period 3.
        /// </summary>
        private void RadioButtonThreeMonth_ClickImpl()
        {
            if (IsOffpeak)
            {
                SelectedFare = GetOffpeakFare("3");
            }
            else
            {
                SelectedFare = GetFare("3");
            }
            SelectedPeriod = 3;
            RadioButtonOneMonthSelected = false;
            RadioButtonThreeMonthSelected = true;
            RadioButtonSixMonthSelected = false;
        }
        public ReactiveCommand<Unit, Unit> RadioButtonSixMonth_Click { get; }
        /// <summary>
        /// Does the same as the one-month handler with term "6" and period 6.
        /// </summary>
        private void RadioButtonSixMonth_ClickImpl()
        {
            if (IsOffpeak)
            {
                SelectedFare = GetOffpeakFare("6");
            }
            else
            {
                SelectedFare = GetFare("6");
            }
            SelectedPeriod = 6;
            RadioButtonOneMonthSelected = false;
            RadioButtonThreeMonthSelected = false;
            RadioButtonSixMonthSelected = true;
        }
        /// <summary>
        /// Pushes null into the service's fare, period, start date and route summary streams, so
        /// the choices made on this screen leave the shared purchase state. ViaStations then
        /// becomes " 経由".
        /// </summary>
        private void Cmd_HeaderBackButton_ClickImpl()
        {
            _commuterPassPurchaseService.Fare.OnNext(null);
            _commuterPassPurchaseService.Period.OnNext(null);
            _commuterPassPurchaseService.UsingStartDate.OnNext(null);
            _commuterPassPurchaseService.RoutedStationSummaryDisplay.OnNext(null);
        }
        /// <summary>
        /// Re-prices the currently selected period from the off-peak list without touching the
        /// radio flags or IsOffpeak. With no period selected it does nothing, and a missing
        /// off-peak fare throws before SelectedPeriod is set.
        /// </summary>
        private void Cmd_SwitchOffpeak_OffToOnImpl()
        {
            if (RadioButtonOneMonthSelected)
            {
                SelectedFare = GetOffpeakFare("1");
                SelectedPeriod = 1;
            }
            else if (RadioButtonThreeMonthSelected)
            {
                SelectedFare = GetOffpeakFare("3");
                SelectedPeriod = 3;
            }
            else if (RadioButtonSixMonthSelected)
            {
                SelectedFare = GetOffpeakFare("6");
                SelectedPeriod = 6;
            }
        }
        /// <summary>
        /// Mirrors the off-to-on handler but uses the regular list, where a missing fare becomes 0
        /// instead of throwing.
        /// </summary>
        private void Cmd_SwitchOffpeak_OnToOffImpl()
        {
            if (RadioButtonOneMonthSelected)
            {
                SelectedFare = GetFare("1");
                SelectedPeriod = 1;
            }
            else if (RadioButtonThreeMonthSelected)
            {
                SelectedFare = GetFare("3");
                SelectedPeriod = 3;
            }
            else if (RadioButtonSixMonthSelected)
            {
                SelectedFare = GetFare("6");
                SelectedPeriod = 6;
            }
        }

        public ReactiveCommand<Unit, Unit> Cmd_ShowDatePicker { get; private set; }
        /// <summary>
        /// Handlers registered on this interaction run when Cmd_ShowDatePicker executes. Its Unit
        /// output carries no date back to this view model.
        /// </summary>
        public Interaction<Unit, Unit> Cmd_ShowDatePicker_Interaction = new Interaction<Unit, Unit>();
        private async Task Cmd_ShowDatePickerImpl()
        {
            await Cmd_ShowDatePicker_Interaction.Handle(Unit.Default);
        }
        /// <summary>
        /// First converts the pass type to its numeric code and throws InvalidOperationException if
        /// that fails. When off-peak is both displayable and switched on, it registers the
        /// agreement-screen transition without calling the server. Otherwise it runs a background
        /// task that sends the ticket face and the route, and the task returns whether the response
        /// header reports success.
        /// </summary>
        private async Task FooterButton_ClickImpl()
        {
            int typeNumber = default(int);
            if (!PassTypeExtensions.TryParse(CommuterPassType, out typeNumber))
            {
                Logger.Debug($"Invalid value PurchaseCommuterPassType :{CommuterPassType}");
                throw new InvalidOperationException($"Invalid value PurchaseCommuterPassType :{CommuterPassType}");
            }

            // IsOffpeak alone is not enough. When the service marks off-peak as not displayable, a
            // leftover IsOffpeak of true still takes the server path below.
            if (CanDisplayOffpeak && IsOffpeak)
            {
                RegisterCallBack(this.OffeakCommuterPassAgreementCallback, nameof(FooterButton_ClickImpl));
            }
            else
            {
                await _backgroundTaskService.ExecuteBackGroundTask(async token =>
                {
                    // 定期券記載情報照会要求を送信し、定期券記載情報照会応答が取得出来るか確認する。
                    MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoRequest.TicketFace purchaseCommuterPassTicketFace = new MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoRequest.TicketFace
                    {
                        DepartureStationName1 = DepartureStation,
                        ArrivalStationName1 = ArrivalStation,
                        PassType = typeNumber,
                        StartDate = UsingStartDate,
                        TermOfValidity = SelectedPeriod,
                        Fare = SelectedFare,
                        TransitionTreatFlag = null
                    };
                    // The route list always holds exactly one element, the selected route's
                    // PassRouteInfo.
                    var result = await _commuterPassPurchaseService.GetPurchasePassInfo(
                            purchaseCommuterPassTicketFace, new List<string>() { PassRouteInfo });

                    // 他社定期券発売区間市区フラグの判定。
                    var flag = result?.CardList?.FirstOrDefault()?.CommuterPassInfo?.Condition?.OtherCompanyTermDisplayFlag;
                    // The flag is read from the first card only. A null result, an empty card list
                    // or a missing condition leaves it null, which fails the true check and leads
                    // to the confirmation screen. When the header does not report success, no
                    // transition is registered.
                    if (WebApiUtil.Succeeded(result?.Header))
                    {
                        if (flag == true)
                        {
                            // Transitions are handed to RegisterCallBack under this method's name
                            // instead of running inside the background task.
                            RegisterCallBack(this.OtherCompanyPassPurchaseFlowCallback, nameof(FooterButton_ClickImpl));
                        }
                        else
                        {
                            RegisterCallBack(() => 
                            Transition<ConfirmPurchaseCommuterPass_WhenIssueNewSuicaViewModel>()
                            , nameof(FooterButton_ClickImpl));
                        }
                    }
                    // Success is checked again here to produce the background task's boolean
                    // result.
                    return WebApiUtil.Succeeded(result?.Header);
                }, true);
            }

        }
        /// <summary>
        /// Used only on the off-peak path of the footer button, where the server call is skipped.
        /// </summary>
        private void OffeakCommuterPassAgreementCallback()
        {
            Transition<OffpeakCommuterPassAgreementForIssueNewSuicaViewModel>();
        }
        /// <summary>
        /// Reached only when the server reply succeeds and marks the first card's condition with
        /// the other-company flag.
        /// </summary>
        private void OtherCompanyPassPurchaseFlowCallback()
        {
            Transition<OtherCompanyPassGuideViewModel>();
        }
        #endregion
    }
}
