/*
 * Drives a screen that picks a credit card for the selected Suica card and then acts according to
 * Mode. The selected card's IDm and Cid come from the membership-menu service, and the currently
 * registered card's number and period come from the register service. Auto-charge and view-express
 * flags are looked up in the app-state card list by that Cid. The Next command, when Mode is
 * ChangeCard, may run confirmation interactions, then registers the chosen card in a background
 * task, reports the outcome and navigates. AddCard and Cancel only navigate.
 */
using MobileSuicaNGAPI.API.NAKAMD;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.RegisterCreditCard;
using Suica.Model.Services;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DynamicData;
using MobileSuicaNGAPI.Util;
using System.Reactive.Disposables;

namespace Suica.ViewModel.ADSC_10 {
    public class SuicaControlCreditCardChangeViewModel : SuicaBaseViewModel {
        private readonly IRegisterCreditCardService _registerCreditCardService;
        private readonly IMembershipMenuSelectedSuicaCardService _membershipMenuSelectedSuicaCardService;

        private readonly ObservableAsPropertyHelper<string> _idm;
        private readonly ObservableAsPropertyHelper<string> _cid;
        private readonly ObservableAsPropertyHelper<string> _cardNumber;
        private readonly ObservableAsPropertyHelper<string> _cardPeriod;
        private readonly ObservableAsPropertyHelper<bool?> _autoChargeStatus;
        private readonly ObservableAsPropertyHelper<bool?> _viewExpressStatus;
        private readonly ObservableAsPropertyHelper<bool> _showAutoChargeSettingDialog;

        private GetUserInfoDataResponse.CreditCard _selectedCreditCard;
        private RegisterCreditCardMode? _mode;

        public IObservableList<GetUserInfoDataResponse.CreditCard> CreditCards { get; private set; }

        public string IDm => _idm.Value;
        public string Cid => _cid.Value;
        private string CardNumber => _cardNumber.Value;
        private string CardPeriod => _cardPeriod.Value;

        public ReactiveCommand<Unit, Unit> GoNextButton_Click { get; private set; }

        /// <summary>
        /// Backs ShowAutoChargeSettingDialogObservable; any OnNext here reaches every current
        /// subscriber of that observable.
        /// </summary>
        private Subject<Unit> _showAutoChargeSettingDialogSubject = new Subject<Unit>();
        /// <summary>
        /// Publish().RefCount() lets all subscribers share one subscription to the subject,
        /// connecting on the first and dropping it after the last leaves. Each get builds a fresh
        /// shared pipeline, so subscribers share only if they use the same returned instance.
        /// </summary>
        public IObservable<Unit> ShowAutoChargeSettingDialogObservable =>
            _showAutoChargeSettingDialogSubject
                .AsObservable()
                .Publish()
                .RefCount();

