/*
 * PersonalNoticeDetailEntity copies the message detail and URL out of a personal notice in the
 * card info response. PersonalNoticeDetailViewModel takes both values from that entity at
 * construction and exposes them as bindable properties. The footer button hands the URL to an
 * interaction the view must handle. The back button goes through GoMainImpl.
 */
using MobileSuicaNGAPI.API.NAIQCI;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using System.Reactive;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    public class PersonalNoticeDetailEntity
    {
        /// <summary>
        /// Both values are copied once, so later changes to the response object do not reach the
        /// entity.
        /// </summary>
        public PersonalNoticeDetailEntity(GetSuicaCardInfoResponse.PersonalNotice personalNotice)
        {
            MessageDetail = personalNotice.MessageDetail;
            Link = personalNotice.Url;
        }

        public string MessageDetail { get; }
        public string Link { get; }
    }
    public class PersonalNoticeDetailViewModel : SuicaBaseViewModel
    {
        private string? _noticeDetailMessage;
        private string? _noticeUrl;
        public PersonalNoticeDetailViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, PersonalNoticeDetailEntity entity) : base(backgroundTaskService, appStateService, null)
        {
            _noticeDetailMessage = entity.MessageDetail;
            _noticeUrl = entity.Link;
            FooterButton_Click = CreateMSAsyncCommand(OpenUrlWithBrowserImpl);
            BackButton_Click = CreateMSAsyncCommand(BackButton_ClickImpl);
        }
        public string? NoticeDetailMessage
        {
            get => _noticeDetailMessage;
            set { this.RaiseAndSetIfChanged(ref _noticeDetailMessage, value); }
        }
        public string? NoticeUrl
        {
            get => _noticeUrl;
            set { this.RaiseAndSetIfChanged(ref _noticeUrl, value); }
        }
        /// <summary>
        /// The name differs from NoticeUrl, but it is computed from it on each read. A null or
        /// empty URL gives false, and setting NoticeUrl does not raise a change notification for
        /// this property.
        /// </summary>
        public bool InfomationUrlExists { get => !string.IsNullOrEmpty(NoticeUrl); }
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }
        public ReactiveCommand<Unit, Unit> BackButton_Click { get; private set; }

        private async Task OpenUrlWithBrowserImpl()
        {
            // A null URL still reaches the view's handler, because the null-forgiving operator
            // adds no check.
            await WebUrlInteraction.Handle(NoticeUrl!);
        }

        private async Task BackButton_ClickImpl()
        {
            await GoMainImpl();
        }
        public Interaction<string, Unit> WebUrlInteraction { get; } = new Interaction<string, Unit>();

    }
}
