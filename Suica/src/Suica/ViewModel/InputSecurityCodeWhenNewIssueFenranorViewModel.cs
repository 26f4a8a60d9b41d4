/*
 * Takes a credit card security code and pushes each edit into the register service's
 * InputSecurityCode stream. That stream also decides whether btGoNext_Click can run. The card
 * network is read back from the service as an output property. On click, JudgeRule11 checks the
 * code, and any result other than Success is shown through the interaction. Otherwise
 * CheckSecurityCodeAsync runs as a background task and the view moves to
 * CheckCreditCardInfoWhenNewIssueSuicaViewModel.
 */
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Splat;
using Suica.Model.ApplicationStates;
using Suica.Model.NewIssueSuica;
using Suica.Model.Services;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    public class InputSecurityCodeWhenNewIssueSuicaViewModel : SuicaBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> btGoNext_Click { get; private set; }
        public Interaction<string, Unit> ValidationSecurityCodeInteraction { get; } = new Interaction<string, Unit>();

        readonly IRegisterCreditCardWhenNewIssueSuicaService _registerCreditCardService;

        string _securityCode;
        public string SecurityCode
        {
            get => _securityCode;
            set
            {
                this.RaiseAndSetIfChanged(ref _securityCode, value);
                // Every set forwards the new value to the service, and that forwarding is what
                // re-evaluates whether the next button is enabled.
                _registerCreditCardService.InputSecurityCode.OnNext(value);
            }
        }


        readonly ObservableAsPropertyHelper<eCreditCardType?> _inputCreditCardNetwork;
        /// <summary>
        /// Holds null until InputCreditCardNetworkObservable emits.
        /// </summary>
        public eCreditCardType? InputCreditCardNetwork => _inputCreditCardNetwork.Value;

        /// <summary>
        /// A plain auto-property that raises no change notification.
        /// </summary>
        public bool IsCreditCardFront { get; set; }

        public InputSecurityCodeWhenNewIssueSuicaViewModel(
            IBackgroundTaskService backgroundTaskService, IAppStateService appState, IRegisterCreditCardWhenNewIssueSuicaService registerCreditCardService) : base(backgroundTaskService, appState)
        {
            _registerCreditCardService = registerCreditCardService;

            // Enablement follows the service stream rather than SecurityCode, so only non-empty
            // values pushed into InputSecurityCode enable the command.
            btGoNext_Click = CreateMSAsyncCommand(btGoNext_ClickImpl, _registerCreditCardService.InputSecurityCode.Select(sc => !string.IsNullOrEmpty(sc)));

            // The subscription is added to _disposeBag, so it ends when that bag is disposed.
            _inputCreditCardNetwork = _registerCreditCardService.InputCreditCardNetworkObservable.ToProperty(this, vm => vm.InputCreditCardNetwork).DisposeWith(_disposeBag);

            // Pushing an empty string means the command starts disabled; SecurityCode itself is
            // left unset and stays null.
            _registerCreditCardService.InputSecurityCode.OnNext("");
        }


        public async Task btGoNext_ClickImpl()
        {
            MSValidationCheckResult result = MSValidationCheck.JudgeRule11(SecurityCode);
            string ValidationErrorMessage = MSValidationUtil.JudgeRule11(result);

            // Any result other than Success stops the click, unlike the number screen, which
            // rejects only specific results.
            if (result != MSValidationCheckResult.Success)
            {
                await ValidationSecurityCodeInteraction.Handle(ValidationErrorMessage);
                return;
            }
            // The background call is awaited, so the transition runs only after
            // ExecuteBackGroundTask returns.
            await ExecuteBackGroundTask(async (cancellationToken) => await _registerCreditCardService.CheckSecurityCodeAsync().ConfigureAwait(false), "");

            Transition<CheckCreditCardInfoWhenNewIssueSuicaViewModel>();
        }
    }
}
