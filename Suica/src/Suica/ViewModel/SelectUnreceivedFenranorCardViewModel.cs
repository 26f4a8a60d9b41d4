/*
 * Drives a screen that lists unreceived Suica cards and lets the user reissue or refund the
 * selected one. The constructor takes one filtered snapshot of the provider's card list.
 * LastSelectedSuicaIndex then indexes both that snapshot and a fresh copy of the provider list
 * built with the same filter. Reissue publishes the chosen card's IDm and Cid to the provider and
 * runs the reissue call as a background task. On success it registers ReissueCallback, which binds
 * the new CID and IDm and then walks the user through the completion and wallet dialogs. Refund
 * fetches quit-refund info in the background, may ask the user to confirm an error message, and
 * then moves to one of two screens depending on the card's unprocessed-status flags.
 */
using DynamicData;
using DynamicData.Binding;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI;
using MobileSuicaNGAPI.API;
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.API.NAVAMC;
using ReactiveUI;
using Suica.Droid.RecyclerViewItems;
using Suica.Model.Enum;
using Suica.Model.Services;
using Suica.Model.UnReceivedCard;
using Suica.Model.Utils;
using Suica.Model.ApplicationStates;
using Suica.Model.ApplicationPreferences;
using Suica.Model.UseCaseSessionProviders;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Suica.ViewModel;

public class SelectUnreceivedSuicaCardViewModel : SuicaBaseViewModel
{
    /// <summary>
    /// The view handles this with the selected card's IsCommuterPass value; ReissueCallback awaits
    /// it before asking the wallet question.
    /// </summary>
    public Interaction<bool, Unit> ShowReIssueCompleteDialogWithResult { get; } =
        new Interaction<bool, Unit>();

    /// <summary>
    /// ReissueCallback calls GoSplash when the reply is true and GoMainImpl when it is false.
    /// </summary>
    public Interaction<Unit, bool> ShowCancelableWalletAppDialogWithResult { get; } = new();

    public Interaction<Unit, Unit> LaunchWalletApp { get; } = new();

    public Interaction<Unit, Unit> ShowWalletAppDialogObservable { get; } = new();

    /// <summary>
    /// The refund flow passes in the response header message; a false reply ends the flow there.
    /// </summary>
    public Interaction<string, bool> NoticeErrorConfirm { get; } = new();

    /// <summary>
    /// Filled once in the constructor; nothing in this class adds or removes items afterwards, so
    /// positions stay stable for LastSelectedSuicaIndex.
    /// </summary>
    public readonly IObservableList<UnreceivedSuicaItem> UnreceivedSuicaList;

    private readonly IUnreceivedSuicaCardProvider _unreceivedSuicaCardProvider;

    private readonly IPreferencesManager _preferencesManager;

    private readonly IFelicaProvider _felicaProvider;

    private readonly ITopMenuSessionProvider _topMenuSessionProvider;

    private ObservableAsPropertyHelper<bool> _existsUnreceivedSuicaCard;

    public bool ExistsUnreceivedSuicaCard => _existsUnreceivedSuicaCard.Value;

    private readonly ObservableAsPropertyHelper<string> _currentCardCid;

    private int _lastSelectedSuicaIndex;

    public string Cid => _currentCardCid.Value;

    public string SelectCid { get; private set; }

    /// <summary>
    /// Kept by btReIssue_ClickImpl so that ReissueCallback, which runs later, can still read the
    /// card's IsCommuterPass.
    /// </summary>
    private UnreceivedSuicaItem _selectedCard;

    private ObservableAsPropertyHelper<bool> _isFaver;

    public bool IsFaver => _isFaver.Value;

    private ObservableAsPropertyHelper<bool> _canReIssue;

    public bool CanReIssue => _canReIssue.Value;

    /// <summary>
    /// Assigned only when ReissueCallback runs, together with _newIdm.
    /// </summary>
    private ObservableAsPropertyHelper<string> _newCid;

