/*
 * Shared base for the security-code entry screens. The entered code is pushed into the
 * register-card service's InputSecurityCode stream, and that stream also decides whether the next
 * button is enabled. On click the code is validated locally and any failure message goes out
 * through an interaction; otherwise the service checks the code in a background task, and a
 * successful response header calls the subclass's Transition. Subclasses must assign _idm and
 * _cid, which IDm and Cid read, and must supply the confirmation codes, the personal-data export
 * and the target screen.
 */
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.MemberShips;
using Suica.Model.RegisterCreditCard;
using Suica.Model.Services;
using System;

using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Unit = System.Reactive.Unit;


namespace Suica.ViewModel
{
    public abstract class InputSecurityCodeViewModelBase : SuicaBaseViewModel, IBusinessTypeSelectable
    {
        private readonly IRegisterCreditCardService _registerCreditCardService;
        /// <summary>
        /// Not assigned here; each subclass constructor must set this and _cid before IDm or Cid is
        /// read.
        /// </summary>
        protected ObservableAsPropertyHelper<string> _idm;
        protected ObservableAsPropertyHelper<string> _cid;
        /// <summary>
        /// Carries the validation message to display; the click handler awaits the view's handling
        /// and then returns without calling the service.
        /// </summary>
        public Interaction<string, Unit> ValidationSecurityCodeInteraction { get; } = new Interaction<string, Unit>();

        private string _securityCode;
        public abstract string SecurityCodeConfirmationForNecessity { get; }
        public abstract string SecurityCodeConfirmationAfterInput { get; }

        private ObservableAsPropertyHelper<eCreditCardType?> _inputCreditCardNetwork;
        public InputSecurityCodeViewModelBase(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IRegisterCreditCardService registerCreditCardService)
            : base(backgroundTaskService, appState, null)
        {
            _registerCreditCardService = registerCreditCardService;

            // The command can run only while the latest value in the service's security-code
            // stream is non-empty.
            btGoNext_Click = CreateMSAsyncCommand(btGoNext_ClickImpl,
                registerCreditCardService.InputSecurityCode.Select(sc => !string.IsNullOrEmpty(sc)));

            _inputCreditCardNetwork = _registerCreditCardService.InputCreditCardNetworkObservable.ToProperty(this, vm => vm.InputCreditCardNetwork).DisposeWith(_disposeBag);
            // Clears the shared stream so that a code left over from an earlier screen does not
            // enable the button.
            _registerCreditCardService.InputSecurityCode.OnNext("");
        }

        public string IDm => _idm.Value;
        public string Cid => _cid.Value;
        public ReactiveCommand<Unit, Unit> btGoNext_Click { get; private set; }
        public string SecurityCode
        {
            get => _securityCode;
            set
            {
                // Change notification fires only for a new value, but the service stream receives
                // every assignment, repeats included.
                this.RaiseAndSetIfChanged(ref _securityCode, value);
                _registerCreditCardService.InputSecurityCode.OnNext(value);
            }
        }
        public eCreditCardType? InputCreditCardNetwork => _inputCreditCardNetwork.Value;
        public bool IsCreditCardFront { get; set; }


        public async Task btGoNext_ClickImpl()
        {
            #region バリデーションチェック
            {
                // JudgeRule11 gives the result code, and MSValidationUtil turns it into the
                // message shown when the code is anything other than Success.
                MSValidationCheckResult op = MSValidationCheck.JudgeRule11(SecurityCode);
                string result = MSValidationUtil.JudgeRule11(op);
                if (op != MSValidationCheckResult.Success)
                {

                    await ValidationSecurityCodeInteraction.Handle(result).GetAwaiter();
                    return;
                }
            }
            #endregion
            // Runs the service check with this view model's IDm, Cid and the view model itself; a
            // response whose header does not count as succeeded leaves the user on this screen.
            var response = await ExecuteBackGroundTask(
                    async (cancellationToken) =>
                    await _registerCreditCardService.CheckSecurityCodeWhenChargeAsync(IDm, Cid, this).ConfigureAwait(false), "");
            if (WebApiUtil.Succeeded(response.Header))
            {
                Transition();
            }
        }

        public abstract MobileSuicaNGAPI.API.NACMSB.CheckCreditCardInfoDataRequest.Personal CreatePersonal(IPersonalEntity personalEntity);
        public abstract void Transition();
    }
}
