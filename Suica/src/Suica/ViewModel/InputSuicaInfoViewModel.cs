/*
 * Collects a Suica card number as four text segments plus an expiry date and feeds both into the
 * import service. Whenever a segment changes, the segments are joined with a "JE" prefix and
 * pushed into SuicaNumber. The expiry properties write straight through to the service's Expired
 * streams and read back from them. The footer command is enabled by IsValidAllInput, and its click
 * registers CheckSuicaNumberCallback, which checks the number and the date, reports the first
 * failure through ValidationSuicaNumberInteraction and otherwise transitions to the confirmation
 * screen.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model.ImportSuica;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using System.Dynamic;
using System.Reactive.Concurrency;
using Suica.Model;
using System.Collections.Immutable;

namespace Suica.ViewModel
{
    /// <summary>
    /// Suica情報入力ViewModel
    /// </summary>
    public class InputSuicaInfoViewModel : SuicaBaseViewModel
    {
        private IImportSuicaCardService _importSuicaCardService;

        /// <summary>
        /// 入力検法違反報告 interaction
        /// </summary>
        public Interaction<string, Unit> ValidationSuicaNumberInteraction { get; } = new Interaction<string, Unit>();

        /// <summary>
        /// フッターボタン・次へボタン
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterButton_Click;

        public InputSuicaInfoViewModel(
            IBackgroundTaskService backgroundTaskService, 
            IAppStateService appState,
            IImportSuicaCardService importSuicaCardService
        ) : base(backgroundTaskService, appState)
        {
            // Assigned before the binding below, which pushes to the service as soon as
            // WhenAnyValue emits its initial values. Only a segment equal to "" empties the
            // number; null segments concatenate as nothing. So the untouched screen pushes "JE",
            // while "1234","5678","9012","3456" gives "JE1234567890123456".
            _importSuicaCardService = importSuicaCardService;

            // サービスとのバインディング
            _disposeBag.Add(
                this.WhenAnyValue(
                    vm => vm.SuicaNumber1,
                    vm => vm.SuicaNumber2,
                    vm => vm.SuicaNumber3,
                    vm => vm.SuicaNumber4,
                    (s1, s2, s3, s4) =>
                        s1 == ""  || s2 == "" || s3 == "" || s4 == "" ? string.Empty : "JE" + s1 + s2 + s3 + s4
                ).Subscribe(n => _importSuicaCardService.SuicaNumber.OnNext(n))
                );


            _flagResultCode3xxxToAppFinish = true;

            // Created after the binding so that SuicaNumber already has a value. IsValidAllInput
            // needs a number longer than 3, so "JE" alone or an empty string keeps the button
            // disabled, and it also needs ValidExpiredDate to be true.
            FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl, IsValidAllInput);
        }

        /// <summary>
        /// Suica入力項目全てが問題なければtrue
        /// </summary>
        public IObservable<bool> IsValidAllInput =>
            Observable
                .CombineLatest(_importSuicaCardService.SuicaNumber
                    .Select(s => s?.Length > 3)
                    .Publish().RefCount(),
                    _importSuicaCardService.ValidExpiredDate,
                    (isValidSuicaNumber, isValidExpiredDate) => isValidExpiredDate && isValidSuicaNumber);

        /// <summary>
        /// Each segment setter raises a change notification that feeds the WhenAnyValue binding in
        /// the constructor.
        /// </summary>
        public string SuicaNumber1 { get => _suicaNumber1; set => this.RaiseAndSetIfChanged(ref _suicaNumber1, value); }

        private string _suicaNumber1;
        private string _suicaNumber2;
        private string _suicaNumber3;
        private string _suicaNumber4;

        public string SuicaNumber2 { get => _suicaNumber2; set => this.RaiseAndSetIfChanged(ref _suicaNumber2, value); }
        public string SuicaNumber3 { get => _suicaNumber3; set => this.RaiseAndSetIfChanged(ref _suicaNumber3, value); }
        public string SuicaNumber4 { get => _suicaNumber4; set => this.RaiseAndSetIfChanged(ref _suicaNumber4, value); }

        public int? ExpiredYear
        {
            get
            {
                // The success flag of TryGetValue is ignored, so the getter returns whatever it
                // writes out, which is null when nothing is available.
                _importSuicaCardService.ExpiredYear.TryGetValue(out var value);
                return value;
            }
            set
            {
                _importSuicaCardService.ExpiredYear.OnNext(value);
                // Raised after OnNext so that bindings which re-read the getter see the new value.
                this.RaisePropertyChanged();
            }
        }

        public int? ExpiredMonth
        {
            get
            {
                _importSuicaCardService.ExpiredMonth.TryGetValue(out var value);
                return value;
            }
            set
            {
                _importSuicaCardService.ExpiredMonth.OnNext(value);
                this.RaisePropertyChanged();
            }
        }

        public int? ExpiredDay
        {
            get
            {
                _importSuicaCardService.ExpiredDay.TryGetValue(out var value);
                return value;
            }
            set
            {
                _importSuicaCardService.ExpiredDay.OnNext(value);
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 次へ・フッターボタンクリック
        /// </summary>
        protected virtual async Task FooterButton_ClickImpl()
        {
            // Validation runs in CheckSuicaNumberCallback, which is registered under this method's
            // name.
            await RegisterCallBack(CheckSuicaNumberCallback, nameof(FooterButton_ClickImpl));
        }

        private async Task CheckSuicaNumberCallback()
        {
            MSValidationCheckResult checkResult;
            string message;

            // Rule 3 is checked on the same "JE"-prefixed joined string the binding builds. Only
            // the three results listed below stop the flow, and any other result falls through to
            // the date check.
            checkResult = MSValidationCheck.JudgeRule3("JE" + SuicaNumber1 + SuicaNumber2 + SuicaNumber3 + SuicaNumber4);
            message = MSValidationUtil.JudgeRule3(checkResult);
            switch (checkResult)
            {
                case MSValidationCheckResult.LengthError:
                    // 入力検法違反通知
                    await ValidationSuicaNumberInteraction.Handle(message);
                    return;
                case MSValidationCheckResult.CharTypeError:
                    // 入力検法違反通知
                    await ValidationSuicaNumberInteraction.Handle(message);
                    return;
                case MSValidationCheckResult.NoRequiredError:
                    // 入力検法違反通知
                    await ValidationSuicaNumberInteraction.Handle(message);
                    return;
            }

            // An int? that is null formats as "", so year 2030, month 4, day 9 gives "20300409",
            // while a missing month gives "203009".
            checkResult = MSValidationCheck.JudgeRule21(ExpiredYear.ToString() + string.Format("{0:00}", ExpiredMonth) + string.Format("{0:00}", ExpiredDay));
            message = MSValidationUtil.JudgeRule21(checkResult);
            // Only these two results block, and any other result continues to the transition.
            switch (checkResult)
            {
                case MSValidationCheckResult.NoRequiredError:
                    // 入力検法違反通知
                    await ValidationSuicaNumberInteraction.Handle(message);
                    return;
                case MSValidationCheckResult.CharTypeError:
                    // 入力検法違反通知
                    await ValidationSuicaNumberInteraction.Handle(message);
                    return;
            }

            // The screen changes directly inside this callback, with no background call first.
            Transition<CheckInputSuicaInfoViewModel>();
        }
    }
}
