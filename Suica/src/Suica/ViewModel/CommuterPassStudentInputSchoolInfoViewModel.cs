/*
 * Backs a form where a student enters the school name, school address and the school's nearest
 * station, their own address and nearest station, and a graduation year. Each text value is stored
 * straight into the shared commuter-pass student service rather than in a local field. Each text
 * field has a validation command. Its first run only arms a flag, and its later runs trim the
 * value and store a rule result. The raw values and the stored results feed two derived flags. The
 * footer command is enabled only when every field is filled and a year is chosen; it revalidates
 * all five fields, may ask the view to confirm the year, saves the graduation value, runs the
 * service's input check in the background and then moves to the guide screen.
 */
using System;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using ReactiveUI;
using Suica.Model.CommuterPassStudent;
using Suica.ViewModel.Extensions;
using Suica.ViewModel.Utility;
using System.Collections.Generic;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.Extensions;

namespace Suica.ViewModel
{
    public class CommuterPassStudentInputSchoolInfoViewModel : SuicaBaseViewModel
    {
        #region field
        private readonly ICommuterPassStudentService _commuterPassStudentService;

        /// <summary>
        /// Starts false, and the first run of SchoolNameValidationCheck sets it without validating,
        /// so a school name error can appear only from the second run on.
        /// </summary>
        private bool _firstFocusChangeSchoolName;

        #endregion

        #region property

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FooterButton_Click { get; private set; }

        #region 通学先の学校名
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> SchoolNameValidationCheck { get; private set; }

        /// <summary>
        /// Trims before judging, so leading and trailing spaces do not affect rule 29, and a null
        /// name is passed on as null. The stored result stays as it is until the next run, even if
        /// SchoolName changes in between.
        /// </summary>
        private void SchoolNameValidationCheckImp()
        {
            if (_firstFocusChangeSchoolName)
            {
                SchoolNameValidationResult = MSValidationCheck.JudgeRule29(SchoolName?.Trim());
            }
            else
            {
                _firstFocusChangeSchoolName = true;
            }
        }

        MSValidationCheckResult _schoolNameValidationResult;
        public MSValidationCheckResult SchoolNameValidationResult
        {
            get => _schoolNameValidationResult;
            private set => this.RaiseAndSetIfChanged(ref _schoolNameValidationResult, value);
        }

        /// <summary>
        /// Has no backing field: reads and writes go to the service's SchoolName subject, so the
        /// value is shared with anything else using that service. The getter discards TryGetValue's
        /// success flag and returns whatever the out value holds.
        /// </summary>
        public string SchoolName
        {
            get
            {
                _ = _commuterPassStudentService.SchoolName.TryGetValue(out var schoolName);
                return schoolName;
            }
            set
            {
                // ReplaceUnmappingChar runs before storing, so the getter can return text that
                // differs from what was just set. PropertyChanged is raised by hand because no
                // field is assigned here, and that event is what lets WhenAnyValue in IsAllInput
                // see the change.
                var formatValue = value.ReplaceUnmappingChar();
                _commuterPassStudentService.SchoolName.OnNext(formatValue);
                this.RaisePropertyChanged();
            }
        }

        #endregion

        #region 通学先の学校住所
        /// <summary>
        /// Same first-run rule as _firstFocusChangeSchoolName, applied to the school address.
        /// </summary>
        private bool _firstFocusChangeSchoolAddress;

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> SchoolAddressValidationCheck { get; private set; }

        /// <summary>
        /// Same pattern as SchoolNameValidationCheckImp, with rule 30. Because of the early return,
        /// the flag is set only on a run that did not validate.
        /// </summary>
        private void SchoolAddressValidationCheckImp()
        {
            if (_firstFocusChangeSchoolAddress)
            {
                SchoolAddressValidationResult = MSValidationCheck.JudgeRule30(SchoolAddress?.Trim());
                return;
            }

            _firstFocusChangeSchoolAddress = true;
        }

        MSValidationCheckResult _schoolAddressValidationResult;

        public MSValidationCheckResult SchoolAddressValidationResult
        {
            get => _schoolAddressValidationResult;
            private set => this.RaiseAndSetIfChanged(ref _schoolAddressValidationResult, value);
        }

