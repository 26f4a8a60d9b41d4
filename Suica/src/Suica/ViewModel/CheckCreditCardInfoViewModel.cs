/*
 * Shows the credit-card details being confirmed and registers the card for the current IDm and
 * Cid. The constructor binds service observables to read-only properties, all disposed through
 * _disposeBag. The footer command may first ask the user to confirm replacing a different
 * registered card. It then registers in a background task, keeps the reply in _response, and hands
 * a success or failure callback to RegisterCallBack. The success path raises interactions,
 * refreshes card info, broadcasts completion and navigates, while the link command asks before
 * cancelling.
 */
using MFCCommonLibrary.ExternalComponents.MSUIWrapper.Annotations;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.RegisterCreditCard;
using Suica.Model.Services;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Threading.Tasks.Sources;
using Suica.Model.Constants;
using Suica.ViewModel.Parsers;
using MobileSuicaNGAPI;
using MFCCommonLibrary;

namespace Suica.ViewModel
{
    [Bind("/Suica.View/Scenes/WalletMainPage/CardCheckForAndroidPage")]
    [Bind("/Suica.View/Scenes/WalletMainPage/CardConfirmPage")]
    //クレカ通信性の動作はこちら

    /// <summary>
    /// クレカdeモバイルSuicaで構成される画面のViewModelクラス
    /// </summary>
    public abstract class CheckCreditCardInfoViewModel : SuicaBaseViewModel
    {
        private readonly IRegisterCreditCardService _registerCreditCardService;
        /// <summary>
        /// _idm and _cid are never assigned in this class, so IDm and Cid return .Value of whatever
        /// a subclass stores here before the commands run.
        /// </summary>
        protected ObservableAsPropertyHelper<string> _idm;
        protected ObservableAsPropertyHelper<string> _cid;
        private readonly ObservableAsPropertyHelper<string> _inputCreditCardNumber;
        private readonly ObservableAsPropertyHelper<string> _cardNumber;
        protected ObservableAsPropertyHelper<bool> _creditCardRegistered;
        protected ObservableAsPropertyHelper<string> _registerdCardNumber;
        protected ObservableAsPropertyHelper<bool> _autoChargeStatus;
        protected ObservableAsPropertyHelper<bool> _viewExpressStatus;
        private readonly ObservableAsPropertyHelper<string> _maskedCardNumber;
        private readonly ObservableAsPropertyHelper<eCreditCardType?> _inputCreditCardNetwork;
        private readonly ObservableAsPropertyHelper<string> _cardExpiredDate;
        private readonly ObservableAsPropertyHelper<string> _inputCreditHolderName;
        /// <summary>
        /// Written by FooterButton_ClickImpl and read later by RegisterCreditCardCallback, so the
        /// callback always sees the latest registration reply.
        /// </summary>
        private RegistCreditCardInfoResponse _response;

        /// <summary>
        /// Called only from the cancel path after the user confirms.
        /// </summary>
        public abstract void Transition();

        public Interaction<Unit, Unit> RegisterFailedInteraction { get; } = new Interaction<Unit, Unit>();

        public Interaction<Unit, Unit> RegisterSucceededInteraction { get; } = new Interaction<Unit, Unit>();

        public Interaction<Unit, Unit> AutoChargeResettingNotice { get; } = new Interaction<Unit, Unit>();

        public Interaction<Unit, Unit> AutoChargeSettingNotice { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// A true result means the user confirmed the cancel, and LinkButton_ClickImpl then calls
        /// Transition.
        /// </summary>
        public Interaction<Unit, bool> CancelRegisterCreditCardInteraction { get; } = new Interaction<Unit, bool>();

        /// <summary>
        /// A false result aborts FooterButton_ClickImpl before any registration request is sent.
        /// </summary>
        public Interaction<Unit, bool> ShowViewExpressConfPopupInteraction { get; } = new Interaction<Unit, bool>();

        public CheckCreditCardInfoViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appState,
            IRegisterCreditCardService registerCreditCardService
            ) : base(backgroundTaskService, appState)
        {
            _registerCreditCardService = registerCreditCardService;

            /// <summary>
            /// 入力中のクレカ番号
            /// </summary>
            _inputCreditCardNumber = _registerCreditCardService
                    .CardNumberValueObservable
                    .ToProperty(this, x => x.InputCreditCardNumber)
                    .DisposeWith(_disposeBag);

            // Null or empty input maps to "" so the mask extension is never called on it, and any
            // other number is masked.
            _maskedCardNumber =
                _registerCreditCardService
               .InputCreditCardNumber
               .Select(number => string.IsNullOrEmpty(number) ? "" : number.GetMaskedWithAsteriskCardNumber())
               .ToProperty(this, x => x.MaskedCardNumber)
               .DisposeWith(_disposeBag);

            _inputCreditCardNetwork =
               _registerCreditCardService
              .InputCreditCardNetworkObservable
              .ToProperty(this, x => x.InputCreditCardNetwork)
              .DisposeWith(_disposeBag);

            // Each card period value is passed through the shared formatter with its flag set to
            // true before becoming CardExpiredDate.
            _cardExpiredDate =
                _registerCreditCardService
                .CardPeriod
                .Select(s => StringFormatter.CreditCardPeriodWithThrashFormatter(s, true))
                .ToProperty(this, x => x.CardExpiredDate)
                .DisposeWith(_disposeBag);

            /// <summary>
            /// サーバー上で現在登録されているクレカ番号
            /// </summary>
            _cardNumber = _registerCreditCardService
                    .RegisteredCreditCard
                    .Select(c => c?.CardNumber)
                    .Select(number => string.IsNullOrEmpty(number) ? "" : number)
                    .ToProperty(this, x => x.CardNumber)
                    .DisposeWith(_disposeBag);

            // Forwards the holder name unchanged, since both Select calls return their input.
            _inputCreditHolderName = _registerCreditCardService
                    .InputCreditHolderName
                    .Select(c => c)
                    .Select(name => name)
                    .ToProperty(this, x => x.InputCreditHolderName)
                    .DisposeWith(_disposeBag);

            /// <summary>
            /// 「新規発行」ボタンのタップイベントです。
            /// </summary>
            FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);

