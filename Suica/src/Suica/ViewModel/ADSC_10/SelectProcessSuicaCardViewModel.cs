/*
 * Builds the list of the user's Suica cards shown on a card-selection screen and routes the chosen
 * card to a follow-up flow picked by the launch screen ID. The constructor fills a card list once
 * from the app-state card data, marking each card disabled with a message when its status,
 * negative state or condition rules it out. The view then runs two commands: one shows a "no
 * usable card" dialog and returns home when every entry is disabled, the other acts on
 * SelectedCard. For screens NS2001 and NS2006 the selection command loads data in the background
 * and matches the launch ScreenParam against the loaded items, falling back to a not-found dialog
 * and the splash screen. For screens NS2009 and NS2010 it publishes the card to the member-store
 * service and registers a transition callback.
 */
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.LaunchApplication;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.MemberStoreService;
using Suica.Model.NetPayment;
using Suica.Model.ReceiveSuicaPocket;
using Suica.Model.Services;
using Suica.Model.UseCaseSessionProviders;
using Suica.Model.Utils;
using Suica.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;

namespace Suica.ViewModel.ADSC_10
{
    public class SelectProcessSuicaCardViewModel : SuicaBaseViewModel
    {
        private readonly INetPaymentService _netPaymentService;
        private readonly ILaunchAppService _launchAppService;
        private readonly IReceiveSuicaPocketService _receiveSuicaPocketService;
        private readonly ITopMenuSessionProvider _topMenuSessionProvider;
        private readonly IMemberStoreService _memberStoreService;

        /// <summary>
        /// Pass-through to the app-state service; updateUseForPaymentCardList builds one entity per
        /// card in this collection, in this order.
        /// </summary>
        public ReadOnlyObservableCollection<MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.Card> CardList => _appStateService.CardList;
        /// <summary>
        /// Per-card properties looked up by Cid for the negative state and transit balance of each
        /// card.
        /// </summary>
        public ReadOnlyObservableCollection<MFCCommonLibrary.Models.CardProperty> SuicaPassProperties => _appStateService.SuicaPassProperties;

        /// <summary>
        /// Backing source of UseForPaymentCardList, assigned through the out parameter in the
        /// constructor; it is filled only by updateUseForPaymentCardList.
        /// </summary>
        private ObservableCollection<UseForPaymentCardEntity> _useForPaymentCardList;
        public DynamicData.IObservableList<UseForPaymentCardEntity> UseForPaymentCardList { get; }

        private UseForPaymentCardEntity _selectedCard;
        public UseForPaymentCardEntity SelectedCard
        {
            get => _selectedCard;
            set => this.RaiseAndSetIfChanged(ref _selectedCard, value);
        }


        public ReactiveCommand<Unit, Unit> SuicaCard_ItemClick { get; private set; }
        public ReactiveCommand<Unit, Unit> ShowCheckNoSuicaDialog { get; private set; }
        public Interaction<Unit, Unit> ShowSuicaPocketNotExistInteraction { get; } = new Interaction<Unit, Unit>();

        public Interaction<Unit, Unit> ShowNetworkPaymentNotExistInteraction { get; } = new Interaction<Unit, Unit>();

        public Interaction<Unit, Unit> ShowNoCardForNetPaymentInteraction { get; } = new Interaction<Unit, Unit>();

        public Interaction<Unit, Unit> ShowNoCardForSuicaPocketInteraction { get; } = new Interaction<Unit, Unit>();