        /// <summary>
        /// Stored in the service like SchoolName, with the same character replacement and a
        /// hand-raised change notification.
        /// </summary>
        public string SchoolAddress
        {
            get
            {
                _ = _commuterPassStudentService.SchoolAddress.TryGetValue(out var schoolAddress);
                return schoolAddress;
            }
            set
            {
                var formatValue = value.ReplaceUnmappingChar();
                _commuterPassStudentService.SchoolAddress.OnNext(formatValue);
                this.RaisePropertyChanged();
            }
        }

        #endregion

        #region 通学先の学校選取駅

        private bool _firstFocusChangeSchoolNearestStation;

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> SchoolNearestStationValidationCheck { get; private set; }

        /// <summary>
        /// Same first-run pattern, judged with rule 31 on the trimmed school station.
        /// </summary>
        private void SchoolNearestStationValidationCheckImp()
        {
            if (_firstFocusChangeSchoolNearestStation)
            {
                SchoolNearestStationValidationResult = MSValidationCheck.JudgeRule31(SchoolNearestStation?.Trim());
                return;
            }

            _firstFocusChangeSchoolNearestStation = true;
        }

        MSValidationCheckResult _schoolNearestStationValidationResult;

        public MSValidationCheckResult SchoolNearestStationValidationResult
        {
            get => _schoolNearestStationValidationResult;
            private set => this.RaiseAndSetIfChanged(ref _schoolNearestStationValidationResult, value);
        }

        public string SchoolNearestStation
        {
            get
            {
                _ = _commuterPassStudentService.SchoolNearestStation.TryGetValue(out var schoolNearestStation);
                return schoolNearestStation;
            }
            set
            {
                var formatValue = value.ReplaceUnmappingChar();
                _commuterPassStudentService.SchoolNearestStation.OnNext(formatValue);
                this.RaisePropertyChanged();
            }
        }

        #endregion

        #region お客さまの住所
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> CustomerAddressValidationCheck { get; private set; }

        /// <summary>
        /// Judges with rule 32. Its flag, _firstFocusChangeCustomerAddress, is declared further
        /// down in the next region.
        /// </summary>
        private void CustomerAddressValidationCheckImp()
        {
            if (_firstFocusChangeCustomerAddress)
            {
                CustomerAddressValidationResult = MSValidationCheck.JudgeRule32(CustomerAddress?.Trim());
                return;
            }

            _firstFocusChangeCustomerAddress = true;
        }

        MSValidationCheckResult _customerAddressValidationResult;

        public MSValidationCheckResult CustomerAddressValidationResult
        {
            get => _customerAddressValidationResult;
            private set => this.RaiseAndSetIfChanged(ref _customerAddressValidationResult, value);
        }

        public string CustomerAddress
        {
            get
            {
                _ = _commuterPassStudentService.CustomerAddress.TryGetValue(out var customerAddress);
                return customerAddress;
            }
            set
            {
                var formatValue = value.ReplaceUnmappingChar();
                _commuterPassStudentService.CustomerAddress.OnNext(formatValue);
                this.RaisePropertyChanged();
            }
        }
        #endregion

        #region お客さまの最寄駅
        /// <summary>
        /// Used by CustomerAddressValidationCheckImp above, although it is declared in this region.
        /// </summary>
        private bool _firstFocusChangeCustomerAddress = false;
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> CustomerNearestStationValidationCheck { get; private set; }

        /// <summary>
        /// Judges with rule 33. Its flag, _firstFocusChangeCustomerNearestStation, is declared
        /// after the result property below.
        /// </summary>
        private void CustomerNearestStationValidationCheckImp()
        {
            if (_firstFocusChangeCustomerNearestStation)
            {
                CustomerNearestStationValidationResult = MSValidationCheck.JudgeRule33(CustomerNearestStation?.Trim());
                return;
            }

            _firstFocusChangeCustomerNearestStation = true;
        }
        MSValidationCheckResult _customerNearestStationValidationResult;
        public MSValidationCheckResult CustomerNearestStationValidationResult
        {
            get => _customerNearestStationValidationResult;
            private set => this.RaiseAndSetIfChanged(ref _customerNearestStationValidationResult, value);
        }

        private bool _firstFocusChangeCustomerNearestStation = false;
        /// <summary>
        /// Service-backed like the other four text fields, with the same replacement and
        /// notification on set.
        /// </summary>
        public string CustomerNearestStation
        {
            get
            {
                _ = _commuterPassStudentService.CustomerNearestStation.TryGetValue(out var customerNearestStation);
                return customerNearestStation;
            }
            set
            {
                var formatValue = value.ReplaceUnmappingChar();
                _commuterPassStudentService.CustomerNearestStation.OnNext(formatValue);
                this.RaisePropertyChanged();
            }
        }

