/*
 * View model for the screen where the user picks a pass kind (commuter, green or student) and
 * starts buying a new pass. The constructor turns the state provider's and refund service's
 * observables into read-only properties, copies CanPurchaseNewPass into the enable and visibility
 * flags, and builds the commands. The radio commands leave exactly one pass kind checked. The
 * footer command is enabled only while purchase is allowed and a kind is checked. Its click either
 * shows the student blockage popup, or reads the card's gate status and shows a gate popup or
 * hands the chosen kind to the purchase service before registering the callback that navigates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Reactive;
using MobileSuicaNGAPI.API.NAKHTK;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterTicketInfo;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Services;
using Suica.Model.RefundCommuterPass;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using RefundInfo = MobileSuicaNGAPI.API.NAKHTK.GetPurchaseRefundPassInfoResponse.RefundInfo;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;

namespace Suica.ViewModel
{
    /// <summary>
    /// View explaining the purchase of a new commuter pass.
    /// </summary>
    public class CommuterPassNewPurchaseViewModel : SuicaBaseViewModel
    {
        private readonly ICommuterPassPurchaseService _commuterPassPurchaseService;
        private readonly ICommuterPassStateProvider _commuterPassStateProvider;
        private readonly IRefundCommuterPassService _refundCommuterPassService;
        /// <summary>
        /// Read only by GetTicketGateStatus, to learn whether the current card is inside a ticket
        /// gate.
        /// </summary>
        private readonly MFCCommonLibrary.Interfaces.IFelicaProvider _felicaProvider;

        #region properties

        /// <summary>
        /// The three checked flags are written only by the radio commands in this class, each of
        /// which sets one flag and clears the other two; the footer click and its callback branch
        /// on them.
        /// </summary>
        private bool _GreenCommuterPassChecked;
        public bool GreenCommuterPassChecked
        {
            get => _GreenCommuterPassChecked;
            set => this.RaiseAndSetIfChanged(ref _GreenCommuterPassChecked, value);
        }
        private bool _CommuterPassChecked;
        public bool CommuterPassChecked
        {
            get => _CommuterPassChecked;
            set => this.RaiseAndSetIfChanged(ref _CommuterPassChecked, value);
        }

        private bool _StudentPassChecked;
        public bool StudentPassChecked
        {
            get => _StudentPassChecked;
            set => this.RaiseAndSetIfChanged(ref _StudentPassChecked, value);
        }

        /// <summary>
        /// Set once in the constructor from CanPurchaseNewPass, like the three radio-enabled flags
        /// below.
        /// </summary>
        private bool _ivPenguinVisibility;
        public bool ivPenguinVisibility
        {
            get => _ivPenguinVisibility;
            set => this.RaiseAndSetIfChanged(ref _ivPenguinVisibility, value);
        }

        /// <summary>
        /// Set once in the constructor to the inverse of CanPurchaseNewPass, so it is true exactly
        /// when the other flags are false.
        /// </summary>
        private bool _llAlreadyExistsVisbility;

        public bool LlAlreadyExistsVisbility
        {
            get => _llAlreadyExistsVisbility;
            set => this.RaiseAndSetIfChanged(ref _llAlreadyExistsVisbility, value);
        }

        private bool _RbCommuterPass_Enabled;

        public bool RbCommuterPass_Enabled
        {
            get => _RbCommuterPass_Enabled;
            set => this.RaiseAndSetIfChanged(ref _RbCommuterPass_Enabled, value);
        }

        private bool _RbGreenCommuterPass_Enabled;

        public bool RbGreenCommuterPass_Enabled
        {
            get => _RbGreenCommuterPass_Enabled;
            set => this.RaiseAndSetIfChanged(ref _RbGreenCommuterPass_Enabled, value);
        }

        private bool _RbStudentPass_Enabled;

        public bool RbStudentPass_Enabled
        {
            get => _RbStudentPass_Enabled;
            set => this.RaiseAndSetIfChanged(ref _RbStudentPass_Enabled, value);
        }

        private bool _FooterButton_Enabled;

        public bool FooterButton_Enabled
        {
            get => _FooterButton_Enabled;
            set => this.RaiseAndSetIfChanged(ref _FooterButton_Enabled, value);
        }

        /// <summary>
        /// Feeds both IsAllInputsValid, which it keeps current, and the one-time copies into the
        /// enable flags made in the constructor.
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _canPurchaseNewPass;
        public bool CanPurchaseNewPass => _canPurchaseNewPass.Value;

        private readonly ObservableAsPropertyHelper<string> _currentCardIDm;
        public string CurrentCardIDm => _currentCardIDm.Value;

        private readonly ObservableAsPropertyHelper<string> _currentCardCid;
        public string CurrentCardCid => _currentCardCid.Value;

        private readonly ObservableAsPropertyHelper<RefundInfo> _refundInfo;
        public RefundInfo RefundInfo => _refundInfo.Value;

        /// <summary>
        /// A status code from the state provider; FooterButtonClickCallback treats 2 and 3
        /// specially and any other value as go-ahead.
        /// </summary>
        private readonly ObservableAsPropertyHelper<int> _newPassPurchase;
        public int NewPassPurchase => _newPassPurchase.Value;

        private readonly ObservableAsPropertyHelper<bool> _isSchoolPassServiceBlockage;
        public bool IsSchoolPassServiceBlockage => _isSchoolPassServiceBlockage.Value;

        /// <summary>
        /// Builds a new observable on each access; it is read once, as the footer command's
        /// can-execute. Example: canPurchase true with only StudentPassChecked true gives true;
        /// canPurchase false gives false whatever is checked.
        /// </summary>
        private IObservable<bool> IsAllInputsValid
            => this.WhenAnyValue(
                x => x.CanPurchaseNewPass,
x => x.GreenCommuterPassChecked,
                x => x.CommuterPassChecked,
                x => x.StudentPassChecked,
                (canPurchase, greenChecked, commuterChecked, studentChecked) =>
                    canPurchase && (greenChecked | commuterChecked | studentChecked));
        #endregion

        #region commands

        /// <summary>
        /// Async command whose can-execute is IsAllInputsValid, so it cannot fire until a pass kind
        /// is chosen on an eligible card.
        /// </summary>
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> ResetInputs { get; private set; }        
        
        public ReactiveCommand<Unit, Unit> RbGreenCommuterPass_Click { get; private set; }   
        
        public ReactiveCommand<Unit, Unit> RbStudentPass_Click { get; private set; }   
                
        public ReactiveCommand<Unit, Unit> RbCommuterPass_Click { get; private set; }   
       
        /// <summary>
        /// The view answers these interactions by showing the matching popup;
        /// ShowConfirmPurchaseCommuterPass returns the user's yes or no, which decides whether
        /// navigation goes on.
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideLocalGate = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowInsideBulletGate = new Interaction<Unit, Unit>();
        public Interaction<Unit, bool> ShowConfirmPurchaseCommuterPass = new Interaction<Unit, bool>();
        public Interaction<Unit, Unit> ShowUnavailablePurchaseCommuterPass = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowSchoolPassServiceBlockagePopup = new Interaction<Unit, Unit>();
        #endregion
        
        public CommuterPassNewPurchaseViewModel(IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            ICommuterPassStateProvider commuterPassStateProvider,
            ICommuterPassPurchaseService commuterPassPurchaseService,
            IRefundCommuterPassService refundCommuterPassService,
            IFelicaProvider felicaProvider
           ) : base(backgroundTaskService,
            appStateService)
        {
            _commuterPassPurchaseService = commuterPassPurchaseService;
            _commuterPassStateProvider = commuterPassStateProvider;
            _refundCommuterPassService = refundCommuterPassService;
            _felicaProvider = felicaProvider;

            // Each ToProperty subscription is added to the inherited _disposeBag, so it lives as
            // long as that bag.
            _currentCardIDm = this._commuterPassStateProvider.CurrentCommuterPassIDm
                .ToProperty(this, x => x.CurrentCardIDm).DisposeWith(_disposeBag);

            _currentCardCid = this._commuterPassStateProvider.CurrentCommuterPassCid
                .ToProperty(this, x => x.CurrentCardCid).DisposeWith(_disposeBag);

            _refundInfo = this._refundCommuterPassService.RefundInfo
                .ToProperty(this,
                    x => x.RefundInfo).DisposeWith(_disposeBag);

            _canPurchaseNewPass = this._commuterPassStateProvider.CanPurchaseNewPass
                .ToProperty(this, x => x.CanPurchaseNewPass).DisposeWith(_disposeBag);

            _newPassPurchase = this._commuterPassStateProvider.NewPassPurchase
                .ToProperty(this, x => x.NewPassPurchase).DisposeWith(_disposeBag);


            _isSchoolPassServiceBlockage = this._commuterPassStateProvider.SchoolPassServiceBlockage.ToProperty(this, x => x.IsSchoolPassServiceBlockage).DisposeWith(_disposeBag);

            FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl,
                this.IsAllInputsValid);

            ResetInputs = CreateMSCommand(ResetInputsImpl);

            // These are plain assignments, not bindings: they take whatever CanPurchaseNewPass
            // holds at this point and do not follow later values from the provider.
            this.ivPenguinVisibility = CanPurchaseNewPass;

            this.RbCommuterPass_Enabled = CanPurchaseNewPass;

            this.RbCommuterPass_Click = CreateMSCommand(RbCommuterPass_ClickImpl);

            this.RbGreenCommuterPass_Enabled = CanPurchaseNewPass;

            this.RbGreenCommuterPass_Click = CreateMSCommand(RbGreenCommuterPass_ClickImpl);

            this.RbStudentPass_Enabled = CanPurchaseNewPass;

            this.RbStudentPass_Click = CreateMSCommand(RbStudentPass_ClickImpl);

            this.LlAlreadyExistsVisbility = !CanPurchaseNewPass;
        }

        private void ResetInputsImpl()
        {
            // Only the purchase service is reset here; the three checked flags in this view model
            // keep their values.
            this._commuterPassPurchaseService.Initialize(true);
        }

        /// <summary>
        /// Each radio command sets its own flag first and then clears the other two; each change
        /// raises a notification, so IsAllInputsValid re-evaluates after every step.
        /// </summary>
        private void RbGreenCommuterPass_ClickImpl()
        {
            GreenCommuterPassChecked = true;
            CommuterPassChecked = false;
            StudentPassChecked = false;
        }
        private void RbCommuterPass_ClickImpl()
        {
            CommuterPassChecked = true;
            GreenCommuterPassChecked = false;
            StudentPassChecked = false;
        }
        private void RbStudentPass_ClickImpl()
        {
            StudentPassChecked = true;
            GreenCommuterPassChecked = false;
            CommuterPassChecked = false;
        }
        
        /// <summary>
        /// Checks if user is inside the station or at the bullet train gate.
        /// </summary>
        private async Task<TicketGateStatus> GetTicketGateStatus()
        {
            // Asks the FeliCa provider about a single card, identified by the current Cid, and
            // uses the first property returned.
            CardProperty currentCardProperty = (await _felicaProvider.GetCardProperties(new List<string>() { CurrentCardCid }))
                .FirstOrDefault();

            // The two in-station flags map to four outcomes: both true gives insideBoth, only
            // IsInStation gives insideLocal, only IsInBulletTrainStation gives insideBullet, and
            // neither gives outside.
            if (currentCardProperty.IsInStation && currentCardProperty.IsInBulletTrainStation)
                return TicketGateStatus.insideBoth;

            if (currentCardProperty.IsInStation && !currentCardProperty.IsInBulletTrainStation)
                return TicketGateStatus.insideLocal;

            if (!currentCardProperty.IsInStation && currentCardProperty.IsInBulletTrainStation)
                return TicketGateStatus.insideBullet;


            return TicketGateStatus.outside;

        }

        /// <summary>
        /// Adapts GetTicketGateStatus to the delegate shape ExecuteBackGroundTask takes; the token
        /// is not forwarded.
        /// </summary>
        private async Task<TicketGateStatus> GetTicketGateStatusInBackground(System.Threading.CancellationToken cancellationToken) => await GetTicketGateStatus();

        private async Task FooterButton_ClickImpl()
        {
            // A student pass during a school pass service blockage stops here with a popup; the
            // gate check and purchase setup are skipped.
            if (StudentPassChecked && IsSchoolPassServiceBlockage)
                await ShowSchoolPassServiceBlockagePopup.Handle(Unit.Default);


            else
            {
                TicketGateStatus ticketGateStatus = await ExecuteBackGroundTask(GetTicketGateStatusInBackground);
                switch (ticketGateStatus)
                {

                // Being inside a gate ends the flow with a popup raised through a registered
                // callback; the purchase service is not touched in these cases.
                case TicketGateStatus.insideLocal:
                    await this.RegisterCallBack(TicketGateStatusInsideLocalCallback, "FooterButton_ClickImpl");
                    return;
                case TicketGateStatus.insideBullet:
                // insideBoth shares the bullet-train branch, so the bullet gate popup is shown
                // when the card is inside both gates.
                case TicketGateStatus.insideBoth:
                    await this.RegisterCallBack(TicketGateStatusInsideBulletCallback, "FooterButton_ClickImpl");
                    return;
                case TicketGateStatus.outside:
                    // The purchase service is reset before the chosen kind is pushed into it. The
                    // two fare passes go through CommuterPassType, while the student choice sets
                    // IsReservationStudentPassFlow instead, and if no flag is set the method
                    // throws.
                    _commuterPassPurchaseService.Initialize(true);
                    if (GreenCommuterPassChecked)
                        _commuterPassPurchaseService.CommuterPassType.OnNext(PassType.GreenPass);
                    else if (CommuterPassChecked)
                        _commuterPassPurchaseService.CommuterPassType.OnNext(PassType.CommuterPass);
                    else if (StudentPassChecked)
                        _commuterPassPurchaseService.IsReservationStudentPassFlow.OnNext(true);
                    else
                        throw new InvalidOperationException("CommuterPassType not set.");

                    // Navigation is not done here; it runs in FooterButtonClickCallback, which the
                    // base class invokes through RegisterCallBack.
                    await this.RegisterCallBack(FooterButtonClickCallback, "FooterButton_ClickImpl");
                    return;
                }
            }
        }

        private async Task TicketGateStatusInsideLocalCallback()
        {
            await ShowInsideLocalGate.Handle(Unit.Default);
        }

        private async Task TicketGateStatusInsideBulletCallback()
        {
            await ShowInsideBulletGate.Handle(Unit.Default);
        }

        private async Task FooterButtonClickCallback()
        {
            // Code 2 asks for confirmation and goes on only if the user accepts. Code 3 shows the
            // unavailable popup and stops. Any other value goes straight to the transition, for
            // example 1 with StudentPassChecked true opens the student purchasing guide.
            if (NewPassPurchase == 2)
            {
                if (!await ShowConfirmPurchaseCommuterPass.Handle(Unit.Default))
                    return;
            }

            else if (NewPassPurchase == 3)
            {
                await ShowUnavailablePurchaseCommuterPass.Handle(Unit.Default);
                return;
            }

            // The student choice leads to the student purchasing guide; green and regular commuter
            // passes go to station input.
            if (StudentPassChecked)
                Transition<CommuterPassStudentPurchasingGuideViewModel>();
            else
                Transition<CommuterPassInputStationViewModel>();
        }
    }
}
