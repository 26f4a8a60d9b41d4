/*
 * Backs a per-card management screen: it shows values for the card picked in the membership menu
 * and turns each button tap into a service call followed by a screen transition. Card-scoped
 * values are observable properties derived from the menu's selected Cid, recomputed whenever that
 * Cid changes and each time a card-info refresh completes. Each tap handler follows the same
 * order: fetch a session service, run its API call through ExecuteBackGroundTask, inspect the
 * result, then call RegisterCallBack with a callback that transitions or raises an Interaction.
 * Errors are reported through Interactions or popup subjects that the view must handle.
 */
using DynamicData;
using MFCCommonLibrary.Models;
using MobileSuicaNGAPI.API;
using MobileSuicaNGAPI.API.NAEXVI;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAIQIR;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.API.NASPSE;
using MobileSuicaNGAPI.Exceptions;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Realms;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.AutoChargeSetting;
using Suica.Model.Constants;
using Suica.Model.Interfaces;
using Suica.Model.NetPayment;
using Suica.Model.ReceiveSuicaPocket;
using Suica.Model.RegisterCreditCard;
using Suica.Model.SuicaCardFace;
using Suica.Model.SuicaDelete;
using Suica.Model.SuicaNameChange;
using Suica.Model.SuicaOtherSettings;
using Suica.Model.UseCaseSessionProviders;
using Suica.Model.Utils;
using Suica.Model.ViewExpress;
using Suica.ViewModel.ADSC_Main;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Reactive.Threading;
using System.Threading.Tasks;
using System.Reactive;
using Xamarin.Essentials;

namespace Suica.ViewModel.ADSC_10
{
    public class SuicaManagementTopViewModel : SuicaBaseViewModel
    {
        /// <summary>
        /// Log tag passed to OutputLog in the Suica Pocket flow.
        /// </summary>
        public const string TAG = nameof(SuicaManagementTopViewModel);
        
        #region private members

        /// <summary>
        /// Used only to set MainViewDisplayType to Top before returning to the main screen after a
        /// stored-fare history error.
        /// </summary>
        private readonly ViewModel.ADSC_Main.IMainViewModelParam _mainViewModelParam;
        /// <summary>
        /// Supplies the menu's selected card and the Suica Pocket, stored-fare history and credit
        /// card services.
        /// </summary>
        private readonly ITopMenuSessionProvider _topMenuSessionProvider;
        /// <summary>
        /// Supplies the net payment, name change, View Express, auto-charge, other-settings and
        /// delete services.
        /// </summary>
        private readonly ISuicaManageTopSessionProvider _fenranorManageTopSessionProvider;
        /// <summary>
        /// Opened only by isMatchCardFaceInfoAndLocalDB to read locally stored card face rows.
        /// </summary>
        private readonly IRealmAccessService _realmAccessService;

        /// <summary>
        /// Follows the menu's selected IDm directly, so unlike the Cid-derived values it does not
        /// re-emit after a card-info refresh.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _selectedSuicaCardIDm;
        private readonly ObservableAsPropertyHelper<string> _selectedSuicaCardCid;
        /// <summary>
        /// Falls back to "NORMAL" when the selected card or its CardFaceInfo.DisplayCampaignCode is
        /// missing.
        /// </summary>
        private ObservableAsPropertyHelper<string> _campaignCode;

        #endregion
        
        #region readonly / readwrite member

        public string SelectedSuicaCardIDm => _selectedSuicaCardIDm.Value;
        public string SelectedSuicaCardCid => _selectedSuicaCardCid.Value;
        public string CampaignCode => _campaignCode.Value;

        #endregion

        public ReactiveCommand<Unit, Unit> Cmd_OverridedOnBackPressed { get; }
       
        public ReactiveCommand<Unit, Unit> Cmd_GetSuicaCardInfo { get; }
        public ReactiveCommand<Unit, Unit> Cmd_InitSuicaManagementSession { get; }
        /// <summary>
        /// Raised before returning to the splash screen when card face images are unavailable; the
        /// view must handle it or Handle will fail.
        /// </summary>
        public Interaction<Unit, Unit> DownloadErrorNewSuicaImgInteraction { get; }

