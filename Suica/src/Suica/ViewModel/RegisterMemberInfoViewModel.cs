/*
 * Backs the member-details entry screen. Last and first name, birthday, zip code, cellphone number
 * and gender are read from and written straight into IRegisterMembershipService, so the view model
 * keeps no copies of them. Each field has a check command that runs an MSValidationCheck rule and
 * stores the result in a notifying property, and the constructor derives name error state and an
 * all-fields-entered flag from these properties. The footer command is enabled by that flag and
 * re-runs every check. Only when all of them pass does it split the birthday for the service and
 * move on to the confirmation screen.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using MFCCommonLibrary;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Exceptions;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Extensions;
using Suica.Model.RegisterMembership;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;

namespace Suica.ViewModel
{
    public class RegisterMemberInfoViewModel : SuicaBaseViewModel
    {
        private IRegisterMembershipService _registerMembershipService;
        private ITextResourceProvider _textResourceProvider;
        private ObservableAsPropertyHelper<string> _mailAddress;
        /// <summary>
        /// Set only in the constructor, from the service's mail-address error. IsAllInput reads it
        /// at evaluation time but does not observe it.
        /// </summary>
        public bool IsShowMailaddressError;

        private readonly ObservableAsPropertyHelper<bool> _isGenderErrorVisibility;
        private bool _isSamethingOneValidationError;
        private readonly ObservableAsPropertyHelper<bool> _isAllInputValid;

        // 入力チェック結果
        private readonly ObservableAsPropertyHelper<MSValidationCheckResult> _isLastNameValidationResult;
        private readonly ObservableAsPropertyHelper<MSValidationCheckResult> _isFirstNameValidationResult;

        // 書式エラーかどうかを示すフィールド、プロパティ
        private bool isLastNameError = false;

        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> FirstNameValidationCheck { get; private set; }
        public ReactiveCommand<Unit, Unit> LastNameValidationCheck { get; private set; }
        public ReactiveCommand<Unit, Unit> BirthdayValidationCheck { get; private set; }
        public ReactiveCommand<Unit, Unit> ZipCodeValidationCheck { get; private set; }
        public ReactiveCommand<Unit, Unit> CellphoneNumberValidationCheck { get; private set; }
        public ReactiveCommand<Unit, Unit> CancelLink_Click { get; private set; }

        /// <summary>
        /// Every result starts as NoRequiredError and keeps that value until its check runs.
        /// </summary>
        private MSValidationCheckResult _firstNameValidationResult = MSValidationCheckResult.NoRequiredError;
        /// <summary>
        /// First and last names share JudgeRule7. The private setter raises a change only when the
        /// result differs, and the constructor's WhenAnyValue pipeline reacts to that change.
        /// </summary>
        private void FirstNameValidationCheckImp()
        {
            FirstNameValidationResult = MSValidationCheck.JudgeRule7(FirstName);
        }
        public MSValidationCheckResult FirstNameValidationResult
        {
            get
            {
                return this._firstNameValidationResult;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref this._firstNameValidationResult, value);
            }
        }

        private void BirthdayValidationCheckImp()
        {
            BirthdayValidationResult = MSValidationCheck.JudgeRule19(Birthday);
        }
        private void ZipCodeValidationCheckImp()
        {
            ZipCodeValidationResult = MSValidationCheck.JudgeRule8(ZipCode);
        }
        private void CellphoneNumberValidationCheckImp()
        {
            CellphoneNumberValidationResult = MSValidationCheck.JudgeRule9(CellphoneNumber);
        }

        private MSValidationCheckResult _lastNameValidationResult = MSValidationCheckResult.NoRequiredError;
        private void LastNameValidationCheckImp()
        {
            LastNameValidationResult = MSValidationCheck.JudgeRule7(LastName);
        }
        public MSValidationCheckResult LastNameValidationResult
        {
            get
            {
                return this._lastNameValidationResult;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref this._lastNameValidationResult, value);
            }
        }

        // 生年月日
        private MSValidationCheckResult _birthdayValidationResult = MSValidationCheckResult.NoRequiredError;
        public MSValidationCheckResult BirthdayValidationResult
        {
            get
            {
                return this._birthdayValidationResult;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref this._birthdayValidationResult, value);
            }
        }

        // 郵便番号
        private MSValidationCheckResult _zipCodeValidationResult = MSValidationCheckResult.NoRequiredError;
        public MSValidationCheckResult ZipCodeValidationResult
        {
            get
            {
                return this._zipCodeValidationResult;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref this._zipCodeValidationResult, value);
            }
        }

        // 携帯電話番号
        private MSValidationCheckResult _cellphoneNumberValidationResult = MSValidationCheckResult.NoRequiredError;
        public MSValidationCheckResult CellphoneNumberValidationResult
        {
            get
            {
                return this._cellphoneNumberValidationResult;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref this._cellphoneNumberValidationResult, value);
            }
        }

        public Interaction<Unit, bool> ShowCancelDialog { get; } = new Interaction<Unit, bool>();
        /// <summary>
        /// The service subject is the only store for this value. The getter returns whatever the
        /// service currently holds, and the setter pushes into it, so two-way binding works without
        /// a backing field.
        /// </summary>
        public string LastName
        {
            get
            {
                string? value;
                // ここで取得した値を直接バインドするのでは無く、setプロパティにバインドした値を通知することに注意する
                _registerMembershipService.LastName.TryGetValue(out value);
                return value;
            }
            set
            {
                // Names pass through ReplaceUnmappingChar before storage. Birthday, ZipCode and
                // CellphoneNumber are stored exactly as typed.
                value = value.ReplaceUnmappingChar();
                // 値の流れ: View→ViewModel→Model
                _registerMembershipService.LastName.OnNext(value);
                // ここで呼び出したpropertyChangedをModel側で購読している
                this.RaisePropertyChanged(nameof(this.LastName));
            }
        }
        public string FirstName
        {
            get
            {
                string? value;
                // ここで取得した値を直接バインドするのでは無く、setプロパティにバインドした値を通知するようにする
                _registerMembershipService.FirstName.TryGetValue(out value);
                return value;
            }
            set
            {
                value = value.ReplaceUnmappingChar();
                _registerMembershipService.FirstName.OnNext(value);
                // No backing field raises this notification, so without it WhenAnyValue in
                // IsAllInput would never see the new name.
                this.RaisePropertyChanged(nameof(this.FirstName));
            }
        }
        public string Birthday
        {
            get
            {
                string? value;
                _registerMembershipService.InputBirthDay.TryGetValue(out value);
                return value;
            }
            set
            {
                _registerMembershipService.InputBirthDay.OnNext(value);
                this.RaisePropertyChanged(nameof(this.Birthday));
            }
        }
        public string CellphoneNumber
        {
            get
            {
                string? value;
                _registerMembershipService.CellphoneNumber.TryGetValue(out value);
                return value;
            }
            set
            {
                _registerMembershipService.CellphoneNumber.OnNext(value);
                this.RaisePropertyChanged(nameof(this.CellphoneNumber));
            }
        }
        public string ZipCode
        {
            get
            {
                string? value;
                _registerMembershipService.ZipCode.TryGetValue(out value);
                return value;
            }
            set
            {
                _registerMembershipService.ZipCode.OnNext(value);
                this.RaisePropertyChanged(nameof(this.ZipCode));
            }
        }
        // Subscribe / OnNext の Extension は前提要件なので Uncoverable
        public eGender? Gender
        {
            get
            {
                eGender? value;
                _registerMembershipService.Gender.TryGetValue(out value);
                return value;
            }
            set
            {
                _registerMembershipService.Gender.OnNext(value);
                this.RaisePropertyChanged(nameof(this.Gender));
            }
        }
        /// <summary>
        /// Mirrors the service's MailAddress observable through the helper created in the
        /// constructor.
        /// </summary>
        public string MailAddress => _mailAddress.Value;

        public IObservable<bool> IsGenderInput => _registerMembershipService.IsGenderInput;
        /// <summary>
        /// Every IsGenderInput emission maps to false and the initial value is false, so this
        /// property stays false.
        /// </summary>
        public bool IsGenderErrorVisibility => _isGenderErrorVisibility.Value;

        /// <summary>
        /// Recomputed only when the footer button runs. It is true if any of the five results is
        /// anything other than Success.
        /// </summary>
        public bool IsSamethingOneValidationError
        {
            get
            {
                return this._isSamethingOneValidationError;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref this._isSamethingOneValidationError, value);
            }
        }

        public bool IsAllInputValid => _isAllInputValid.Value;
        /// <summary>
        /// Re-evaluated whenever one of the six input properties raises a change. It is true only
        /// when every string is non-empty, a gender is chosen and no mail-address error is shown;
        /// for example, an empty ZipCode keeps it false whatever the other fields hold. It feeds
        /// both IsAllInputValid and the footer command's can-execute.
        /// </summary>
        private IObservable<bool> IsAllInput => this.WhenAnyValue(
                _ => _.LastName,
                _ => _.FirstName,
                _ => _.Birthday,
                _ => _.ZipCode,
                _ => _.CellphoneNumber,
                _ => _.Gender,
                (lastname, firstname, birthday, zipcode, cellphoneNumber, gender) =>
                    (!string.IsNullOrEmpty(lastname) &&
                    !string.IsNullOrEmpty(firstname) &&
                    !string.IsNullOrEmpty(birthday) &&
                    !string.IsNullOrEmpty(zipcode) &&
                    !string.IsNullOrEmpty(cellphoneNumber) &&
                    !IsShowMailaddressError && gender.HasValue))
            .Publish()
            .RefCount();

        /// <summary>
        /// These follow the subjects fed by the constructor pipeline, not the result properties
        /// directly, so they can pass through Success between updates.
        /// </summary>
        public MSValidationCheckResult IsLastNameValidationResult => _isLastNameValidationResult.Value;
        public MSValidationCheckResult IsFirstNameValidationResult => _isFirstNameValidationResult.Value;

        public bool IsLastNameError
        {
            get { return isLastNameError; }
            set
            {
                this.RaiseAndSetIfChanged(ref isLastNameError, value);
            }
        }

        /// <summary>
        /// The text for the mail-address error, chosen once in the constructor. It is empty when
        /// there is no error.
        /// </summary>
        public string MailAddressError = "";
        /// <summary>
        /// Only the constructor's WhenAnyValue pipeline pushes into these subjects.
        /// </summary>
        private Subject<MSValidationCheckResult> IsLastNameValid = new Subject<MSValidationCheckResult>();
        private Subject<MSValidationCheckResult> IsFirstNameValid = new Subject<MSValidationCheckResult>();

        public RegisterMemberInfoViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            IRegisterMembershipService registerMembershipService,
            ITextResourceProvider textResourceProvider
        ) : base(backgroundTaskService, appState)
        {
            _flagResultCode3xxxToAppFinish = true;

            // Every input property getter reads through this service, so it must be assigned
            // before any WhenAnyValue or ToProperty below evaluates those getters.
            _registerMembershipService = registerMembershipService;
            _textResourceProvider = textResourceProvider;

            _registerMembershipService.MailAddress.ToProperty(this, vm => vm.MailAddress, out _mailAddress).DisposeWith(_disposeBag);

            // A null EvdenexMailAddressError yields an empty id and no error shown; the cast throws
            // if the error is some other exception type.
            string messageId = ((WebApiException)_registerMembershipService.EvdenexMailAddressError)?.MessageID ?? "";
            // This one message id selects the duplication text, and any other non-empty id falls
            // back to tvErrorMailOther. Both branches set IsShowMailaddressError, which holds
            // IsAllInput and the footer command at false.
            if (messageId == "MNAKAENI00023")
            {
                MailAddressError = _textResourceProvider.GetTextResourceById("ADSC-0202-05", "tvErrorMailDuplication");
                IsShowMailaddressError = true;
            }
            else if (!string.IsNullOrEmpty(messageId))
            {
                MailAddressError = _textResourceProvider.GetTextResourceById("ADSC-0202-05", "tvErrorMailOther");
                IsShowMailaddressError = true;
            }
            else
            {
                MailAddressError = "";
                IsShowMailaddressError = false;
            }

            _isGenderErrorVisibility = IsGenderInput.Select(_ => false).ToProperty(this, nameof(IsGenderErrorVisibility))
                .DisposeWith(_disposeBag);

            // Each check command wraps its Imp method, so the view can check one field at a time
            // while the footer calls the Imp methods directly.
            FirstNameValidationCheck = CreateMSCommand(() => FirstNameValidationCheckImp());
            LastNameValidationCheck = CreateMSCommand(() => LastNameValidationCheckImp());
            BirthdayValidationCheck = CreateMSCommand(() => BirthdayValidationCheckImp());
            ZipCodeValidationCheck = CreateMSCommand(() => ZipCodeValidationCheckImp());
            CellphoneNumberValidationCheck = CreateMSCommand(() => CellphoneNumberValidationCheckImp());
            CancelLink_Click = CreateMSAsyncCommand(() => CancelLink_ClickImpl());

            // When either name result changes, both subjects first receive Success and then the
            // current results. With the distinct filtering of ToProperty, an error that has not
            // changed is still notified again; for example, if FirstName changes while LastName
            // stays LengthError, the last-name property goes LengthError, Success, LengthError.
            this.WhenAnyValue(
                _ => _.LastNameValidationResult,
                _ => _.FirstNameValidationResult,
                (lastname, firstname) =>
                {
                    IsLastNameValid.OnNext(MSValidationCheckResult.Success);
                    IsFirstNameValid.OnNext(MSValidationCheckResult.Success);

                    // Only CharTypeError and LengthError count as a last-name format error.
                    // NoRequiredError and Success both leave IsLastNameError false.
                    if (lastname == MSValidationCheckResult.CharTypeError || lastname == MSValidationCheckResult.LengthError)
                    {
                        IsLastNameError = true;
                    }
                    else
                    {
                        IsLastNameError = false;
                    }

                    IsLastNameValid.OnNext(lastname);
                    IsFirstNameValid.OnNext(firstname);
                    return Unit.Default;
                }
            ).Subscribe().DisposeWith(_disposeBag);

            _isLastNameValidationResult = IsLastNameValid.ToProperty(
                this,
                x => x.IsLastNameValidationResult
            ).DisposeWith(_disposeBag);

            _isFirstNameValidationResult = IsFirstNameValid.ToProperty(
                this,
                x => x.IsFirstNameValidationResult
            ).DisposeWith(_disposeBag);

            _isAllInputValid = IsAllInput.ToProperty(this, vm => vm.IsAllInputValid).DisposeWith(_disposeBag);
            // The same IsAllInput condition gates the command, so the button can run only when
            // every field is filled and no mail error is shown.
            FooterButton_Click = CreateMSCommand(() => FooterButton_ClickImpl(), IsAllInput);
            // Four of the checks run once here, so their results reflect the service's current
            // values instead of NoRequiredError. ZipCodeValidationResult keeps NoRequiredError
            // until its own command or the footer runs.
            FirstNameValidationCheckImp();
            LastNameValidationCheckImp();
            BirthdayValidationCheckImp();
            CellphoneNumberValidationCheckImp();
        }

        /// <summary>
        /// Runs all five checks again, because the can-execute gate tests only that the fields are
        /// non-empty, not that they are valid.
        /// </summary>
        private void FooterButton_ClickImpl()
        {
            FirstNameValidationCheckImp();
            LastNameValidationCheckImp();
            BirthdayValidationCheckImp();
            ZipCodeValidationCheckImp();
            CellphoneNumberValidationCheckImp();

            IsSamethingOneValidationError =
                (LastNameValidationResult != MSValidationCheckResult.Success) ||
                (FirstNameValidationResult != MSValidationCheckResult.Success) ||
                (BirthdayValidationResult != MSValidationCheckResult.Success) ||
                (ZipCodeValidationResult != MSValidationCheckResult.Success) ||
                (CellphoneNumberValidationResult != MSValidationCheckResult.Success);

            // On any failure, nothing reaches the service and no transition happens. The updated
            // result properties are left for the view to show.
            if (IsSamethingOneValidationError)
            {
                return;
            }

            // Birthday is cut by position. For example, "19900315" gives year 1990, month 3 and
            // day 15. This needs at least eight leading digits, or Substring or Int32.Parse
            // throws.
            var inputBirthDayYear = Int32.Parse(Birthday.Substring(0, 4));
            _registerMembershipService.BirthYear.OnNext(inputBirthDayYear);

            var inputBirthDayMonth = Int32.Parse(Birthday.Substring(4, 2));
            _registerMembershipService.BirthMonth.OnNext(inputBirthDayMonth);

            var inputBirthDayDay = Int32.Parse(Birthday.Substring(6, 2));
            _registerMembershipService.BirthDay.OnNext(inputBirthDayDay);

            // FooterButtonCallback is the step that moves on to CheckMemberInfoViewModel.
            RegisterCallBack(FooterButtonCallback);
        }

        /// <summary>
        /// The view must register a handler for ShowCancelDialog, or ReactiveUI throws when Handle
        /// is awaited. A false answer leaves the user on this screen.
        /// </summary>
        private async Task CancelLink_ClickImpl()
        {
            var result = await ShowCancelDialog.Handle(Unit.Default);
            if (result)
            {
                this.Transition<FirstLoginViewModel>();
            }
        }

        private void FooterButtonCallback()
        {
            this.Transition<CheckMemberInfoViewModel>();
        }
    }
}
