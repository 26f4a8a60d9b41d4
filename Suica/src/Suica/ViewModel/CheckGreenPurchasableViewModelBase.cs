/*
 * Derives reactive green-ticket flags for the current Suica card from the card id stream in app
 * state: whether the chip has green sale info, whether card info carries a green ticket, and
 * whether that ticket was punched or has expired. The flags are layered: CurrentCard and
 * ChiphasGreen feed ExistsGreenTicket, which together with Punched and Expired feeds
 * IsExistsUnusedValidGreenTicket. Derived classes call the two protected helpers, which read the
 * view param's purchasable flag and the combined flag and raise dialog interactions that the view
 * has to handle.
 */
using DynamicData.Binding;
using MFCCommonLibrary.Models;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.Services;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Suica.ViewModel;

public abstract class CheckGreenPurchasableViewModelBase : SuicaDialogBaseViewModel
{
    private IGreenTicketViewParam _greenTicketViewParam;

    private ObservableAsPropertyHelper<Boolean> _chipHasGreen;

    private ObservableAsPropertyHelper<Boolean> _existsGreenTicket;

    private ObservableAsPropertyHelper<MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.Card?> _currentCard;

    private ObservableAsPropertyHelper<Boolean> _punched;

    private ObservableAsPropertyHelper<Boolean> _expired;

    private ObservableAsPropertyHelper<Boolean> _isExistsUnusedValidGreenTicket;

    public Interaction<Unit, Unit> ShowInvalidGreenConditionDialogInteraction { get; } = new Interaction<Unit, Unit>();

    public Interaction<Unit, Unit> ShowExistsUnusedGreenTicketDialogInteraction { get; } = new Interaction<Unit, Unit>();

    public CheckGreenPurchasableViewModelBase(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IGreenTicketViewParam greenTicketViewParam) : base(
        backgroundTaskService,
        appStateService,
        null)
    {
        _greenTicketViewParam = greenTicketViewParam;

        // Cards without GreenTicketInfo, or with no match for the cid, are filtered out rather
        // than mapped to null, so switching to such a card leaves CurrentCard holding the previous
        // value.
        _currentCard = _appStateService.CurrentSuicaCardCidSubject.Select(cid => _appStateService.CardList.FirstOrDefault(card => card.Cid == cid))
            .Where(currentCard => currentCard?.GreenTicketInfo != null)
            .ToProperty(this, v => v.CurrentCard)
            .DisposeWith(_disposeBag);

        // A missing pass property gives false; otherwise the result is true only when
        // GreenSaleInfo differs from the fixed constant compared here.
        _chipHasGreen = _appStateService.CurrentSuicaCardCidSubject
            .Select(cid => _appStateService.SuicaPassProperties.FirstOrDefault(card => card.Cid == cid))
            .Select(property => property != null && property.GreenSaleInfo != @"00000000000000000000")
            .ToProperty(this, v => v.ChiphasGreen)
            .DisposeWith(_disposeBag);

        // Recomputes whenever either input changes, and both conditions must hold.
        _existsGreenTicket = this.WhenAnyValue(v => v.CurrentCard, v => v.ChiphasGreen, (currentCard, hasGreen) => currentCard?.GreenTicketInfo != null && hasGreen)
            .ToProperty(this, v => v.ExistsGreenTicket)
            .DisposeWith(_disposeBag);

        // A cid with no matching pass property counts as not punched.
        _punched = _appStateService.CurrentSuicaCardCidSubject
            .Select(cid => _appStateService.SuicaPassProperties.FirstOrDefault(prop => prop.Cid == cid))
            .Select(prop => prop?.IsGreenCarTicketUsed ?? false)
            .ToProperty(this, v => v.Punched)
            .DisposeWith(_disposeBag);

        // A missing ticket face or expiry value counts as not expired; otherwise
        // TicketUtils.IsExpired decides.
        _expired = this.WhenAnyValue(v => v.CurrentCard)
            .Select(currentCard => currentCard?.GreenTicketInfo?.TicketFace?.Expired)
            .Select(expired => expired is not null ? TicketUtils.IsExpired(expired!.Value) : false)
            .ToProperty(this, v => v.Expired)
            .DisposeWith(_disposeBag);

        // For example, exists true, punched false and expired false gives true, while punched or
        // expired being true gives false.
        _isExistsUnusedValidGreenTicket = this.WhenAnyValue(v => v.ExistsGreenTicket, v => v.Punched, v => v.Expired, (exists, punched, expired) => exists && !punched && !expired)
            .ToProperty(this, v => v.IsExistsUnusedValidGreenTicket)
            .DisposeWith(_disposeBag);
    }

    public string CheckGreenConditionMessage
    {
        get => _greenTicketViewParam.ErrorMessage;
    }

    public Boolean IsPurchasable => _greenTicketViewParam.Purchasable;

    public Boolean ChiphasGreen => _chipHasGreen.Value;

    public Boolean ExistsGreenTicket => _existsGreenTicket.Value;

    public MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.Card? CurrentCard => _currentCard.Value;

    public Boolean Punched => _punched.Value;

    public Boolean Expired => _expired.Value;

    public Boolean IsExistsUnusedValidGreenTicket => _isExistsUnusedValidGreenTicket.Value;

    /// <summary>
    /// When the view param says the ticket is not purchasable, this awaits the dialog handler and
    /// returns false; otherwise it returns true without showing anything.
    /// </summary>
    protected async Task<Boolean> CheckPurchasableAndNoticeIfCant()
    {
        if (!this.IsPurchasable)
        {
            await this.ShowInvalidGreenConditionDialogInteraction.Handle(Unit.Default);

            return false;
        }

        return true;
    }


    /// <summary>
    /// Shows the dialog only when the combined flag is true; deciding whether to continue is left
    /// to the caller.
    /// </summary>
    protected async Task NoticeIfExistsUnused()
    {
        if (this.IsExistsUnusedValidGreenTicket)
        {
            await this.ShowExistsUnusedGreenTicketDialogInteraction.Handle(Unit.Default);
        }
    }
}
