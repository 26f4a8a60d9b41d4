/*
 * Backs the event-ticket parent screen. It mirrors the event ticket service's ticket face, refund
 * reservation flag and refund info, plus the current card CID, as read-only reactive properties,
 * and exposes commands whose work is to raise view Interactions. ShowNoticesSequeintial awaits the
 * onboarding, caution and refund-confirmation dialogs in turn. When the user confirms a refund, it
 * reads the card's gate state through the FeliCa provider. It then registers either a gate warning
 * or a background fetch of chip and refund info, and that fetch ends in a screen transition chosen
 * by the refund info's transfer-account flag.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive;
using MFCCommonLibrary.Interfaces;
using ReactiveUI;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.EventTicket;
using Suica.Model.Services;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Threading;
using MFCCommonLibrary.Models;

namespace Suica.ViewModel;

public class EventTicketParentViewModel : SuicaDialogBaseViewModel
{
    readonly IFelicaProvider _felicaProvider;
    readonly IPreferencesManager _preferencesManager;
    readonly IEventTicketService _eventTicketService;
    /// <summary>
    /// Becomes true whenever the latest ticket face emitted by the service is non-null. Like the
    /// other output helpers, it is disposed with _disposeBag.
    /// </summary>
    readonly ObservableAsPropertyHelper<bool> _existsEventTicket;
    public bool ExistsEventTicket => _existsEventTicket.Value;

    /// <summary>
    /// Null until the condition stream supplies a flag value; ShowNoticesSequentialImpl treats null
    /// the same as false.
    /// </summary>
    readonly ObservableAsPropertyHelper<bool?> _refundReservation;
    public bool? RefundReservation => _refundReservation.Value;
    /// <summary>
    /// Reads and writes go straight through to the preferences manager, so the value persists, but
    /// no property-change notification is raised here.
    /// </summary>
    public bool WillShowingCautionDialog
    {
        get => _preferencesManager.WillShowingEventTicketCautionDialog;
        set
        {
            _preferencesManager.WillShowingEventTicketCautionDialog = value;
        }
    }

    /// <summary>
    /// Cleared by ShowNoticesSequentialImpl once the onboarding dialog has finished.
    /// </summary>
    public bool IsFirstEnteringEventTicketView
    {
        get => _preferencesManager.IsFirstEnteringEventTicketView;
        set
        {
            _preferencesManager.IsFirstEnteringEventTicketView = value;
        }
    }

    /// <summary>
    /// Used as the only ID passed to GetCardProperties when the gate state is checked.
    /// </summary>
    readonly ObservableAsPropertyHelper<string> _cid;
    public string Cid => _cid.Value;

    readonly ObservableAsPropertyHelper<global::MobileSuicaNGAPI.API.NAKHEV.GetEventRefundInfoResponse.RefundInfo> _refundInfo;
    public global::MobileSuicaNGAPI.API.NAKHEV. GetEventRefundInfoResponse.RefundInfo RefundInfo => _refundInfo.Value;
    /// <summary>
    /// Handle on a ReactiveUI Interaction throws if the view has registered no handler, so the view
    /// must register one before these commands run.
    /// </summary>
    public Interaction
        <
            Unit,
            Unit
        > ShowOnboardingDialogInteraction
    { get; } = new();

    public Interaction
        <
            Unit,
            Unit
        > HeaderCautionDialogInteraction
    { get; } = new();

    public Interaction
        <
            Unit,
            Unit
        > ShowCautionDialogInteraction
    { get; } = new();

    /// <summary>
    /// Declared as public fields rather than properties; each is raised only from a callback
    /// registered in ShowNoticesSequentialImpl.
    /// </summary>
    public Interaction<Unit, Unit>
        ShowInsideLocalGateWhenRefund = new Interaction
            <
            Unit,
            Unit
        >();
    public Interaction<Unit, Unit>
        ShowInsideBulletGateWhenRefund = new Interaction
            <
            Unit,
            Unit
        >();
    public ReactiveCommand<Unit, Unit> ShowNoticesSequeintial { get; private set; }
    public ReactiveCommand<Unit, Unit> ShowHeaderCautionDialog { get; private set; }
    public ReactiveCommand<Unit, Unit> Cmd_TabButtonLeft_Click { get; private set; }
    public ReactiveCommand<Unit, Unit> Cmd_TabButtonRight_Click { get; private set; }
    public Interaction<Unit, Unit> Cmd_TabButtonLeft_Interaction { get; } = new();
    public Interaction<Unit, Unit> Cmd_TabButtonRight_Interaction { get; } = new();
    /// <summary>
    /// The view's handler answers true when the user agrees to proceed with the refund.
    /// </summary>
    public Interaction<Unit, bool> ShowRefundEventTicketDialogInteraction { get; } = new();
    public EventTicketParentViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService,
        IPreferencesManager preferencesManager,
        IEventTicketService eventTicketService,
        IFelicaProvider felicaProvider)
        : base(backgroundTaskService, appStateService)
    {
        _preferencesManager = preferencesManager;
        _eventTicketService = eventTicketService;
        _felicaProvider = felicaProvider;

        _existsEventTicket = _eventTicketService.TicketFace.Select(x => x != null)
            .ToProperty<EventTicketParentViewModel, bool>(this, x => x.ExistsEventTicket)
            .DisposeWith(_disposeBag);
        _refundReservation = _eventTicketService.Condition.Select(x => x.RefundReservationFlag)
            .ToProperty(this, x => x.RefundReservation)
            .DisposeWith(_disposeBag);
        _refundInfo = _eventTicketService.RefundInfo
            .ToProperty(this, x => x.RefundInfo)
            .DisposeWith(_disposeBag);
        _cid = appStateService.CurrentSuicaCardCidSubject
            .ToProperty(this, x => x.Cid)
            .DisposeWith(_disposeBag);
        // Each command wraps one private Impl method through the base class helper.
        ShowNoticesSequeintial = CreateMSAsyncCommand(ShowNoticesSequentialImpl);
        ShowHeaderCautionDialog = CreateMSAsyncCommand(ShowHeaderCautionDialogImpl);
        Cmd_TabButtonLeft_Click = CreateMSAsyncCommand(Cmd_TabButtonLeft_ClickImpl);
        Cmd_TabButtonRight_Click = CreateMSAsyncCommand(Cmd_TabButtonRight_ClickImpl);
    }

    async Task Cmd_TabButtonLeft_ClickImpl()
        => await Cmd_TabButtonLeft_Interaction.Handle(Unit.Default);

    async Task Cmd_TabButtonRight_ClickImpl()
        => await Cmd_TabButtonRight_Interaction.Handle(Unit.Default);

    async Task ShowNoticesSequentialImpl()
    {
        if (IsFirstEnteringEventTicketView)
        {
            await ShowOnboardingDialogInteraction.Handle(Unit.Default);
            // Cleared only after the onboarding handler completes, so a failed or interrupted
            // onboarding is shown again on the next entry.
            IsFirstEnteringEventTicketView = false;
        }
        // This flag is read but never changed here, so the caution dialog repeats until something
        // else clears the preference.
        if (WillShowingCautionDialog)
        {
            await ShowCautionDialogInteraction.Handle(Unit.Default);
        }
        // 払いもどし案内所の旨可否確認ダイアログ
        if (RefundReservation.HasValue && RefundReservation == true)
        {
            // The gate check and the callbacks below happen only on the user's confirmation.
            if (await ShowRefundEventTicketDialogInteraction.Handle(Unit.Default))
            {
                var ticketGateStauts = await GetTicketGateStatus();
                // insideBoth is grouped with insideBullet and gets the bullet-gate warning;
                // outside falls to default and starts the refund-info flow.
                switch (ticketGateStauts)
                {
                    case TicketGateStatus.insideLocal:
                        await RegisterCallBack(async () => await ShowInsideLocalGateWhenRefund.Handle(Unit.Default), nameof(ShowNoticesSequentialImpl));
                        break;
                    case TicketGateStatus.insideBullet:
                    case TicketGateStatus.insideBoth:
                        await RegisterCallBack(async () => await ShowInsideBulletGateWhenRefund.Handle(Unit.Default), nameof(ShowNoticesSequentialImpl));
                        break;
                    default:
                        await RegisterCallBack(GetTicketGateStatusWhenRefundCallback, nameof(ShowNoticesSequentialImpl));
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Maps the two gate flags of the first returned card property, for example IsInStation true
    /// and IsInBulletTrainStation false giving insideLocal, and both false giving outside.
    /// </summary>
    async Task<TicketGateStatus> GetTicketGateStatus()
    {
        var cardProperties = await _felicaProvider.GetCardProperties(new List<string>() { Cid });
        var cardProperty = cardProperties.FirstOrDefault();
        if (cardProperty.IsInStation && cardProperty.IsInBulletTrainStation)
        {
            return TicketGateStatus.insideBoth;
        }
        else if (cardProperty.IsInStation && !cardProperty.IsInBulletTrainStation)
        {
            return TicketGateStatus.insideLocal;
        }
        else if (!cardProperty.IsInStation && cardProperty.IsInBulletTrainStation)
        {
            return TicketGateStatus.insideBullet;
        }
        else
        {
            return TicketGateStatus.outside;
        }
    }

    async Task GetTicketGateStatusWhenRefundCallback()
    {
        // Chip info is fetched before refund info. When the task ends, RefundInfo holds the
        // service's refund info value for the callback below.
        await ExecuteBackGroundTask(async (CancellationToken token) =>
        {
            await _eventTicketService.GetEventIcChipInfo();
            await _eventTicketService.GetRefundEventTicketInfo();
        }, "");
        // The transition step is registered under this method's name, so it runs as its own
        // callback after the background fetch.
        RegisterCallBack(GetPassRefundInfoCompletedCallback, nameof(GetTicketGateStatusWhenRefundCallback));
    }

    void GetPassRefundInfoCompletedCallback()
    {
        // A missing RefundInfo or Event counts as no transfer account, and leads to the refund
        // confirmation screen.
        if (RefundInfo?.Event?.TransferAccountFlg == true)
        {
            // 口座振込の案内ページへ
            this.Transition<GuideRegisterBankAccountForRefundEventTicketViewModel>();
        }
        else
        {
            // 払い戻し確認画面へ遷移
            this.Transition<EventTicketConfirmRefundEventTicketViewModel>();
        }
    }

    /// <summary>
    /// Raises the header caution dialog unconditionally, without consulting
    /// WillShowingCautionDialog.
    /// </summary>
    async Task ShowHeaderCautionDialogImpl()
    {
        await HeaderCautionDialogInteraction.Handle(Unit.Default);
    }

}