    public string NewCid => _newCid.Value;

    private ObservableAsPropertyHelper<string> _newIdm;

    public string NewIdm => _newIdm.Value;

    public ReactiveCommand<Unit, Unit> btReIssue_Click { get; private set; }

    public ReactiveCommand<Unit, Unit> btRefund_Click { get; private set; }

    /// <summary>
    /// Passes straight through to the preferences manager, so this view model keeps no copy of the
    /// value.
    /// </summary>
    public bool WillShowingUseSFOnExpiredCommuterPass
    {
        get =>
            _preferencesManager.WillShowingUseSFOnExpiredCommuterPass;
        set =>
            _preferencesManager.WillShowingUseSFOnExpiredCommuterPass = value;
    }

    public int LastSelectedSuicaIndex
    {
        get => _lastSelectedSuicaIndex;
        // RaiseAndSetIfChanged raises change notification, which makes the CanReIssue pipeline
        // re-evaluate.
        set => this.RaiseAndSetIfChanged(ref _lastSelectedSuicaIndex, value);
    }

    public SelectUnreceivedSuicaCardViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IUnreceivedSuicaCardProvider unreceivedSuicaCardProvider,
        IPreferencesManager preferencesManager,
        IFelicaProvider felicaProvider,
        ITopMenuSessionProvider topMenuSessionProvider
    ) : base(backgroundTaskService, appStateService)
    {
        _unreceivedSuicaCardProvider = unreceivedSuicaCardProvider;
        _preferencesManager = preferencesManager;
        _felicaProvider = felicaProvider;
        _topMenuSessionProvider = topMenuSessionProvider;

        btReIssue_Click = CreateMSAsyncCommand(btReIssue_ClickImpl);
        btRefund_Click = CreateMSAsyncCommand(btRefund_ClickImpl);

        // Only cards whose WalletLinkStatus is nonzero are listed. ReissueCommandImpl and the
        // refund task re-apply this same filter to the provider list and index it with
        // LastSelectedSuicaIndex, so both filters must stay identical or the index selects a
        // different card.
        UnreceivedSuicaList = new ObservableCollection<UnreceivedSuicaItem>
            (
                _unreceivedSuicaCardProvider.UnreceivedCardList
                    .Where(fenranor => fenranor.ModelChangeInfo.WalletLinkStatus != 0)
                    .Select(fenranor => new UnreceivedSuicaItem()
                        {
                            CardName = TextUtil.ReplaceBackSlashToYen(fenranor.UserInfo.Group.SuicaCardName),
                            IsBalanceDecided = !(fenranor.ModelChangeInfo.SfBalanceFlg ?? false),
                            BalanceText = !(fenranor.ModelChangeInfo.SfBalanceFlg ?? false)
                                ? (fenranor.ModelChangeInfo.SfBalance ?? 0).ToString("#,0")
                                : "未確定",
                            IDm = fenranor.IDm,
                            Cid = fenranor.Cid,
                            Message = fenranor.ModelChangeInfo.AppDisplayMessage,
                            IsCommuterPass = "234567".Contains(fenranor.ModelChangeInfo.SuicaType),
                            SuicaTypeCode = fenranor.ModelChangeInfo.SuicaType,
                            Enabled = fenranor.ModelChangeInfo.WalletLinkStatus == GetBeforeChgCardInfoResponse.eWalletLinkStatus.dontDownloadAPI
                                      || fenranor.ModelChangeInfo.WalletLinkStatus ==
                                      GetBeforeChgCardInfoResponse.eWalletLinkStatus.dontDownloadWallet
                        }
                    )
            )
            .ToObservableChangeSet()
            .AsObservableList();

        // True when the snapshot list has at least one item; the initial value is false.
        _existsUnreceivedSuicaCard = this.WhenAnyValue(vm => vm.UnreceivedSuicaList,
                a => a.Count > 0)
            .ToProperty(this, vm => vm.ExistsUnreceivedSuicaCard, initialValue: false)
            .DisposeWith(_disposeBag);

        // True only when the SE info reports SeType "00"; it stays false until GetSeInfo emits.
        _isFaver = _felicaProvider.GetSeInfo()
            .Select((s) => string.Equals(s.SeType, "00"))
            .ToProperty(this, vm => vm.IsFaver, initialValue: false)
            .DisposeWith(_disposeBag);

        // With index 2 and IsFaver false, CanReIssue is true; if IsFaver is true, or the index is
        // -1, it is false.
        _canReIssue = Observable.CombineLatest(
                this.WhenAnyValue(vm => vm.LastSelectedSuicaIndex),
                this.WhenAnyValue(vm => vm.IsFaver),
                (x, y) => x >= 0 && y == false
            )
            .ToProperty(this, vm => vm.CanReIssue)
            .DisposeWith(_disposeBag);

        // Cid follows the app state's current-card CID subject and mirrors each value that subject
        // emits.
        _currentCardCid = _appStateService
            .CurrentSuicaCardCidSubject
            .ToProperty(this, vm => vm.Cid)
            .DisposeWith(_disposeBag);
    }

    private async Task btReIssue_ClickImpl()
    {
        // LastSelectedSuicaIndex must be a valid position in the display list here; an index
        // outside the array throws.
        _selectedCard = UnreceivedSuicaList.Items.ToArray()[LastSelectedSuicaIndex];

        // Publishes the chosen card on the provider's IDm and Cid subjects before the reissue
        // runs.
        _unreceivedSuicaCardProvider.CurrentSelectUnreceivedCardIDm.OnNext(_selectedCard.IDm);
        _unreceivedSuicaCardProvider.CurrentSelectUnreceivedCardCid.OnNext(_selectedCard.Cid);
        SelectCid = _selectedCard.Cid;

        // A false result, meaning the wallet dialog was shown or the result code was not a success
        // code, returns without registering the completion callback.
        if (!await ReissueCommandImpl())
        {
            return;
        }

        await RegisterCallBack(ReissueCallback);
    }

    private async Task ReissueCallback()
    {
        var reissueUnreceivedSuicaCardService =
            _topMenuSessionProvider.GetReissueUnreceivedSuicaCardService();

        // Both properties are bound to the reissue service's subjects and disposed with the view
        // model.
        _newCid = reissueUnreceivedSuicaCardService.ReissuedSuicaCardCid
            .ToProperty(this, vm => vm.NewCid, false)
            .DisposeWith(_disposeBag);

        _newIdm = reissueUnreceivedSuicaCardService.ReissuedSuicaCardIdm
            .ToProperty(this, vm => vm.NewIdm, false)
            .DisposeWith(_disposeBag);

        await ShowReIssueCompleteDialogWithResult.Handle(_selectedCard.IsCommuterPass);

        if (await ShowCancelableWalletAppDialogWithResult.Handle(Unit.Default))
        {
            await GoSplash();
        }
        else
        {
            await GoMainImpl();
        }
    }

    private async Task<bool> ReissueCommandImpl()
    {
        // Rebuilds the provider list with the same WalletLinkStatus filter as the constructor, so
        // this index reaches the same card as in the display list.
        var selectedCard =
            _unreceivedSuicaCardProvider.UnreceivedCardList
                .Where(fenranor => fenranor.ModelChangeInfo.WalletLinkStatus != 0)
                .ToArray()
            [LastSelectedSuicaIndex];

        SelectCid = selectedCard.Cid;

        // A card in the dontDownloadWallet state makes no service call: only the wallet dialog is
        // shown, and false is returned.
        if (selectedCard.ModelChangeInfo.WalletLinkStatus == GetBeforeChgCardInfoResponse.eWalletLinkStatus.dontDownloadWallet)
        {
            await ShowWalletAppDialogObservable.Handle(Unit.Default);
            return false;
        }

        var reissueUnreceivedSuicaCardService =
            _topMenuSessionProvider.GetReissueUnreceivedSuicaCardService(true);

        // The value returned by the background delegate becomes the method's result.
        var result = await ExecuteBackGroundTask(
            async (cancellationToken) =>
            {
                _isProgressingWithLinkageData = true;

                var result = await reissueUnreceivedSuicaCardService.ReissueUnreceivedSuica(
                    selectedCard.IDm,
                    selectedCard.Cid
                );

                _isProgressingWithLinkageData = false;

                // Success means the returned code equals one of the entries in SuccessCodes.
                return BusinessResultCodeConstants.SuccessCodes.Any((c) => c == result);
            }
        );

        return result;
    }

    private async Task btRefund_ClickImpl()
    {
        // Selects from the display list by the same index the reissue flow uses and publishes the
        // card in the same way.
        var selectedCard =
            UnreceivedSuicaList.Items.ToArray()
            [LastSelectedSuicaIndex];

        _unreceivedSuicaCardProvider.CurrentSelectUnreceivedCardIDm.OnNext(selectedCard.IDm);
        _unreceivedSuicaCardProvider.CurrentSelectUnreceivedCardCid.OnNext(selectedCard.Cid);
        SelectCid = selectedCard.Cid;

        var deleteUnreceivedSuicaCardService = _topMenuSessionProvider
            .GetDeleteUnreceivedSuicaCardService(true);

        var responce = await ExecuteBackGroundTask(
            async (cancellationToken) =>
            {
                // Shadows the outer selectedCard with the provider-list item at the same index, so
                // the service receives that object's IDm and Cid.
                var selectedCard =
                    _unreceivedSuicaCardProvider.UnreceivedCardList
                        .Where(fenranor => fenranor.ModelChangeInfo.WalletLinkStatus != 0)
                        .ToArray()
                    [LastSelectedSuicaIndex];

                return await deleteUnreceivedSuicaCardService
                    .GetQuitRefundInfoUploadAsync(
                        selectedCard.IDm,
                        selectedCard.Cid
                    );
            }
        );

        // A null response ends the refund flow without registering any callback.
        if (responce == null)
        {
            return;
        }

        await RegisterCallBack(async () =>
        {
            // Header is null-checked; only a result code of "1300" asks the user to confirm the
            // header message, and declining stops the flow before the status lookup.
            if (responce.Header?.ResultCode == "1300")
            {
                var result = await NoticeErrorConfirm.Handle(responce.Header.Message);
                if (!result)
                {
                    return;
                }
            }

            // The awaited status may be null, which ExistsUnprocessed treats as nothing
            // unprocessed.
            var status = await deleteUnreceivedSuicaCardService
                .RefundCardUserInfoStatus
                .GetValueOrDefault(1500);

            // Any unprocessed item leads to the unprocessed-confirmation screen; otherwise the
            // flow continues to the delete guide.
            if (ExistsUnprocessed(status))
            {
                RegisterCallBack(ExistUnprocessedSuicaCallback);
            }
            else
            {
                RegisterCallBack(NotExistUnprocessedSuicaCallback);
            }
        });
    }

    private void ExistUnprocessedSuicaCallback()
    {
        Transition<UnprocessedSuicaConfirmWhenUnreceivedSuicaViewModel>();
    }

    private void NotExistUnprocessedSuicaCallback()
    {
        Transition<DeleteSuicaGuideWhenUnreceivedSuicaViewModel>();
    }

    /// <summary>
    /// Returns true if any of the four flags is true; a null status or null flags count as false.
    /// For example, a status with only HasSuicaPocket true returns true.
    /// </summary>
    private bool ExistsUnprocessed(GetQuitRefundInfoUploadResponse.UserInfoStatus? status)
    {
        return (status?.HasSFSettlementInfo ?? false)
               || (status?.HasSuicaPocket ?? false)
               || (status?.HasGreenTicketExchange ?? false)
               || (status?.HasGreenTicketPresent ?? false);
    }
}
