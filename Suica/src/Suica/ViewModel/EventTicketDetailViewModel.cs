/*
 * Drives the event ticket detail screen. The constructor fills the display fields once, either
 * from the selected entry of the service's event ticket list or from the service's ticket face,
 * depending on ShowPurchaseButton at that moment. The footer command first reads the card on a
 * background task to see whether it is inside a ticket gate. It then asks the service whether the
 * purchase is allowed. Depending on the answer it either raises an Interaction, which the view
 * handles as a popup, or records the event code and moves to the confirmation screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MFCCommonLibrary.Interfaces;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.EventTicket;
using Suica.Model.Services;
using System.Reactive.Disposables;
using static MobileSuicaNGAPI.API.NAKHEV.GetEventMenuInfoResponse;
using MobileSuicaNGAPI.API.NAKHEV;
using System.Threading.Tasks;
using System.Reactive;
using Suica.Model.Enum;
using MFCCommonLibrary.Models;
using MobileSuicaNGAPI.Constants;
using System.Reactive.Linq;

namespace Suica.ViewModel
{
    public class EventTicketDetailViewModel : SuicaBaseViewModel
    {
        private readonly IFelicaProvider _felicaProvider;
        private readonly IEventTicketService _eventTicketService;
        /// <summary>
        /// Written by GetTicketGateStatus and read by GetEventPurchaseInfoImpl right after that
        /// call finishes, so the two methods share it and must run in that order.
        /// </summary>
        private bool _cardUnavailable;
        public ReactiveCommand<Unit, Unit> Cmd_FooterButton_Click { get; private set; }
        private readonly ObservableAsPropertyHelper<string> _cid;
        public string Cid => _cid.Value;
        /// <summary>
        /// Each Interaction is answered by whatever handler the view registers; Handle awaits that
        /// handler's output.
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideLocalGate = new();
        public Interaction<Unit, Unit> ShowInsideBulletGate = new();
        /// <summary>
        /// The bool answer decides in UsedCallback whether to go on to the confirmation screen.
        /// </summary>
        public Interaction<Unit, bool> ShowUsedPopup = new();
        public Interaction<Unit, Unit> ShowUnUsedPopup = new();
        public Interaction<Unit, Unit> ShowSameTicketPopup = new();
        public Interaction<Unit, Unit> ShowFutureTicketPopup = new();
        public Interaction<Unit, Unit> ShowValidPassPopup = new();
        public Interaction<string, Unit> ShowNotTargetDayPopup = new();
        public Interaction<Unit, Unit> ShowErrorPopup = new();
        private ObservableAsPropertyHelper<bool> _showPurchaseButton;
        public bool ShowPurchaseButton => _showPurchaseButton.Value;
        private ObservableAsPropertyHelper<TicketFace> _ticketFace;
        public TicketFace TicketFace => _ticketFace.Value;
        private ObservableAsPropertyHelper<int> _selectedItemPosition;
        /// <summary>
        /// The setter does not store the value itself; it pushes the value into the service
        /// subject, and the getter reads it back through the helper. This helper is only created in
        /// the purchase-button branch of the constructor.
        /// </summary>
        public int SelectedItemPosition
        {
            get => _selectedItemPosition.Value;
            set 
            {
                _eventTicketService.SelectedItemPosition.OnNext(value);
                this.RaisePropertyChanged();
            }
        }
        private byte[] _imageBody;
        public byte[] ImageBody
        {
            get => _imageBody;
            set => this.RaiseAndSetIfChanged(ref _imageBody, value);
        }
        private string _eventCommodityName;
        public string EventCommodityName
        {
            get => _eventCommodityName;
            set => this.RaiseAndSetIfChanged(ref _eventCommodityName, value);
        }
        private string _notes;
        public string Notes
        {
            get => _notes;
            set => this.RaiseAndSetIfChanged(ref _notes, value);
        }
        private int _eventCode;
        public int EventCode
        {
            get => _eventCode;
            set => this.RaiseAndSetIfChanged(ref _eventCode, value);
        }
        private string _originalDate;
        public string OriginalDate
        {
            get => _originalDate;
            set => this.RaiseAndSetIfChanged(ref _originalDate, value);
        }
        private string _eventUrl;
        public string EventUrl
        {
            get => _eventUrl;
            set => this.RaiseAndSetIfChanged(ref _eventUrl, value);
        }
        private bool _isSaleEnd;
        public bool IsSaleEnd 
        { 
            get => _isSaleEnd; 
            set => this.RaiseAndSetIfChanged(ref _isSaleEnd, value) ;
        }
        public EventTicketDetailViewModel(IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IEventTicketService eventTicketService,
            IFelicaProvider felicaProvider) : base(backgroundTaskService, appStateService)
        {
            _felicaProvider = felicaProvider;
            _eventTicketService = eventTicketService;

            // Cid is used later as the single card identifier passed to the FeliCa provider.
            _cid = appStateService.CurrentSuicaCardCidSubject
                 .ToProperty(this, x => x.Cid);

            _showPurchaseButton = _eventTicketService.ShowPurchaseButton
                 .ToProperty(this, vm => vm.ShowPurchaseButton)
                 .DisposeWith(_disposeBag);

            // The value is read right after the binding is made, so the branch depends on what the
            // service observable has delivered by subscription time. The choice is made once, and
            // later changes to ShowPurchaseButton do not switch the data source.
            if (ShowPurchaseButton)
            {
                _selectedItemPosition = _eventTicketService.SelectedItemPosition
                .ToProperty(this, vm => vm.SelectedItemPosition)
                .DisposeWith(_disposeBag);

                // Every field is copied once from the list entry at the current position; later
                // changes to SelectedItemPosition do not refresh them.
                _imageBody = _eventTicketService.EventTicketInfoList[SelectedItemPosition].ImageBody;
                _eventCommodityName = _eventTicketService.EventTicketInfoList[SelectedItemPosition].eventCommodityName;
                _notes = _eventTicketService.EventTicketInfoList[SelectedItemPosition].notes;
                _eventUrl = _eventTicketService.EventTicketInfoList[SelectedItemPosition].eventUrl;
                _eventCode = _eventTicketService.EventTicketInfoList[SelectedItemPosition].eventCode;
                // A missing event URL is treated as the sale having ended.
                _isSaleEnd = _eventUrl is null;
            }
            else
            {
                _ticketFace = _eventTicketService.TicketFace
                    .ToProperty(this, vm => vm.TicketFace)
                    .DisposeWith(_disposeBag);

                // The image bytes are fetched by the ticket face's image URL while the constructor
                // runs.
                _imageBody = _eventTicketService.GetTickeFaceImageBody(TicketFace.ImageUrl);
                _eventCommodityName = TicketFace.EventCommodityName;
                _notes = TicketFace.Notes;
                _eventUrl = TicketFace.EventUrl;
                // A null event code becomes 0.
                _eventCode = TicketFace.EventCode ?? default(int);
                _isSaleEnd = _eventUrl is null;
            }

            Cmd_FooterButton_Click = CreateMSAsyncCommand(GetEventPurchaseInfoImpl);
        }

        /// <summary>
        /// Maps the card's two station flags to a gate status. For example, IsInStation true with
        /// IsInBulletTrainStation false gives insideLocal, both true give insideBoth, and both
        /// false give outside.
        /// </summary>
        private async Task<TicketGateStatus> GetTicketGateStatus()
        {
           // FirstOrDefault yields null when no card properties come back; that case is flagged
           // so the caller can show an error.
           var card = (await _felicaProvider.GetCardProperties(new List<string> { Cid })).FirstOrDefault();
           // Set before the early return so the caller can tell a missing card apart from a real
           // outside status, since both return outside.
           _cardUnavailable = card is null;
           if (card is null)
           {
               return TicketGateStatus.outside;
           }

            if(card.IsInStation && card.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideBoth;
            }
            else if(card.IsInStation && !card.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideLocal;
            }
            else if (!card.IsInStation && card.IsInBulletTrainStation)
            {
                return TicketGateStatus.insideBullet;
            }
            else
            {
                return TicketGateStatus.outside;
            }
           
        }
        private async Task GetEventPurchaseInfoImpl()
        {
            var yama = await this.ExecuteBackGroundTask(async cancellationToken =>
            {
                return await GetTicketGateStatus();
            });

            // Checks the flag rather than the status because a missing card also reports outside.
            if (_cardUnavailable)
            {
                await RegisterCallBack(ErrorCallback);
                return;
            }

            // insideBoth and insideBullet share the bullet-gate popup. Outside matches no case and
            // falls through to the purchase check.
            switch (yama)
            {
                case TicketGateStatus.insideLocal:
                    await RegisterCallBack(InsideLocalCallback);
                    return;
                case TicketGateStatus.insideBoth:
                case TicketGateStatus.insideBullet:
                    await RegisterCallBack(InsideBulletCallback);
                    return;
            }

            // IC chip info is loaded before the purchase info is requested, as a New business type
            // for this EventCode with null as the third argument.
            var condition = await this.ExecuteBackGroundTask( async token => 
            {
                await _eventTicketService.GetEventIcChipInfo();
                return await _eventTicketService.GetEventPurchaseInfo(PurchaseEventTicketInfoBusinessType.New, EventCode, null);
            });

            // A null result is taken as the purchase being allowed. The event code is published to
            // the service so the confirmation screen can read it, then the view moves on.
            if(condition is null)
            {
                _eventTicketService.EventCode.OnNext(EventCode);
                RegisterCallBack( ConfirmPurchaseEventTicketCallback);
                return;
            }

            // Only the valid-pass and not-target-day reasons get their own popups; any other
            // reason shows the generic error popup.
            switch (condition.DisableReason)
            {
                case eEventTicketDisableReason.ValidPassPurchaseAndNotPackage:
                    await RegisterCallBack(ValidPassCallback);
                    break;
                case eEventTicketDisableReason.NotTargetDay:
                    await RegisterCallBack(NotTargetDayCallback);
                    break;
                default:
                    await RegisterCallBack(ErrorCallback);
                    break;
            }
        }

        private async Task ErrorCallback()
        {
            await ShowErrorPopup.Handle(Unit.Default);
        }

        private async Task UsedCallback()
        {
            // Navigation happens only when the view's handler answers true; false leaves the
            // screen as it is.
            if (await ShowUsedPopup.Handle(Unit.Default))
            {
               _eventTicketService.EventCode.OnNext(EventCode);
                this.Transition<EventTicketConfirmEventTicketViewModel>();
            }
        }

        private async Task UnUsedCallback()
        {
            await ShowUnUsedPopup.Handle(Unit.Default);
        }

        private async Task SameTicketCallback()
        {
            await ShowSameTicketPopup.Handle(Unit.Default);
        }

        private async Task FutureTicketCallback()
        {
            await ShowFutureTicketPopup.Handle(Unit.Default);
        }

        private async Task ValidPassCallback()
        {
            await ShowValidPassPopup.Handle(Unit.Default);
        }

        private async Task NotTargetDayCallback()
        {
            // Takes the first EventUrl from the purchase ticket face stream, null if the face is
            // null, and passes it to the popup as its message string.
            var message = await _eventTicketService.PurchaseTicketFace.Select(face => face?.EventUrl).FirstOrDefaultAsync();
            await ShowNotTargetDayPopup.Handle(message);
        }

        private async Task InsideLocalCallback()
        {
            await ShowInsideLocalGate.Handle(Unit.Default);
        }

        private async Task InsideBulletCallback()
        {
            await ShowInsideBulletGate.Handle(Unit.Default);
        }

        /// <summary>
        /// Moves straight to the confirmation screen without showing a popup.
        /// </summary>
        private void ConfirmPurchaseEventTicketCallback()
        {
            this.Transition<EventTicketConfirmEventTicketViewModel>();
        }
    }
}