        public SuicaManagementTopViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            ViewModel.ADSC_Main.IMainViewModelParam mainViewModelParam,
            ITopMenuSessionProvider topMenuSessionProvider,
            ISuicaManageTopSessionProvider suicaManageTopSessionProvider,
            IRealmAccessService realmAccessService
        ) : base(backgroundTaskService, appStateService)
        {
            _mainViewModelParam = mainViewModelParam;
            _topMenuSessionProvider = topMenuSessionProvider;
            _fenranorManageTopSessionProvider = suicaManageTopSessionProvider;
            _realmAccessService = realmAccessService;

            // The selected card is the one chosen in the membership menu, which the delete, credit
            // card and design services read too; every card-scoped value below is recomputed when
            // its Cid changes and after each card read.
            var menuCard = topMenuSessionProvider.GetMembershipMenuSelectedSuicaCardService();
            // CombineLatest emits only after both sources have emitted, so StartWith(Unit.Default)
            // lets the first Cid pass at once. Each later card-info completion re-emits the
            // current Cid, and every derived property is then recomputed from the refreshed
            // CardList and SuicaPassProperties.
            var cardCid = menuCard.SelectedSuicaCid.CombineLatest(_appStateService.GetSuicaCardInfoCompletedObservable.StartWith(Unit.Default), (cid, _) => cid);
            _selectedSuicaCardIDm = menuCard.SelectedSuicaIDm
                .ToProperty(this, x => x.SelectedSuicaCardIDm)
                .DisposeWith(_disposeBag);
            _selectedSuicaCardCid = menuCard.SelectedSuicaCid
                .ToProperty(this, x => x.SelectedSuicaCardCid)
                .DisposeWith(_disposeBag);
            _campaignCode = cardCid
                .Select(GetCardFaceDisplayCampaignCode)
                .ToProperty(this, x => x.CampaignCode)
                .DisposeWith(_disposeBag);
            // Balance is read from SuicaPassProperties by Cid, not from CardList.
            _Balance = cardCid
                .Select(GetCardProperty)
                .ToProperty(this, x => x.Balance)
                .DisposeWith(_disposeBag);
            // Whether a credit card is already registered comes from the cached CardList entry.
            // GetRegisteredCreditCardsCallback uses this to choose its target screen, not the
            // freshly fetched response.
            _creditCardAlreadyRegistered = cardCid
                .Select(GetUserInfoCreditCardStatus)
                .ToProperty(this, x => x.CreditCardAlreadyRegistered)
                .DisposeWith(_disposeBag);

            // Yields null when no CardList entry has this Cid; every get* helper below handles a
            // null card.
            var selectedCard = cardCid
                .Select(cid => _appStateService.CardList.FirstOrDefault(card => card.Cid == cid));
            // The T001 check in Cmd_GetSuicaCardInfoImpl reads this property.
            _SuicaCardInfo = selectedCard.ToProperty(this, x => x.SuicaCardInfo).DisposeWith(_disposeBag);
            _SuicaName = selectedCard.Select(getSuicaNameText).ToProperty(this, x => x.SuicaName).DisposeWith(_disposeBag);
            _SuicaDesignTitle = selectedCard.Select(getDisplayCampaignName).ToProperty(this, x => x.SuicaDesignTitle).DisposeWith(_disposeBag);
            _SuicaID = selectedCard.Select(getIdentificationId).ToProperty(this, x => x.SuicaID).DisposeWith(_disposeBag);
            _SuicaNumber = selectedCard.Select(getSuicaCardID).ToProperty(this, x => x.SuicaNumber).DisposeWith(_disposeBag);
            _CreditCardNumber = selectedCard.Select(getCardNumber).ToProperty(this, x => x.CreditCardNumber).DisposeWith(_disposeBag);
            _ViewExpressStatus = selectedCard.Select(getViewExpressStatus).ToProperty(this, x => x.ViewExpressStatus).DisposeWith(_disposeBag);
            _AutoChargeStatus = selectedCard.Select(getAutoChargeStatus).ToProperty(this, x => x.AutoChargeStatus).DisposeWith(_disposeBag);

            DownloadErrorNewSuicaImgInteraction = new Interaction<Unit, Unit>();
            SuicaIdentification = new Interaction<Unit, Unit>();
            SfSettilementInfoError = new Interaction<Unit, Unit>();
            SFUseHistoryError = new Interaction<GetSuicaSfHistoryResponse, Unit>();
            SuicaIdCopySuccess = new Interaction<Unit, Unit>();
            SuicaIdentificationIDCopySuccess = new Interaction<Unit, Unit>();

            // The back command goes straight to the main parent screen without touching
            // MainViewDisplayType.
            Cmd_OverridedOnBackPressed = CreateMSAsyncCommand(GoSuicaMain);
            Cmd_GetSuicaCardInfo = CreateMSAsyncCommand(Cmd_GetSuicaCardInfoImpl);
            // Initialize runs synchronously, unlike the other commands, which wrap async tasks.
            Cmd_InitSuicaManagementSession = CreateMSCommand(_fenranorManageTopSessionProvider.Initialize);
            SuicaIdButton_Click = CreateMSAsyncCommand(ShowSuicaIdentificationIdDialog);
            NetPaymentButton_Click = CreateMSAsyncCommand(GetSfSettlementInfoImpl);
            SuicaPocketArea_Click = CreateMSAsyncCommand(GoSuicaPocketImpl);
            SfUseHistoryButton_Click = CreateMSAsyncCommand(StoredFareHistoryImpl);
            SuicaNameChangeButton_Click = CreateMSAsyncCommand(GetUserInfoDataCommandImpl);
            SuicaDesignChangeButton_Click = CreateMSAsyncCommand(CradFaceDesignImpl);
            CreditCardSettingButton_Click = CreateMSAsyncCommand(GetRegisteredCreditCardsImpl);
            ViewExpressMembershipButton_Click = CreateMSAsyncCommand(CheckViewExStateCommandImpl);
            AutoChargeButton_Click = CreateMSAsyncCommand(GetAChargeInfoCommandImpl);
            OtherSettingButton_Click = CreateMSAsyncCommand(GetOtherSettingsInfoCommandImpl);
            // The refund button runs the delete-procedure flow.
            RefundSuicaButton_Click = CreateMSAsyncCommand(GoQuitSuicaCardImpl);
            SuicaText_Click = CreateMSAsyncCommand(SuicaIdCopyImpl);
            SuicaIdentificationIDText_Click = CreateMSAsyncCommand(SuicaIdentificationIDCopyImpl);
        }
        
