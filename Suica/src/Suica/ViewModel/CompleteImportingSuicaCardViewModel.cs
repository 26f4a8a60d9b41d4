/*
 * Shows the commuter pass face of an imported Suica card together with the holder's kana name in
 * half-width form. On the footer button it marks the card as imported and moves to the
 * membership-completed screen. The ticket face and name are read once in the constructor and do
 * not follow later changes to the imported card.
 */
using System.Reactive;
using System.Reactive.Linq;
using Suica.Model.RegisterMembership;
using Suica.Model.Services;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Utils;
using MobileSuicaNGAPI.API.NAIQCI;
using System.Reactive.Disposables;

namespace Suica.ViewModel;

public class CompleteImportingSuicaCardViewModel : SuicaBaseViewModel
{
    IRegisterMembershipService _registerMembershipService;

    public CompleteImportingSuicaCardViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IRegisterMembershipService registerMembershipService,
        IJapaneseCharacterConverter japaneseCharacterConverter
        ) : base (backgroundTaskService, appState)
    {
        _registerMembershipService = registerMembershipService;
        // Value is read right after subscribing, so TicketFace is set only if ImportedCard has
        // already delivered a card with a ticket face at that moment; otherwise it stays null.
        TicketFace = _ticketFace.ToProperty(this, vm => vm.TicketFace).DisposeWith(_disposeBag).Value;
        // Last and first kana are converted separately and joined with one space.
        Name = japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(TicketFace?.LastNameKana) + " " + japaneseCharacterConverter.FullWidthKanaToHalfWidthKana(TicketFace?.FirstNameKana);

        FooterButton_Click = CreateMSCommand(FooterButton_ClickImpl);

        _flagResultCode3xxxToAppFinish = true;
    }

    /// <summary>
    /// A new filtered query is built on each access, and cards without a commuter pass ticket face
    /// are dropped.
    /// </summary>
    IObservable<GetSuicaCardInfoResponse.CommuterPassInfoTicketFace?> _ticketFace =>
            _registerMembershipService.ImportedCard
                .Where(card => card?.CommuterPassInfo?.TicketFace != null)
                .Select(card => card.CommuterPassInfo.TicketFace);
    

    public ReactiveCommand<Unit, Unit> OpenExternalSiteCommand { get; private set; }

    public GetSuicaCardInfoResponse.CommuterPassInfoTicketFace? TicketFace;
    public string Name;

    public ReactiveCommand<Unit, Unit> FooterButton_Click { get; private set; }

    void FooterButton_ClickImpl() => RegisterCallBack(FooterButtonCallback, nameof(FooterButton_ClickImpl));

    void FooterButtonCallback()
    {
        // The flag is set before the transition because CompleteRegisterMembershipViewModel reads
        // it in its constructor to decide its own visibility.
        _registerMembershipService.IsSuicaCardImported = true;
        Transition<CompleteRegisterMembershipViewModel>();
    }
}