        #region 改良スイカ非表示対象メッセージ
        /// <summary>
        /// Texts placed in DisableReason; each ends with its own bracketed code, and two pairs
        /// share the same body text with different codes.
        /// </summary>
        private static readonly string _disableCause_idmNone = "このSuicaはご利用になれません。（T001）";
        private static readonly string _disableCause_icChipGenerationExchange = "このSuicaは更新が必要です。\n一度、Suicaの預入れをしたあと、受け取りを行うことで、更新できます。（T002）";
        private static readonly string _disableCause_negaRecovery = "このSuicaは更新が必要です。\n一度、Suicaの預入れをしたあと、受け取りを行うことで、更新できます。（T003）";
        private static readonly string _disableCause_nega = "このSuicaはご利用になれません。\nサポートセンターまでご連絡ください。（T004）";
        private static readonly string _disableCause_reissue = "このSuicaは再発行登録済みのため、ご利用になれません。\nSuicaの預入れ（削除手続き）をしてください。（T005）";
        private static readonly string _disableCause_modelChange = "Suicaの預け入れ中です。\nしばらくお待ちください。（T006）";
        private static readonly string _disableCause_quit = "このSuicaは払い戻し済みのため、\nご利用になれません。Suicaの預入れ（削除手続き）をしてください。（T007）";
        private static readonly string _disableCause_chipnega = "このSuicaはご利用になれません。\nサポートセンターまでご連絡ください。（T008）";
        private static readonly string _disableCause_inProcess = "Suicaの発行中です。\nしばらくお待ちください。（T009）";

        #endregion

        public SelectProcessSuicaCardViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            INetPaymentService netPaymentService,
            IReceiveSuicaPocketService receiveSuicaPocketService,
            ITopMenuSessionProvider topMenuSessionProvider,
            ILaunchAppService launchAppService,
            IMemberStoreService memberStoreService)
            : base(backgroundTaskService, appStateService)
        {
            _netPaymentService = netPaymentService;
            _launchAppService = launchAppService;
            _receiveSuicaPocketService = receiveSuicaPocketService;
            _topMenuSessionProvider = topMenuSessionProvider;
            _memberStoreService = memberStoreService;
            // The list must be created here, before updateUseForPaymentCardList runs, because that
            // method clears and fills _useForPaymentCardList and would fail on a null field.
            UseForPaymentCardList = ObservableListExtensions.CreateInstanceWithSource<UseForPaymentCardEntity>(out _useForPaymentCardList);

            // The list is built once at construction, so later changes to CardList are not
            // reflected unless this method is called again.
            updateUseForPaymentCardList();
            SuicaCard_ItemClick = CreateMSAsyncCommand(SuicaCard_ItemClickImpl);
            ShowCheckNoSuicaDialog = CreateMSAsyncCommand(ShowCheckNoSuicaDialogImpl);
        }

        /// <summary>
        /// One row of the selection list, holding the card identifiers, display strings and whether
        /// the row is disabled with its message.
        /// </summary>
        public class UseForPaymentCardEntity
        {
            public string Cid;
            public string Idm;
            public string Idi;
            public string SuicaName;
            public string Balance;
            public string SuicaType;
            public bool IsDisable;
            public string DisableReason;
            /// <summary>
            /// Defaults to "NORMAL" only when no argument is given; updateUseForPaymentCardList
            /// always passes a value, an empty string when the card has no face info.
            /// </summary>
            public string DisplayCampaignCode { get; }
            public UseForPaymentCardEntity(string cid, string idm, string idi,
                string suicaName, string balance, string suicaType, bool isDisable, string disableReason,
                string displayCampaignCode = "NORMAL")
            {
                Cid = cid;
                Idm = idm;
                Idi = idi;
                SuicaName = suicaName;
                Balance = balance;
                SuicaType = suicaType;
                IsDisable = isDisable;
                DisableReason = disableReason;
                DisplayCampaignCode = displayCampaignCode;
            }
        }