        #endregion

        #region 通学証入力エリアが全て入力されているかどうか
        /// <summary>
        /// Caches the latest value of IsAllInput. It is subscribed in the constructor and disposed
        /// with _disposeBag.
        /// </summary>
        readonly ObservableAsPropertyHelper<bool> _isAllInputValid;
        public bool IsAllInputValid => _isAllInputValid.Value;

        /// <summary>
        /// Emits true only when all five text values are non-null and non-empty and the year index
        /// is not 0. Emptiness is checked on untrimmed text, so a value of only spaces counts as
        /// entered here while the trimmed rules may still reject it. As an expression-bodied
        /// property, each read builds a new pipeline. Publish().RefCount() shares one subscription
        /// only among subscribers of that same instance, and the constructor reads the property
        /// twice.
        /// </summary>
        private IObservable<bool> IsAllInput =>
        this.WhenAnyValue(_ => _.SchoolName,
                          _ => _.SchoolAddress,
                          _ => _.SchoolNearestStation,
                          _ => _.CustomerAddress,
                          _ => _.CustomerNearestStation,
                          _ => _.YearSelectedIndex,
                          (schoolname, schholaddress, schoolneareststation, customeraddress, customerneareststation, yearSelectedIndex)
            => !string.IsNullOrEmpty(schoolname)
            && !string.IsNullOrEmpty(schholaddress)
            && !string.IsNullOrEmpty(schoolneareststation)
            && !string.IsNullOrEmpty(customeraddress)
            && !string.IsNullOrEmpty(customerneareststation)
            && yearSelectedIndex != 0).Publish().RefCount();

        /// <summary>
        /// Caches IsSomethingOneError: true while any of the five stored results is not Success.
        /// </summary>
        readonly ObservableAsPropertyHelper<bool> _isSomethingOneValidationError;
        public bool IsSomethingOneValidationError => _isSomethingOneValidationError.Value;

        /// <summary>
        /// Watches only the stored results and not the text, so editing a field leaves its error in
        /// place until its validation command runs again.
        /// </summary>
        private IObservable<bool> IsSomethingOneError =>
            this.WhenAnyValue(_ => _.SchoolNameValidationResult,
                              _ => _.SchoolAddressValidationResult,
                              _ => _.SchoolNearestStationValidationResult,
                              _ => _.CustomerAddressValidationResult,
                              _ => _.CustomerNearestStationValidationResult,
                              (schoolNameResult,
                               schoolAdressResult,
                               schoolNearestStationResult,
                               customerAddressResult,
                               cutomerNearestStationResult)
             => schoolNameResult != MSValidationCheckResult.Success
             || schoolAdressResult != MSValidationCheckResult.Success
             || schoolNearestStationResult != MSValidationCheckResult.Success
             || customerAddressResult != MSValidationCheckResult.Success
             || cutomerNearestStationResult != MSValidationCheckResult.Success).Publish().RefCount();

        #endregion

        #region Spinner
        /// <summary>
        /// Year choices built once in the constructor from the purchase condition.
        /// YearSelectedIndex indexes into this list.
        /// </summary>
        private IList<IntValueArrayData> _yearArray { get; set; }

        private int _yearSelectedIndex;

        public IList<IntValueArrayData> YearArray
        {
            get
            {
                return _yearArray;
            }
        }

        /// <summary>
        /// Index 0 counts as no selection for IsAllInput. FooterButton_ClickImpl reads YearArray at
        /// this index directly, so the index must stay within the list's bounds.
        /// </summary>
        public int YearSelectedIndex
        {
            get
            {
                return _yearSelectedIndex;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _yearSelectedIndex, value);
            }
        }

        /// <summary>
        /// The view's registered handler answers with a bool, and FooterButton_ClickImpl stops
        /// without saving on false. ReactiveUI throws from Handle when no handler is registered.
        /// </summary>
        public Interaction<System.Reactive.Unit, bool> ShowGraduationConfirmPopupInteraction = new Interaction<System.Reactive.Unit, bool>();

        #endregion
        #endregion

