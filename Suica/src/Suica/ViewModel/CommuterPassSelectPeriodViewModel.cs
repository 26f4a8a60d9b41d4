/*
 * Drives a screen where the user picks a pass validity period of 1, 3 or 6 months, a fare and a
 * start date, then moves on to the next purchase step. Almost all state lives in the injected
 * purchase service's observable streams. The constructor binds each stream to a read-only property
 * through ToProperty. The setters of SelectedFare, SelectedPeriod and UsingStartDate push into
 * those same streams, so their values come back through the helpers rather than being stored here.
 * The period commands look up a fare by term string and write fare and period together. The footer
 * command fetches purchase info in a background task and registers a callback that transitions to
 * one of several screens chosen from flags in the response.
 */
using System;
using System.Collections.Generic;
using ReactiveUI;
using System.Reactive.Linq;
using System.Reactive;
using System.Threading.Tasks;
using System.Threading;
using System.Reactive.Disposables;
using System.Globalization;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassStudent;
using Suica.Model.SearchStation;
using MobileSuicaNGAPI.API.NAKHTK;
using System.Reactive.Subjects;
using Suica.Model.Utils;
using System.Linq;
using Suica.Debug.Utility;

namespace Suica.ViewModel
{
    /// <summary>
    /// Every ObservableAsPropertyHelper created in the constructor is added to _disposeBag with
    /// DisposeWith, so disposing that bag ends all of the constructor's subscriptions.
    /// </summary>
    public class CommuterPassSelectPeriodViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// 定期Pass購入サービスDI
        /// </summary>
        readonly ICommuterPassPurchaseService _commuterPassPurchaseService;

        /// <summary>
        /// 定期Pass学生サービスDI
        /// </summary>
        readonly ICommuterPassStudentService _commuterPassStudentService;

        /// <summary>
        /// 定期Pass購入区分
        /// </summary>
        public CommuterPassPurchaseBusinessType PurchaseBusinessType => _purchaseBusinessType.Value;
        /// <summary>
        /// Mirrors the service's PurchaseBusinessType stream; GetPurchasePassInfoTask passes this
        /// value to the purchase-info request.
        /// </summary>
        readonly ObservableAsPropertyHelper<CommuterPassPurchaseBusinessType> _purchaseBusinessType;

        public PassType? CommuterPassType => _commuterPassType.Value;
        /// <summary>
        /// Mirrors the service's CommuterPassType stream. SpecialSectionText,
        /// IsVisibleSpecialSection and IsVisibleOffpeakSetting subscribe to that same service
        /// stream directly rather than to this property.
        /// </summary>
        readonly ObservableAsPropertyHelper<PassType?> _commuterPassType;
        public string DepartureStationFormal => _departureStationFormal.Value;
        /// <summary>
        /// First-section station names; they are joined into Section.
        /// </summary>
        readonly ObservableAsPropertyHelper<string> _departureStationFormal;
        public string ArrivalStationFormal => _arrivalStationFormal.Value;
        readonly ObservableAsPropertyHelper<string> _arrivalStationFormal;
        public string DepartureStationFormal2 => _departureStationFormal2.Value;
        /// <summary>
        /// Second-section station names; IsVisibleSection2 is true only when both are non-empty.
        /// </summary>
        readonly ObservableAsPropertyHelper<string> _departureStationFormal2;
        public string ArrivalStationFormal2 => _arrivalStationFormal2.Value;
        readonly ObservableAsPropertyHelper<string> _arrivalStationFormal2;
        /// <summary>
        /// Raised by Cmd_ShowDatePicker. The view must register a handler, otherwise ReactiveUI's
        /// Handle throws an UnhandledInteractionException.
        /// </summary>
        public Interaction<Unit, Unit> Cmd_ShowDatePicker_Interaction = new Interaction<Unit, Unit>();

        /// <summary>
        /// 特例乗車区間-出発駅名
        /// </summary>
        public string SpecialSectionDepartureStationName => _specialSectionDepartureStationName.Value;
        /// <summary>
        /// Read inside the SpecialSectionText selector at the moment the pass type emits, so later
        /// changes to this name alone do not rebuild that text.
        /// </summary>
        readonly ObservableAsPropertyHelper<string> _specialSectionDepartureStationName;

        /// <summary>
        /// 特例乗車区間-到着駅名
        /// </summary>
        public string SpecialSectionArrivalStationName => _specialSectionArrivalStationName.Value;
        readonly ObservableAsPropertyHelper<string> _specialSectionArrivalStationName;

        /// <summary>
        /// 特例乗車区間テキスト
        /// </summary>
        public string SpecialSectionText => _specialSectionText.Value;
        /// <summary>
        /// Empty for pass types other than green and bullet types; otherwise a label followed by
        /// "departure ⇔ arrival".
        /// </summary>
        readonly ObservableAsPropertyHelper<string> _specialSectionText;

        /// <summary>
        /// 特例乗車区間文言可視性
        /// </summary>
        public bool IsVisibleSpecialSection => _isVisibleSpecialSection.Value;
        /// <summary>
        /// True for exactly the six green and bullet pass types that SpecialSectionText also
        /// labels; false for a null pass type.
        /// </summary>
        readonly ObservableAsPropertyHelper<bool> _isVisibleSpecialSection;

