/*
 * Backs a screen that shows the credit card registered for the selected Suica card and lets the
 * user change or delete it. The constructor loads card info into the register-credit-card service.
 * It then projects that service's registered-card stream, and the selected card's IDm and Cid,
 * into read-only properties that are disposed with the view model's dispose bag. Both footer
 * commands first run a background change check. After it, the left command walks a chain of popups
 * that can end in deletion, and the right command picks the next screen. Popups are raised through
 * interactions, so the view must register handlers for each of them.
 */
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.Extensions;
using Suica.Model.RegisterCreditCard;
using Suica.Model.Services;
using Suica.Debug.Utility;
using MobileSuicaNGAPI;
using MobileSuicaNGAPI.Constants;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.ViewModel.Parsers;

namespace Suica.ViewModel.ADSC_10;

public class SuicaControlCreditCardTopViewModel : SuicaBaseViewModel
{
    private readonly IRegisterCreditCardService _registerCreditCardService;
    private readonly IMembershipMenuSelectedSuicaCardService _membershipMenuSelectedSuicaCardService;

    public string IDm => _idm.Value;

    private readonly ObservableAsPropertyHelper<string> _idm;
    
    public string Cid => _cid.Value;

    private readonly ObservableAsPropertyHelper<string> _cid;

    public bool? ViewExpressStatus => _viewExpressStatus.Value;

    private ObservableAsPropertyHelper<bool?> _viewExpressStatus;
    
    public string CardExpiredDate => _cardExpiredDate.Value;

    private readonly ObservableAsPropertyHelper<string> _cardExpiredDate;
    
    public string CardNumber => _cardNumber.Value;

    private readonly ObservableAsPropertyHelper<string> _cardNumber;

    public eCreditCardType? CardType => _cardType.Value;

    private readonly ObservableAsPropertyHelper<eCreditCardType?> _cardType;
    
    public bool? AutoChargeStatus => _autoChargeStatus.Value;

    private ObservableAsPropertyHelper<bool?> _autoChargeStatus;

    public ReactiveCommand<Unit, Unit> FooterRightButtonClick { get; set; }
    
    public ReactiveCommand<Unit, Unit> FooterLeftButtonClick { get; }
    public Interaction<Unit, Unit> ShowAutoChargeConfPopupInteraction { get; } = new();
    public Interaction<Unit, bool> ShowViewExpressConfPopupInteraction { get; } = new();
    public Interaction<bool, bool> ShowCardDeleteConfirmPopupInteraction { get; } = new();
    public Interaction<Unit, Unit> ShowCardDeleteCompletePopupInteraction { get; } = new();

    public SuicaControlCreditCardTopViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IRegisterCreditCardService registerCreditCardService,
        IMembershipMenuSelectedSuicaCardService membershipMenuSelectedSuicaCardService,
        IScheduler? scheduler = null) : base(backgroundTaskService, appStateService, null)
    {
        
        _registerCreditCardService = registerCreditCardService;
        // Runs before the properties below subscribe to RegisteredCreditCard, so they read the
        // card info this call sets up.
        _registerCreditCardService.InitCreditCardInfo();
        _membershipMenuSelectedSuicaCardService = membershipMenuSelectedSuicaCardService;
        
        FooterRightButtonClick = CreateMSAsyncCommand(FooterRightButton_ClickInpl);
        FooterLeftButtonClick = CreateMSAsyncCommand(FooterLeftButton_ClickInpl);
        
        // Both status flags are looked up from the app state's card list each time the selected
        // Cid emits.
        GetAutoChargeStatus().ToProperty(this, x => x.AutoChargeStatus, out _autoChargeStatus)
            .DisposeWith(_disposeBag);
        GetViewExpressStatus().ToProperty(this, x => x.ViewExpressStatus, out _viewExpressStatus)
            .DisposeWith(_disposeBag);

        _idm = _membershipMenuSelectedSuicaCardService.SelectedSuicaIDm.ToProperty(this, x => x.IDm)
            .DisposeWith(_disposeBag);
        _cid = _membershipMenuSelectedSuicaCardService.SelectedSuicaCid.ToProperty(this, x => x.Cid)
            .DisposeWith(_disposeBag);
        
        // A null card or an empty number shows as an empty string and never reaches the masking
        // helper.
        _cardNumber = _registerCreditCardService.RegisteredCreditCard
            .Select(c => c?.CardNumber)
            .Select(number => string.IsNullOrEmpty(number) ? "" : number.GetMaskedWithAsteriskCardNumber())
            .ToProperty(this, x => x.CardNumber)
            .DisposeWith(_disposeBag);
        _cardExpiredDate = _registerCreditCardService.RegisteredCreditCard
            .Select(c => c?.CardPeriod)
            .Select(s => StringFormatter.CreditCardPeriodWithThrashFormatter(s, true))
            .ToProperty(this, x => x.CardExpiredDate)
            .DisposeWith(_disposeBag);

        _cardType = _registerCreditCardService.RegisteredCreditCard
            .Select(c => c?.CardType)
            .ToProperty(this, x => x.CardType)
            .DisposeWith(_disposeBag);
    }
    
    private async Task FooterLeftButton_ClickInpl()
    {
        // Awaits the change check for business type "22" before any popup is shown.
        var isChanging = await CheckChangingImpl("22");
        if (isChanging)
        {
            // Auto-charge takes priority: when it is on, only its popup is shown and no deletion
            // is offered. A null status counts as not on and falls through to the next branch.
            if (AutoChargeStatus == true)
            {
                await ShowAutoChargeConfPopupInteraction.Handle(Unit.Default);
            }else if (ViewExpressStatus == true)
            {
                // 利用中の提携クレジットカードを保持する場合は確認メッセージ表示
                var result = await ShowViewExpressConfPopupInteraction.Handle(Unit.Default);
                if (result)
                {
                    await ProcShowCardDeleteConfPopupInteraction(ViewExpressStatus);
                }
            }else
            {
                await ProcShowCardDeleteConfPopupInteraction(ViewExpressStatus);
            }
        }
    }

    private async Task ProcShowCardDeleteConfPopupInteraction(bool? viewExpressStatus)
    {
        // The confirm popup receives the view-express flag, with null passed as false.
        var deleteAccept = await ShowCardDeleteConfirmPopupInteraction.Handle(viewExpressStatus.GetValueOrDefault());
        if (deleteAccept)
        {
            // Deletion, the completion popup and the return to the management top run strictly in
            // this order, and only after the user accepted.
            await DeleteCreditCardImpl();
            await ShowCardDeleteCompletePopupInteraction.Handle(Unit.Default);
            await GoSuicaManagementTop();
        }
    }
    
    private async Task FooterRightButton_ClickInpl()
    {
        var isChanging = await CheckChangingImpl("21");
        if (isChanging)
        {
            // Takes the first value the registered-card stream emits, or null if the stream
            // completes without one.
            var currentCreditCard = await _registerCreditCardService.RegisteredCreditCard.FirstOrDefaultAsync();

            // Another card counts as different if its number or period differs from the current
            // card. With no current card, any other card with a non-null number or period
            // qualifies. For example, one other card with the same number but a new period leads
            // to the change screen, while an empty list leads to number input.
            if (_registerCreditCardService.OtherCreditCards.Any(item =>
                    item.CreditCard.CardNumber != currentCreditCard?.CardNumber ||
                    item.CreditCard.CardPeriod != currentCreditCard?.CardPeriod))
            {
                Transition<SuicaControlCreditCardChangeViewModel>();
            }
            else
            {
                Transition<InputCreditCardNumberWhenSuicaManagementViewModel>();
            }
        }
    }

    /// <summary>
    /// Reads CardList at the moment each Cid arrives and gives null when no card has that Cid. A
    /// change to the list alone emits no new value.
    /// </summary>
    public IObservable<bool?> GetAutoChargeStatus() =>
        _membershipMenuSelectedSuicaCardService.SelectedSuicaCid.Select(cid =>
        {
            return _appStateService.CardList.FirstOrDefault(card => card.Cid == cid)?.UserInfo.Status.AutoChargeStatus;
        });
    
    public IObservable<bool?> GetViewExpressStatus() =>
        _membershipMenuSelectedSuicaCardService.SelectedSuicaCid.Select(cid =>
            _appStateService.CardList.FirstOrDefault(card => card.Cid == cid)?.UserInfo.Status.ViewExpressStatus);


    /// <summary>
    /// Wraps the service check in ExecuteBackGroundTask and returns true once that call returns.
    /// </summary>
    public async Task<bool> CheckChangingImpl(string businessType)
    {
        // 変更が行われていないか確認する
        await ExecuteBackGroundTask(async cancellationToken =>
        {
            await _registerCreditCardService.CheckChangingAsync(IDm, Cid, businessType).ConfigureAwait(false);
        });
        return true;
    }

    private async Task<bool> DeleteCreditCardImpl()
    {
        // The returned value comes from ExecuteBackGroundTask, and the caller in
        // ProcShowCardDeleteConfPopupInteraction ignores it.
        return await ExecuteBackGroundTask(async cancellationToken =>
        {
            await _registerCreditCardService.DeleteCreditCardAsync(IDm, Cid);
            return true;
        });
    }
}
