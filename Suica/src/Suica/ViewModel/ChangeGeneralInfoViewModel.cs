/*
 * Edits a member's last name, first name, birthday and gender in a dialog. The fields are filled
 * from the membership service's input subjects through BindTo. A setter marks the data as changed
 * only when it replaces an existing value, so this initial filling does not count as an edit. The
 * right footer button validates all three text fields and stops if any check fails. Otherwise it
 * writes the values back to the service subjects, runs the update as a background task, shows a
 * success or error dialog, reloads member info on success, and closes the dialog through
 * _dismissStream. The left button only closes the dialog.
 */
using MobileSuicaNGAPI;
using MobileSuicaNGAPI.Constants;
using Newtonsoft.Json;
using ReactiveUI;
using Suica.Model;
using Suica.Model.ChangeMembership;
using Suica.Model.Extensions;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;

namespace Suica.ViewModel
{
    public class ChangeGeneralInfoViewModel : SuicaDialogBaseViewModel
    {
        /// <summary>
        /// Holds the shared input subjects that are both the source of the initial values and the
        /// target the edited values are written back to.
        /// </summary>
        private IChangeMembershipService _changeMembershipService;

        private string _lastName;
        private string _firstName;
        private string _birthday;
        /// <summary>
        /// All three results start as NoRequiredError until a check command or the footer button
        /// replaces them with a JudgeRule result.
        /// </summary>
        private MSValidationCheckResult _lastNameValidationResult = MSValidationCheckResult.NoRequiredError;
        private MSValidationCheckResult _firstNameValidationResult = MSValidationCheckResult.NoRequiredError;
        private MSValidationCheckResult _birthdayValidationResult = MSValidationCheckResult.NoRequiredError;
        private bool _isSamethingOneValidationError = false;
        /// <summary>
        /// Once set to true it is never reset, so even an edit reverted to the original text still
        /// counts as a change.
        /// </summary>
        private bool _isDataChanged = false;
        /// <summary>
        /// These subjects feed IsLastNameValidationResult and IsFirstNameValidationResult. They are
        /// only written from the WhenAnyValue pipeline in the constructor.
        /// </summary>
        private Subject<MSValidationCheckResult> IsLastNameValid = new Subject<MSValidationCheckResult>();
        private Subject<MSValidationCheckResult> IsFirstNameValid = new Subject<MSValidationCheckResult>();
        private readonly ObservableAsPropertyHelper<MSValidationCheckResult> _isLastNameValidationResult;
        private readonly ObservableAsPropertyHelper<MSValidationCheckResult> _isFirstNameValidationResult;
        /// <summary>
        /// Starts at NotSelected, which is the same value the constructor pushes into the service's
        /// gender subject before binding to it.
        /// </summary>
        private eGender? _gender = eGender.NotSelected;

        public ReactiveCommand<Unit, Unit> FooterRightButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> FooterLeftButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> LastNameValidationCheck { get; private set; }
        public MSValidationCheckResult LastNameValidationResult
        {
            get { return _lastNameValidationResult; }
            private set { this.RaiseAndSetIfChanged(ref _lastNameValidationResult, value); }
        }
        public ReactiveCommand<Unit, Unit> FirstNameValidationCheck { get; private set; }
        public MSValidationCheckResult FirstNameValidationResult
        {
            get { return _firstNameValidationResult; }
            private set { this.RaiseAndSetIfChanged(ref _firstNameValidationResult, value); }
        }
        public ReactiveCommand<Unit, Unit> BirthdayValidationCheck { get; private set; }
        public MSValidationCheckResult BirthdayValidationResult
        {
            get { return _birthdayValidationResult; }
            private set { this.RaiseAndSetIfChanged(ref _birthdayValidationResult, value); }
        }