        public virtual string ViaStations => _viaStations.Value;
        /// <summary>
        /// The service's route summary with " 経由" appended. When the back command pushes null, C#
        /// string concatenation yields just " 経由".
        /// </summary>
        readonly ObservableAsPropertyHelper<string> _viaStations;

        List<string> PassRouteInfo => _passRouteInfo.Value;
        /// <summary>
        /// Private route list from the service. It is sent with the purchase-info request and
        /// handed to the student service on the reservation path.
        /// </summary>
        readonly ObservableAsPropertyHelper<List<string>> _passRouteInfo;

        public bool CanSelectUsingStartDate => _canSelectUsingStartDate.Value;
        /// <summary>
        /// Recomputed only when SelectDateOperationFlag emits. It also requires a non-null,
        /// non-empty start-date candidate list at that moment.
        /// </summary>
        readonly ObservableAsPropertyHelper<bool> _canSelectUsingStartDate;

        /// <summary>
        /// オフピーク表示実施フラグ
        /// </summary>
        public bool CanDisplayOffpeak => _canDisplayOffpeak.Value;
        /// <summary>
        /// Combined with IsOffpeak in the footer command: when both are true, the purchase-info
        /// request is skipped and the agreement screen opens.
        /// </summary>
        readonly ObservableAsPropertyHelper<bool> _canDisplayOffpeak;

        /// <summary>
        /// オフピーク実施フラグ
        /// </summary>
        public bool CanSwitchOffpeak => _canSwitchOffpeak.Value;
        readonly ObservableAsPropertyHelper<bool> _canSwitchOffpeak;

