/*
 * Shows the notices that are currently in effect as a list and opens the one the user picks. The
 * constructor wires both commands, subscribes to the provider's completion stream and builds the
 * first list. Every rebuild goes through CreateNoticeList, which reads the provider's NoticeList,
 * keeps only notices valid at this moment and maps them to cell parameters. Because each rebuild
 * swaps in a new collection without raising a change notice, the view is told to refresh through
 * the UpdateRecyclerViewAdapter interaction.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using DynamicData;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Extensions;
using Suica.Model.Infomations;
using Suica.Model.LaunchApplication;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_10;
using ReactiveUI;

namespace Suica.ViewModel
{
	public class DisplaySuicaInfomationViewModel : SuicaBaseViewModel
	{
        /// <summary>
        /// True only when the launch parameters report the EvdeNex link state as
        /// NotCompletedEvdeNexLink. It is read once, in the constructor.
        /// </summary>
        public bool IsShowEvdenexFlag;

        private readonly IAppProperties _appProperties;
        private readonly ISuicaInfomationProvider _fenranorInfomationProvider;
        private readonly IInfomationDetailViewModelParam _infomationDetailViewModelParam;
        private readonly ILaunchAppService _launchAppService;

        /// <summary>
        /// The view handles this with the notice URL when a notice has a URL but no message body,
        /// so the link opens outside the app.
        /// </summary>
        public Interaction<string, Unit> OpenMessageUrlOnBrowser { get; } = new();

        public Interaction<Unit, Unit> UpdateRecyclerViewAdapter { get; } = new();

        public DisplaySuicaInfomationViewModel(IAppProperties appProperties,
                                               IInfomationDetailViewModelParam infomationDetailViewModelParam,
                                               IBackgroundTaskService backgroundTaskService,
                                               IAppStateService appState,
                                               ISuicaInfomationProvider fenranorInfomationProvider,
                                               ILaunchAppService launchAppService)
            : base(backgroundTaskService, appState)
        {
            _appProperties               = appProperties;
            _infomationDetailViewModelParam      = infomationDetailViewModelParam;
            _fenranorInfomationProvider     = fenranorInfomationProvider;
            _launchAppService            = launchAppService;

            ListAdapter_ItemSelected     = CreateMSAsyncCommand(GoSelectedInfomationDetail);
            EvdenexAnnounce_Click          = CreateMSCommand(EvdenexAnnounce_ClickImpl);
            // Whenever the provider signals that a notice list fetch has finished, the list is
            // rebuilt and the adapter refreshed. The subscription is released with _disposeBag.
            _fenranorInfomationProvider.GetNoticeListCompletedObservable.Subscribe(async _ => await UpdateNoticeListImpl()).DisposeWith(_disposeBag);

            IsShowEvdenexFlag              = _launchAppService.LaunchViewParam.EvdeNexLinkState == EEvdeNexLinkStates.NotCompletedEvdeNexLink;

            CreateNoticeList();
            // Computed from the list built just above, so it is true when no notice is in its
            // display window at construction time.
            NoticeListNotExsitViewVisibility = NoticeList == null || NoticeList.Count == 0;
        }

        private void CreateNoticeList()
        {
            // Both bounds are inclusive and use the current clock. For example, a notice running
            // from yesterday until tomorrow is kept, while one whose EndDate passed an hour ago is
            // dropped. The DynamicData list is disposed with _disposeBag, and its Items are copied
            // into a fresh ObservableCollection.
            NoticeList        = new ObservableCollection<SuicaInfomationCellParam>(
                                    _fenranorInfomationProvider.NoticeList
                                    .Where(n => n.StartDate <= DateTime.Now)
                                    .Where(n => n.EndDate >= DateTime.Now)
                                    .AsObservableChangeSet()
                                    .Transform(n => new SuicaInfomationCellParam()
                                        {
                                            ImageBody            = n.ImageBody,
                                            InfomationTitle      = n.Title,
                                            IsAlreadyRead        = n.IsAlreadyRead,
                                            MessageId            = n.MessageId,
                                        })
                                    .AsObservableList()
                                    .DisposeWith(_disposeBag)
                                    .Items);
        }

        public ReactiveCommand<Unit, Unit> ListAdapter_ItemSelected { get; private set; }
        public ReactiveCommand<Unit, Unit> EvdenexAnnounce_Click      { get; private set; }

        private async Task GoSelectedInfomationDetail()
        {
            // The view is expected to have set NoticeListSelectedItemMessageId before this command
            // runs. Lookup is by message ID, not by list position.
            var noticeInfo = _fenranorInfomationProvider.NoticeList.FirstOrDefault(n => n.MessageId == NoticeListSelectedItemMessageId);
            var url        = noticeInfo.Url;
            var message    = noticeInfo.Message;
            var imageBody  = noticeInfo.ImageBody;
            _infomationDetailViewModelParam.SetParam(url, message, imageBody);

            await _fenranorInfomationProvider.SetNoticeIsAlreadyRead(NoticeListSelectedItemMessageId);
            await _fenranorInfomationProvider.SetNoticePopupSuppress(NoticeListSelectedItemMessageId);
            // The returned list is discarded. The call is made after the read and popup flags are
            // saved, so the provider's list reflects them before any rebuild.
            _ = await _fenranorInfomationProvider.GetNoticeListAsync();

            // A URL-only notice, meaning a non-empty url and an empty message, opens in the
            // browser and the screen stays here. The list is rebuilt first so the item shows its
            // new read state.
            if(!string.IsNullOrEmpty(url) && string.IsNullOrEmpty(message))
            {
                CreateNoticeList();
                await UpdateRecyclerViewAdapter.Handle(Unit.Default);
                await OpenMessageUrlOnBrowser.Handle(url);
                return;
            }

            // Any other notice goes to the detail screen, which reads the values passed through
            // SetParam above.
            this.Transition<InfomationDetailViewModel>();
        }

        private void EvdenexAnnounce_ClickImpl()
        {
            this.Transition<EvdenexSwitchingInformationViewModel>();
        }

        /// <summary>
        /// Returns Unit only to fit the subscription. It rebuilds from the provider's current list
        /// and then asks the view to rebind.
        /// </summary>
        private async Task<Unit> UpdateNoticeListImpl()
        {
            CreateNoticeList();
            await UpdateRecyclerViewAdapter.Handle(Unit.Default);
            return Unit.Default;
        }

        private int _NoticeListSelectedItemPosition;
        public int NoticeListSelectedItemPosition
        {
            get => _NoticeListSelectedItemPosition;
            set => this.RaiseAndSetIfChanged(ref _NoticeListSelectedItemPosition, value);
        }

        private bool _NoticeListNotExsitViewVisibility;
        public bool NoticeListNotExsitViewVisibility
        {
            get => _NoticeListNotExsitViewVisibility;
            set => this.RaiseAndSetIfChanged(ref _NoticeListNotExsitViewVisibility, value);
        }

        /// <summary>
        /// Set by the view when an item is tapped. GoSelectedInfomationDetail uses it to find the
        /// notice and to flag it as read and popup-suppressed.
        /// </summary>
        private int _NoticeListSelectedItemMessageId;
        public int NoticeListSelectedItemMessageId
        {
            get => _NoticeListSelectedItemMessageId;
            set => this.RaiseAndSetIfChanged(ref _NoticeListSelectedItemMessageId, value);
        }

        public ObservableCollection<SuicaInfomationCellParam> NoticeList { get; private set; }
	}
}