        public Interaction<Unit, Unit> ShowAutoChargeConfPopupInteraction { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, bool> ShowViewExpressConfPopupInteraction { get; } = new Interaction<Unit, bool>();
        public Interaction<Unit, Unit> ShowSucceededInteraction { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowFailedInteraction { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> NeedAutoChargeStopConfirm { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, bool> QuitViewExpressConfirm { get; } = new Interaction<Unit, bool>();
        public Interaction<Unit, Unit> AutoChargeResettingNotice { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> AutoChargeSettingNotice { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> CompleteToRegisterCreditCardInteraction { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, bool> CancelRegisterCreditCardInteraction { get; } = new Interaction<Unit, bool>();
        public Interaction<Unit, Unit> TransitionToRegisterCancelled { get; } = new Interaction<Unit, Unit>();

        public GetUserInfoDataResponse.CreditCard SelectedCreditCard {
            get => _selectedCreditCard;
            set => this.RaiseAndSetIfChanged(ref _selectedCreditCard, value);
        }

        /// <summary>
        /// Does nothing while Mode is null, which the command's can-execute condition also blocks.
        /// </summary>
        private async Task GoNextCommandImpl() {
            if (Mode is { } mode) {
                switch (mode) {
                    case RegisterCreditCardMode.ChangeCard:
                        // Confirmations apply only when a card is already registered and differs
                        // from the selection. With nothing registered, CardNumber is "" (see the
                        // constructor), so the flow goes straight to registration.
                        if (!string.IsNullOrEmpty(CardNumber) && !CardNumber.Equals(SelectedCreditCard!.CardNumber)) {
                            // Active auto-charge ends the flow after its popup without
                            // registering. Because of the else-if, the view-express question is
                            // not asked in that case.
                            if (AutoChargeStatus is true) {
                                await ShowAutoChargeConfPopupInteraction.Handle(Unit.Default);
                                return;
                            } else if (ViewExpressStatus is true) {
                                // A false answer cancels; a true answer falls through to
                                // registration.
                                var result = await ShowViewExpressConfPopupInteraction.Handle(Unit.Default);
                                
                                if (!result) {
                                    return;
                                }
                            }
                        }
                        // SelectedCreditCard must be set before the command runs. Only the four
                        // fields copied by ConvertCreditCard are sent, along with this card's IDm
                        // and Cid.
                        var res = await ExecuteBackGroundTask(async (cancellationToken) => await _registerCreditCardService.RegisterCreditCardAsync(IDm, Cid, true, ConvertCreditCard(this.SelectedCreditCard!)));

                        // A null response counts as a failure here, because res?.Header passes
                        // null to the success check.
                        if (!WebApiUtil.Succeeded(res?.Header)) {
                            await ShowFailedInteraction.Handle(Unit.Default);
                        } else {
                            await ShowSucceededInteraction.Handle(Unit.Default);
                            // Notices are read from the response entry whose Cid matches this
                            // card. The resetting notice wins over the setting notice, so at most
                            // one is shown before returning to the management top.
                            if (res?.CardList?.FirstOrDefault(c => c.Cid == Cid)?.AutoChargeReSettingNotice is true) {
                                await AutoChargeResettingNotice.Handle(Unit.Default);
                            } else if (res?.CardList?.FirstOrDefault(c => c.Cid == Cid)?.AutoChargeSettingNotice is true == true) {
                                await AutoChargeSettingNotice.Handle(Unit.Default);
                            }
                            await GoSuicaManagementTop();
                        }

                        break;
                    case RegisterCreditCardMode.AddCard:
                        Transition<InputCreditCardNumberWhenSuicaManagementViewModel>();
                        break;
                    case RegisterCreditCardMode.Cancel:
                        await GoMainImpl();
                        break;
                    default:
                        break;
                }
            }
        }

        public SuicaControlCreditCardChangeViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IRegisterCreditCardService registerCreditCardService,
            IMembershipMenuSelectedSuicaCardService membershipMenuSelectedSuicaCardService
        ) : base(backgroundTaskService, appStateService) {
            _registerCreditCardService = registerCreditCardService;
            _membershipMenuSelectedSuicaCardService = membershipMenuSelectedSuicaCardService;

            // The command can run only while Mode has a value; setting Mode to null disables it.
            GoNextButton_Click = CreateMSAsyncCommand(GoNextCommandImpl, this.WhenAnyValue(vm => vm.Mode).Select(mode => mode.HasValue));
            _autoChargeStatus = GetAutoChargeStatus().ToProperty(this, x => x.AutoChargeStatus).DisposeWith(_disposeBag);
            _viewExpressStatus = GetViewExpressStatus().ToProperty(this, x => x.ViewExpressStatus).DisposeWith(_disposeBag);
            _showAutoChargeSettingDialog = _registerCreditCardService.AutoChargeSettingNotice.ToProperty(this, vm => vm.ShowAutoChargeSettingDialog).DisposeWith(_disposeBag);

            _idm = _membershipMenuSelectedSuicaCardService.SelectedSuicaIDm.ToProperty(this, x => x.IDm).DisposeWith(_disposeBag);
            _cid = _membershipMenuSelectedSuicaCardService.SelectedSuicaCid.ToProperty(this, x => x.Cid).DisposeWith(_disposeBag);
            // A missing card or a null number both become "". CardNumber and CardPeriod are
            // therefore never null once the stream has emitted, which the empty check in
            // GoNextCommandImpl relies on.
            _cardNumber = _registerCreditCardService.RegisteredCreditCard
                .Select(c => c?.CardNumber)
                .Select(number => string.IsNullOrEmpty(number) ? "" : number)
                .ToProperty(this, x => x.CardNumber)
                .DisposeWith(_disposeBag);
            _cardPeriod = _registerCreditCardService.RegisteredCreditCard
                .Select(c => c?.CardPeriod)
                .Select(period => string.IsNullOrEmpty(period) ? "" : period)
                .ToProperty(this, x => x.CardPeriod)
                .DisposeWith(_disposeBag);

            // Drops a card only if both its number and period equal the registered card's, then
            // keeps the first card per number. Example: with 1234/01-26 registered, the entries
            // 1234/01-26, 1234/02-27 and 5678/03-28 yield 1234/02-27 and 5678/03-28. The
            // comparison reads CardNumber and CardPeriod at the time the list is enumerated.
            CreditCards = _registerCreditCardService.OtherCreditCards.Where(card => card.CreditCard.CardNumber != CardNumber || card.CreditCard.CardPeriod != CardPeriod).GroupBy(k => k.CreditCard.CardNumber).Select(x => x.FirstOrDefault()).AsObservableChangeSet().Transform(card => card.CreditCard).AsObservableList();
        }

        public RegisterCreditCardMode? Mode {
            get => _mode;
            set => this.RaiseAndSetIfChanged(ref _mode, value);
        }

        public bool? AutoChargeStatus => _autoChargeStatus.Value;

        /// <summary>
        /// Emits once per selected Cid. The result is null when no app-state card has that Cid,
        /// which AutoChargeStatus is true treats as not active.
        /// </summary>
        public IObservable<bool?> GetAutoChargeStatus() {
            return _membershipMenuSelectedSuicaCardService.SelectedSuicaCid.Select(cid => {
                return _appStateService.CardList.FirstOrDefault(card => card.Cid == cid)?.UserInfo.Status.AutoChargeStatus;
            });
        }

        public bool? ViewExpressStatus => _viewExpressStatus.Value;

        /// <summary>
        /// Same lookup as GetAutoChargeStatus but reads the view-express flag; a null result skips
        /// that confirmation.
        /// </summary>
        public IObservable<bool?> GetViewExpressStatus() {
            return _membershipMenuSelectedSuicaCardService.SelectedSuicaCid.Select(cid => {
                return _appStateService.CardList.FirstOrDefault(card => card.Cid == cid)?.UserInfo.Status.ViewExpressStatus;
            });
        }

        public bool ShowAutoChargeSettingDialog {
            get => _showAutoChargeSettingDialog.Value;
            // The assigned value is discarded; assignment only raises a change notification. The
            // property's value always comes from the service's AutoChargeSettingNotice stream.
            set => this.RaisePropertyChanged(nameof(ShowAutoChargeSettingDialog));
        }
        public ReactiveCommand<Unit, bool> RegisterCreditCardBetweenPopup { get; private set; }
        public ReactiveCommand<Unit, bool> NotifyAutoChargeSettingBetweenPopup { get; private set; }

        /// <summary>
        /// Copies brand, number, period and token version into the request shape. The parameter
        /// must not be null, since its members are read directly.
        /// </summary>
        private RegistCreditCardInfoRequest.CreditCard ConvertCreditCard(GetUserInfoDataResponse.CreditCard creditCard) {
            return new RegistCreditCardInfoRequest.CreditCard() {
                BrandType = creditCard.BrandType,
                CardNumber = creditCard.CardNumber,
                CardPeriod = creditCard.CardPeriod,
                TokenVersion = creditCard.TokenVersion
            };
        }
    }
}
