/*
 * Drives the screen that confirms redelivery of a commuter pass to a card. The ticket face comes
 * from the redelivery service's card-info stream, and the redelivery state comes from the commuter
 * pass state provider; both are exposed as reactive properties. The holder name and graduation
 * date are derived once in the constructor. The redelivery command checks the redelivery state,
 * may ask the user to confirm, and then reads the card's gate status. If the card is inside a gate
 * it stops with a notice; otherwise it sends the request in the background and registers a success
 * or failure callback. The success callback lets the user choose the splash screen or the main
 * screen.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterTicketInfo;
using Suica.Model.Enum;
using Suica.Model.Redelivery;
using Suica.Model.Services;
using Suica.Model.SettlementThreeDSecure;
using Suica.Model.Utils;
using Suica.ViewModel.ADSC_Main;
using System.Reactive;
using System.Linq;

namespace Suica.ViewModel
{
    /// <summary>
    /// Builds on the purchase-completion base, which supplies the background-task runner, callback
    /// registration, the wallet-app prompt and the navigation helpers used here.
    /// </summary>
    public class ConfirmRedeliveryCommuterPassViewModel : PurchaseCommuterPassAfterCompletionViewModelBase
    {
        private readonly IMainViewModelParam _mainViewModelParam;
        private readonly IRedeliveryCommuterPassService _redeliveryCommuterPassService;
        private readonly IJapaneseCharacterConverter _japaneseCharacterConverter;
        private readonly IFelicaProvider _felicaProvider;
        /// <summary>
        /// Raised when the card is still inside a local-line gate, which blocks redelivery.
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideLocalGate = new();
        /// <summary>
        /// Raised when the card is inside a bullet-train gate, or inside both kinds, which also
        /// blocks redelivery.
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideBulletGate = new();
        
        public ReactiveCommand<Unit, Unit> RequestRedeliveryTicket { private set; get; }
        public Interaction<Unit, Unit> ShowIssueSuccessPopup { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowIssueErrorPopup { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// The view returns true to go on with redelivery; false cancels the request.
        /// </summary>
        public Interaction<Unit, bool> ShowConfirmRedeliveryDialogInterction { get; } = new();
        public Interaction<Unit, Unit> ShowRedeliveryErrorDialogInterction { get; } = new();
        private readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.TicketFace> _ticketFace;
        /// <summary>
        /// The null-conditional access yields null when the helper is absent.
        /// </summary>
        public GetPurchaseRefundPassInfoResponse.TicketFace TicketFace => _ticketFace?.Value;
        private readonly ObservableAsPropertyHelper<eRedelivery> _redelivery;
        public eRedelivery Redelivery => _redelivery.Value;

        private string _name;
        public string Name
        {
            set => this.RaiseAndSetIfChanged(ref _name, value);
            get => _name;
        }
        public string GraduationDate { set; get; }

        public bool IsShowGraduationDate { set; get; }

        public ConfirmRedeliveryCommuterPassViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IPreferencesManager preferencesManager,
            IMainViewModelParam mainViewModelParam,
            IRedeliveryCommuterPassService redeliveryCommuterPassService,
            ICommuterPassStateProvider commuterTicketInfoService,
            IJapaneseCharacterConverter japaneseCharacterConverter,
            IFelicaProvider felicaProvider,
            ISettlementThreeDSecureService settlementThreeDSecureService
        ) : base(backgroundTaskService, appStateService, preferencesManager, settlementThreeDSecureService)
        {
            _mainViewModelParam = mainViewModelParam;
            _redeliveryCommuterPassService = redeliveryCommuterPassService;
            _japaneseCharacterConverter = japaneseCharacterConverter;
            _felicaProvider = felicaProvider;
            _ticketFace = _redeliveryCommuterPassService.RedeliveryCardInfoObservable.Select(card => card.TicketFace)
                .ToProperty(this, x => x.TicketFace).DisposeWith(_disposeBag);

            // Last-name kana, a space, then first-name kana, each converted to half-width. This
            // runs once here, so later ticket-face updates do not change Name.
            Name = _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(TicketFace?.LastNameKana) + " " + _japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(TicketFace?.FirstNameKana);
            _redelivery = commuterTicketInfoService.Redelivery.ToProperty(this, vm => vm.Redelivery).DisposeWith(_disposeBag);

            // Like Name, the graduation fields are set only in the constructor and raise no change
            // notification.
            if (TicketFace?.GraduationYMD is not null)
            {
                IsShowGraduationDate = true;
                // Formats year, month and day without leading zeros, each followed by its Japanese
                // unit character.
                GraduationDate = TicketFace?.GraduationYMD.Value.ToString("yyyy年M月d日");
            }
            else
            {
                IsShowGraduationDate = false;
            }

            RequestRedeliveryTicket = CreateMSAsyncCommand(RequestRedeliveryTicketImpl);
        }

        private async Task RequestRedeliveryTicketImpl()
        {
            // The isInside state needs explicit confirmation, and notInside goes straight on. Any
            // other state shows the error dialog and stops.
            if (Redelivery == eRedelivery.isInside)
            {
                var inside = await ShowConfirmRedeliveryDialogInterction.Handle(Unit.Default);
                if (inside == false)
                { return; }
            }
            else if (Redelivery != eRedelivery.notInside)
            {
                await ShowRedeliveryErrorDialogInterction.Handle(Unit.Default);
                return;
            }
            // Reads the card's gate flags inside a background task before any request is sent.
            var gateStatus = await ExecuteBackGroundTask((async _ => await GetTicketGateStatus()));
            // The outside state matches no case and falls through to the redelivery request. A
            // card inside any gate ends the command after its notice.
            switch (gateStatus)
            {
                case TicketGateStatus.insideLocal:
                    await RegisterCallBack(InsideLocalCallback);
                    return;
                case TicketGateStatus.insideBullet:
                case TicketGateStatus.insideBoth:
                    await RegisterCallBack(InsideBulletCallback);
                    return;
            }

            // The request runs only once the state checks pass and the card is outside every gate.
            var result = await ExecuteBackGroundTask(RedeliveryCardRequester);

            if (result.IsSuccessCode())
            {
                await RegisterCallBack(RedelivaryTicketCompletedCallback);
            }
            else
            {
                await RegisterCallBack(RedelicaryTicketFailuredCallback);
            }
        }
        /// <summary>
        /// Maps the first returned card property's two flags to a status. For example, IsInStation
        /// true with IsInBulletTrainStation false gives insideLocal, and both false give outside.
        /// </summary>
        private async Task<TicketGateStatus> GetTicketGateStatus()
        {
            var cardProperty2 = (await _felicaProvider.GetCardProperties(new() { Cid }, false)).FirstOrDefault();
            if (cardProperty2.IsInStation && cardProperty2.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideBoth;
            }
            else if (cardProperty2.IsInStation && !cardProperty2.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideLocal;
            }
            else if (!cardProperty2.IsInStation && cardProperty2.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideBullet;
            }
            else { return TicketGateStatus.outside; }
        }
        private async Task InsideLocalCallback()
        {
            await ShowInsideLocalGate.Handle(Unit.Default);
        }
        private async Task InsideBulletCallback()
        {
            await ShowInsideBulletGate.Handle(Unit.Default);
        }
        private async Task RedelivaryTicketCompletedCallback()
        {
            await ShowIssueSuccessPopup.Handle(Unit.Default);
            // The user's answer picks the destination: true restarts at the splash screen, false
            // returns to the main screen.
            if (await LaunchWalletAppConfirmation.Handle(Unit.Default))
            {
                await GoSplash();
            }
            else
            {
                await GoMainImpl();
            }
        }

        private async Task RedelicaryTicketFailuredCallback()
        {
            await ShowIssueErrorPopup.Handle(Unit.Default);
        }

        private async Task<BusinessResultCode> RedeliveryCardRequester(CancellationToken token)
        {
            // The linkage-data flag is set before the service call and cleared after it, so it is
            // true only while the request is awaited.
            _isProgressingWithLinkageData = true;
            var result = await _redeliveryCommuterPassService.RequestRedeliveryTicketAsync();
            _isProgressingWithLinkageData = false;
            return result;
        }
    }
}