        /// <summary>
        /// Refreshes card info in the background, then checks the selected card's condition in a
        /// registered callback. Only the four network and response exception types are caught and
        /// turned into the H014 popup; any other exception propagates to the command.
        /// </summary>
        private async Task Cmd_GetSuicaCardInfoImpl()
        {
            try
            {
                await this.ExecuteBackGroundTask(async _ =>
                {
                    await _appStateService.GetSuicaCardInfoAsync();
                }, "");

                // The condition check is deferred to a callback. It reads SuicaCardInfo, which the
                // completion signal in the constructor causes to be recomputed.
                RegisterCallBack(() =>
                {
                    // Either a condition other than available or an unfinished state other than
                    // normal is enough to show the T001 popup.
                    if (SuicaCardInfo.CardCondition != GetSuicaCardInfoResponse.eCardCondition.available
                        || SuicaCardInfo.UnfinishedState != GetSuicaCardInfoResponse.eUnfinishedState.normal)
                    {
                            suicaMessageString = "このSuicaはご利用になれません。（T001）";
                            ShowCmnPopupToTop.OnNext(Unit.Default);
                    }
                }, nameof(Cmd_GetSuicaCardInfoImpl));

            }
            catch (Exception e)
                when (e is WebApiException
                    || e is HttpTimeoutException
                    || e is InvalidResponseException
                    || e is HttpRequestException)
            {
                RegisterCallBack(GetSuicaCardInfoExceptionCallback, nameof(Cmd_GetSuicaCardInfoImpl));
            }
        }
        /// <summary>
        /// Sets the shared message text before signalling, because the popup reads
        /// suicaMessageString when it opens.
        /// </summary>
        private void GetSuicaCardInfoExceptionCallback()
        {
            suicaMessageString = "通信エラーが発生しました。通信環境をご確認のうえ、再度実行してください。アプリが最新のバージョンではない場合、アプリのアップデートをお試しください。（H014）";
            ShowCmnPopupTimeout.OnNext(Unit.Default);
        }
        
        #region  SuicaInfo
        
        private readonly ObservableAsPropertyHelper<GetSuicaCardInfoResponse.Card> _SuicaCardInfo;
        private ObservableAsPropertyHelper<string> _SuicaName;
        private ObservableAsPropertyHelper<string> _SuicaDesignTitle;
        private ObservableAsPropertyHelper<string> _SuicaID;
        private ObservableAsPropertyHelper<string> _SuicaNumber;

        public GetSuicaCardInfoResponse.Card SuicaCardInfo => _SuicaCardInfo.Value;
        public string SuicaName => _SuicaName.Value;
        public string SuicaDesignTitle => _SuicaDesignTitle.Value;
        public string SuicaID => _SuicaID.Value;
        public string SuicaNumber => _SuicaNumber.Value;

        #endregion

        #region  SuicaIdentification
        
        public ReactiveCommand<Unit, Unit> SuicaIdButton_Click { get; private set; }
        public Interaction<Unit, Unit> SuicaIdentification;
        
        /// <summary>
        /// Returns only after the view's handler for SuicaIdentification finishes.
        /// </summary>
        private async Task<Unit> ShowSuicaIdentificationIdDialog()
        {
            await SuicaIdentification.Handle(Unit.Default);
            return Unit.Default;
        }

        #endregion
        
        #region  CreditCard
        
        private  ObservableAsPropertyHelper<string> _CreditCardNumber;
        public string CreditCardNumber => _CreditCardNumber.Value;
        
        #endregion

        #region  ViewExpress
        
        private ObservableAsPropertyHelper<string> _ViewExpressStatus;

        public string ViewExpressStatus => _ViewExpressStatus.Value;

        #endregion
        
        #region  AutoCharge
        
        private ObservableAsPropertyHelper<string> _AutoChargeStatus;

        public string AutoChargeStatus => _AutoChargeStatus.Value;

        #endregion

        #region  Balance

        private ObservableAsPropertyHelper<String> _Balance;
        public String Balance => _Balance.Value;

        #endregion
        
        #region NetPayment

