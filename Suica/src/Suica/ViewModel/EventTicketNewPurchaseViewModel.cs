/*
 * Exposes the event tickets held by the event ticket service to a grid view and handles taps on
 * it. The constructor copies each service entry into a local EventTicketInfo list. The selected
 * position is kept in the service's observable: the setter pushes values into it, and the getter
 * reads them back through a ToProperty subscription. Tapping the grid tells the service to show
 * the purchase button, then registers a callback that moves to the detail view model.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Suica.Model.EventTicket;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using ReactiveUI;
using Newtonsoft.Json;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using DynamicData;
using DynamicData.Binding;

namespace Suica.ViewModel
{
    public class EventTicketNewPurchaseViewModel : SuicaBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> GridVeiw_Click { get; private set; }

        private readonly IEventTicketService _eventTicketService;

        // イベントチケット画像情報
        private List<EventTicketInfo> _eventImageList;

        public List<EventTicketInfo> EventTicketInfoList
        {
            get => _eventImageList;
            set => _eventImageList = value;
        }

        private ObservableAsPropertyHelper<int> _selectedItemPosition;
        public int SelectedItemPosition
        {
            get => _selectedItemPosition.Value;
            set
            {
                // The value is not stored here; the getter only reflects it after the service
                // stream delivers it back through _selectedItemPosition.
                _eventTicketService.SelectedItemPosition.OnNext(value);
                this.RaisePropertyChanged();
            }
        }

        public class EventTicketInfo
        {
            public int eventCode;

            public string eventCommodityName;

            public string imageUrl;

            public string notes;

            public string eventUrl;

            public byte[] ImageBody;
        }

        public EventTicketNewPurchaseViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IEventTicketService eventTicketService)
            : base(backgroundTaskService, appStateService, null)
        {
            _eventTicketService = eventTicketService;
            // The subscription is tied to _disposeBag, so it ends when the view model is disposed.
            _selectedItemPosition = _eventTicketService.SelectedItemPosition.ToProperty(this, vm => vm.SelectedItemPosition).DisposeWith(_disposeBag);
            _eventImageList = new List<EventTicketInfo>();
            // Each copy is a new object, but ImageBody is assigned by reference, so the byte array
            // is shared with the service entry.
            foreach (var temp in _eventTicketService.EventTicketInfoList )
            {
                var info = new EventTicketInfo ();
                info.eventCode = temp.eventCode;
                info.eventCommodityName = temp.eventCommodityName;
                info.imageUrl = temp.imageUrl;
                info.notes = temp.notes;
                info.eventUrl = temp.eventUrl;
                info.ImageBody = temp.ImageBody;
                _eventImageList.Add( info );
            }
            GridVeiw_Click = CreateMSAsyncCommand(GridVeiw_ClickImpl);
        }
        // イベントチケットGridViewタップ時のイベント処理
        private Task GridVeiw_ClickImpl()
        {
            // The flag is pushed before the transition callback is registered, so the detail view
            // model can read it.
            _eventTicketService.ShowPurchaseButton.OnNext(true);
            // Navigation goes through RegisterCallBack rather than being called directly here.
            RegisterCallBack(GoEventTicketDetail);
            return Task.CompletedTask;
        }
        private void GoEventTicketDetail()
        {
            Transition<EventTicketDetailViewModel>();
        }
    }
}