        private async Task ShowCheckNoSuicaDialogImpl()
        {
            // True when every entry is disabled, and also when the list is empty, since 0 disabled
            // entries then equals a count of 0.
            if (_useForPaymentCardList.Where(x => x.IsDisable).ToList().Count == _useForPaymentCardList.Count)
            {
                // The dialog shown depends on the resolved screen: NS2001 and NS2010 get the
                // pocket message, NS2006 and NS2009 the net-payment message, and any other ID
                // shows nothing.
                var screenID = getScreenID();
                if (screenID == MobileSuicaNGAPI.Constants.eScreenID.NS2001 ||
                    screenID == MobileSuicaNGAPI.Constants.eScreenID.NS2010)
                {
                    await ShowNoCardForSuicaPocketInteraction.Handle(Unit.Default);
                    // The launch parameters are cleared after the awaited dialog closes so the
                    // home screen does not re-enter this launch flow.
                    _launchAppService.ClearLaunchViewParam();
                    _launchAppService.LunchParameterQuery = "";
                    await GoMainImpl();
                    return;
                }

                if (screenID == MobileSuicaNGAPI.Constants.eScreenID.NS2006 ||
                    screenID == MobileSuicaNGAPI.Constants.eScreenID.NS2009)
                {
                    await ShowNoCardForNetPaymentInteraction.Handle(Unit.Default);
                    _launchAppService.ClearLaunchViewParam();
                    _launchAppService.LunchParameterQuery = "";
                    await GoMainImpl();
                }
            }
        }

        /// <summary>
        /// Suica選択
        /// </summary>
        private async Task SuicaCard_ItemClickImpl()
        {
            // A command run without a selection does nothing and shows no message.
            if (_selectedCard == null)
                return;

            var screenID = getScreenID();
            if (screenID == MobileSuicaNGAPI.Constants.eScreenID.NS2001)
            {
                // Both calls run inside the background task so UnreceivedListItems is loaded
                // before the matching loop below reads it.
                await _backgroundTaskService.ExecuteBackGroundTask(async (token) =>
                {
                    await _receiveSuicaPocketService.InitializeAsync(_selectedCard.Idm, _selectedCard.Cid);
                    await _receiveSuicaPocketService.GetSuicaPocketInfoAsync();
                });

                var param = _launchAppService.LaunchViewParam.ScreenParam;
                // index tracks the position in UnreceivedListItems; for example, if ScreenParam
                // equals the SuicaPocketID text of the third item, index 2 is stored as the
                // selection.
                int index = 0;
                foreach (var item in _receiveSuicaPocketService.UnreceivedListItems)
                {
                    if (param == item.SuicaPocketID.ToString())
                    {
                        _receiveSuicaPocketService.SetSelectedSuicaPocketInfoIndex(index);
                        // The terms-of-service screen is shown first when the terms are not yet
                        // agreed; otherwise the detail screen opens directly.
                        if (_receiveSuicaPocketService.IsAgreeTermsOfService)
                            Transition<SuicaPocketUnreceivedDetailViewModel>();
                        else
                            Transition<SuicaPocketTermsOfServiceWhenLinkageStoreViewModel>();

                        return;
                    }
                    index++;
                }

                // Reached when no unreceived item matches ScreenParam, including when the list is
                // empty; the launch parameters are cleared and the app goes to the splash screen.
                await ShowSuicaPocketNotExistInteraction.Handle(Unit.Default);
                _launchAppService.ClearLaunchViewParam();
                _launchAppService.LunchParameterQuery = "";
                await GoSplash();
            }
            else if (screenID == MobileSuicaNGAPI.Constants.eScreenID.NS2006)
            {
                var payResponse = await _backgroundTaskService.ExecuteBackGroundTask(async (token) =>
                {
                    // Only Cid and IDm of the selected card are sent to fetch its settlement info.
                    NetPaymentCard netPaymentCard = new()
                    {
                        Cid = _selectedCard.Cid,
                        IDm = _selectedCard.Idm
                    };
                    return await _netPaymentService.GetSfSettlementInfoAsync(netPaymentCard);
                });

                // A null response or a failed header ends the command silently, without the
                // not-found dialog or clearing the launch parameters.
                if (!WebApiUtil.Succeeded(payResponse?.Header))
                    return;

                string settlementID = _launchAppService.LaunchViewParam.ScreenParam;
                // The launch ScreenParam is treated as a settlement ID and must match at least one
                // unpaid item by its SettlementID text; a null ScreenParam skips straight to the
                // not-found path.
                if (settlementID != null &&
                    _netPaymentService.NetPaymentUnpaidItem.Where(x => x.SettlementID?.ToString() == settlementID) is { } filteredItems &&
                    filteredItems.Count() > 0)
                {
                    // The card identifiers are published to the membership-menu card service
                    // before the transition so the detail screen can read the selected card.
                    var member = _topMenuSessionProvider.GetMembershipMenuSelectedSuicaCardService(false);
                    member.SelectedSuicaIDm.OnNext(_selectedCard.Idm);
                    member.SelectedSuicaCid.OnNext(_selectedCard.Cid);


                    // The settlement ID, not a list position, is pushed as the selection key for
                    // the detail view.
                    _netPaymentService.SelectedItemIndexKey.OnNext(settlementID);
                    Transition<NetPaymentUnPaidDetailViewModel>();
                    return;
                }

                await ShowNetworkPaymentNotExistInteraction.Handle(Unit.Default);
                _launchAppService.ClearLaunchViewParam();
                _launchAppService.LunchParameterQuery = "";
                await GoSplash();
            }
            else if (screenID == MobileSuicaNGAPI.Constants.eScreenID.NS2009)
            {
                // IDm and Cid are published to the member-store service first, then the transition
                // is registered as a callback under the method name instead of being run at once.
                _memberStoreService.SelectedSuicaIDm.OnNext(_selectedCard.Idm);
                _memberStoreService.SelectedSuicaCid.OnNext(_selectedCard.Cid);
                RegisterCallBack(() => Transition<NetPaymentIssueTransactionIdViewModel>(), "SuicaCard_ItemClickImpl");
            }
            else if (screenID == MobileSuicaNGAPI.Constants.eScreenID.NS2010)
            {
                _memberStoreService.SelectedSuicaIDm.OnNext(_selectedCard.Idm);
                _memberStoreService.SelectedSuicaCid.OnNext(_selectedCard.Cid);
                RegisterCallBack(() => Transition<SuicaPocketIssueTransactionIdViewModel>(), "SuicaCard_ItemClickImpl");
            }
        }