        public ReactiveCommand<Unit, Unit> NetPaymentButton_Click { get; private set; }
        /// <summary>
        /// Fetches stored-fare settlement info for the selected card. On success it marks the
        /// screen transition source, forces the Unpaid tab and opens the net payment tabs. Any
        /// other result, including a null response (which passes a null header to
        /// WebApiUtil.Succeeded), raises SfSettilementInfoError.
        /// </summary>
        private async Task GetSfSettlementInfoImpl()
        {
            var netPaymentService =
                _fenranorManageTopSessionProvider.GetNetPaymentService();

            // Uses the menu's selected Cid and IDm, read at tap time.
            var card = new NetPaymentCard()
            {
                Cid = SelectedSuicaCardCid,
                IDm = SelectedSuicaCardIDm
            };

            var response = await this.ExecuteBackGroundTask(async cancellationToken =>
            {
                return await netPaymentService.GetSfSettlementInfoAsync(card);
            }, "");
            
            if (WebApiUtil.Succeeded(response?.Header)) {

                // These two settings are made before the transition is registered, so the net
                // payment screen sees them when it opens.
                _appStateService.SetScreenTranslationSource(false);

                netPaymentService.DisplayTabMode = DisplayTabMode.Unpaid;

                RegisterCallBack(GetSfSettlementInfoCompletedCallback, nameof(GetSfSettlementInfoImpl));

            } else
            {
                Logger.Debug($"failed to get sfSettlementInfo");

                // The failure path awaits the registration so the error interaction completes
                // before the command ends; the success path does not wait.
                await RegisterCallBack(GetSfSettlementInfoFailuredCallback, nameof(GetSfSettlementInfoImpl));

            }
        }
        
        private void GetSfSettlementInfoCompletedCallback()
        {
            Transition<NetPaymentTabViewModel>();
        }

        public Interaction<Unit, Unit> SfSettilementInfoError;
        
        /// <summary>
        /// WebAPIで交通系ネットワークのエラーが返却された場合
        /// </summary>
        private async Task GetSfSettlementInfoFailuredCallback()
        {
            await SfSettilementInfoError.Handle(Unit.Default);
        }

        #endregion
        
        #region SuicaPocket

        public ReactiveCommand<Unit, Unit> SuicaPocketArea_Click { get; private set; }
        /// <summary>
        /// Initializes the pocket service with the selected card and then branches on terms
        /// agreement. If the user has agreed, pocket info is fetched and the pocket tabs open;
        /// otherwise the terms-of-service screen opens.
        /// </summary>
        private async Task GoSuicaPocketImpl()
        {
            var idm = SelectedSuicaCardIDm;
            var cid = SelectedSuicaCardCid;

            var receiveSuicaPocketService =
                _topMenuSessionProvider.GetReceiveSuicaPocketService();
            // Agreement is read once, before the background task starts; that snapshot decides the
            // branch.
            var isAgreeTermsOfService = receiveSuicaPocketService.IsAgreeTermsOfService;

            OutputLog(TAG, $"begin. (" +
                           $"idm:{idm}, " +
                           $"cid:{cid}, " + 
                           $"isAgreeTermsOfService:{isAgreeTermsOfService})");
            
            await this.ExecuteBackGroundTask(async cancellationToken =>
            {
                // Initialization runs on both branches, so the terms screen also gets an
                // initialized service.
                await receiveSuicaPocketService.InitializeAsync(idm, cid);
                _appStateService.SetScreenTranslationSource(false);

                // If GetSuicaPocketInfoAsync throws, neither callback is registered.
                if (isAgreeTermsOfService)
                {
                    //スイカポケット情報取得API実行
                    await receiveSuicaPocketService.GetSuicaPocketInfoAsync();
                    OutputLog(TAG, $"GetSuicaPocketInfoAsync succeeded.");
                    RegisterCallBack(GetSuicaPocketInfoCompletedCallback, nameof(GoSuicaPocketImpl));
                    return;
                }

                RegisterCallBack(AgreeSuicaPocketCallback, nameof(GoSuicaPocketImpl));

            }, "");


        }
        
        private void GetSuicaPocketInfoCompletedCallback()
        {
            Transition<SuicaPocketTabViewModel>();
        }

        private void AgreeSuicaPocketCallback()
        {
            Transition<SuicaPocketTermsOfServiceViewModel>();
        }
        
        #endregion
        
        #region SfUseHistory

        public ReactiveCommand<Unit, Unit> SfUseHistoryButton_Click { get; }
        public Interaction<GetSuicaSfHistoryResponse, Unit> SFUseHistoryError;

        /// <summary>
        /// Success means ResultCode is exactly "0000"; a null response or header takes the failure
        /// path. In that case the possibly-null response is handed to the error interaction.
        /// </summary>
        private async Task StoredFareHistoryImpl()
        {

            var response = await this.ExecuteBackGroundTask<GetSuicaSfHistoryResponse>(async cancellationToken =>
            {
                return await _topMenuSessionProvider
                    .GetStoredFareHistoryService()
                    .ProcessStoredFareHistory(SelectedSuicaCardIDm, SelectedSuicaCardCid);

            }, "");

            if ("0000".Equals(response?.Header?.ResultCode))
            {
                RegisterCallBack(ProcessStoredFareCallback, nameof(StoredFareHistoryImpl));
            }
            else
            {
                await RegisterCallBack(() => StoredFareHistoryImplFailuredCallback(response), nameof(StoredFareHistoryImpl));
            }
        }