        /// <summary>
        /// 姓
        /// </summary>
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                // The replacement runs before the comparison, so both change detection and the
                // stored name use the replaced text.
                value = value.ReplaceUnmappingChar();
                // 初回表示時判定
                if (!string.IsNullOrEmpty(_lastName) && value != _lastName)
                {
                    // A null or empty old value means the field is being filled for the first
                    // time, as the service binding does, so the change is not counted.
                    _isDataChanged = true;
                }
                this.RaiseAndSetIfChanged(ref _lastName, value);
                // IsAllInputValid is computed rather than stored, so each input setter has to
                // announce its change.
                this.RaisePropertyChanged(nameof(this.IsAllInputValid));
            }
        }
        /// <summary>
        /// 名
        /// </summary>
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                value = value.ReplaceUnmappingChar();
                // 初回表示時判定
                if (!string.IsNullOrEmpty(_firstName) && value != _firstName)
                {
                    _isDataChanged = true;
                }
                this.RaiseAndSetIfChanged(ref _firstName, value);
                this.RaisePropertyChanged(nameof(this.IsAllInputValid));
            }
        }
        /// <summary>
        /// 生年月日
        /// </summary>
        public string Birthday
        {
            get
            {
                return _birthday;
            }
            set
            {
                // 初回表示時判定
                if (!string.IsNullOrEmpty(_birthday) && value != _birthday)
                {
                    _isDataChanged = true;
                }
                this.RaiseAndSetIfChanged(ref _birthday, value);
                this.RaisePropertyChanged(nameof(this.IsAllInputValid));
            }
        }
        /// <summary>
        /// 性別
        /// </summary>
        public eGender? Gender
        {
            get
            {
                return _gender;
            }
            set
            {
                // Unlike the text fields there is no first-fill check: any value that differs from
                // the current one marks the data as changed.
                if (value != _gender)
                {
                    _isDataChanged = true;
                }
                this.RaiseAndSetIfChanged(ref _gender, value);
                this.RaisePropertyChanged(nameof(this.IsAllInputValid));
            }
        }

        public bool IsSamethingOneValidationError
        {
            get { return _isSamethingOneValidationError; }
            private set { this.RaiseAndSetIfChanged(ref _isSamethingOneValidationError, value); }
        }

        public bool IsAllInputValid
        {
            get
            {
                // Example: LastName "A", FirstName "B" and Birthday "19900407" still give false
                // until one of them or Gender has actually been edited.
                return !string.IsNullOrEmpty(LastName) &&
                    !string.IsNullOrEmpty(FirstName) &&
                    !string.IsNullOrEmpty(Birthday) &&
                    _isDataChanged;
            }
        }

        public MSValidationCheckResult IsLastNameValidationResult => _isLastNameValidationResult.Value;
        public MSValidationCheckResult IsFirstNameValidationResult => _isFirstNameValidationResult.Value;

        private bool isLastNameError = false;
        public bool IsLastNameError
        {
            get
            {
                return isLastNameError;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref isLastNameError, value);
            }
        }

        public Interaction<Unit, Unit> ShowUpdateSuccessDialog { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowUpdateErrorDialog { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// 姓名生年月日変更画面のViewModelのコンストラクタです。
        /// </summary>
        public ChangeGeneralInfoViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IChangeMembershipService changeMembershipService) : base(backgroundTaskService, appStateService)
        {
            _changeMembershipService = changeMembershipService;

            // 姓、名のバリデーション結果が変わるたびに結果を通知する
            this.WhenAnyValue(
                        _ => _.LastNameValidationResult,
                        _ => _.FirstNameValidationResult,
                        (lastname, firstname) =>
                        {
                            // Each subject gets Success first and then the real result. This way a
                            // repeated error still reaches the derived property as a change,
                            // because the ObservableAsPropertyHelper would otherwise drop a value
                            // equal to the last one.
                            IsLastNameValid.OnNext(MSValidationCheckResult.Success);
                            IsFirstNameValid.OnNext(MSValidationCheckResult.Success);
                            // Only CharTypeError and LengthError raise the flag; NoRequiredError
                            // and any other result leave it false.
                            if (lastname == MSValidationCheckResult.CharTypeError || lastname == MSValidationCheckResult.LengthError)
                            {
                                this.IsLastNameError = true;
                            }
                            else
                            {
                                this.IsLastNameError = false;
                            }

                            IsLastNameValid.OnNext(lastname);
                            IsFirstNameValid.OnNext(firstname);

                            return Unit.Default;
                        })
                        .Subscribe()
                        .DisposeWith(_disposeBag);

            // The WhenAnyValue subscription above emits its initial values before these helpers
            // subscribe. A plain Subject keeps no history, so both properties hold
            // default(MSValidationCheckResult) until a validation result changes.
            _isLastNameValidationResult = this
                .IsLastNameValid
                .ToProperty(this, vm => vm.IsLastNameValidationResult)
                .DisposeWith(_disposeBag);
            _isFirstNameValidationResult = this
                .IsFirstNameValid
                .ToProperty(this, vm => vm.IsFirstNameValidationResult)
                .DisposeWith(_disposeBag);

            // サービスの入力値バインド
            _changeMembershipService.InputLastName
                .BindTo(this, vm => vm.LastName)
                .DisposeWith(_disposeBag);

            _changeMembershipService.InputFirstName
                .BindTo(this, vm => vm.FirstName)
                .DisposeWith(_disposeBag);

            _changeMembershipService.InputBirthDate
                .BindTo(this, vm => vm.Birthday)
                .DisposeWith(_disposeBag);

            // Applies when the birth date subject gave no string. The date is built from the
            // separate parts as four, two and two zero-padded digits, for example 1990, 4, 7
            // giving "19900407". Since _birthday was null, this does not mark the data as changed.
            if (Birthday == null)
            {
                Birthday = string.Format($"{_changeMembershipService.InputBirthYear.Value:D4}") + string.Format($"{_changeMembershipService.InputBirthMonth.Value:D2}") + string.Format($"{_changeMembershipService.InputBirthDay.Value:D2}");
            }

            // If the subject replays its latest value on subscription, the bound Gender equals the
            // field's initial NotSelected, so the setter does not count a change.
            _changeMembershipService.InputGender.OnNext(eGender.NotSelected);
            _changeMembershipService.InputGender
                .BindTo(this, vm => vm.Gender)
                .DisposeWith(_disposeBag);


            LastNameValidationCheck = CreateMSCommand(LastNameValidationCheckImp);
            FirstNameValidationCheck = CreateMSCommand(FirstNameValidationCheckImp);
            LastNameValidationCheck = CreateMSCommand(LastNameValidationCheckImp);
            BirthdayValidationCheck = CreateMSCommand(BirthdayValidationCheckImp);
            FooterRightButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);
            FooterLeftButton_Click = CreateMSCommand(FooterLeftButton_ClickImpl, isBusyTask: true);
        }

        private async Task FooterButton_ClickImpl()
        {
            // バリデーションチェック
            LastNameValidationCheckImp();
            // All three checks run, so every field's error is shown at once rather than only the
            // first one.
            FirstNameValidationCheckImp();
            BirthdayValidationCheckImp();

            // エラーがなくなるまで再入力を求める
            IsSamethingOneValidationError = LastNameValidationResult != MSValidationCheckResult.Success ||
                                            FirstNameValidationResult != MSValidationCheckResult.Success ||
                                            BirthdayValidationResult != MSValidationCheckResult.Success;
            // On failure nothing is written to the service; the flag stays true for the view until
            // the next press.
            if (IsSamethingOneValidationError)
            {
                return;
            }

            // UpdateGeneralInfoObservable takes no arguments, so the edited values reach it only
            // through these subjects. They must therefore be pushed before the update runs.
            _changeMembershipService.InputLastName.OnNext(LastName);
            _changeMembershipService.InputFirstName.OnNext(FirstName);
            _changeMembershipService.InputBirthDate.OnNext(Birthday);
            // Birthday is split by fixed positions, so "19900407" gives 1990, 4 and 7. A string
            // shorter than eight characters makes Substring throw, and non-digits make int.Parse
            // throw.
            var birthYear = int.Parse(Birthday.Substring(0, 4));
            _changeMembershipService.InputBirthYear.OnNext(birthYear);
            var birthMonth = int.Parse(Birthday.Substring(4, 2));
            _changeMembershipService.InputBirthMonth.OnNext(birthMonth);
            var birthDay = int.Parse(Birthday.Substring(6, 2));
            _changeMembershipService.InputBirthDay.OnNext(birthDay);
            _changeMembershipService.InputGender.OnNext(Gender);

            // バックグラウンドタスクで回して呼ぶ
            var result = await UpdateGeneralInfoImpl();
            // Both branches close the dialog, but only success reloads member info first.
            if (result == true)
            {
                // 更新成功ダイアログを表示
                await ShowUpdateSuccessDialog.Handle(Unit.Default);

                // The reload's bool result is ignored; the dialog closes even if loading fails.
                await LoadMemberInfoImpl();
                // ダイアログを閉じる
                _dismissStream.OnNext(Unit.Default);
            }
            else
            {
                // 更新失敗ダイアログを表示
                await ShowUpdateErrorDialog.Handle(Unit.Default);
                // ダイアログを閉じる
                _dismissStream.OnNext(Unit.Default);
            }
        }

        /// <summary>
        /// Closes the dialog without writing anything back, so the service subjects keep their
        /// earlier values.
        /// </summary>
        private void FooterLeftButton_ClickImpl()
        {
            _dismissStream.OnNext(Unit.Default);
        }

        /// <summary>
        /// Setting the result property triggers the constructor's WhenAnyValue pipeline, which
        /// updates IsLastNameError and the derived result properties.
        /// </summary>
        private void LastNameValidationCheckImp()
        {
            LastNameValidationResult = MSValidationCheck.JudgeRule7(LastName);
        }

        private void FirstNameValidationCheckImp()
        {
            FirstNameValidationResult = MSValidationCheck.JudgeRule7(FirstName);
        }

        private void BirthdayValidationCheckImp()
        {
            BirthdayValidationResult = MSValidationCheck.JudgeRule19(Birthday);
        }

        /// <summary>
        /// Runs the service update through the base class's background task helper and returns its
        /// bool, which decides which dialog is shown.
        /// </summary>
        private async Task<bool> UpdateGeneralInfoImpl()
        {
            return await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                return await _changeMembershipService.UpdateGeneralInfoObservable();
            });
        }

        /// <summary>
        /// Uses the same background task helper to reload the membership info after a successful
        /// update.
        /// </summary>
        private async Task<bool> LoadMemberInfoImpl()
        {
            return await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                return await _changeMembershipService.GetMembershipInfoAsync();
            });
        }
    }
}