        /// <summary>
        /// Rebuilds the list from CardList, deciding each card's disabled state by priority: status
        /// 0 from SuicaCardInfoList first, then the negative state from SuicaPassProperties, then
        /// the card's own condition, then an unfinished state.
        /// </summary>
        private void updateUseForPaymentCardList()
        {
            _useForPaymentCardList.Clear();

            foreach (var card in CardList)
            {
                // Null when no SuicaCardInfoList entry has this Cid, and a null status never
                // equals 0, so such a card falls through to the later checks.
                var cardCondition = _appStateService.SuicaCardInfoList.FirstOrDefault(c => c.CardInfo.Cid == card.Cid)?.CardInfo?.CardStatus;
                var property = SuicaPassProperties.FirstOrDefault(spp => spp.Cid == card.Cid);
                // A card without a matching property is treated as not negative.
                var negaState = property?.NegaState ?? false;
                // A missing property or balance gives 0; the value is cast to int and later
                // formatted with "#,0", so 12345 shows as "12,345" and 0 as "0".
                var suicaBalance = (int)(SuicaPassProperties.FirstOrDefault(spp => spp.Cid == card.Cid)?.TransitBalance ?? 0);
                var suicaType = displaySuicaType(card.UserInfo?.Group?.SuicaType);

                bool isDisable = false;
                string disableReson = "";
                // This branch and the negative branch use the in-process and chip-negative
                // messages directly, since GetDisabledReason has no case for either.
                if (cardCondition == 0)
                {
                    isDisable = true;
                    disableReson = _disableCause_inProcess;
                }
                else if (negaState)
                {
                    isDisable = true;
                    disableReson = _disableCause_chipnega;
                }
                else
                {
                    // Any condition other than available is disabled with the text from
                    // GetDisabledReason, which is empty for conditions it does not list.
                    if (card.CardCondition != MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eCardCondition.available)
                    {
                        isDisable = true;
                        disableReson = GetDisabledReason(card.CardCondition);
                    }
                    else if (card.UnfinishedState != default(MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eUnfinishedState))
                    {
                        // An unfinished state other than the enum default disables the card but
                        // leaves DisableReason as the empty string.
                        isDisable = true;
                    }
                }

                var cardFaceInfo = card.CardFaceInfo?.DisplayCampaignCode ?? "";

                // The display name falls back to a fixed label when the converted name is null,
                // and Idi is null when the card has no UserInfo.
                UseForPaymentCardEntity cardEntity = new UseForPaymentCardEntity(card.Cid,
                    card.IDm,
                    card.UserInfo?.SuicaCardID,
                    TextUtil.ReplaceBackSlashToYen(card.UserInfo?.Group?.SuicaCardName) ?? "名称未設定のSuica",
                    suicaBalance.ToString("#,0"),
                    suicaType,
                    isDisable,
                    disableReson,
                    cardFaceInfo);

                _useForPaymentCardList.Add(cardEntity);
            }
        }

