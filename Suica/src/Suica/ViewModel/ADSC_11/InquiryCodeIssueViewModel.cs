/*
 * When the footer button is pressed, builds an inquiry URL from the first stored card's IDm and,
 * if more than one card is stored, the IDms of every stored card. It then passes the URL to the
 * view through an interaction and returns to the splash screen once the view's handler completes.
 */
using MFCCommonLibrary.Interfaces;
using ReactiveUI;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.Extensions;
using Suica.Model.Evdenex;
using Suica.Model.Services;
using System.Reactive;
using System.Reactive.Linq;

namespace Suica.ViewModel.ADSC_11
{
    public class InquiryCodeIssueViewModel : SuicaBaseViewModel
    {
        private readonly IEvdenexService _evdenexService;

        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; }

        public Interaction<string, Unit> ExtarnalWebInteraction { get; } = new();

        public InquiryCodeIssueViewModel(IBackgroundTaskService backgroundTaskService, IEvdenexService evdenexService, IAppStateService appStateService) : base(backgroundTaskService, appStateService, null)
        {
            _evdenexService = evdenexService;

            FooterButton_Click = CreateMSAsyncCommand(FooterButton_ClickImpl);
        }

        private async Task FooterButton_ClickImpl()
        {
            ICard card = _appStateService.SuicaCardInfoList.FirstOrDefault();
            
            string[] anotherIDms = _appStateService.SuicaCardInfoList.Select(card => card.GetIDm()).ToArray();
            // The array includes the first card's IDm as well, so it is only sent when there are
            // at least two cards; with one or zero cards it becomes null.
            if(anotherIDms != null && anotherIDms.Length <= 1)
            {
                anotherIDms = null;
            }
            var url = _evdenexService.RequestCommonIdInquiryInfoURL(card.GetIDm(), anotherIDms);
            // Awaiting the handler means GoSplash runs only after the view has finished with the
            // URL.
            await ExtarnalWebInteraction.Handle(url);
            await GoSplash();
        }
    }
}
