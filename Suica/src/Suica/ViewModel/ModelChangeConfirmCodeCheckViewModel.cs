/*
 * Collects a confirmation code, last name, first name and birthday for the model-change flow,
 * storing each value directly in subjects on the model-change service and reading it back from
 * them. Every setter updates a per-field flag and recomputes ButtonEnable, so the footer button is
 * on only while all four fields are non-empty. On click the fields are validated in a fixed order
 * and the birthday is split into year, month and day and pushed. The code is then checked in a
 * background task: a mismatch shows a popup, and a match pushes the business type and moves to the
 * password screen.
 */
using System;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;

using Suica.Model.ModelChange;
using Suica.Model.Extensions;
using System.Reactive;
using System.Reactive.Subjects;

namespace Suica.ViewModel
{
    public class ModelChangeConfirmCodeCheckViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// Holds every entered value as a subject, and the properties below keep no copies of their
        /// own, so each read and write goes straight through to it.
        /// </summary>
        IModelChangeService _modelChangeService;

        bool _buttonEnable = false;

        /// <summary>
        /// Each of the four flags is true when the last value passed to its matching setter was
        /// non-empty.
        /// </summary>
        bool _isConfirmCodeInput = false;

        bool _isLastNameInput = false;

        bool _isFirstNameInput = false;

        bool _isBirthdayInput = false;
        /// <summary>
        /// Computed on every read rather than stored; for example, with the code and both names
        /// entered but the birthday empty, it returns false.
        /// </summary>
        public bool IsAllInput
        {
            get
            {
                return _isConfirmCodeInput && _isLastNameInput && _isFirstNameInput && _isBirthdayInput;
            }
        }