        #region Constructor
        public CommuterPassStudentInputSchoolInfoViewModel(IBackgroundTaskService backgroundTaskService,
                                      IAppStateService appStateService,
                                      ICommuterPassStudentService commuterPassStudentService)
            : base(backgroundTaskService, appStateService)
        {
            _commuterPassStudentService = commuterPassStudentService;

            // Each command wraps its Imp method. The first-run flags live on this instance, so
            // they reset only when a new view model is created.
            SchoolNameValidationCheck = CreateMSCommand(SchoolNameValidationCheckImp);

            SchoolAddressValidationCheck = CreateMSCommand(SchoolAddressValidationCheckImp);

            SchoolNearestStationValidationCheck = CreateMSCommand(SchoolNearestStationValidationCheckImp);

            CustomerAddressValidationCheck = CreateMSCommand(CustomerAddressValidationCheckImp);

            CustomerNearestStationValidationCheck = CreateMSCommand(CustomerNearestStationValidationCheckImp);

            // ToProperty subscribes to IsAllInput and keeps its latest value for IsAllInputValid.
            // The helper is added to _disposeBag so the subscription ends with the view model.
            var nonStudent = this.IsAllInput.ToProperty(this,
                                                            vm => vm.IsAllInputValid
                                            ).DisposeWith(_disposeBag);

            _isAllInputValid = nonStudent;

            var iSomethingError = this.IsSomethingOneError.ToProperty(this,
                                                                        vm => vm.IsSomethingOneValidationError
                                                        ).DisposeWith(_disposeBag);

            _isSomethingOneValidationError = iSomethingError;

            // OptionFrom and OptionTo are strings parsed with int.Parse, which throws when either
            // is null or not an integer, so construction fails on such a purchase condition.
            var purcahseCondition = _commuterPassStudentService.PurchaseCondition;
            int optionTo = int.Parse(purcahseCondition.OptionTo);
            int optionFrom = int.Parse(purcahseCondition.OptionFrom);
            _yearArray = DateExtension.GetYearArray(optionFrom, optionTo, true, "卒業年を選択");

            // Can execute only while a fresh IsAllInput pipeline reports true.
            FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl,
                                             this.IsAllInput,
                                             isBusyTask: true);
        }
        #endregion

        #region Method
        /// <summary>
        /// Forces validation of all five fields, and continues only when every result is Success.
        /// </summary>
        private async Task FooterButton_ClickImpl()
        {
            // Each call either arms its flag or validates. A field never focused before has only
            // its flag armed here, so its result keeps its starting value, Success, and the
            // submit goes on.
            SchoolNameValidationCheckImp();
            SchoolAddressValidationCheckImp();
            SchoolNearestStationValidationCheckImp();
            CustomerAddressValidationCheckImp();
            CustomerNearestStationValidationCheckImp();

            // Any failed result ends the click with nothing saved. The results just stored by the
            // calls above are what the view's error flags reflect.
            if (SchoolNameValidationResult == MSValidationCheckResult.Success
            && SchoolAddressValidationResult == MSValidationCheckResult.Success
            && SchoolNearestStationValidationResult == MSValidationCheckResult.Success
            && CustomerAddressValidationResult == MSValidationCheckResult.Success
            && CustomerNearestStationValidationResult == MSValidationCheckResult.Success)
            {
                // The chosen entry's IntValue is turned into text so it can be compared with
                // OptionTo, which is also text. The match is textual, so OptionTo must be written
                // exactly as ToString writes the number.
                var selectedIndex = YearArray[YearSelectedIndex];
                var graduationYear = selectedIndex.IntValue.ToString();

                // The view is asked to confirm only when OptionPopUpControl is "1" and the chosen
                // year text equals OptionTo, the upper value given to GetYearArray. Any other
                // control value skips the prompt.
                if (_commuterPassStudentService?.PurchaseCondition?.OptionPopUpControl == "1" && graduationYear == _commuterPassStudentService?.PurchaseCondition?.OptionTo)
                {
                    var shouldShowConfirmPopup = await ShowGraduationConfirmPopupInteraction.Handle(System.Reactive.Unit.Default);
                    if (!shouldShowConfirmPopup)
                    {
                        return;
                    }
                }

                // The year text with "03" appended, set before the background check runs.
                _commuterPassStudentService.GraduationYM = graduationYear + "03";

                // The service check runs through the base class's background-task helper, and the
                // token it supplies is not passed on.
                await ExecuteBackGroundTask(async token =>
                {
                    await _commuterPassStudentService.CheckInputStudentInfo();
                });

                // The transition to the guide screen is registered only after the awaited check
                // has returned.
                RegisterCallBack(()
                    =>
                {
                    Transition<CommuterPassStudentGuideViewModel>();
                });
            }
        }
        #endregion
    }
}