        private void ProcessStoredFareCallback()
        {
            Transition<StoredFareHistoryViewModel>();
        }

        private async Task StoredFareHistoryImplFailuredCallback(GetSuicaSfHistoryResponse response)
        {
            // Waits for the view to dismiss the error before resetting the main view type and
            // leaving the screen.
            await SFUseHistoryError.Handle(response);
            //戻るボタンイベントで遷移させるために画面遷移元を設定する。
            _mainViewModelParam.MainViewDisplayType = MainViewDisplayType.Top;
            Transition<SuicaMainParentViewModel>();
            
        }

        #endregion

        #region SuicaNameChange

        public ReactiveCommand<Unit, Unit> SuicaNameChangeButton_Click { get; private set; }
        
        /// <summary>
        /// The service reports success as a bool; on false nothing is registered, so the user stays
        /// on this screen with no message raised here.
        /// </summary>
        private async Task<Unit> GetUserInfoDataCommandImpl() {
            
            var response = await this.ExecuteBackGroundTask(async cancellationToken =>
            {

                var fenranorNameChangeService =
                    _fenranorManageTopSessionProvider.GetSuicaNameChangeService();

                var cardList = new List<GetUserInfoDataCard>()
                {
                    new GetUserInfoDataCard()
                    {
                        // Cid and IDm come from the name-change service's own current values, not
                        // from SelectedSuicaCardCid/IDm.
                        Cid = await fenranorNameChangeService.CurrentSuicaNameChangeCid
                            .GetValueOrDefault(),
                        IDm = await fenranorNameChangeService.CurrentSuicaNameChangeIDm
                            .GetValueOrDefault()
                    }
                };

                // The call is awaited as an observable and yields its value; the result decides
                // whether the name change screen opens.
                return await fenranorNameChangeService.GetUserInfoDataObservable(cardList);
               
            }, "");

            if (response)
            {
                RegisterCallBack(() => {
                    Transition<SuicaNameChangeViewModel>();
                }, nameof(GetUserInfoDataCommandImpl));
            }

            return Unit.Default;
        }

        #endregion
        
        #region CardFaceChange
        
        public ReactiveCommand<Unit, Unit> SuicaDesignChangeButton_Click { get; private set; }
        /// <summary>
        /// Opens the design change screen only when card face images are usable. If the download
        /// error flag is set, or a candidate campaign code is missing from the local database, it
        /// shows the download-error interaction and returns to splash.
        /// </summary>
        private async Task<Unit> CradFaceDesignImpl() {

            if (_appStateService.DownloadErrorCardFaceImg || isMatchCardFaceInfoAndLocalDB()) {

                await DownloadErrorNewSuicaImgInteraction.Handle(Unit.Default);
                await GoSplash();

            } else {
               
                RegisterCallBack(() => {
                    Transition<SuicaDesignChangeViewModel>();
                }, nameof(CradFaceDesignImpl));
            }

            return Unit.Default;

        }

        /// <summary>
        /// Returns true as soon as one candidate campaign code has no SuicaCardFaceRealm row with
        /// the same code. It returns false when every candidate matches, and also when the
        /// candidate list is empty.
        /// </summary>
        private bool isMatchCardFaceInfoAndLocalDB() {

            bool isItemNotFound = false;

            // The Realm instance is disposed at the end of the using block, so the query is
            // enumerated only inside it. The whole table is re-enumerated once per candidate.
            using (var realm = _realmAccessService.GetInstance()) {

                var userSelectCardFaceInfoList = _appStateService.CardFaceInfoCandidateList;
                IQueryable<SuicaCardFaceRealm> cardFaceList = realm.All<SuicaCardFaceRealm>();

                // Example: candidates A and B with local rows A and C. A matches and resets the
                // flag; B finds no row, so the flag stays true and the loop stops.
                foreach (var cardFaceInfo in userSelectCardFaceInfoList) {

                    isItemNotFound = true;

                    foreach (var cardFace in cardFaceList) {

                        if (cardFaceInfo.CampaignCode == cardFace.campaignCode) {
                            isItemNotFound = false;
                            break;
                        }
                    }
                    if (isItemNotFound) {
                        break;
                    }
                }
            }

            return isItemNotFound;
        }

        #endregion

        #region CreditCardSetting

        public ReactiveCommand<Unit, Unit> CreditCardSettingButton_Click { get; private set; }
        private IRegisterCreditCardService _registerCreditCardService;
        
