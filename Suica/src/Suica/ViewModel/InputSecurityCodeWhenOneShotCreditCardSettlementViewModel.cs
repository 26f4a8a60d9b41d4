/*
 * Collects a card security code for a one-shot credit card payment and mirrors every entry into
 * the service's InputSecurityCode stream, which also decides whether the next command can run.
 * When next is pressed, the code goes through JudgeRule11. A failing result's message is passed to
 * ValidationSecurityCodeInteraction for the view to handle. A passing code has the service check
 * it in a background task, then a transition to CheckCreditCardInfoWhenOneShotCreditCardViewModel
 * is registered.
 */
using ReactiveUI;
using Suica.Model.NewIssueSuica;
using Suica.Model.OneShotCreditCard;
using Suica.Model.Services;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    public class InputSecurityCodeWhenOneShotCreditCardSettlementViewModel : SuicaBaseViewModel
    {
        private readonly IOneShotCreditCardService _oneShotCreditCardService;
        /// <summary>
        /// Raised with the message built from the JudgeRule11 result when the code fails, and the
        /// command waits for the view's handler to finish.
        /// </summary>
        public Interaction<string, System.Reactive.Unit> ValidationSecurityCodeInteraction { get; } = new Interaction<string, System.Reactive.Unit>();

        private string _securityCode;
        public string SecurityCode
        {
            get => _securityCode;
            set
            {
                this.RaiseAndSetIfChanged(ref _securityCode, value);
                // OnNext runs on every set, even when RaiseAndSetIfChanged skips notifying an
                // unchanged value, so the service always holds the latest entry.
                _oneShotCreditCardService.InputSecurityCode.OnNext(value);
            }
        }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> btGoNext_Click { get; private set; }

        public InputSecurityCodeWhenOneShotCreditCardSettlementViewModel(IBackgroundTaskService backgroundTaskService, Model.ApplicationStates.IAppStateService appStateService, IOneShotCreditCardService oneShotCreditCardService) : base(backgroundTaskService, appStateService)
        {
            _oneShotCreditCardService = oneShotCreditCardService;

            // The command is enabled only while the latest stream value is non-empty, so ""
            // disables it and "1" enables it.
            btGoNext_Click = CreateMSAsyncCommand(btGoNext_ClickImpl,
                _oneShotCreditCardService.InputSecurityCode.Select(sc => !string.IsNullOrEmpty(sc)));

            // Resets the service's current code to an empty string, which the enable condition
            // maps to false, while the local _securityCode stays null until the view sets it.
            _oneShotCreditCardService.InputSecurityCode.OnNext("");
        }

        public async Task btGoNext_ClickImpl()
        {
            // Both the result and its message are computed before branching, but the message is
            // used only on failure.
            MSValidationCheckResult result = MSValidationCheck.JudgeRule11(SecurityCode);
            var validationMessage = MSValidationUtil.JudgeRule11(result);
            if (result != MSValidationCheckResult.Success)
            {
                await ValidationSecurityCodeInteraction.Handle(validationMessage);
            }
            else
            {
                // The cancellation token handed to the lambda is not passed on to
                // CheckSecurityCodeAsync.
                await ExecuteBackGroundTask(async (CancellationToken cancellationToken) =>
                {
                    await _oneShotCreditCardService.CheckSecurityCodeAsync().ConfigureAwait(false);
                });
                // If the awaited background task throws, this registration is skipped and no
                // transition is queued.
                RegisterCallBack(() =>
                {
                    Transition<CheckCreditCardInfoWhenOneShotCreditCardViewModel>();
                });

            }
        }
    }
}