        /// <summary>
        /// Maps a card type to its display label; all six commuter-pass variants share one label,
        /// and null or any unlisted type gets the same text as the default branch.
        /// </summary>
        private string displaySuicaType(MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eSuicaType? suicaType)
        {
            if (suicaType == null)
            {
                return "不明";
            }
            {
                switch (suicaType)
                {
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eSuicaType.anonymous:
                        return "無記名Suica";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eSuicaType.personalized:
                        return "My Suica（記名式）";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eSuicaType.commuterPass1:
                        return "Suica定期券";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eSuicaType.commuterPass2:
                        return "Suica定期券";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eSuicaType.commuterPassGreen1:
                        return "Suica定期券";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eSuicaType.commuterPassGreen2:
                        return "Suica定期券";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eSuicaType.commuterPassShinkansen1:
                        return "Suica定期券";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eSuicaType.commuterPassShinkansen2:
                        return "Suica定期券";
                    default: return "不明";
                }
            }
        }

        /// <summary>
        /// kantankaikong_202409 suica選択ページ　Suica利用不可理由名称取得
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        private string GetDisabledReason(GetSuicaCardInfoResponse.eCardCondition? condition)
        {
            // The "available" case is never reached from updateUseForPaymentCardList, which calls
            // this only for other conditions; unlisted values, including null, return an empty
            // string.
            switch (condition)
            {
                case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eCardCondition.quit:
                    return _disableCause_quit;
                case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eCardCondition.available:
                    return "available";
                case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eCardCondition.idmNone:
                    return _disableCause_idmNone;
                case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eCardCondition.reissue:
                    return _disableCause_reissue;
                case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eCardCondition.modelChange:
                    return _disableCause_modelChange;
                case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eCardCondition.icChipGenerationExchange:
                    return _disableCause_icChipGenerationExchange;
                case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eCardCondition.negaRecovery:
                    return _disableCause_negaRecovery;
                case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eCardCondition.nega:
                    return _disableCause_nega;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Reads the screen ID from the launch parameters used by both commands; when the start-up
        /// ID is NS0003, the screen recorded in ScreenWhenUpdateCancelled is used instead, and the
        /// result is logged.
        /// </summary>
        private eScreenID? getScreenID()
        {
            var screenID = _launchAppService.LaunchViewParam.StartUpID;
            if (screenID == eScreenID.NS0003)
            {
                screenID = _launchAppService.LaunchViewParam.ScreenWhenUpdateCancelled;
            }
            Logger.Debug("ScreenID:" + screenID);

            return screenID;
        }
    }
}