        /// <summary>
        /// Fetches registered credit cards for the selected card. The service is kept in a field
        /// because the callback later reads its OtherCreditCards. If the response does not succeed,
        /// nothing happens and the user stays on this screen.
        /// </summary>
        private async Task GetRegisteredCreditCardsImpl()
        {
            // Passes true to the provider here; the other-settings provider call below passes
            // false. What the flag does is decided inside the provider.
            _registerCreditCardService = _topMenuSessionProvider.GetRegisterCreditCardService(true);
            
            var response = await this.ExecuteBackGroundTask(async cancellationToken =>
            {
                return await _registerCreditCardService.GetRegisteredCreditCards(SelectedSuicaCardIDm, SelectedSuicaCardCid);
            }, "");
            
            if (WebApiUtil.Succeeded(response?.Header))
            {
                RegisterCallBack(GetRegisteredCreditCardsCallback, nameof(GetRegisteredCreditCardsImpl));
            }
        }
        
        /// <summary>
        /// Order matters. A card already registered to this Suica goes to the management top.
        /// Otherwise, with no other cards on file, the user goes to number entry; with other cards
        /// on file, the user goes to the change screen. Example: not registered and two other cards
        /// leads to the change screen.
        /// </summary>
        private void GetRegisteredCreditCardsCallback()
        {
            if (CreditCardAlreadyRegistered)
            {
                Transition<SuicaControlCreditCardTopViewModel>();
                return;
            }

            if (_registerCreditCardService.OtherCreditCards.Count == 0)
            {
                Transition<InputCreditCardNumberWhenSuicaManagementViewModel>();
                return;
            }

            Transition<SuicaControlCreditCardChangeViewModel>();
        }
        
        private ObservableAsPropertyHelper<bool> _creditCardAlreadyRegistered;

        private bool CreditCardAlreadyRegistered => _creditCardAlreadyRegistered.Value;

        #endregion

        #region  ViewExpress
        
        private IViewExpressService _viewExpressService;
        public ReactiveCommand<Unit, Unit> ViewExpressMembershipButton_Click { get; private set; }

        /// <summary>
        /// Unlike the other handlers, the card list is built from the View Express service's own
        /// current Cid and IDm, and it is awaited before the background task starts. The callback
        /// is registered only when the header succeeds.
        /// </summary>
        private async Task CheckViewExStateCommandImpl() {
            
            _viewExpressService = _fenranorManageTopSessionProvider.GetViewExpressService();

            var cardList = new List<ViewExpressCard>()
            {
                new ViewExpressCard()
                {
                    Cid = await _viewExpressService.CurrentViewExpressCid.GetValueOrDefault(),
                    IDm = await _viewExpressService.CurrentViewExpressIDm.GetValueOrDefault()
                }
            };
            var response = await this.ExecuteBackGroundTask(async cancellationToken =>
            {
                return await _viewExpressService.CheckViewExStateObservable(cardList);
            }, "");
            
            if (WebApiUtil.Succeeded(response?.Header))
            {
                await RegisterCallBack(CheckViewExStateCallback, nameof(CheckViewExStateCommandImpl));
            }
        }

        private async Task CheckViewExStateCallback()
        {
            var viewExStateInfo = 
                await _viewExpressService.ViewExStateInfo.GetValueOrDefault();

            // The "?? null" changes nothing; a null state info simply yields a null
            // ViewExpressInfo.
            var viewExpressInfo = viewExStateInfo?.ViewExpressInfo ?? null;
            
            // Applied status combined with the appliedByOtherCard reason must be checked first,
            // because the next test would otherwise send that case to the cancel screen.
            if (viewExpressInfo?.ViewExpressStatus == true &&
                viewExpressInfo?.AppliableReason == CheckViewExStateResponse.eAppliableReason.appliedByOtherCard) {
                    Transition<ViewExpressApplicationAppliedOtherSuicaViewModel>();
                    return;
            }

            // Status false, null, or a missing info object all lead to the not-applied screen.
            if (viewExpressInfo?.ViewExpressStatus == true)
            {
                Transition<ViewExpressApplicationCancelViewModel>();
            }
            else
            {
                Transition<ViewExpressApplicationNotAppliedViewModel>();
            }
            
        }

        #endregion

        #region AutoCharge

        public ReactiveCommand<Unit, Unit> AutoChargeButton_Click { get; private set; }

        /// <summary>
        /// The auto-charge response is discarded. The settings screen opens after the call returns
        /// whatever the result, and it is skipped only if the call throws.
        /// </summary>
        private async Task GetAChargeInfoCommandImpl() {
            
            var autoChargeSettingService = _fenranorManageTopSessionProvider.GetAutoChargeSettingService();
            
            await this.ExecuteBackGroundTask(async token =>
            {
                return await autoChargeSettingService.GetAChargeInfoObservable(SelectedSuicaCardIDm, SelectedSuicaCardCid);
            }, "");
            RegisterCallBack(GetAChargeInfoCallback, nameof(GetAChargeInfoCommandImpl));
        }
        
        private void GetAChargeInfoCallback()
        {
            Transition<AutoChargeSettingViewModel>();
        }

