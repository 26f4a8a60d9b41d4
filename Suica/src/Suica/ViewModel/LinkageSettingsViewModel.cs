/*
 * Shows each Suica card that has linked stores, each followed by one row per store. When a store
 * row is picked and the user confirms, the view model sends that transaction ID, reloads
 * transaction IDs for usable cards and rebuilds the list. updateLinkageCardList joins
 * _memberStoreService.CardList with the app-state CardList and SuicaPassProperties on Cid.
 * Disabled cards get a reason message from GetDisabledReason. IsExistsCards follows the list's
 * count, so it changes on every rebuild.
 */
namespace Suica.ViewModel;

using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NACMSB;
using MFCCommonLibrary.Models;
using ReactiveUI;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Reactive.Disposables;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Suica.Model.ApplicationStates;
using Suica.Model.MemberStoreService;
using Suica.Model.Services;
using System.Security.Cryptography;
using Suica.Model.Enum;
using Suica.Model.Utils;
using System.Collections.Generic;
using DynamicData;

public class LinkageSettingsViewModel : SuicaBaseViewModel
{
    #region フィールド
    private readonly IMemberStoreService _memberStoreService;

    private ObservableCollection<LinkageEntityBase> _linkageCardList;    // 取引支援IDを紐づけたSuicaリスト
    private LinkageEntityBase _selectedMemberStore;
    private readonly ObservableAsPropertyHelper<bool> _isExistsCards;
    #endregion

    #region プロパティ
    public IObservableList<LinkageEntityBase> LinkageCardList { get; }
    public ReadOnlyObservableCollection<GetSuicaCardInfoResponse.Card> CardList => _appStateService.CardList;
    public ReadOnlyObservableCollection<CardProperty> SuicaPassProperties => _appStateService.SuicaPassProperties;

    public LinkageEntityBase SelectedMemberStore
    {
        get => _selectedMemberStore;
        set => this.RaiseAndSetIfChanged(ref _selectedMemberStore, value);
    }

    public bool IsExistsCards => _isExistsCards.Value;

    public ReactiveCommand<Unit, Unit> MemberStore_ItemClick { get; private set; }

    public Interaction<string, bool> ShowConfirmInteraction { get; } = new Interaction<string, bool>();
    #endregion