        public bool ButtonEnable
        {
            get
            {
                return _buttonEnable;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _buttonEnable, value);
            }
        }

        public string ConfirmCode
        {
            get
            {
                string code;
                // The bool from TryGetValue is ignored, so whatever the out variable holds is
                // returned, which is null when no value is available.
                _modelChangeService.ConfirmCode.TryGetValue(out code);
                return (code);
            }
            set
            {
                // The value is pushed to the service before the flag is updated, and ButtonEnable
                // is recomputed last because it reads the flag set just above it.
                _modelChangeService.ConfirmCode.OnNext(value);
                this.RaisePropertyChanged();
                _isConfirmCodeInput = !string.IsNullOrEmpty(value);
                ButtonEnable = IsAllInput;
            }
        }
        public string MailAddress
        {
            get
            {
                string mail;
                _modelChangeService.MaskedMailAddress.TryGetValue(out mail);
                return (mail);
            }
        }

        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

        public string LastName
        {
            get
            {
                string code;
                _modelChangeService.LastName.TryGetValue(out code);
                return (code);
            }
            set
            {
                // Characters are replaced before storing, so the service, the emptiness check and
                // the later JudgeRule28 validation all see the replaced string rather than the raw
                // input.
                value = value.ReplaceUnmappingChar();
                _modelChangeService.LastName.OnNext(value);
                this.RaisePropertyChanged();
                _isLastNameInput = !string.IsNullOrEmpty(value);
                ButtonEnable = IsAllInput;
            }
        }
        public string FirstName
        {
            get
            {
                string code;
                _modelChangeService.FirstName.TryGetValue(out code);
                return (code);
            }
            set
            {
                value = value.ReplaceUnmappingChar();
                _modelChangeService.FirstName.OnNext(value);
                this.RaisePropertyChanged();
                _isFirstNameInput = !string.IsNullOrEmpty(value);
                ButtonEnable = IsAllInput;
            }
        }

        public string Birthday
        {
            get
            {
                string code;
                _modelChangeService.InputBirthDay.TryGetValue(out code);
                return (code);
            }
            set
            {
                // Stored as entered with no replacement; the click handler later cuts it at
                // offsets 0, 4 and 6, so 19900512 becomes year 1990, month 5 and day 12.
                _modelChangeService.InputBirthDay.OnNext(value);
                this.RaisePropertyChanged();
                _isBirthdayInput = !string.IsNullOrEmpty(value);
                ButtonEnable = IsAllInput;
            }
        }

        public Interaction<Unit, Unit> ConfirmCodeUnmatchPopup { get; } = new Interaction<Unit, Unit>();
        public Interaction<MSValidationCheckResult, Unit> ValidationConfirmCodeInteraction { get; } = new Interaction<MSValidationCheckResult, Unit>();
        public Interaction<MSValidationCheckResult, Unit> ValidationFirstNameInteraction { get; } = new Interaction<MSValidationCheckResult, Unit>();
        public Interaction<MSValidationCheckResult, Unit> ValidationLastNameInteraction { get; } = new Interaction<MSValidationCheckResult, Unit>();
        public Interaction<MSValidationCheckResult, Unit> ValidationBirthdayInteraction { get; } = new Interaction<MSValidationCheckResult, Unit>();

        public ModelChangeConfirmCodeCheckViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState)
        {
            _modelChangeService = modelChangeService;

            // ナビゲーションボタンのイベントアサイン
            FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);

            // Assigning each property to itself runs its setter with the service's current value,
            // which sets the input flags and ButtonEnable, so values already held in the service
            // enable the button at once; the name setters also re-apply the character replacement.
            ConfirmCode = ConfirmCode; // 入力を初期化
            FirstName = FirstName;
            LastName = LastName;
            Birthday = Birthday;
            _flagResultCode3xxxToAppFinish = true;
        }
        
        /// <summary>
        /// Checks run in a fixed order, and the first failure ends the handler once its interaction
        /// completes, so only one problem is reported per click and nothing is pushed until all
        /// four checks pass.
        /// </summary>
        private async Task FooterButton_ClickImpl()
        {

            {
                MSValidationCheckResult ret;

                // 確認コード
                ret = MSValidationCheck.JudgeRule6(ConfirmCode);
                if (ret != MSValidationCheckResult.Success)
                {
                    await ValidationConfirmCodeInteraction.Handle(ret);
                    return;
                }

                // 姓
                ret = MSValidationCheck.JudgeRule28(LastName);
                if (ret != MSValidationCheckResult.Success)
                {
                    await ValidationLastNameInteraction.Handle(ret);
                    return;
                }

                // 名
                ret = MSValidationCheck.JudgeRule28(FirstName);
                if (ret != MSValidationCheckResult.Success)
                {
                    await ValidationFirstNameInteraction.Handle(ret);
                    return;
                }

                // 誕生日
                ret = MSValidationCheck.JudgeRule19(Birthday);
                if (ret != MSValidationCheckResult.Success)
                {
                    await ValidationBirthdayInteraction.Handle(ret);
                    return;
                }

                // 各年月日を個別に送る
                {
                    int year;
                    // These parses rely on JudgeRule19 having passed; Birthday needs at least
                    // eight characters with digits in each cut, or Substring or int.Parse throws.
                    year = int.Parse(Birthday.Substring(0, 4));
                    _modelChangeService.BirthYear.OnNext(year);

                    int month;
                    month = int.Parse(Birthday.Substring(4, 2));
                    _modelChangeService.BirthMonth.OnNext(month);

                    int day;
                    day = int.Parse(Birthday.Substring(6, 2));
                    _modelChangeService.BirthDay.OnNext(day);
                    
                }


                // Starts false and is set only inside the background lambda, so unless that lambda
                // assigns true, the mismatch popup is shown.
                bool result = false;

                await this.ExecuteBackGroundTask(async (cancellationToken) => {
                    result = await _modelChangeService.CheckAuthenticationCodeObservable(this.ConfirmCode);

                });

                if (result == false)
                {
                    await ConfirmCodeUnmatchPopup.Handle(Unit.Default);
                }
                else
                {

                    // ビジネスタイプ
                    // 42をPUSH
                    _modelChangeService.BusinessType.OnNext("42");

                    // 認証コードチェック成功

                    // パスワード指定画面に遷移

                    this.Transition<ModelChangeSettingPasswordViewModel>();

                }
            }
        }
    }
}