        #endregion

        #region OtherSetting

        public ReactiveCommand<Unit, Unit> OtherSettingButton_Click { get; private set; }

        /// <summary>
        /// Same pattern as the name change flow, with the card list taken from the other-settings
        /// service's current Cid and IDm. The screen opens only when the service returns true.
        /// </summary>
        private async Task<Unit> GetOtherSettingsInfoCommandImpl() {

            var fenranorOtherSettingsService =
                _fenranorManageTopSessionProvider.GetSuicaOtherSettingsService(false);

            var cardList = new List<SuicaOtherSettingsCard>()
            {
                new SuicaOtherSettingsCard()
                {
                    Cid = await fenranorOtherSettingsService.CurrentSuicaOtherSettingsCid
                        .GetValueOrDefault(),
                    IDm = await fenranorOtherSettingsService.CurrentSuicaOtherSettingsIDm
                        .GetValueOrDefault()
                }
            };
            
            var response = await this.ExecuteBackGroundTask(async cancellationToken => {
                return await fenranorOtherSettingsService.GetOtherSettingsInfoObservable(cardList);
            }, "");

            if (response)
            {
                RegisterCallBack(() =>
                {
                    Transition<SuicaOtherSettingsViewModel>();
                }, nameof(GetOtherSettingsInfoCommandImpl));
            }

            return Unit.Default;
        }

        #endregion

        #region Refund

        public ReactiveCommand<Unit, Unit> RefundSuicaButton_Click { get; }

        #endregion
        
        #region SuicaDeleteProcedure

        /// <summary>
        /// Asks the delete service whether the selected card still has pending items. It picks the
        /// response entry whose IDm and Cid both match the selection. If any of the four flags is
        /// true, the user is sent to the unprocessed-procedure confirmation screen. No matching
        /// entry, a null status, or all flags false or null lead to the delete procedure guide
        /// instead.
        /// </summary>
        private async Task GoQuitSuicaCardImpl() {

            var fenranorDeleteService = _fenranorManageTopSessionProvider.GetSuicaDeleteService(true);

            var isSuccess = await this.ExecuteBackGroundTask(async cancellationToken => {
                var userInfoStatus =
                    (await fenranorDeleteService.CheckQuitRefundUserStatusAsync(SelectedSuicaCardIDm, SelectedSuicaCardCid))
                    .CardList.FirstOrDefault(
                        c => c.IDm == SelectedSuicaCardIDm 
                            && c.Cid == SelectedSuicaCardCid
                    )?.UserInfoStatus;
                    
                if (userInfoStatus == null)  {
                    Logger.Debug("required value UserInfoStatus is null");
                    return false;
                }

                // Each flag is compared with true, so a null flag counts as no pending item.
                // Example: only HasSuicaPocket true yields true.
                return userInfoStatus.HasGreenTicketExchange == true ||
                    userInfoStatus.HasGreenTicketPresent == true ||
                    userInfoStatus.HasSFSettlementInfo == true ||
                    userInfoStatus.HasSuicaPocket == true;
            }, "");

            if (isSuccess) {
                RegisterCallBack(CheckQuitRefundUserStatusCompletedCallback, nameof(GoQuitSuicaCardImpl));
                return;
            }

            RegisterCallBack(CheckQuitRefundUserStatusFailuredCallback, nameof(GoQuitSuicaCardImpl));
        }
     
        private void CheckQuitRefundUserStatusCompletedCallback() {
            Transition<SuicaCardUnprocessedProcedureConfirmViewModel>();
        }

        private void CheckQuitRefundUserStatusFailuredCallback() {
            Transition<SuicaCardDeleteProcedureGuideViewModel>();
        }

        #endregion
        
        #region SuicaIdCopy

        public Interaction<Unit, Unit> SuicaIdCopySuccess { get; }
        public ReactiveCommand<Unit, Unit> SuicaText_Click { get; private set; }

        /// <summary>
        /// Copies the card number shown as SuicaNumber, then raises the success interaction once
        /// the clipboard write has finished.
        /// </summary>
        async Task SuicaIdCopyImpl() {

            //ここでコピー処理
            await Clipboard.SetTextAsync(SuicaNumber);
            await SuicaIdCopySuccess.Handle(Unit.Default);
        }

        #endregion
        
        #region SuicaIDIdCopy
        
        public Interaction<Unit, Unit> SuicaIdentificationIDCopySuccess { get; }
        public ReactiveCommand<Unit, Unit> SuicaIdentificationIDText_Click { get; private set; }
        
        /// <summary>
        /// Copies SuicaID, whereas SuicaIdCopyImpl copies SuicaNumber.
        /// </summary>
        async Task SuicaIdentificationIDCopyImpl() {

            //ここでコピー処理
            await Clipboard.SetTextAsync(SuicaID);
            await SuicaIdentificationIDCopySuccess.Handle(Unit.Default);
        }
        
        #endregion

        #region Util

