using DynamicData;
using DynamicData.Binding;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Libraries;
using MobileFenranorNGAPI;
using MobileFenranorNGAPI.API;
using MobileFenranorNGAPI.API.NAMAID;
using MobileFenranorNGAPI.API.NAKAQT;
using MobileFenranorNGAPI.API.NAVAMC;
using ReactiveUI;
using Fenranor.Droid.RecyclerViewItems;
using Fenranor.Model.Enum;
using Fenranor.Model.Services;
using Fenranor.Model.UnReceivedCard;
using Fenranor.Model.Utils;
using Fenranor.Model.ApplicationStates;
using Fenranor.Model.ApplicationPreferences;
using Fenranor.Model.UseCaseSessionProviders;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Fenranor.ViewModel;

public class SelectUnreceivedFenranorCardViewModel : FenranorBaseViewModel
{
    public Interaction<bool, Unit> ShowReIssueCompleteDialogWithResult { get; } =
        new Interaction<bool, Unit>();

    public Interaction<Unit, bool> ShowCancelableWalletAppDialogWithResult { get; } = new();

    public Interaction<Unit, Unit> LaunchWalletApp { get; } = new();

    public Interaction<Unit, Unit> ShowWalletAppDialogObservable { get; } = new();

    public Interaction<string, bool> NoticeErrorConfirm { get; } = new();

    public readonly IObservableList<UnreceivedFenranorItem> UnreceivedFenranorList;

    private readonly IUnreceivedFenranorCardProvider _unreceivedFenranorCardProvider;

    private readonly IPreferencesManager _preferencesManager;

    private readonly IFelicaProvider _felicaProvider;

    private readonly ITopMenuSessionProvider _topMenuSessionProvider;

    private ObservableAsPropertyHelper<bool> _existsUnreceivedFenranorCard;

    public bool ExistsUnreceivedFenranorCard => _existsUnreceivedFenranorCard.Value;

    private readonly ObservableAsPropertyHelper<string> _currentCardCid;

    private int _lastSelectedFenranorIndex;

    public string Cid => _currentCardCid.Value;

    public string SelectCid { get; private set; }

    private UnreceivedFenranorItem _selectedCard;

    private ObservableAsPropertyHelper<bool> _isFaver;

    public bool IsFaver => _isFaver.Value;

    private ObservableAsPropertyHelper<bool> _canReIssue;

    public bool CanReIssue => _canReIssue.Value;

    private ObservableAsPropertyHelper<string> _newCid;

    public string NewCid => _newCid.Value;

    private ObservableAsPropertyHelper<string> _newIdm;

    public string NewIdm => _newIdm.Value;

    public ReactiveCommand<Unit, Unit> btReIssue_Click { get; private set; }

    public ReactiveCommand<Unit, Unit> btRefund_Click { get; private set; }

    public bool WillShowingUseSFOnExpiredCommuterPass
    {
        get =>
            _preferencesManager.WillShowingUseSFOnExpiredCommuterPass;
        set =>
            _preferencesManager.WillShowingUseSFOnExpiredCommuterPass = value;
    }

    public int LastSelectedFenranorIndex
    {
        get => _lastSelectedFenranorIndex;
        set => this.RaiseAndSetIfChanged(ref _lastSelectedFenranorIndex, value);
    }

    public SelectUnreceivedFenranorCardViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IUnreceivedFenranorCardProvider unreceivedFenranorCardProvider,
        IPreferencesManager preferencesManager,
        IFelicaProvider felicaProvider,
        ITopMenuSessionProvider topMenuSessionProvider
    ) : base(backgroundTaskService, appStateService)
    {
        _unreceivedFenranorCardProvider = unreceivedFenranorCardProvider;
        _preferencesManager = preferencesManager;
        _felicaProvider = felicaProvider;
        _topMenuSessionProvider = topMenuSessionProvider;

        btReIssue_Click = CreateMSAsyncCommand(btReIssue_ClickImpl);
        btRefund_Click = CreateMSAsyncCommand(btRefund_ClickImpl);

        // Only cards whose WalletLinkStatus is nonzero are listed. ReissueCommandImpl and the
        // refund task re-apply this same filter to the provider list and index it with
        // LastSelectedFenranorIndex, so both filters must stay identical or the index selects a
        // different card.
        UnreceivedFenranorList = new ObservableCollection<UnreceivedFenranorItem>
            (
                _unreceivedFenranorCardProvider.UnreceivedCardList
                    .Where(fenranor => fenranor.ModelChangeInfo.WalletLinkStatus != 0)
                    .Select(fenranor => new UnreceivedFenranorItem()
                        {
                            CardName = TextUtil.ReplaceBackSlashToYen(fenranor.UserInfo.Group.FenranorCardName),
                            IsBalanceDecided = !(fenranor.ModelChangeInfo.SfBalanceFlg ?? false),
                            BalanceText = !(fenranor.ModelChangeInfo.SfBalanceFlg ?? false)
                                ? (fenranor.ModelChangeInfo.SfBalance ?? 0).ToString("#,0")
                                : "未確定",
                            IDm = fenranor.IDm,
                            Cid = fenranor.Cid,
                            Message = fenranor.ModelChangeInfo.AppDisplayMessage,
                            IsCommuterPass = "234567".Contains(fenranor.ModelChangeInfo.FenranorType),
                            FenranorTypeCode = fenranor.ModelChangeInfo.FenranorType,
                            Enabled = fenranor.ModelChangeInfo.WalletLinkStatus == GetBeforeChgCardInfoResponse.eWalletLinkStatus.Refundable
                                      || fenranor.ModelChangeInfo.WalletLinkStatus ==
                                      GetBeforeChgCardInfoResponse.eWalletLinkStatus.PriorToSFReceipt
                        }
                    )
            )
            .ToObservableChangeSet()
            .AsObservableList();

        // The list instance is created once and never reassigned, so this emits only for its
        // initial count.
        _existsUnreceivedFenranorCard = this.WhenAnyValue(vm => vm.UnreceivedFenranorList,
                a => a.Count > 0)
            .ToProperty(this, vm => vm.ExistsUnreceivedFenranorCard, false)
            .DisposeWith(_disposeBag);

        // SE type "00" marks the device as Faver, and reissue is disabled on such devices.
        _isFaver = _felicaProvider.GetSeInfo()
            .Select((s) => string.Equals(s.SeType, "00"))
            .ToProperty(this, vm => vm.IsFaver, false)
            .DisposeWith(_disposeBag);

        // Reissue needs a non-negative selected index and a non-Faver device. IsFaver starts false
        // until the SE info arrives.
        _canReIssue = Observable.CombineLatest(
                this.WhenAnyValue(vm => vm.LastSelectedFenranorIndex),
                this.WhenAnyValue(vm => vm.IsFaver),
                (x, y) => x >= 0 && y == false
            )
            .ToProperty(this, vm => vm.CanReIssue)
            .DisposeWith(_disposeBag);

        _currentCardCid = _appStateService
            .CurrentFenranorCardCidSubject
            .ToProperty(this, vm => vm.Cid)
            .DisposeWith(_disposeBag);
    }

    private async Task btReIssue_ClickImpl()
    {
        // The array is materialized from the list items in display order. An index outside the
        // list throws.
        _selectedCard = UnreceivedFenranorList.Items.ToArray()[LastSelectedFenranorIndex];

        _unreceivedFenranorCardProvider.CurrentSelectUnreceivedCardIDm.OnNext(_selectedCard.IDm);
        _unreceivedFenranorCardProvider.CurrentSelectUnreceivedCardCid.OnNext(_selectedCard.Cid);
        SelectCid = _selectedCard.Cid;

        if (!await ReissueCommandImpl())
        {
            return;
        }

        await RegisterCallBack(ReissueCallback);
    }

    private async Task ReissueCallback()
    {
        var reissueUnreceivedFenranorCardService =
            _topMenuSessionProvider.GetReissueUnreceivedFenranorCardService();

        // These properties are created only once the reissue callback runs. NewCid and NewIdm must
        // not be read before then.
        _newCid = reissueUnreceivedFenranorCardService.ReissuedFenranorCardCid
            .ToProperty(this, vm => vm.NewCid, false)
            .DisposeWith(_disposeBag);

        _newIdm = reissueUnreceivedFenranorCardService.ReissuedFenranorCardIdm
            .ToProperty(this, vm => vm.NewIdm, false)
            .DisposeWith(_disposeBag);

        await ShowReIssueCompleteDialogWithResult.Handle(_selectedCard.IsCommuterPass);

        // True means the user chose to open the wallet app, which restarts from the splash screen.
        // False returns to the main screen.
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
        // The card is looked up again from the provider list instead of the list items, because
        // the WalletLinkStatus and raw ModelChangeInfo are needed here. The position must match
        // the filtered list built in the constructor.
        var selectedCard =
            _unreceivedFenranorCardProvider.UnreceivedCardList
                .Where(fenranor => fenranor.ModelChangeInfo.WalletLinkStatus != 0)
                .ToArray()
            [LastSelectedFenranorIndex];

        SelectCid = selectedCard.Cid;

        // While the stored-value balance has not yet been received, reissue is not attempted. The
        // user is shown the wallet-app dialog and the command reports failure, so no callback is
        // registered.
        if (selectedCard.ModelChangeInfo.WalletLinkStatus == GetBeforeChgCardInfoResponse.eWalletLinkStatus.PriorToSFReceipt)
        {
            await ShowWalletAppDialogObservable.Handle(Unit.Default);
            return false;
        }

        var reissueUnreceivedFenranorCardService =
            _topMenuSessionProvider.GetReissueUnreceivedFenranorCardService(true);

        var result = await ExecuteBackGroundTask(
            async (cancellationToken) =>
            {
                _isProgressingWithLinkageData = true;

                var result = await reissueUnreceivedFenranorCardService.ReissueUnreceivedFenranor(
                    selectedCard.IDm,
                    selectedCard.Cid
                );

                _isProgressingWithLinkageData = false;

                // The service returns a result code. Any code in SuccessCodes counts as success,
                // and every other code ends the reissue without the completion callback.
                return BusinessResultCodeConstants.SuccessCodes.Any((c) => c == result);
            }
        );

        return result;
    }

    private async Task btRefund_ClickImpl()
    {
        var selectedCard =
            UnreceivedFenranorList.Items.ToArray()
            [LastSelectedFenranorIndex];

        _unreceivedFenranorCardProvider.CurrentSelectUnreceivedCardIDm.OnNext(selectedCard.IDm);
        _unreceivedFenranorCardProvider.CurrentSelectUnreceivedCardCid.OnNext(selectedCard.Cid);
        SelectCid = selectedCard.Cid;

        var deleteUnreceivedFenranorCardService = _topMenuSessionProvider
            .GetDeleteUnreceivedFenranorCardService(true);

        var responce = await ExecuteBackGroundTask(
            async (cancellationToken) =>
            {
                // The card is resolved again inside the background task from the filtered provider
                // list, at the same index as the outer selection.
                var selectedCard =
                    _unreceivedFenranorCardProvider.UnreceivedCardList
                        .Where(fenranor => fenranor.ModelChangeInfo.WalletLinkStatus != 0)
                        .ToArray()
                    [LastSelectedFenranorIndex];

                return await deleteUnreceivedFenranorCardService
                    .GetQuitRefundInfoUploadAsync(
                        selectedCard.IDm,
                        selectedCard.Cid
                    );
            }
        );

        // A null response means the background task produced no result, so nothing further
        // happens.
        if (responce == null)
        {
            return;
        }

        await RegisterCallBack(async () =>
        {
            // Result code "1300" carries a server notice. The user must confirm it to continue,
            // and declining stops the refund flow here.
            if (responce.Header?.ResultCode == "1300")
            {
                var result = await NoticeErrorConfirm.Handle(responce.Header.Message);
                if (!result)
                {
                    return;
                }
            }

            // When no status has been stored, the wait gives up after 1500. A null status then
            // counts as having nothing unsettled.
            var status = await deleteUnreceivedFenranorCardService
                .RefundCardUserInfoStatus
                .GetValueOrDefault(1500);

            if (ExistsUnprocessed(status))
            {
                RegisterCallBack(ExistUnprocessedFenranorCallback);
            }
            else
            {
                RegisterCallBack(NotExistUnprocessedFenranorCallback);
            }
        });
    }

    private void ExistUnprocessedFenranorCallback()
    {
        Transition<UnprocessedFenranorConfirmWhenUnreceivedFenranorViewModel>();
    }

    private void NotExistUnprocessedFenranorCallback()
    {
        Transition<DeleteFenranorGuideWhenUnreceivedFenranorViewModel>();
    }

    /// <summary>
    /// The card has unsettled items when any one of the four flags is true. A null status or null
    /// flags count as false.
    /// </summary>
    private bool ExistsUnprocessed(GetQuitRefundInfoUploadResponse.UserInfoStatus? status)
    {
        return (status?.HasSFSettlementInfo ?? false)
               || (status?.HasFenranorPocket ?? false)
               || (status?.HasGreenTicketExchange ?? false)
               || (status?.HasGreenTicketPresent ?? false);
    }
}
