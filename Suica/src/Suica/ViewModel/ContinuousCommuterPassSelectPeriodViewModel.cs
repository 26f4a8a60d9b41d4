/*
 * Backs the screen where a continuing commuter pass purchase picks its validity period, fare and
 * start date. Almost every property mirrors a stream on the purchase service through
 * ObservableAsPropertyHelper fields. The three editable setters push values back into those same
 * streams, so the service holds the selection and this class only reflects it. The constructor
 * wires these mirrors in dependency order, then fills the period radio labels once. The footer
 * command is enabled only when fare, period and start date are all set; it either routes to the
 * off-peak agreement or fetches purchase info and registers one of three navigation callbacks.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DynamicData;
using DynamicData.Binding;
using MobileSuicaNGAPI.API.NAKHTK;
using static MobileSuicaNGAPI.API.NAKHTK.GetPassFareInfoResponse;
using ReactiveUI;
using Splat;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Services;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Globalization;
using Suica.Model.CommuterPassStudent;

namespace Suica.ViewModel
{
    /// <summary>
    /// Derived values such as Section, the visibility flags and the off-peak texts are recomputed
    /// reactively from the service streams. Only the CanSelect properties and the period label
    /// texts are computed on demand or set imperatively.
    /// </summary>
    public class ContinuousCommuterPassSelectPeriodViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// Receives the purchase condition from the fetched response. It is reinitialized and fed
        /// the ticket face when the student flow is chosen.
        /// </summary>
        readonly ICommuterPassStudentService _commuterPassStudentService;
        /// <summary>
        /// Source of truth for the selection: its Fare, Period and UsingStartDate streams are both
        /// observed here and written through OnNext. It also supplies the station, pass type, fare
        /// candidate and off-peak data.
        /// </summary>
        readonly IContinuePassPurchaseService _continuePassPurchaseService;

        /// <summary>
        /// Both commands are assigned in the constructor; the null-forgiving initializer only
        /// covers the gap before that.
        /// </summary>
        public ReactiveCommand<Unit, Unit> HeaderBackButton_Click { get; private set; } = null!;
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; set; } = null!;

        public string IDm => _idm.Value;
        public string Cid => _cid.Value;
        public PassType? CommuterPassType => _commuterPassType.Value;
        /// <summary>
        /// The four station properties are private and exist so WhenAnyValue can combine them into
        /// Section, Section2 and IsVisibleSection2.
        /// </summary>
        string DepartureStation => _departureStation.Value;
        string ArrivalStation => _arrivalStation.Value;
        string DepartureStation2 => _departureStation2.Value;
        string ArrivalStation2 => _arrivalStation2.Value;
        public virtual string ViaStations => _viaStations.Value;
        public bool AllSelect => _allSelect.Value;
        public string Section => _section.Value;
        public string Section2 => _section2.Value;
        public bool IsVisibleSection2 => _isVisibleSection2.Value;
        public string SpecialSectionText => _specialSectionText.Value;
        public string SpecialSectionDepartureStationName => _specialSectionDepartureStationName.Value;
        public string SpecialSectionArrivalStationName => _specialSectionArrivalStationName.Value;
        public bool IsVisibleSpecialSection => _isVisibleSpecialSection.Value;
        /// <summary>
        /// The setter stores nothing locally: it pushes the value into the service's Period stream,
        /// and the getter returns whatever _selectedPeriod last received from that stream.
        /// </summary>
        public int? SelectedPeriod
        {
            get => _selectedPeriod.Value;
            set
            {
                _continuePassPurchaseService.Period.OnNext(value);
                this.RaisePropertyChanged(nameof(SelectedPeriod));
            }
        }

        /// <summary>
        /// Same round trip as SelectedPeriod, through the service's Fare stream; this value is what
        /// later goes into the purchase info request.
        /// </summary>
        public int? SelectedFare
        {
            get => _selectedFare.Value;
            set
            {
                _continuePassPurchaseService.Fare.OnNext(value);
                this.RaisePropertyChanged(nameof(SelectedFare));
            }
        }

        /// <summary>
        /// Same round trip through the service's UsingStartDate stream; PassStartDateBody is
        /// derived from this property.
        /// </summary>
        public DateTime? UsingStartDate
        {
            get => _usingStartDate.Value;
            set
            {
                _continuePassPurchaseService.UsingStartDate.OnNext(value);
                this.RaisePropertyChanged(nameof(UsingStartDate));
            }
        }

        public string PassStartDateBody => _passStartDateBody.Value;

        /// <summary>
        /// TermOfValidity is matched as the strings "1", "3" and "6". These are evaluated on every
        /// read and raise no change notification, so they reflect the candidate list at the moment
        /// they are read.
        /// </summary>
        public bool CanSelectOneMonth => _continuePassPurchaseService.FareListCandidates.Any(fare => fare.TermOfValidity == "1");
        public bool CanSelectThreeMonth => _continuePassPurchaseService.FareListCandidates.Any(fare => fare.TermOfValidity == "3");
        public bool CanSelectSixMonth => _continuePassPurchaseService.FareListCandidates.Any(fare => fare.TermOfValidity == "6");

        /// <summary>
        /// Same checks against the off-peak candidate list, used when the pass is an off-peak type.
        /// </summary>
        public bool CanSelectOffpeakOneMonth => _continuePassPurchaseService.OffpeakFareListCandidates.Any(fare => fare.TermOfValidity == "1");
        public bool CanSelectOffpeakThreeMonth => _continuePassPurchaseService.OffpeakFareListCandidates.Any(fare => fare.TermOfValidity == "3");
        public bool CanSelectOffpeakSixMonth => _continuePassPurchaseService.OffpeakFareListCandidates.Any(fare => fare.TermOfValidity == "6");

        /// <summary>
        /// Set only by SetRadioButtons; a label whose term has no candidate is left unset.
        /// </summary>
        public string PassPeriodOneMonthText
        {
            get => _PassPeriodOneMonthText;
            set => this.RaiseAndSetIfChanged(ref _PassPeriodOneMonthText, value);
        }

        public string PassPeriodThreeMonthText
        {
            get => _PassPeriodThreeMonthText;
            set => this.RaiseAndSetIfChanged(ref _PassPeriodThreeMonthText, value);
        }

        public string PassPeriodSixMonthText
        {
            get => _PassPeriodSixMonthText;
            set => this.RaiseAndSetIfChanged(ref _PassPeriodSixMonthText, value);
        }
        public bool CanDisplayOffpeak => _canDisplayOffpeak.Value;
        public bool CanSwitchOffpeak => _canSwitchOffpeak.Value;
        public bool IsVisibleJrOffpeak => _isVisibleJrOffpeak.Value;
        public string JROffpeak => _jROffpeak.Value;
        public string JROffpeakInfo => _jROffpeakInfo.Value;
        public bool IsVisibleSyasen1Offpeak => _isVisibleSyasen1Offpeak.Value;
        public string Syasen1Offpeak => _syasen1Offpeak.Value;
        public string Syasen1OffpeakInfo => _syasen1OffpeakInfo.Value;
        public bool IsVisibleSyasen2Offpeak => _isVisibleSyasen2Offpeak.Value;
        public string Syasen2Offpeak => _syasen2Offpeak.Value;
        public string Syasen2OffpeakInfo => _syasen2OffpeakInfo.Value;
        public string IsAvailableOffpeakText => _isAvailableOffpeakText.Value;
        public bool IsVisibleOffpeakSetting => _isVisibleOffpeakSetting.Value;
        public bool IsCommuterPass => _isCommuterPass.Value;
        public bool IsOffpeakCommuterPass => _isOffpeakCommuterPass.Value;
        /// <summary>
        /// Each helper subscribes to its source stream and raises PropertyChanged for the matching
        /// public property when a new value arrives.
        /// </summary>
        readonly ObservableAsPropertyHelper<string> _idm;
        readonly ObservableAsPropertyHelper<string> _cid;
        readonly ObservableAsPropertyHelper<PassType?> _commuterPassType;
        readonly ObservableAsPropertyHelper<string> _departureStation;
        readonly ObservableAsPropertyHelper<string> _arrivalStation;
        readonly ObservableAsPropertyHelper<string> _departureStation2;
        readonly ObservableAsPropertyHelper<string> _arrivalStation2;
        readonly ObservableAsPropertyHelper<string> _viaStations;
        readonly ObservableAsPropertyHelper<bool> _allSelect;
        readonly ObservableAsPropertyHelper<string> _section;
        readonly ObservableAsPropertyHelper<string> _section2;
        readonly ObservableAsPropertyHelper<bool> _isVisibleSection2;
        readonly ObservableAsPropertyHelper<string> _specialSectionText;
        readonly ObservableAsPropertyHelper<string> _specialSectionDepartureStationName;
        readonly ObservableAsPropertyHelper<string> _specialSectionArrivalStationName;
        readonly ObservableAsPropertyHelper<bool> _isVisibleSpecialSection;
        ObservableAsPropertyHelper<int?> _selectedPeriod;
        ObservableAsPropertyHelper<int?> _selectedFare;
        readonly ObservableAsPropertyHelper<DateTime?> _usingStartDate;
        readonly ObservableAsPropertyHelper<string> _passStartDateBody;
        /// <summary>
        /// Plain backing fields rather than helpers, because the labels are assigned once instead
        /// of being derived from a stream.
        /// </summary>
        string _PassPeriodOneMonthText;
        string _PassPeriodThreeMonthText;
        string _PassPeriodSixMonthText;
        readonly ObservableAsPropertyHelper<bool> _canDisplayOffpeak;
        readonly ObservableAsPropertyHelper<bool> _canSwitchOffpeak;
        readonly ObservableAsPropertyHelper<bool> _isVisibleJrOffpeak;
        readonly ObservableAsPropertyHelper<string> _jROffpeak;
        readonly ObservableAsPropertyHelper<string> _jROffpeakInfo;
        readonly ObservableAsPropertyHelper<bool> _isVisibleSyasen1Offpeak;
        readonly ObservableAsPropertyHelper<string> _syasen1Offpeak;
        readonly ObservableAsPropertyHelper<string> _syasen1OffpeakInfo;
        readonly ObservableAsPropertyHelper<bool> _isVisibleSyasen2Offpeak;
        readonly ObservableAsPropertyHelper<string> _syasen2Offpeak;
        readonly ObservableAsPropertyHelper<string> _syasen2OffpeakInfo;
        readonly ObservableAsPropertyHelper<string> _isAvailableOffpeakText;
        readonly ObservableAsPropertyHelper<bool> _isVisibleOffpeakSetting;
        readonly ObservableAsPropertyHelper<bool> _isCommuterPass;
        readonly ObservableAsPropertyHelper<bool> _isOffpeakCommuterPass;

        /// <summary>
        /// Ordering matters here: ToProperty subscribes immediately, so a WhenAnyValue over a
        /// derived property reads that property's helper at once, and that helper must already be
        /// assigned. For example, _departureStation and _arrivalStation are created before
        /// _section, and the special-section names are created before _specialSectionText.
        /// </summary>
        public ContinuousCommuterPassSelectPeriodViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IContinuePassPurchaseService continuePassPurchaseService,
            ICommuterPassStudentService commuterPassStudentService)
            : base(backgroundTaskService, appStateService)
        {
            _continuePassPurchaseService = continuePassPurchaseService;
            _commuterPassStudentService = commuterPassStudentService;
            // IDm and Cid are passed unchanged to the purchase info request in
            // GetPassPurchaseInfoImpl.
            _idm = _continuePassPurchaseService.IDm.ToProperty(this, vm => vm.IDm).DisposeWith(_disposeBag);
            _cid = _continuePassPurchaseService.Cid.ToProperty(this, vm => vm.Cid).DisposeWith(_disposeBag);
            _commuterPassType = _continuePassPurchaseService.CommuterPassType.ToProperty(this, vm => vm.CommuterPassType).DisposeWith(_disposeBag);

            _departureStation = _continuePassPurchaseService.DepartureStation1.ToProperty(this, vm => vm.DepartureStation).DisposeWith(_disposeBag);
            _arrivalStation = _continuePassPurchaseService.ArrivalStation1.ToProperty(this, vm => vm.ArrivalStation).DisposeWith(_disposeBag);
            // Joins the two names around ⇔, so stations A and B yield "A ⇔ B"; a null name becomes
            // empty text in the interpolation.
            _section = this
                .WhenAnyValue(vm => vm.DepartureStation, vm => vm.ArrivalStation, (dep, arr) => $"{dep} ⇔ {arr}")
                .ToProperty(this, vm => vm.Section).DisposeWith(_disposeBag);

            _departureStation2 = _continuePassPurchaseService.DepartureStation2.ToProperty(this, vm => vm.DepartureStation2).DisposeWith(_disposeBag);
            _arrivalStation2 = _continuePassPurchaseService.ArrivalStation2.ToProperty(this, vm => vm.ArrivalStation2).DisposeWith(_disposeBag);
            _section2 = this
                .WhenAnyValue(vm => vm.DepartureStation2, vm => vm.ArrivalStation2, (dep, arr) => $"{dep} ⇔ {arr}")
                .ToProperty(this, vm => vm.Section2).DisposeWith(_disposeBag);
            // The second section is shown only when both of its station names are non-empty, so it
            // stays hidden even if just one name is set.
            _isVisibleSection2 = this
                .WhenAnyValue(vm => vm.DepartureStation2, vm => vm.ArrivalStation2, (dep, arr) => !string.IsNullOrEmpty(dep) && !string.IsNullOrEmpty(arr))
                .ToProperty(this, vm => vm.IsVisibleSection2).DisposeWith(_disposeBag);
            // Appends the via marker to the route summary, so a summary X is shown as "X 経由".
            _viaStations = _continuePassPurchaseService.RoutedStationSummaryDisplay
                .Select(routedStationSummaryDisplay => $"{routedStationSummaryDisplay} 経由")
                .ToProperty(this, vm => vm.ViaStations).DisposeWith(_disposeBag);

            // These three helpers close the loop with the setters above. A setter writes to the
            // service stream and the value comes back here, which is what canExecute and
            // PassStartDateBody observe.
            _selectedFare = _continuePassPurchaseService.Fare.ToProperty(this, vm => vm.SelectedFare).DisposeWith(_disposeBag);
            _selectedPeriod = _continuePassPurchaseService.Period.ToProperty(this, vm => vm.SelectedPeriod).DisposeWith(_disposeBag);
            _usingStartDate = _continuePassPurchaseService.UsingStartDate.ToProperty(this, vm => vm.UsingStartDate).DisposeWith(_disposeBag);
            _specialSectionDepartureStationName = _continuePassPurchaseService.SpecialSectionDepartureStationName.ToProperty(this, vm => vm.SpecialSectionDepartureStationName).DisposeWith(_disposeBag);
            _specialSectionArrivalStationName = _continuePassPurchaseService.SpecialSectionArrivalStationName.ToProperty(this, vm => vm.SpecialSectionArrivalStationName).DisposeWith(_disposeBag);
            // The two station names are read from the properties at the moment CommuterPassType
            // emits, so a later change to only those names does not refresh this text. Green types
            // and bullet types, including the student bullet variants, each get their own prefix;
            // any other type, or null, gives an empty string.
            _specialSectionText = _continuePassPurchaseService.CommuterPassType
                    .Select((PassType? passType) => {
                        if (passType == PassType.GreenPass || passType == PassType.GreenPassDoubleSection)
                        {
                            return $"グリーン定期券利用区間：{SpecialSectionDepartureStationName} ⇔ {SpecialSectionArrivalStationName}";
                        }
                        if (passType == PassType.BulletPass || passType == PassType.StudentBulletPass || passType == PassType.BulletPassDoubleSection || passType == PassType.StudentBulletPassDoubleSection)
                            return $"新幹線定期券利用区間：{SpecialSectionDepartureStationName} ⇔ {SpecialSectionArrivalStationName}";
                        return "";
                    })
                    .ToProperty(this, vm => vm.SpecialSectionText).DisposeWith(_disposeBag);
            // Covers the same six types that give a non-empty SpecialSectionText, so the text and
            // its visibility agree.
            _isVisibleSpecialSection = _continuePassPurchaseService.CommuterPassType
                    .Select((PassType? passType) => {
                        return passType == PassType.GreenPass || passType == PassType.GreenPassDoubleSection || passType == PassType.BulletPass || passType == PassType.StudentBulletPass || passType == PassType.BulletPassDoubleSection || passType == PassType.StudentBulletPassDoubleSection;
                    })
                    .ToProperty(this, vm => vm.IsVisibleSpecialSection).DisposeWith(_disposeBag);
            // True only when fare, period and start date all have values. It gates the footer
            // command and also backs AllSelect; the back button clears all three, which turns it
            // false again.
            var canExecute = this.WhenAnyValue(
                x => x.SelectedFare,
                x => x.SelectedPeriod,
                x => x.UsingStartDate,
                (x, y, z) => x.HasValue && y.HasValue && z.HasValue);

            // Formats the start date as year, month and day numbers with the 年 月 日 markers,
            // followed by the weekday abbreviation from the ja-JP culture in brackets. When no
            // date is set, every number and the weekday come out empty and only the markers and
            // brackets remain.
            _passStartDateBody = this.WhenAnyValue(x => x.UsingStartDate).Select((DateTime? date) =>
            {
                return $"{date?.Year.ToString() ?? ""} 年 {date?.Month.ToString()} 月 {date?.Day.ToString()} 日（{date?.ToString("ddd", new CultureInfo("ja-JP"))}）" ?? "";
            }).ToProperty(this, x => x.PassStartDateBody).DisposeWith(_disposeBag);

            _allSelect = canExecute
                .ToProperty(this, vm => vm.AllSelect).DisposeWith(_disposeBag);

            // Off-peak display flag from the service. Together with IsOffpeakCommuterPass, it
            // decides whether the footer goes to the off-peak agreement screen.
            _canDisplayOffpeak = _continuePassPurchaseService.OffpeakDisplayFlg
                .ToProperty(this, x => x.CanDisplayOffpeak).DisposeWith(_disposeBag);

            // Mirrors the service's off-peak flag unchanged for binding.
            _canSwitchOffpeak = _continuePassPurchaseService.OffpeakFlg
                .ToProperty(this, x => x.CanSwitchOffpeak).DisposeWith(_disposeBag);

            // Raw JR off-peak text from the service's off-peak info; null info gives null.
            _jROffpeak = _continuePassPurchaseService.OffpeakInfo?
                .Select((OffpeakInfoList? info) => info?.JROffpeak)
                    .ToProperty(this, x => x.JROffpeak).DisposeWith(_disposeBag);
            // Non-empty detail text gets a "：" prefix, so "X" becomes "：X". Null or empty detail
            // becomes an empty string rather than null.
            _jROffpeakInfo = _continuePassPurchaseService.OffpeakInfo?
                .Select((OffpeakInfoList? info) => info?.JROffpeakInfo != null && info?.JROffpeakInfo != "" ? "：" + info.JROffpeakInfo : "")
                    .ToProperty(this, x => x.JROffpeakInfo).DisposeWith(_disposeBag);
            // Shown only when both the JR text and its prefixed detail are non-empty.
            _isVisibleJrOffpeak = this.WhenAnyValue(vm => vm.JROffpeak, vm => vm.JROffpeakInfo,
                    (jr, jrInfo) => !string.IsNullOrEmpty(jr) && !string.IsNullOrEmpty(jrInfo))
                .ToProperty(this, vm => vm.IsVisibleJrOffpeak).DisposeWith(_disposeBag);
            // Syasen1 and Syasen2 repeat the JR pattern: raw text, detail with the "：" prefix when
            // non-empty, and visibility only when both are present.
            _syasen1Offpeak = _continuePassPurchaseService.OffpeakInfo?
                .Select((OffpeakInfoList? info) => info?.Syasen1Offpeak)
                    .ToProperty(this, x => x.Syasen1Offpeak).DisposeWith(_disposeBag);
            _syasen1OffpeakInfo = _continuePassPurchaseService.OffpeakInfo?
                .Select((OffpeakInfoList? info) => info?.Syasen1OffpeakInfo != null && info?.Syasen1OffpeakInfo != "" ? "：" + info.Syasen1OffpeakInfo : "")
                    .ToProperty(this, x => x.Syasen1OffpeakInfo).DisposeWith(_disposeBag);
            _isVisibleSyasen1Offpeak = this.WhenAnyValue(vm => vm.Syasen1Offpeak, vm => vm.Syasen1OffpeakInfo,
                    (syasen1, syasen1Info) => !string.IsNullOrEmpty(syasen1) && !string.IsNullOrEmpty(syasen1Info))
                .ToProperty(this, vm => vm.IsVisibleSyasen1Offpeak).DisposeWith(_disposeBag);
            _syasen2Offpeak = _continuePassPurchaseService.OffpeakInfo?
                .Select((OffpeakInfoList? info) => info?.Syasen2Offpeak)
                    .ToProperty(this, x => x.Syasen2Offpeak).DisposeWith(_disposeBag);
            _syasen2OffpeakInfo = _continuePassPurchaseService.OffpeakInfo?
                .Select((OffpeakInfoList? info) => info?.Syasen2OffpeakInfo != null && info?.Syasen2OffpeakInfo != "" ? "：" + info.Syasen2OffpeakInfo : "")
                    .ToProperty(this, x => x.Syasen2OffpeakInfo).DisposeWith(_disposeBag);
            _isVisibleSyasen2Offpeak = this.WhenAnyValue(vm => vm.Syasen2Offpeak, vm => vm.Syasen2OffpeakInfo,
                    (syasen2, syasen2Info) => !string.IsNullOrEmpty(syasen2) && !string.IsNullOrEmpty(syasen2Info))
                .ToProperty(this, vm => vm.IsVisibleSyasen2Offpeak).DisposeWith(_disposeBag);

            // The off-peak setting row is shown only for the regular and off-peak commuter
            // types, single and double section. This uses PassFareInfoCommuterPassType, not CommuterPassType.
            _isVisibleOffpeakSetting = _continuePassPurchaseService.PassFareInfoCommuterPassType
                .Select((PassType? passType) =>
                {
                    // A null type skips the switch, and any type outside the four cases falls
                    // through it, so both end at false.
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
                })
                .ToProperty(this, vm => vm.IsVisibleOffpeakSetting).DisposeWith(_disposeBag);

            // Regular types show "しない" and the off-peak types show "する". Any other type, or null,
            // shows an empty string.
            _isAvailableOffpeakText = _continuePassPurchaseService.PassFareInfoCommuterPassType
                .Select((PassType? passType) =>
                {
                    if(passType != null)
                    {
                        switch (passType)
                        {
                            case PassType.CommuterPass:
                            case PassType.CommuterPassDoubleSection:
                                return "しない";
                            case PassType.OffpeakCommuterPass:
                            case PassType.OffpeakCommuterPassDoubleSection:
                                return "する";
                        }
                    }
                    return "";
                })
                .ToProperty(this, vm => vm.IsAvailableOffpeakText).DisposeWith(_disposeBag);

            // Regular type, single or double section. Both this and the next flag read
            // PassFareInfoCommuterPassType, like the two helpers above.
            _isCommuterPass = _continuePassPurchaseService.PassFareInfoCommuterPassType
                .Select((PassType? passType) => { return passType == PassType.CommuterPass || passType == PassType.CommuterPassDoubleSection; })
                .ToProperty(this, vm => vm.IsCommuterPass).DisposeWith(_disposeBag);

            // This flag picks the off-peak fare list in SetRadioButtons. With CanDisplayOffpeak,
            // it also sends the footer to the agreement screen.
            _isOffpeakCommuterPass = _continuePassPurchaseService.PassFareInfoCommuterPassType
                .Select((PassType? passType) => { return passType == PassType.OffpeakCommuterPass || passType == PassType.OffpeakCommuterPassDoubleSection; })
                .ToProperty(this, vm => vm.IsOffpeakCommuterPass).DisposeWith(_disposeBag);

            // The back command only clears the selection and has no execution condition.
            HeaderBackButton_Click = CreateMSCommand(HeaderBackButton_ClickImpl);

            // Bound to canExecute, so the command stays disabled until all three selections are
            // present; GetPassPurchaseInfoImpl relies on that when it reads their values.
            FooterButton_Click = CreateMSAsyncCommand(
                execute: GetPassPurchaseInfoImpl,
                canExecute: canExecute);

            // Runs last because it reads IsOffpeakCommuterPass and the candidate lists. The labels
            // are computed once here and are not refreshed if those later change.
            SetRadioButtons();
        }

        /// <summary>
        /// Looks up the regular fare for a term. Entries with a null Fare are skipped before
        /// matching, so among ("1", 10000), ("3", null) and ("3", 28000), a request for "3" returns
        /// 28000. If nothing matches, or the service or list is null, it logs and throws
        /// ArgumentException.
        /// </summary>
        public int GetFare(string termOfValidity)
        {
            var fare = _continuePassPurchaseService?.FareListCandidates?
                .Where(fare => fare?.Fare != null)
                .FirstOrDefault(fare => String.Compare(fare.TermOfValidity, termOfValidity) == 0)?.Fare;
            if (fare == null)
            {
                Logger.Debug($"Invalid parameter. (termOfValidity:{termOfValidity})");
                throw new ArgumentException(nameof(termOfValidity));
            }
            return fare.Value;
        }

        /// <summary>
        /// Same lookup against the off-peak candidates. The two lists are searched independently,
        /// so a term may exist in one and not the other.
        /// </summary>
        public int GetOffpeakFare(string termOfValidity)
        {
            var fare = _continuePassPurchaseService?.OffpeakFareListCandidates?
                .Where(fare => fare?.Fare != null)
                .FirstOrDefault(fare => String.Compare(fare.TermOfValidity, termOfValidity) == 0)?.Fare;
            if (fare == null)
            {
                Logger.Debug($"Invalid parameter. (termOfValidity:{termOfValidity})");
                throw new ArgumentException(nameof(termOfValidity));
            }
            return fare.Value;
        }

        /// <summary>
        /// Pushing null into all three streams flows back through the helpers, so SelectedFare,
        /// SelectedPeriod and UsingStartDate become null and canExecute turns false.
        /// </summary>
        void HeaderBackButton_ClickImpl()
        {
            // 画面遷移前の値に戻す
            _continuePassPurchaseService.Fare.OnNext(null);
            _continuePassPurchaseService.Period.OnNext(null);
            _continuePassPurchaseService.UsingStartDate.OnNext(null);
        }

        /// <summary>
        /// Runs in this order: validate the pass type, divert off-peak passes to the agreement
        /// screen, fetch purchase info in the background, store the purchase condition, then
        /// register exactly one navigation callback. Returning early from either of the first two
        /// checks means the request is never sent.
        /// </summary>
        async Task<Unit> GetPassPurchaseInfoImpl()
        {
            // If CommuterPassType does not parse as a pass type, only a debug log is written and
            // no navigation is registered.
            if (!PassTypeExtensions.TryParse(this.CommuterPassType, out _))
            {
                Logger.Debug($"Invalid PassType{this.CommuterPassType}");
                return Unit.Default;
            }

            // An off-peak pass with off-peak display enabled goes to the agreement screen first;
            // the purchase info request is not made on this path.
            if (CanDisplayOffpeak && IsOffpeakCommuterPass)
            {
                RegisterCallBack(OffeakCommuterPassAgreementCallback, nameof(GetPassPurchaseInfoImpl));
                return Unit.Default;
            }

            // The .Value reads hold because the footer command can only run once fare, period and
            // start date all have values.
            GetPurchaseRefundPassInfoResponse response = await _backgroundTaskService.ExecuteBackGroundTask(_ =>
                _continuePassPurchaseService.GetPurchasePassInfoWhenContinue(IDm, Cid, SelectedPeriod.Value, UsingStartDate.Value, SelectedFare.Value, false));

            // Both flags come from the first card's condition; a null response, empty card list or
            // missing condition leaves them null.
            bool? IsSchoolPassCertificateConfirm = response?.CardList?.FirstOrDefault()?.CommuterPassInfo?.Condition?.SchoolPassCertificateConfirmFlag;
            bool? isOtherCompanyTermDisplay = response?.CardList?.FirstOrDefault()?.CommuterPassInfo?.Condition?.OtherCompanyTermDisplayFlag;
            // A missing student-certificate flag aborts with a plain exception before any service
            // state is touched, so the purchase condition is stored only when the response carries
            // this flag.
            if (!IsSchoolPassCertificateConfirm.HasValue)
            {
                Logger.Debug($"Response Condition.SchoolPassCertificateConfirmFlag is null");
                throw new Exception();
            }
            // Stored before branching, so the condition is available to whichever flow follows,
            // not only the student one.
            _commuterPassStudentService.PurchaseCondition = response?.CardList?.FirstOrDefault()?.CommuterPassInfo?.Condition;
            //学割フロー用のFlg（TRUE：学生申請フローに遷移、FALSE：以下のフローを実行）
            if (IsSchoolPassCertificateConfirm == true)
            {
                // The student flag wins over the other-company flag when both are set. This branch
                // resets the student service before feeding it the ticket face and the reservation
                // business type.
                _commuterPassStudentService.Initialize();
                // Dereferencing without null checks holds here, because a non-null flag implies
                // the response, first card, pass info and condition all exist.
                _commuterPassStudentService.PurchaseTicketFace.OnNext(response.CardList.FirstOrDefault().CommuterPassInfo.TicketFace);
                _commuterPassStudentService.ReservationStudentPassBusinessType.OnNext(CommuterPassStudentBusinessType.Reservation);
                RegisterCallBack(ReservationCommuterPassStudentFlowCallback, nameof(GetPassPurchaseInfoImpl));
            }
            //他社カード利用フロー用のFlg（TRUE：他社カード利用フローに遷移、FALSE：通常購入フロー）
            else if (isOtherCompanyTermDisplay == true)
            {
                // Reached only when the student flag is false and the other-company flag is true;
                // a null other-company flag counts as false.
                RegisterCallBack(OtherCompanyPassPurchaseFlowCallback, nameof(GetPassPurchaseInfoImpl));
            }
            else
            {
                // Neither flag is set: this is the ordinary continuation path to the purchase
                // confirmation screen.
                RegisterCallBack(GetPurchasePassInfoWhenContinueCompletedCallback, nameof(GetPassPurchaseInfoImpl));
            }
            return Unit.Default;
        }

        /// <summary>
        /// Each of these four callbacks does nothing but transition, and which one is registered is
        /// decided entirely by GetPassPurchaseInfoImpl.
        /// </summary>
        void GetPurchasePassInfoWhenContinueCompletedCallback()
        {
            Transition<ConfirmPurchaseContinueCommuterPassViewModel>();
        }
        void ReservationCommuterPassStudentFlowCallback()
        {
            //生徒申請フローに遷移
            Transition<CommuterPassStudentGuideViewModel>();
        }
        /// <summary>
        /// Used on the off-peak path, which registers it before any purchase info is fetched.
        /// </summary>
        void OffeakCommuterPassAgreementCallback()
        {
            Transition<OffpeakCommuterPassAgreementForContinuePurchaseViewModel>();
        }
        void OtherCompanyPassPurchaseFlowCallback()
        {
            //他社カード利用フロー（継続購入）に遷移
            Transition<OtherCompanyPassGuideViewModel>();
        }

        /// <summary>
        /// Chooses the fare list from IsOffpeakCommuterPass and writes a label for each term that
        /// has a candidate. Terms with no candidate keep their previous label text, which is null
        /// after construction.
        /// </summary>
        void SetRadioButtons()
        {
            if (!this.IsOffpeakCommuterPass)
            {
                // Labels use full-width digits and an ideographic space, and the fare is grouped
                // with "#,0". So a fare of 28000 reads as "28,000円" under a comma-grouping
                // culture.
                if (this.CanSelectOneMonth)
                    this.PassPeriodOneMonthText = $"１箇月　{this.GetFare("1").ToString("#,0")}円";
                if (this.CanSelectThreeMonth)
                    this.PassPeriodThreeMonthText = $"３箇月　{this.GetFare("3").ToString("#,0")}円";
                if (this.CanSelectSixMonth)
                    this.PassPeriodSixMonthText = $"６箇月　{this.GetFare("6").ToString("#,0")}円";
            }
            else
            {
                // Off-peak branch: the same three labels, but the fares come from GetOffpeakFare.
                if (this.CanSelectOffpeakOneMonth)
                    this.PassPeriodOneMonthText = $"１箇月　{this.GetOffpeakFare("1").ToString("#,0")}円";
                if (this.CanSelectOffpeakThreeMonth)
                    this.PassPeriodThreeMonthText = $"３箇月　{this.GetOffpeakFare("3").ToString("#,0")}円";
                if (this.CanSelectOffpeakSixMonth)
                    this.PassPeriodSixMonthText = $"６箇月　{this.GetOffpeakFare("6").ToString("#,0")}円";

            }
        }
    }
}