        /// <summary>
        /// Returns a completed task so the transition can be used as an async command.
        /// </summary>
        private Task GoSuicaMain()
        {
           Transition<SuicaMainParentViewModel>();
           return Task.CompletedTask;
        }
        
        /// <summary>
        /// Formats the transit balance with group separators and the yen suffix, using the current
        /// culture. Example: a TransitBalance of 1234567 gives "1,234,567円". If no property entry
        /// has this Cid, the result is "".
        /// </summary>
        private String GetCardProperty(String cid)
        {
           var result = _appStateService.SuicaPassProperties
               .FirstOrDefault(cardProperty => cardProperty.Cid == cid)?.TransitBalance.ToString();
           if (result == null) result = "";
           if (!String.IsNullOrEmpty(result))
               return Convert.ToInt64(result).ToString("#,0") + "円";

           return string.Empty;
        }
        
        private bool GetUserInfoCreditCardStatus(String cid)
        {
            // Returns false when the card, its UserInfo, its Status or the flag itself is missing.
            return _appStateService.CardList.FirstOrDefault(card =>
               card.Cid == cid)?.UserInfo?.Status?.CreditCardRegistered ?? false;
        }

        // (SuicaCardID)カードフェイスキャンペー名を取得する関数
        private String GetCardFaceDisplayCampaignCode(String cid)
        {
            var result =
                _appStateService.CardList.FirstOrDefault(card => card.Cid == cid)?.CardFaceInfo?.DisplayCampaignCode;
            if (result != null)
                return result;
            return "NORMAL";
        }
        #endregion
        
     
        #region CardFaceInfoDatas
        
        #region 氏名(CardFaceInfoDatasModel)
        private String getSuicaNameText(GetSuicaCardInfoResponse.Card c)
        {
            // The trailing "?? \"\"" turns a null result from ReplaceBackSlashToYen into an empty
            // name.
            return TextUtil.ReplaceBackSlashToYen(
                c?.UserInfo?.Group?.SuicaCardName) ?? "";
        }
        #endregion
        
        #region SuicaDesignTitle(CardFaceInfoDatasModel)
        private String getDisplayCampaignName(GetSuicaCardInfoResponse.Card c)
        {
            return c?.CardFaceInfo?.DisplayCampaignName ?? "";
        }
        #endregion
        
        #region SuicaIdentificationID(CardFaceInfoDatasModel)
        private string getIdentificationId(GetSuicaCardInfoResponse.Card c)
        {
            // Only a null card is mapped to ""; otherwise the result is whatever
            // ReplaceBackSlashToYen returns for the ID, with no fallback.
            if (c == null) return "";
            return TextUtil.ReplaceBackSlashToYen(c.UserInfo?.Personal?.SuicaIdentificationID);
        }
        #endregion
        
        #region SuicaNumber(CardFaceInfoDatasModel)
        private String getSuicaCardID(GetSuicaCardInfoResponse.Card c)
        {
            if (c == null) return "";
            // Returns null rather than "" when UserInfo or SuicaCardID is missing, and
            // SuicaIdCopyImpl copies this value as is.
            return c.UserInfo?.SuicaCardID;
            
        }
        #endregion
        
        #region CreditCardNumber(CardFaceInfoDatasModel)
        private string getCardNumber(GetSuicaCardInfoResponse.Card c)
        {
            var card = c?.UserInfo?.CreditCard;
            // Both the card type and the number must be present; otherwise the display is empty.
            if (card?.CardType == null
                || card?.CardNumber == null)
            {
                return "";
            }

            // The shape is the card type name, a space, then the number as masked by the card
            // type's GetFilledWithAsteriskCardNumber.
            return $"{card.CardType.ToString()} {card.CardType.GetFilledWithAsteriskCardNumber(card.CardNumber)}";
        }
        #endregion
        
        #region ViewExpressStatus(CardFaceInfoDatasModel)
        private string getViewExpressStatus(GetSuicaCardInfoResponse.Card c)
        {
            // Only an explicit true status gives the second label. A null card, missing UserInfo
            // or Status, or false all give the first.
            if (c == null
                || c.UserInfo?.Status?.ViewExpressStatus != true)
            {
                return "未申込";
            }

            return "申込み済み";
        }
        #endregion
        
        #region AutoChargeStatus(CardFaceInfoDatasModel)
        private string getAutoChargeStatus(GetSuicaCardInfoResponse.Card c)
        {
            // "ON" only for an explicit true; a null card, missing data or false give "OFF".
            if (c == null
                || c.UserInfo?.Status?.AutoChargeStatus != true)
            {
                return "OFF";
            }

            return "ON";
        }
        #endregion
        #endregion

        #region  CardFaceChange

        /// <summary>
        /// Opens the design change screen directly, without the download-error and local-database
        /// checks done in CradFaceDesignImpl.
        /// </summary>
        private void GoSuicaCardFaceChange()
        {
            Transition<SuicaDesignChangeViewModel>();
        }

        #endregion
    }
}