        public ReactiveCommand<Unit, Unit> Cmd_rbPassPeriodOneMonth_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> Cmd_rbPassPeriodThreeMonth_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> Cmd_rbPassPeriodSixMonth_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> Cmd_HeaderBackButton_Click { get; private set; }
        /// <summary>
        /// Async command that fetches purchase info, then picks the next screen; see
        /// FooterButton_ClickImpl.
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }
        public bool AllSelect => _allSelect.Value;
        /// <summary>
        /// Gate for moving on. It is true only while fare, period and start date are all non-null,
        /// so it turns false again after the back command clears them.
        /// </summary>
        readonly ObservableAsPropertyHelper<bool> _allSelect;

        /// <summary>
        /// 利用日(候補の先頭)
        /// </summary>
        public DateTime? UsingDateCandidateStart => _commuterPassPurchaseService.StartDateForUsingCandidates.FirstOrDefault();

        /// <summary>
        /// 利用日(候補の末尾)
        /// </summary>
        public DateTime? UsingDateCandidateEnd => _commuterPassPurchaseService.StartDateForUsingCandidates.LastOrDefault();

        /// <summary>
        /// TermOfValidity is compared as the literal strings "1", "3" and "6". A candidate with any
        /// other spelling of the same term, such as "01", does not count.
        /// </summary>
        public bool CanSelectOneMonth => _commuterPassPurchaseService.FareListCandidates.Any(fare => fare.TermOfValidity == "1");

        public bool CanSelectThreeMonth => _commuterPassPurchaseService.FareListCandidates.Any(fare => fare.TermOfValidity == "3");

        public bool CanSelectSixMonth => _commuterPassPurchaseService.FareListCandidates.Any(fare => fare.TermOfValidity == "6");

        /// <summary>
        /// オフピーク料金list(1ヶ月)
        /// </summary>
        public bool CanSelectOffpeakOneMonth => _commuterPassPurchaseService.OffpeakFareListCandidates.Any(fare => fare.TermOfValidity == "1");

        /// <summary>
        /// オフピーク料金list(3ヶ月)
        /// </summary>
        public bool CanSelectOffpeakThreeMonth => _commuterPassPurchaseService.OffpeakFareListCandidates.Any(fare => fare.TermOfValidity == "3");

        /// <summary>
        /// オフピーク料金list(6ヶ月)
        /// </summary>
        public bool CanSelectOffpeakSixMonth => _commuterPassPurchaseService.OffpeakFareListCandidates.Any(fare => fare.TermOfValidity == "6");

        /// <summary>
        /// "departure ⇔ arrival"; for example "A" and "B" give "A ⇔ B", and two nulls give " ⇔ ".
        /// </summary>
        public string Section => _section.Value;
        readonly ObservableAsPropertyHelper<string> _section;

        public string Section2 => _section2.Value;
        readonly ObservableAsPropertyHelper<string> _section2;

        public bool IsVisibleSection2 => _isVisibleSection2.Value;
        readonly ObservableAsPropertyHelper<bool> _isVisibleSection2;

        /// <summary>
        /// Radio-button state held only in this view model and never pushed to the service. The
        /// period commands set it, and the offpeak switch commands read it to know which term to
        /// re-price.
        /// </summary>
        bool _oneMonthChecked = false;
        public bool OneMonthChecked
        {
            get => _oneMonthChecked;
            set => this.RaiseAndSetIfChanged(ref _oneMonthChecked, value);
        }

        bool _threeMonthChecked = false;
        public bool ThreeMonthChecked
        {
            get => _threeMonthChecked;
            set => this.RaiseAndSetIfChanged(ref _threeMonthChecked, value);
        }

        bool _sixMonthChecked = false;
        public bool SixMonthChecked
        {
            get => _sixMonthChecked;
            set => this.RaiseAndSetIfChanged(ref _sixMonthChecked, value);
        }

        /// <summary>
        /// The setter does not store anything locally; it pushes to the service's Period stream.
        /// The getter reflects the new value once the helper receives that emission, which is also
        /// what feeds AllSelect.
        /// </summary>
        public int? SelectedPeriod
        {
            get => _selectedPeriod.Value;
            set
            {
                _commuterPassPurchaseService.Period.OnNext(value);
                this.RaisePropertyChanged();
            }
        }
        readonly ObservableAsPropertyHelper<int?> _selectedPeriod;

        /// <summary>
        /// Same round trip as SelectedPeriod, through the service's Fare stream.
        /// </summary>
        public int? SelectedFare
        {
            get => _selectedFare.Value;
            set
            {
                _commuterPassPurchaseService.Fare.OnNext(value);
                this.RaisePropertyChanged();
            }
        }
        readonly ObservableAsPropertyHelper<int?> _selectedFare;
        /// <summary>
        /// Backs UsingStartDate through the service's UsingStartDate stream; the setter below
        /// pushes into that stream.
        /// </summary>
        readonly ObservableAsPropertyHelper<DateTime?> _usingStartDate;

        public DateTime? UsingStartDate
        {
            get => _usingStartDate.Value;
            set
            {
                _commuterPassPurchaseService.UsingStartDate.OnNext(value);
                this.RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Async command whose only work is awaiting Cmd_ShowDatePicker_Interaction.
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_ShowDatePicker { get; private set; }
        /// <summary>
        /// Set once in the constructor to the local time one day ahead; nothing shown here ties it
        /// to UsingStartDate.
        /// </summary>
        protected DateTime PassStartDateBody { get; set; }

        /// <summary>
        /// 利用開始日
        /// </summary>
        public string PassStartDate
        {
            // Year, month and day without zero padding, then the ja-JP abbreviated weekday inside
            // full-width parentheses.
            get => $"{PassStartDateBody.Year} 年 {PassStartDateBody.Month} 月 {PassStartDateBody.Day} 日（{PassStartDateBody.ToString("ddd", new CultureInfo("ja-JP"))}）";
            set { this.RaiseAndSetIfChanged(ref passStartDate, value); }
        }
        string passStartDate;

        /// <summary>
        /// オフピーク実施フラグ
        /// </summary>
        public bool IsOffpeak
        {
            get => _isOffpeak;
            set => this.RaiseAndSetIfChanged(ref _isOffpeak, value);
        }
        /// <summary>
        /// Local flag that decides whether the period commands read the offpeak or the regular
        /// candidate list; it is not derived from CanSwitchOffpeak here.
        /// </summary>
        bool _isOffpeak;

        /// <summary>
        /// JR通勤オフピーク可視(保持値使うもの)
        /// </summary>
        public bool IsVisibleJrOffpeak => _isVisibleJrOffpeak.Value;
        /// <summary>
        /// True only when both JROffpeak and JROffpeakInfo are non-empty strings.
        /// </summary>
        readonly ObservableAsPropertyHelper<bool> _isVisibleJrOffpeak;

        /// <summary>
        /// JR通勤オフピーク(保持値使うもの)
        /// </summary>
        public string JROffpeak => _jROffpeak.Value;
        readonly ObservableAsPropertyHelper<string> _jROffpeak;

        /// <summary>
        /// JR通勤オフピーク案内(保持値使うもの)
        /// </summary>
        public string JROffpeakInfo => _jROffpeakInfo.Value;
        /// <summary>
        /// Already carries the leading "：" when non-empty, so the view can place it right after
        /// JROffpeak.
        /// </summary>
        readonly ObservableAsPropertyHelper<string> _jROffpeakInfo;

        /// <summary>
        /// 私鉄間1オフピーク可視(保持値使うもの)
        /// </summary>
        public bool IsVisibleSyasen1Offpeak => _isVisibleSyasen1Offpeak.Value;
        /// <summary>
        /// True only when both Syasen1Offpeak and Syasen1OffpeakInfo are non-empty.
        /// </summary>
        readonly ObservableAsPropertyHelper<bool> _isVisibleSyasen1Offpeak;

        /// <summary>
        /// 私鉄間1オフピーク(保持値使うもの)
        /// </summary>
        public string Syasen1Offpeak => _syasen1Offpeak.Value;
        readonly ObservableAsPropertyHelper<string> _syasen1Offpeak;

        /// <summary>
        /// 私鉄間1オフピーク案内(保持値使うもの)
        /// </summary>
        public string Syasen1OffpeakInfo => _syasen1OffpeakInfo.Value;
        readonly ObservableAsPropertyHelper<string> _syasen1OffpeakInfo;

        /// <summary>
        /// 私鉄間2オフピーク可視(保持値使うもの)
        /// </summary>
        public bool IsVisibleSyasen2Offpeak => _isVisibleSyasen2Offpeak.Value;
        /// <summary>
        /// True only when both Syasen2Offpeak and Syasen2OffpeakInfo are non-empty.
        /// </summary>
        readonly ObservableAsPropertyHelper<bool> _isVisibleSyasen2Offpeak;

        /// <summary>
        /// 私鉄間2オフピーク(保持値使うもの)
        /// </summary>
        public string Syasen2Offpeak => _syasen2Offpeak.Value;
        readonly ObservableAsPropertyHelper<string> _syasen2Offpeak;

        /// <summary>
        /// 私鉄間2オフピーク案内(保持値使うもの)
        /// </summary>
        public string Syasen2OffpeakInfo => _syasen2OffpeakInfo.Value;
        readonly ObservableAsPropertyHelper<string> _syasen2OffpeakInfo;

        /// <summary>
        /// オフピーク切替可視性
        /// </summary>
        public bool IsVisibleOffpeakSetting => _isVisibleOffpeakSetting.Value;
        /// <summary>
        /// True only for the four ordinary and offpeak commuter pass types, in single and double
        /// section; false for null and for every other type.
        /// </summary>
        readonly ObservableAsPropertyHelper<bool> _isVisibleOffpeakSetting;

        public ReactiveCommand<Unit, Unit> Cmd_SwitchOffpeak_OnToOff { get; private set; }
        /// <summary>
        /// Re-price the currently checked period from the other candidate list when the offpeak
        /// choice is toggled.
        /// </summary>
        public ReactiveCommand<Unit, Unit> Cmd_SwitchOffpeak_OffToOn { get; private set; }

        /// <summary>
        /// 予約学生定期Pass購入導線かどうか
        /// </summary>
        public bool IsReservationStudentPassFlow => _isReservationStudentPassFlow.Value;
        readonly ObservableAsPropertyHelper<bool> _isReservationStudentPassFlow;

        /// <summary>
        /// Helper creation order matters. WhenAnyValue reads the current values of properties whose
        /// helpers must already be assigned. The station helpers precede Section, the name helpers
        /// precede SpecialSectionText, the fare, period and date helpers precede AllSelect, and
        /// each offpeak text helper precedes its visibility helper.
        /// </summary>
        public CommuterPassSelectPeriodViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, ICommuterPassPurchaseService commuterPassPurchaseService, ICommuterPassStudentService commuterPassStudentService) : base(backgroundTaskService, appStateService)
        {
            _commuterPassPurchaseService = commuterPassPurchaseService;
            _commuterPassStudentService = commuterPassStudentService;

            _commuterPassType = this._commuterPassPurchaseService.CommuterPassType.ToProperty(this, x => x.CommuterPassType).DisposeWith(_disposeBag);
            _departureStationFormal = _commuterPassPurchaseService.PurchasePassDepartureFormal.ToProperty(this, x => x.DepartureStationFormal).DisposeWith(_disposeBag);
            _arrivalStationFormal = _commuterPassPurchaseService.PurchasePassArrivalFormal.ToProperty(this, x => x.ArrivalStationFormal).DisposeWith(_disposeBag);
            _departureStationFormal2 = _commuterPassPurchaseService.PurchasePassDepartureFormal2nd.ToProperty(this, x => x.DepartureStationFormal2).DisposeWith(_disposeBag);
            _arrivalStationFormal2 = _commuterPassPurchaseService.PurchasePassArrivalFormal2nd.ToProperty(this, x => x.ArrivalStationFormal2).DisposeWith(_disposeBag);
            _section = this.WhenAnyValue(x => x.DepartureStationFormal, x => x.ArrivalStationFormal, (dep, arr) => dep + " ⇔ " + arr).ToProperty(this, x => x.Section).DisposeWith(_disposeBag);
            _section2 = this.WhenAnyValue(x => x.DepartureStationFormal2, x => x.ArrivalStationFormal2, (dep, arr) => dep + " ⇔ " + arr).ToProperty(this, x => x.Section2).DisposeWith(_disposeBag);
            // Hides the second section when either name is null or empty, for example a
            // single-section pass.
            _isVisibleSection2 = this.WhenAnyValue(x => x.DepartureStationFormal2, x => x.ArrivalStationFormal2, (dep, arr) => !string.IsNullOrEmpty(dep) && !string.IsNullOrEmpty(arr)).ToProperty(this, x => x.IsVisibleSection2).DisposeWith(_disposeBag);
            _specialSectionDepartureStationName = _commuterPassPurchaseService.PurchasePassSpecialDepartureFormal.ToProperty(this, x => x.SpecialSectionDepartureStationName).DisposeWith(_disposeBag);
            _specialSectionArrivalStationName = _commuterPassPurchaseService.PurchasePassSpecialArrivalFormal.ToProperty(this, x => x.SpecialSectionArrivalStationName).DisposeWith(_disposeBag);
            // Chooses the label by pass type and appends the special-section names read from the
            // already bound properties.
            _specialSectionText = _commuterPassPurchaseService.CommuterPassType.Select(passType =>
            {
                if (passType == PassType.GreenPass || passType == PassType.GreenPassDoubleSection)
                {
                    return "グリーン定期券利用区間：" + SpecialSectionDepartureStationName + " ⇔ " + SpecialSectionArrivalStationName;
                }
                else if (passType == PassType.BulletPass || passType == PassType.StudentBulletPass || passType == PassType.BulletPassDoubleSection || passType == PassType.StudentBulletPassDoubleSection)
                {
                    return "新幹線定期券利用区間：" + SpecialSectionDepartureStationName + " ⇔ " + SpecialSectionArrivalStationName;
                }
                else
                {
                    return "";
                }
            }).ToProperty(this, x => x.SpecialSectionText).DisposeWith(_disposeBag);
            // The array holds nullable values, so a null pass type matches nothing and yields
            // false.
            _isVisibleSpecialSection = _commuterPassPurchaseService.CommuterPassType.Select(passType =>
            {
                return new PassType?[]
                {
                    PassType.GreenPass,
                    PassType.GreenPassDoubleSection,
                    PassType.BulletPass,
                    PassType.StudentBulletPass,
                    PassType.BulletPassDoubleSection,
                    PassType.StudentBulletPassDoubleSection,
                }.Any(x => passType == x);
            }).ToProperty(this, x => x.IsVisibleSpecialSection).DisposeWith(_disposeBag);
            _passRouteInfo = _commuterPassPurchaseService.PurchasePassRouteInfo.ToProperty(this, vm => vm.PassRouteInfo).DisposeWith(_disposeBag);
            // Appends the suffix to each emitted summary.
            _viaStations = _commuterPassPurchaseService.RoutedStationSummaryDisplay.Select(routeDisplayInformation => routeDisplayInformation + " 経由").ToProperty(this, x => x.ViaStations).DisposeWith(_disposeBag);
            _selectedFare = _commuterPassPurchaseService.Fare.ToProperty(this, x => x.SelectedFare).DisposeWith(_disposeBag);
            _selectedPeriod = _commuterPassPurchaseService.Period.ToProperty(this, x => x.SelectedPeriod).DisposeWith(_disposeBag);
            _usingStartDate = _commuterPassPurchaseService.UsingStartDate.ToProperty(this, x => x.UsingStartDate).DisposeWith(_disposeBag);
            // The `?.Any() == true` check makes a null candidate list count as "cannot select",
            // just like an empty one.
            _canSelectUsingStartDate = _commuterPassPurchaseService.SelectDateOperationFlag.Select(canSelect =>
            {
                return canSelect && _commuterPassPurchaseService.StartDateForUsingCandidates?.Any() == true;
            }).ToProperty(this, x => x.CanSelectUsingStartDate).DisposeWith(_disposeBag);

            // Uses DateTime.Now, so the displayed default start date follows the device's local
            // clock.
            PassStartDateBody = DateTime.Now + TimeSpan.FromDays(1);

            _purchaseBusinessType = this._commuterPassPurchaseService.PurchaseBusinessType.ToProperty(this, x => x.PurchaseBusinessType).DisposeWith(_disposeBag);

            // 合格フラグ
            _allSelect = this.WhenAnyValue(vm => vm.SelectedFare, vm => vm.SelectedPeriod, vm => vm.UsingStartDate, (fare, period, date) =>
            {
                // Any single null, for example a fare with no period yet, keeps the footer gate
                // false.
                return fare != null && period != null && date != null;
            }).ToProperty(this, x => x.AllSelect).DisposeWith(_disposeBag);

            _canDisplayOffpeak = _commuterPassPurchaseService.OffpeakDisplayFlg.ToProperty(this, x => x.CanDisplayOffpeak).DisposeWith(_disposeBag);
            _canSwitchOffpeak = _commuterPassPurchaseService.OffpeakFlg.ToProperty(this, x => x.CanSwitchOffpeak).DisposeWith(_disposeBag);
            _jROffpeak = _commuterPassPurchaseService.OffpeakInfo?.Select(info => info?.JROffpeak).ToProperty(this, x => x.JROffpeak).DisposeWith(_disposeBag);
            // A value "X" becomes "：X"; null or "" becomes "", which also keeps IsVisibleJrOffpeak
            // false.
            _jROffpeakInfo = _commuterPassPurchaseService.OffpeakInfo?.Select(info => (info?.JROffpeakInfo != null && info?.JROffpeakInfo != "") ? "：" + info.JROffpeakInfo : "").ToProperty(this, x => x.JROffpeakInfo).DisposeWith(_disposeBag);
            _isVisibleJrOffpeak = this.WhenAnyValue(vm => vm.JROffpeak, vm => vm.JROffpeakInfo, (jr, jrInfo) => !string.IsNullOrEmpty(jr) && !string.IsNullOrEmpty(jrInfo)).ToProperty(this, vm => vm.IsVisibleJrOffpeak).DisposeWith(_disposeBag);
            _syasen1Offpeak = _commuterPassPurchaseService.OffpeakInfo?.Select(info => info?.Syasen1Offpeak).ToProperty(this, x => x.Syasen1Offpeak).DisposeWith(_disposeBag);
            // Same rule for the first Syasen line: a leading "：" only when the info text is
            // non-empty.
            _syasen1OffpeakInfo = _commuterPassPurchaseService.OffpeakInfo?.Select(info => (info?.Syasen1OffpeakInfo != null && info?.Syasen1OffpeakInfo != "") ? "：" + info.Syasen1OffpeakInfo : "").ToProperty(this, x => x.Syasen1OffpeakInfo).DisposeWith(_disposeBag);
            _isVisibleSyasen1Offpeak = this.WhenAnyValue(vm => vm.Syasen1Offpeak, vm => vm.Syasen1OffpeakInfo, (syasen1, syasen1Info) => !string.IsNullOrEmpty(syasen1) && !string.IsNullOrEmpty(syasen1Info)).ToProperty(this, vm => vm.IsVisibleSyasen1Offpeak).DisposeWith(_disposeBag);
            _syasen2Offpeak = _commuterPassPurchaseService.OffpeakInfo?.Select(info => info?.Syasen2Offpeak).ToProperty(this, x => x.Syasen2Offpeak).DisposeWith(_disposeBag);
            // Same rule for the second Syasen line.
            _syasen2OffpeakInfo = _commuterPassPurchaseService.OffpeakInfo?.Select(info => (info?.Syasen2OffpeakInfo != null && info?.Syasen2OffpeakInfo != "") ? "：" + info.Syasen2OffpeakInfo : "").ToProperty(this, x => x.Syasen2OffpeakInfo).DisposeWith(_disposeBag);
            _isVisibleSyasen2Offpeak = this.WhenAnyValue(vm => vm.Syasen2Offpeak, vm => vm.Syasen2OffpeakInfo, (syasen2, syasen2Info) => !string.IsNullOrEmpty(syasen2) && !string.IsNullOrEmpty(syasen2Info)).ToProperty(this, vm => vm.IsVisibleSyasen2Offpeak).DisposeWith(_disposeBag);
            _isVisibleOffpeakSetting = _commuterPassPurchaseService.CommuterPassType.Select(passType =>
            {
                // A null pass type falls through to false; any type not listed in the switch also
                // returns false.
                if (passType != null)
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
            }).ToProperty(this, x => x.IsVisibleOffpeakSetting).DisposeWith(_disposeBag);

            _isReservationStudentPassFlow = _commuterPassPurchaseService.IsReservationStudentPassFlow.ToProperty(this, vm => vm.IsReservationStudentPassFlow).DisposeWith(_disposeBag);

            // Command creation comes last, after every helper that the command bodies read has
            // been assigned.
            Cmd_rbPassPeriodOneMonth_Click = CreateMSCommand(Cmd_rbPassPeriodOneMonth_ClickImpl);
            Cmd_rbPassPeriodThreeMonth_Click = CreateMSCommand(Cmd_rbPassPeriodThreeMonth_ClickImpl);
            Cmd_rbPassPeriodSixMonth_Click = CreateMSCommand(Cmd_rbPassPeriodSixMonth_ClickImpl);
            Cmd_HeaderBackButton_Click = CreateMSCommand(Cmd_HeaderBackButton_ClickImpl);
            Cmd_ShowDatePicker = CreateMSAsyncCommand(Cmd_ShowDatePickerImpl);
            Cmd_SwitchOffpeak_OffToOn = CreateMSCommand(Cmd_SwitchOffpeak_OffToOnImpl);
            Cmd_SwitchOffpeak_OnToOff = CreateMSCommand(Cmd_SwitchOffpeak_OnToOffImpl);
            FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);
        }

        /// <summary>
        /// オフピーク切り替えAPIの成否に関係なくラジオボタンの選択は切り替わるので、UIにあわせてstateを操作する
        /// （共通仕様だと、定期券のstateはオフピーク切り替えAPIでのみ変更されるが、これだと成否に関係なくラジオボタンの選択が変わるね。）
        /// </summary>
        private void Cmd_SwitchOffpeak_OffToOnImpl()
        {
            // 1ヶ月
            if (OneMonthChecked)
            {
                // Only the checked period is re-priced. If no radio button is checked, nothing
                // changes. GetOffpeakFare throws ArgumentException when the offpeak list has no
                // usable fare for that term. IsOffpeak is not changed here.
                SelectedFare = GetOffpeakFare("1");
                SelectedPeriod = 1;
            }
            // 3ヶ月
            else if (ThreeMonthChecked)
            {
                SelectedFare = GetOffpeakFare("3");
                SelectedPeriod = 3;
            }
            // 6ヶ月
            else if (SixMonthChecked)
            {
                SelectedFare = GetOffpeakFare("6");
                SelectedPeriod = 6;
            }
        }
        /// <summary>
        /// Mirror of the off-to-on switch that reads the regular fare list instead; it keeps the
        /// same checked period.
        /// </summary>
        private void Cmd_SwitchOffpeak_OnToOffImpl()
        {
            if (OneMonthChecked)
            {
                SelectedFare = GetFare("1");
                SelectedPeriod = 1;
            }
            else if (ThreeMonthChecked)
            {
                SelectedFare = GetFare("3");
                SelectedPeriod = 3;
            }
            else if (SixMonthChecked)
            {
                SelectedFare = GetFare("6");
                SelectedPeriod = 6;
            }
        }
        /// <summary>
        /// Awaits whatever the view's interaction handler does, for example showing and closing a
        /// date picker.
        /// </summary>
        private async Task Cmd_ShowDatePickerImpl()
        {
            await Cmd_ShowDatePicker_Interaction.Handle(Unit.Default);
        }

        /// <summary>
        /// The fare is computed before any state changes. If the lookup throws, period and check
        /// flags stay as they were. The fare is pushed before the period, and each push
        /// re-evaluates AllSelect.
        /// </summary>
        private void Cmd_rbPassPeriodOneMonth_ClickImpl()
        {
            if (IsOffpeak)
            {
                SelectedFare = GetOffpeakFare("1");
            }
            else
            {
                SelectedFare = GetFare("1");
            }
            // The period number always matches the term string used for the fare lookup above: 1
            // with "1".
            SelectedPeriod = 1;

            // Keeps exactly one radio flag true, which the offpeak switch commands rely on.
            OneMonthChecked = true;
            ThreeMonthChecked = false;
            SixMonthChecked = false;

        }
        /// <summary>
        /// Same steps as the one-month command, for term "3" and period 3.
        /// </summary>
        private void Cmd_rbPassPeriodThreeMonth_ClickImpl()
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

            OneMonthChecked = false;
            ThreeMonthChecked = true;
            SixMonthChecked = false;
        }
        /// <summary>
        /// Same steps as the one-month command, for term "6" and period 6.
        /// </summary>
        private void Cmd_rbPassPeriodSixMonth_ClickImpl()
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

            OneMonthChecked = false;
            ThreeMonthChecked = false;
            SixMonthChecked = true;
        }

        /// <summary>
        /// 乗車区間選択ヘッダ戻るボタン押下処理
        /// </summary>
        private void Cmd_HeaderBackButton_ClickImpl()
        {
            // 運賃、期間、利用開始日、利用区間を初期化
            _commuterPassPurchaseService.Fare.OnNext(null);
            // Clearing fare, period and date makes AllSelect false. The local radio flags and
            // IsOffpeak are left unchanged.
            _commuterPassPurchaseService.Period.OnNext(null);
            _commuterPassPurchaseService.UsingStartDate.OnNext(null);
            // Pushing null here turns ViaStations into just " 経由".
            _commuterPassPurchaseService.RoutedStationSummaryDisplay.OnNext(null);
        }

        /// <summary>
        /// Skips entries whose Fare is null, then returns the first whose TermOfValidity compares
        /// equal to the argument. With candidates ("1", null) and ("1", 10000), "1" returns 10000.
        /// A null service or list, or no match, logs and throws ArgumentException whose message is
        /// the parameter name.
        /// </summary>
        public int GetFare(string termOfValidity)
        {
            int? fare = _commuterPassPurchaseService?.FareListCandidates?.Where(fare => fare?.Fare != null).FirstOrDefault(fare => string.Compare(fare.TermOfValidity, termOfValidity) == 0)?.Fare;
            if (fare == null)
            {
                Logger.Debug("Invalid parameter. (termOfValidity:" + termOfValidity + ")");
                throw new ArgumentException(nameof(termOfValidity));
            }
            return (int)fare;
        }

        /// <summary>
        /// Same lookup as GetFare over OffpeakFareListCandidates, with the same null handling and
        /// exception.
        /// </summary>
        public int GetOffpeakFare(string termOfValidity)
        {
            int? offpeakFare = _commuterPassPurchaseService?.OffpeakFareListCandidates?.Where(fare => fare?.Fare != null).FirstOrDefault(fare => string.Compare(fare.TermOfValidity, termOfValidity) == 0)?.Fare;
            if (offpeakFare == null)
            {
                Logger.Debug("Invalid parameter. (termOfValidity:" + termOfValidity + ")");
                throw new ArgumentException(nameof(termOfValidity));
            }
            return (int)offpeakFare;
        }
    

        /// <summary>
        /// This implementation always returns true; it is virtual so derived view models can answer
        /// otherwise.
        /// </summary>
        public virtual bool IsPurchasingNewPass()
        {
            return true;
        }

        /// <summary>
        /// 定期一連絡Pass購入開始日選択ボタン押下処理
        /// </summary>
        private async Task FooterButton_ClickImpl()
        {
            // オフピーク実施かつオフピーク実施同意画面の表示時
            if (CanDisplayOffpeak && IsOffpeak)
            {
                // On the offpeak path no purchase-info request is made; the callback opens the
                // offpeak agreement screen.
                this.RegisterCallBack(OffeakCommuterPassAgreementCallback);
            }
            else
            {
                // 払い戻し情報取得
                GetPurchaseRefundPassInfoResponse response = await _backgroundTaskService.ExecuteBackGroundTask(GetPurchasePassInfoTask);

                // 小学生障がい判定
                bool? schoolPassCertificateConfirmFlag = response?.CardList?.FirstOrDefault()?.CommuterPassInfo?.Condition?.SchoolPassCertificateConfirmFlag;

                // 他社Pass購入フラグ判定
                bool? otherCompanyTermDisplayFlag = response?.CardList?.FirstOrDefault()?.CommuterPassInfo?.Condition?.OtherCompanyTermDisplayFlag;

                // A non-null flag proves that the response, its first card, CommuterPassInfo and
                // Condition all exist. A missing response or an empty CardList therefore throws
                // here, before any student-service state is written.
                if (schoolPassCertificateConfirmFlag == null)
                {
                    Logger.Debug("Response Condition.SchoolPassCertificateConfirmFlag is null");
                    throw new Exception();
                }

                // Stored before branching so that every following screen can read the same
                // purchase condition.
                _commuterPassStudentService.PurchaseCondition = response?.CardList?.FirstOrDefault()?.CommuterPassInfo?.Condition;

                // 予約学生定期一連絡Pass購入導線かどうか
                bool _isReservationStudentPassFlow = await _commuterPassPurchaseService.IsReservationStudentPassFlow.GetValueOrDefault(1500);
                // Branch priority: the reservation flow first, then the certificate flag, then the
                // other-company flag, then plain confirmation. For example, reservation flow true
                // and certificate flag true takes the reservation path. A null other-company flag
                // counts as false.
                if (_isReservationStudentPassFlow)
                {
                    // Initialize runs before the values below are pushed into the student service.
                    _commuterPassStudentService.Initialize();
                    // Dereferenced without null checks, relying on the school-flag check above
                    // that proved the first card and its CommuterPassInfo are present.
                    _commuterPassStudentService.PurchaseTicketFace.OnNext(response.CardList.FirstOrDefault().CommuterPassInfo.TicketFace);
                    _commuterPassStudentService.ReservationStudentPassBusinessType.OnNext(CommuterPassStudentBusinessType.New);
                    // Passes the same route list that was sent with the purchase-info request.
                    _commuterPassStudentService.ReservationPassRouteInfo.OnNext(_passRouteInfo.Value);
                    this.RegisterCallBack(ReservationStudentInputSchoolInfoCallback);
                }
                else if (schoolPassCertificateConfirmFlag == true)
                {
                    _commuterPassStudentService.Initialize();
                    // Same setup as the reservation path up to here.
                    _commuterPassStudentService.PurchaseTicketFace.OnNext(response.CardList.FirstOrDefault().CommuterPassInfo.TicketFace);
                    // Business type History is used on the certificate path, while the reservation
                    // path uses New.
                    _commuterPassStudentService.ReservationStudentPassBusinessType.OnNext(CommuterPassStudentBusinessType.History);
                    // Leads to the student pass guide screen.
                    this.RegisterCallBack(ReservationCommuterPassStudentFlowCallback);
                }
                else if (otherCompanyTermDisplayFlag == true)
                {
                    // Chosen only when neither student path applies and the response asks to show
                    // other-company terms.
                    this.RegisterCallBack(OtherCompanyPassPurchaseFlowCallback);
                }
                else
                {
                    // Default path: go straight to purchase confirmation.
                    this.RegisterCallBack(GetPurchasePassInfoCompletedCallback);
                }
            }
        }

        /// <summary>
        /// Each of these callbacks only performs a transition; the footer command registers exactly
        /// one of them through RegisterCallBack instead of navigating directly.
        /// </summary>
        void GetPurchasePassInfoCompletedCallback()
        {
            this.Transition<ConfirmPurchaseCommuterPassViewModel>();
        }
        void ReservationCommuterPassStudentFlowCallback()
        {
            this.Transition<CommuterPassStudentGuideViewModel>();
        }
        void OffeakCommuterPassAgreementCallback()
        {
            this.Transition<OffpeakCommuterPassAgreementForNewPurchaseViewModel>();
        }
        void OtherCompanyPassPurchaseFlowCallback()
        {
            this.Transition<OtherCompanyPassGuideViewModel>();
        }
        /// <summary>
        /// Runs inside ExecuteBackGroundTask; it passes the current business type, the route list
        /// and false to the purchase-info call.
        /// </summary>
        private async Task<GetPurchaseRefundPassInfoResponse> GetPurchasePassInfoTask(CancellationToken token)
        {
            return await _commuterPassPurchaseService.GetPurchasePassInfo(PurchaseBusinessType, _passRouteInfo.Value, false);
        }

        /// <summary>
        /// Target of the reservation student path: the school information input screen.
        /// </summary>
        private void ReservationStudentInputSchoolInfoCallback()
        {
            this.Transition<CommuterPassStudentInputSchoolInfoViewModel>();
        }
    }
}