    #region コンストラクタ
    public LinkageSettingsViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IMemberStoreService memberStoreService)
        : base(backgroundTaskService, appStateService, null)
    {
        _memberStoreService = memberStoreService;
        // LinkageCardList is what the view sees. _linkageCardList, returned through out, is the
        // collection this class clears and fills.
        LinkageCardList = ObservableListExtensions.CreateInstanceWithSource(out _linkageCardList);
        updateLinkageCardList();
        _isExistsCards = LinkageCardList.CountChanged.Select(count => count > 0)
                                                          .ToProperty(this, vm => vm.IsExistsCards)
                                                          .DisposeWith(_disposeBag);
        // Failures are left to CreateMSAsyncCommand. This method returns without action unless the
        // current selection is a LinkageStoreEntity.
        MemberStore_ItemClick = CreateMSAsyncCommand(SuicaCard_ItemClickImpl);
    }
    #endregion

    #region コマンド実処理
    private async Task SuicaCard_ItemClickImpl()
    {
        // Card rows are also selectable, but only a store row starts the change. Null and card
        // selections do nothing.
        if (_selectedMemberStore is not null && _selectedMemberStore is LinkageStoreEntity)
        {
            var entity = _selectedMemberStore as LinkageStoreEntity;
            // The view answers the prompt with the store name. A false answer ends the command
            // with nothing sent.
            var isApproval = await ShowConfirmInteraction.Handle(entity.storeName);

            if (isApproval)
            {
                var result = await _backgroundTaskService.ExecuteBackGroundTask(async token =>
                {
                    // On a failure code the later steps are skipped, and that code becomes the
                    // result.
                    var changeTransactionIDResult = await _memberStoreService.SetTransactionIDAsync(entity.Idm, entity.Cid, entity.transactionID);
                    if (BusinessResultCodeConstants.IsSuccessCode(changeTransactionIDResult))
                    {
                        List<(string idm, string cid)> cardInfoList = new();

                        // Cards whose condition is idmNone are left out of the reload. So are
                        // cards that app state marks as STATUS_LOST.
                        foreach(GetSuicaCardInfoResponse.Card card in CardList)
                        {
                            var linkedCard = _appStateService.SuicaCardInfoList.FirstOrDefault(c => c.CardInfo.Cid == card.Cid);
                            if(card.CardCondition != GetSuicaCardInfoResponse.eCardCondition.idmNone && linkedCard.CardInfo.CardStatus != MfCardStatus.STATUS_LOST)
                            {
                                cardInfoList.Add((card.IDm, card.Cid));
                            }
                        }

                        // This reload's result code decides below whether the list is rebuilt.
                        return await _memberStoreService.GetTransactionIDAsync(cardInfoList);
                    }
                    return changeTransactionIDResult;
                });
                // The selection field is cleared directly, whether the call succeeded or not.
                _selectedMemberStore = null;

                if (BusinessResultCodeConstants.IsSuccessCode(result))
                {
                    // Rebuilt only on a success code. After a failure the rows shown stay as they
                    // were.
                    updateLinkageCardList();
                }
            }
        }
    }
    #endregion

    #region Privateメソッド
    private void updateLinkageCardList()
    {
        // The list is rebuilt in full each time. A card absent from the app-state CardList, or one
        // with a null CoordinationInfoList, gets no rows at all.
        _linkageCardList.Clear();
        foreach (GetTransactionIDResponse.Card linkageCard in _memberStoreService.CardList)
        {
            if (linkageCard.CoordinationInfoList is not null)
            {
                var card = CardList.FirstOrDefault(x => x.Cid == linkageCard.Cid);
                if (card is not null)
                {
                    var pointNum = SuicaPassProperties.FirstOrDefault(spp => spp.Cid == card.Cid)?.TransitBalance;
                    // A missing pass property gives null, and that becomes 0. For example, a
                    // balance of 12345 is shown as "12,345" by the "#,0" format, and a missing one
                    // as "0".
                    var point = ((int?)pointNum).GetValueOrDefault();
                    var suicaType = displaySuicaType(card.UserInfo?.Group?.SuicaType);
                    bool isDisable = false;
                    string disableReason = "";

                    // Any condition other than available marks the card and its store rows as
                    // disabled. The reason comes from the condition.
                    if (card.CardCondition != GetSuicaCardInfoResponse.eCardCondition.available)
                    {
                        isDisable = true;
                        disableReason = GetDisabledReason(card.CardCondition);
                    }

                    // A missing campaign code is passed as an empty string, so the constructor's
                    // "NORMAL" default is not used here.
                    string displayCampaignCode = card.CardFaceInfo?.DisplayCampaignCode ?? "";
                    LinkageCardEntity linkageCardEntity = new LinkageCardEntity(
                        card.Cid,
                        card.IDm,
                        card.UserInfo?.SuicaCardID,
                        TextUtil.ReplaceBackSlashToYen(card.UserInfo?.Group?.SuicaCardName) ?? "名称未設定のSuica",
                        point.ToString("#,0"),
                        suicaType,
                        linkageCard.CoordinationInfoList,
                        isDisable,
                        disableReason,
                        displayCampaignCode);
                    // The card row is added first, then its store rows in CoordinationInfoList
                    // order. This gives the flat list its card-then-stores grouping.
                    _linkageCardList.Add(linkageCardEntity);
                    foreach (var coordinationInfo in linkageCard.CoordinationInfoList)
                    {
                        _linkageCardList.Add(new LinkageStoreEntity(
                            coordinationInfo.LinkageName,
                            coordinationInfo.TransactionID,
                            card.Cid,
                            card.IDm,
                            isDisable));
                    }
                }
            }
        }
    }

    /// <summary>
    /// A null type and unknown both give the same fixed label. All six commuter-pass kinds share
    /// one label, so green and Shinkansen passes look the same here.
    /// </summary>
    private string displaySuicaType(GetSuicaCardInfoResponse.eSuicaType? suicaType)
    {
        if (!suicaType.HasValue)
        {
            return "不明";
        }

        switch (suicaType)
        {
            case GetSuicaCardInfoResponse.eSuicaType.anonymous:
                return "無記名Suica";
            case GetSuicaCardInfoResponse.eSuicaType.personalized:
                return "My Suica（記名式）";
            case GetSuicaCardInfoResponse.eSuicaType.commuterPass1:
            case GetSuicaCardInfoResponse.eSuicaType.commuterPass2:
            case GetSuicaCardInfoResponse.eSuicaType.commuterPassGreen1:
            case GetSuicaCardInfoResponse.eSuicaType.commuterPassGreen2:
            case GetSuicaCardInfoResponse.eSuicaType.commuterPassShinkansen1:
            case GetSuicaCardInfoResponse.eSuicaType.commuterPassShinkansen2:
                return "Suica定期券";
            case GetSuicaCardInfoResponse.eSuicaType.unknown:
            default:
                return "不明";
        }
    }

    /// <summary>
    /// Each message ends with its own code, T001 to T007. The T002 and T003 texts are the same
    /// apart from that code.
    /// </summary>
    private static readonly string _disableCause_idmNone = "このSuicaはご利用になれません。（T001）";
    private static readonly string _disableCause_icChipGenerationExchange = "このSuicaは更新が必要です。一度、Suicaの預入れをしたあと、受け取りを行うことで、更新できます。（T002）";
    private static readonly string _disableCause_negaRecovery = "このSuicaは更新が必要です。一度、Suicaの預入れをしたあと、受け取りを行うことで、更新できます。（T003）";
    private static readonly string _disableCause_nega = "このSuicaはご利用になれません。サポートセンターまでご連絡ください。（T004）";
    private static readonly string _disableCause_reissue = "このSuicaは再発行登録済みのため、ご利用になれません。Suicaの預入れ（削除手続き）をしてください。（T005）";
    private static readonly string _disableCause_modelChange = "Suicaの預け入れ中です。しばらくお待ちください。（T006）";
    private static readonly string _disableCause_quit = "このSuicaは払い戻し済みのため、ご利用になれません。Suicaの預入れ（削除手続き）をしてください。（T007）";
    /// <summary>
    /// Maps a card condition to its user message. A null condition, or one not listed, gives an
    /// empty string. The available case returns a literal word rather than a message.
    /// </summary>
    private string GetDisabledReason(GetSuicaCardInfoResponse.eCardCondition? condition)
    {
        if (condition.HasValue)
        {
            switch (condition)
            {
                case GetSuicaCardInfoResponse.eCardCondition.quit:
                    return _disableCause_quit;
                case GetSuicaCardInfoResponse.eCardCondition.available:
                    return "available";
                case GetSuicaCardInfoResponse.eCardCondition.idmNone:
                    return _disableCause_idmNone;
                case GetSuicaCardInfoResponse.eCardCondition.reissue:
                    return _disableCause_reissue;
                case GetSuicaCardInfoResponse.eCardCondition.modelChange:
                    return _disableCause_modelChange;
                case GetSuicaCardInfoResponse.eCardCondition.icChipGenerationExchange:
                    return _disableCause_icChipGenerationExchange;
                case GetSuicaCardInfoResponse.eCardCondition.negaRecovery:
                    return _disableCause_negaRecovery;
                case GetSuicaCardInfoResponse.eCardCondition.nega:
                    return _disableCause_nega;
                default:
                    return "";
            }
        }
        else
        {
            return "";
        }
    }
    #endregion
}
