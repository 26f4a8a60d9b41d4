/*
 * Collects a card number typed in four parts and an expiry year, month and day, and keeps
 * ButtonEnable true only while every part has a value. Each property setter records whether its
 * new value counts as entered and then recomputes ButtonEnable from IsAllInput.
 * FooterButton_ClickImpl joins the number parts after a "JE" prefix and checks the result with
 * JudgeRule3. It then checks the zero-padded date string with JudgeRule21. Any rejected result is
 * sent through ValidationSuicaNumberInteraction and ends the click. Only when both checks pass are
 * the values written to the import service and the view moves to
 * CheckInputSuicaInfoWhenNewIssueSuicaViewModel.
 */
using ReactiveUI;
using Splat;
using Suica.Model.ApplicationStates;
using Suica.Model.ImportSuica;
using Suica.Model.Services;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    public class InputSuicaInfoWhenNewIssueSuicaViewModel : SuicaBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }
        /// <summary>
        /// The view must register a handler that shows the message; under ReactiveUI, awaiting
        /// Handle with no handler registered throws UnhandledInteractionException.
        /// </summary>
        public Interaction<string, Unit> ValidationSuicaNumberInteraction { get; } = new Interaction<string, Unit>();

        IImportSuicaCardWhenNewIssueSuicaService _importSuicaCardService;

        bool _buttonEnable;
        /// <summary>
        /// Only the setters below write this, so it stays false until every number part and date
        /// part has been set at least once.
        /// </summary>
        public bool ButtonEnable
        {
            get => _buttonEnable;
            set => this.RaiseAndSetIfChanged(ref _buttonEnable, value);
        }
        /// <summary>
        /// The flags are updated inside each setter rather than read from the backing fields, so
        /// clearing any one part turns the button off again.
        /// </summary>
        bool IsAllInput => _isSuicaNumber1Input && _isSuicaNumber2Input && _isSuicaNumber3Input && _isSuicaNumber4Input && _isYearInput && _isMonthInput && _isDayInput;

        string _fenranorNumber1;
        bool _isSuicaNumber1Input;

        string _fenranorNumber2;
        bool _isSuicaNumber2Input;

        string _fenranorNumber3;
        bool _isSuicaNumber3Input;

        string _fenranorNumber4;
        bool _isSuicaNumber4Input;


        public ReactiveCommand<Unit, Unit> ReadByOCRCommand { get; private set; }
        public ReactiveCommand<Unit, Unit> TransitionNextCommand { get; private set; }
        public string SuicaNumber1
        {
            get => _fenranorNumber1;
            set
            {
                this.RaiseAndSetIfChanged(ref _fenranorNumber1, value);
                // Only null or empty counts as missing, so a part holding just spaces still counts
                // as entered.
                _isSuicaNumber1Input = !string.IsNullOrEmpty(value);
                ButtonEnable = IsAllInput;
            }
        }
        public string SuicaNumber2
        {
            get => _fenranorNumber2;
            set
            {
                this.RaiseAndSetIfChanged(ref _fenranorNumber2, value);
                _isSuicaNumber2Input = !string.IsNullOrEmpty(value);
                ButtonEnable = IsAllInput;
            }
        }
        public string SuicaNumber3
        {
            get => _fenranorNumber3;
            set
            {
                this.RaiseAndSetIfChanged(ref _fenranorNumber3, value);
                _isSuicaNumber3Input = !string.IsNullOrEmpty(value);
                ButtonEnable = IsAllInput;
            }
        }
        public string SuicaNumber4
        {
            get => _fenranorNumber4;
            set
            {
                this.RaiseAndSetIfChanged(ref _fenranorNumber4, value);
                _isSuicaNumber4Input = !string.IsNullOrEmpty(value);
                ButtonEnable = IsAllInput;
            }
        }

        public InputSuicaInfoWhenNewIssueSuicaViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            IImportSuicaCardWhenNewIssueSuicaService importSuicaCardService) : base(backgroundTaskService, appState)
        {
            _importSuicaCardService = importSuicaCardService;
            // No can-execute observable is passed, so the command itself does not consult
            // ButtonEnable.
            FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);
        }
        int? _year;
        public int? ExpiredYear
        {
            get => _year;
            set
            {
                this.RaiseAndSetIfChanged(ref _year, value);
                // Only presence is tracked here; a value such as month 13 is not rejected until
                // JudgeRule21 runs on click.
                _isYearInput = value.HasValue;
                ButtonEnable = IsAllInput;
            }
        }
        bool _isYearInput;

        int? _month;
        public int? ExpiredMonth
        {
            get => _month;
            set
            {
                this.RaiseAndSetIfChanged(ref _month, value);
                _isMonthInput = value.HasValue;
                ButtonEnable = IsAllInput;
            }
        }
        bool _isMonthInput;

        int? _day;
        public int? ExpiredDay
        {
            get => _day;
            set
            {
                this.RaiseAndSetIfChanged(ref _day, value);
                _isDayInput = value.HasValue;
                ButtonEnable = IsAllInput;
            }
        }
        bool _isDayInput;

        protected virtual async Task FooterButton_ClickImpl()
        {
            // For example, parts "12", "34", "56" and "78" give "JE12345678"; a null part adds
            // nothing to the string.
            string fenranorNumber = $"JE{SuicaNumber1}{SuicaNumber2}{SuicaNumber3}{SuicaNumber4}";

            MSValidationCheckResult result = MSValidationCheck.JudgeRule3(fenranorNumber);
            string ValidationErrorMessage = MSValidationUtil.JudgeRule3(result);
            // Three results stop the click and show the message; any other JudgeRule3 result falls
            // through to the date check.
            if (result == MSValidationCheckResult.LengthError)
            {
                await ValidationSuicaNumberInteraction.Handle(ValidationErrorMessage);
                return;
            }
            if (result == MSValidationCheckResult.CharTypeError)
            {
                await ValidationSuicaNumberInteraction.Handle(ValidationErrorMessage);
                return;
            }
            if (result == MSValidationCheckResult.NoRequiredError)
            {
                await ValidationSuicaNumberInteraction.Handle(ValidationErrorMessage);
                return;
            }

            // These asserts only run in debug builds, and the button is only enabled once all
            // three date parts have values.
            System.Diagnostics.Debug.Assert(_year is not null);
            System.Diagnostics.Debug.Assert(_month is not null);
            System.Diagnostics.Debug.Assert(_day is not null);

            // The month and day are padded to two digits but the year is not: year 99, month 3 and
            // day 7 give "990307".
            result = MSValidationCheck.JudgeRule21(_year + string.Format("{0:00}", _month) + string.Format("{0:00}", _day));
            ValidationErrorMessage = MSValidationUtil.JudgeRule21(result);

            // Only NoRequiredError and CharTypeError stop the flow here; every other JudgeRule21
            // result reaches the default branch and continues.
            switch (result)
            {
                case MSValidationCheckResult.NoRequiredError:
                    await ValidationSuicaNumberInteraction.Handle(ValidationErrorMessage);
                    return;
                case MSValidationCheckResult.CharTypeError:
                    await ValidationSuicaNumberInteraction.Handle(ValidationErrorMessage);
                    return;
                default:
                    break;
            }
            // The service is written only after both checks pass, and SuicaID receives the string
            // with the "JE" prefix, not the raw parts.
            _importSuicaCardService.Year = _year.Value;
            _importSuicaCardService.Month = _month.Value;
            _importSuicaCardService.Day = _day.Value;
            _importSuicaCardService.SuicaID = fenranorNumber;

            Transition<CheckInputSuicaInfoWhenNewIssueSuicaViewModel>();
        }
    }
}