            /// <summary>
            ///「キャンセル」ボタンのタップイベントです。
            /// </summary>
            LinkButton_Click = CreateMSAsyncCommand(LinkButton_ClickImpl);
        }

        public string IDm => _idm.Value;

        public string Cid => _cid.Value;

        public string InputCreditCardNumber => _inputCreditCardNumber.Value;

        /// <summary>
        /// A missing registered card or a null number becomes "", which the footer check treats as
        /// having no card to replace.
        /// </summary>
        private string CardNumber => _cardNumber.Value;

        public bool CreditCardRegistered => _creditCardRegistered.Value;

        public string RegisterdCardNumber => _registerdCardNumber.Value;

        public bool AutoChargeStatus => _autoChargeStatus.Value;

        public bool ViewExpressStatus => _viewExpressStatus.Value;

        public string MaskedCardNumber => _maskedCardNumber.Value;

        public eCreditCardType? InputCreditCardNetwork => _inputCreditCardNetwork.Value;

        public string CardExpiredDate => _cardExpiredDate.Value;

        public string InputCreditHolderName => _inputCreditHolderName.Value;

        public ReactiveCommand<Unit, Unit> LinkButton_Click { get; protected set; }

        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; protected set; }

        private async Task FooterButton_ClickImpl()
        {
            // The replacement confirmation is only considered when ViewExpressStatus is true, and
            // otherwise registration starts at once.
            if (ViewExpressStatus)
            {
                // Awaiting an Rx observable resolves to its last value once the sequence
                // completes.
                var tokenedCardNumber = await _registerCreditCardService.TokenedCardNumbereObservable;
                // Prompts only if a card is already registered and its number differs from the
                // tokenised input. For example, a registered "" skips the prompt, and an equal
                // number skips it too.
                if (!string.IsNullOrEmpty(CardNumber) && !CardNumber.Equals(tokenedCardNumber))
                {
                    if (!await ShowViewExpressConfPopupInteraction.Handle(Unit.Default))
                    {
                        return;
                    }
                }
            }

            // クレジットカードを登録
            _response = await ExecuteBackGroundTask(async token =>
                await _registerCreditCardService.RegisterCreditCardAsync(IDm, Cid, false, (RegistCreditCardInfoRequest.CreditCard)null), "");

            // A null response passes a null header to the success check.
            if (WebApiUtil.Succeeded(_response?.Header))
            {
                // The outcome callback is handed to RegisterCallBack with this method's name
                // rather than being awaited directly.
                await RegisterCallBack(RegisterCreditCardCallback, nameof(FooterButton_ClickImpl));
            }
            else
            {
                await RegisterCallBack(RegisterCreditCardFailedCallback, nameof(FooterButton_ClickImpl));
            }
        }

        private async Task RegisterCreditCardFailedCallback()
        {
            // Lets the view report the failure, and no state or navigation changes on this path.
            await RegisterFailedInteraction.Handle(Unit.Default);
        }

        private async Task RegisterCreditCardCallback()
        {
            // The success interaction is raised before any auto-charge notice, so the notices
            // follow it.
            await RegisterSucceededInteraction.Handle(Unit.Default);

            // Only the first card whose Cid equals Cid decides which notice is shown, and
            // re-setting wins over setting. If no card matches, FirstOrDefault yields null and
            // neither notice appears.
            if (_response?.CardList?.FirstOrDefault(c => c.Cid == Cid)?.AutoChargeReSettingNotice ?? false)
            {
                await AutoChargeResettingNotice.Handle(Unit.Default);
            }
            else if (_response?.CardList?.FirstOrDefault(c => c.Cid == Cid)?.AutoChargeSettingNotice == true)
            {
                await AutoChargeSettingNotice.Handle(Unit.Default);
            }

            // Refreshes Suica card info with the flag true inside a background task before anyone
            // is told that registration completed.
            await ExecuteBackGroundTask(async token =>
            {
                await _appStateService.GetSuicaCardInfoAsync(true);
            }, "");

            // The completion message is sent only after the refresh task has been awaited.
            MessageBus.Current.SendMessage(new CreditCardRegisterCompletedEventArgs());
            // Virtual, so a subclass can choose a different destination after registering.
            RegisteredTransition();
        }

        public async Task LinkButton_ClickImpl()
        {
            // Any false result leaves the user on the current screen.
            if (await CancelRegisterCreditCardInteraction.Handle(Unit.Default))
            {
                Transition();
            }
        }

        public virtual void RegisteredTransition()
        {
            // The navigation is queued through RegisterCallBack under this method's name and is
            // not awaited here.
            RegisterCallBack(() =>
            {
                // Uses the keyed Transition overload with the register-start key, not the
                // parameterless abstract Transition.
                Transition(PopStackKeys.StartRegisterCreditCardKey);
            }, nameof(RegisteredTransition));
        }
    }
}
