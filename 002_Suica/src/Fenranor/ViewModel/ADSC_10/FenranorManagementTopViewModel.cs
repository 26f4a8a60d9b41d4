using DynamicData;
using MFCCommonLibrary.Models;
using MobileFenranorNGAPI.API;
using MobileFenranorNGAPI.API.NAEXVI;
using MobileFenranorNGAPI.API.NAIQCI;
using MobileFenranorNGAPI.API.NAIQIR;
using MobileFenranorNGAPI.API.NAKAMD;
using MobileFenranorNGAPI.API.NAKAQT;
using MobileFenranorNGAPI.API.NASPSE;
using MobileFenranorNGAPI.Exceptions;
using MobileFenranorNGAPI.Util;
using ReactiveUI;
using Realms;
using Fenranor.Debug.Utility;
using Fenranor.Model;
using Fenranor.Model.AutoChargeSetting;
using Fenranor.Model.CardFace;
using Fenranor.Model.Constants;
using Fenranor.Model.Interfaces;
using Fenranor.Model.NetPayment;
using Fenranor.Model.ReceiveFenranorPocket;
using Fenranor.Model.RegisterCreditCard;
using Fenranor.Model.FenranorCardFace;
using Fenranor.Model.FenranorDelete;
using Fenranor.Model.FenranorEntryHistory;
using Fenranor.Model.FenranorIdIdentification;
using Fenranor.Model.FenranorNameChange;
using Fenranor.Model.FenranorOtherSettings;
using Fenranor.Model.FenranorPocket;
using Fenranor.Model.UseCaseSessionProviders;
using Fenranor.Model.Utils;
using Fenranor.Model.ViewExpress;
using Fenranor.ViewModel.ADSC_Main;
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

namespace Fenranor.ViewModel.ADSC_10
{
    /// <summary>
    /// Management top screen for the selected card. Most button commands run a background request,
    /// then register a callback that performs the screen transition.
    /// </summary>
    public class FenranorManagementTopViewModel : FenranorBaseViewModel
    {
        public const string TAG = nameof(FenranorManagementTopViewModel);
        
        #region private members

        private readonly ViewModel.ADSC_Main.IMainViewModelParam _mainViewModelParam;
        private readonly ITopMenuSessionProvider _topMenuSessionProvider;
        private readonly IFenranorManageTopSessionProvider _fenranorManageTopSessionProvider;
        private readonly IRealmAccessService _realmAccessService;

        /// <summary>
        /// Both identify the selected card and are passed together to every card-scoped request
        /// below.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _selectedFenranorCardIDm;
        private readonly ObservableAsPropertyHelper<string> _selectedFenranorCardCid;
        private ObservableAsPropertyHelper<string> _campaignCode;

        #endregion
        
        #region readonly / readwrite member

        public string SelectedFenranorCardIDm => _selectedFenranorCardIDm.Value;
        public string SelectedFenranorCardCid => _selectedFenranorCardCid.Value;
        public string CampaignCode => _campaignCode.Value;

        #endregion

        public ReactiveCommand<Unit, Unit> Cmd_OverridedOnBackPressed { get; }
       
        public ReactiveCommand<Unit, Unit> Cmd_GetFenranorCardInfo { get; }
        public ReactiveCommand<Unit, Unit> Cmd_InitFenranorManagementSession { get; }
        public Interaction<Unit, Unit> DownloadErrorNewFenranorImgInteraction { get; }
        
        private async Task Cmd_GetFenranorCardInfoImpl()
        {
            try
            {
                await this.ExecuteBackGroundTask(async _ =>
                {
                    await _appStateService.GetFenranorCardInfoAsync();
                }, "");

                // The condition check runs only after a completed fetch. Either a card condition
                // or an unfinished state other than NORMAL shows the T001 popup.
                RegisterCallBack(() =>
                {
                    if (FenranorCardInfo.CardCondition != GetFenranorCardInfoResponse.eCardCondition.NORMAL
                        || FenranorCardInfo.UnfinishedState != GetFenranorCardInfoResponse.eUnfinishedState.NORMAL)
                    {
                            fenranorMessageString = "このSuicaはご利用になれません。（T001）";
                            ShowCmnPopupToTop.OnNext(Unit.Default);
                    }
                }, nameof(Cmd_GetFenranorCardInfoImpl));

            }
            catch (Exception e)
                when (e is WebApiException
                    || e is HttpTimeoutException
                    || e is InvalidResponseException
                    || e is HttpRequestException)
            {
                RegisterCallBack(GetFenranorCardInfoExceptionCallback, nameof(Cmd_GetFenranorCardInfoImpl));
            }
        }
        private void GetFenranorCardInfoExceptionCallback()
        {
            fenranorMessageString = "通信エラーが発生しました。通信環境をご確認のうえ、再度実行してください。アプリが最新のバージョンではない場合、アプリのアップデートをお試しください。（H014）";
            ShowCmnPopupTimeout.OnNext(Unit.Default);
        }
        
        #region  FenranorInfo
        
        private readonly ObservableAsPropertyHelper<GetFenranorCardInfoResponse.Card> _FenranorCardInfo;
        private ObservableAsPropertyHelper<string> _FenranorName;
        private ObservableAsPropertyHelper<string> _FenranorDesignTitle;
        private ObservableAsPropertyHelper<string> _FenranorID;
        private ObservableAsPropertyHelper<string> _FenranorNumber;

        public GetFenranorCardInfoResponse.Card FenranorCardInfo => _FenranorCardInfo.Value;
        public string FenranorName => _FenranorName.Value;
        public string FenranorDesignTitle => _FenranorDesignTitle.Value;
        public string FenranorID => _FenranorID.Value;
        public string FenranorNumber => _FenranorNumber.Value;

        #endregion

        #region  FenranorIdentification
        
        public ReactiveCommand<Unit, Unit> FenranorIdButton_Click { get; private set; }
        public Interaction<Unit, Unit> FenranorIdentification;
        
        private async Task<Unit> ShowFenranorIdentificationIdDialog()
        {
            await FenranorIdentification.Handle(Unit.Default);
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
        private async Task GetSfSettlementInfoImpl()
        {
            var netPaymentService =
                _fenranorManageTopSessionProvider.GetNetPaymentService();

            var card = new NetPaymentCard()
            {
                Cid = SelectedFenranorCardCid,
                IDm = SelectedFenranorCardIDm
            };

            var response = await this.ExecuteBackGroundTask(async cancellationToken =>
            {
                return await netPaymentService.GetSfSettlementInfoAsync(card);
            }, "");
            
            // A null response or header is treated as failure and raises the settlement error
            // interaction.
            if (WebApiUtil.Succeeded(response?.Header)) {

                // Set only on success, just before the transition is registered.
                _appStateService.SetScreenTranslationSource();

                // Set on the shared service before the transition is registered.
                netPaymentService.DisplayTabMode = DisplayTabMode.NetPayment;

                RegisterCallBack(GetSfSettlementInfoCompletedCallback, nameof(GetSfSettlementInfoImpl));

            } else
            {
                Logger.Debug($"failed to get sfSettlementInfo");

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
        
        #region FenranorPocket

        public ReactiveCommand<Unit, Unit> FenranorPocketArea_Click { get; private set; }
        private async Task GoFenranorPocketImpl()
        {
            var idm = SelectedFenranorCardIDm;
            var cid = SelectedFenranorCardCid;

            var receiveFenranorPocketService =
                _topMenuSessionProvider.GetReceiveFenranorPocketService();
            // Read once before the background task, so the logged value and the branch below use
            // the same value.
            var isAgreeTermsOfService = receiveFenranorPocketService.IsAgreeTermsOfService;

            OutputLog(TAG, $"begin. (" +
                           $"idm:{idm}, " +
                           $"cid:{cid}, " + 
                           $"isAgreeTermsOfService:{isAgreeTermsOfService})");
            
            await this.ExecuteBackGroundTask(async cancellationToken =>
            {
                await receiveFenranorPocketService.InitializeAsync(idm, cid);
                _appStateService.SetScreenTranslationSource();

                // Without agreement the pocket info request is skipped and the terms screen opens.
                // Initialization and the translation source run in both cases.
                if (isAgreeTermsOfService)
                {
                    //スイカポケット情報取得API実行
                    await receiveFenranorPocketService.GetFenranorPocketInfoAsync();
                    OutputLog(TAG, $"GetFenranorPocketInfoAsync succeeded.");
                    RegisterCallBack(GetFenranorPocketInfoCompletedCallback, nameof(GoFenranorPocketImpl));
                    return;
                }

                RegisterCallBack(AgreeFenranorPocketCallback, nameof(GoFenranorPocketImpl));

            }, "");


        }
        
        private void GetFenranorPocketInfoCompletedCallback()
        {
            Transition<FenranorPocketTabViewModel>();
        }

        private void AgreeFenranorPocketCallback()
        {
            Transition<FenranorPocketTermsOfServiceViewModel>();
        }
        
        #endregion
        
        #region SfUseHistory

        public ReactiveCommand<Unit, Unit> SfUseHistoryButton_Click { get; }
        public Interaction<GetFenranorSfHistoryResponse, Unit> SFUseHistoryError;

        private async Task StoredFareHistoryImpl()
        {

            var response = await this.ExecuteBackGroundTask<GetFenranorSfHistoryResponse>(async cancellationToken =>
            {
                return await _topMenuSessionProvider
                    .GetStoredFareHistoryService()
                    .ProcessStoredFareHistory(SelectedFenranorCardIDm, SelectedFenranorCardCid);

            }, "");

            // Only result code "0000" counts as success. A null response or header takes the
            // failure path with that same response, which may be null.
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

        /// <summary>
        /// The error interaction is awaited first, so the transition to the main screen happens
        /// only after it completes.
        /// </summary>
        private async Task StoredFareHistoryImplFailuredCallback(GetFenranorSfHistoryResponse response)
        {
            await SFUseHistoryError.Handle(response);
            //戻るボタンイベントで遷移させるために画面遷移元を設定する。
            _mainViewModelParam.MainViewDisplayType = MainViewDisplayType.Top;
            Transition<FenranorMainParentViewModel>();
            
        }

        #endregion

        #region FenranorNameChange

        public ReactiveCommand<Unit, Unit> FenranorNameChangeButton_Click { get; private set; }
        
        private async Task<Unit> GetUserInfoDataCommandImpl() {
            
            var response = await this.ExecuteBackGroundTask(async cancellationToken =>
            {

                var fenranorNameChangeService =
                    _fenranorManageTopSessionProvider.GetFenranorNameChangeService();

                var cardList = new List<GetUserInfoDataCard>()
                {
                    new GetUserInfoDataCard()
                    {
                        // Cid and IDm come from the name-change service's own current values, not
                        // from SelectedFenranorCardCid/IDm.
                        Cid = await fenranorNameChangeService.CurrentFenranorNameChangeCid
                            .GetValueOrDefault(),
                        IDm = await fenranorNameChangeService.CurrentFenranorNameChangeIDm
                            .GetValueOrDefault()
                    }
                };

                return await fenranorNameChangeService.GetUserInfoDataObservable(cardList);
               
            }, "");

            // Only a true result opens the rename screen. False leaves the user here.
            if (response)
            {
                RegisterCallBack(() => {
                    Transition<FenranorNameChangeViewModel>();
                }, nameof(GetUserInfoDataCommandImpl));
            }

            return Unit.Default;
        }

        #endregion
        
        #region CardFaceChange
        
        public ReactiveCommand<Unit, Unit> FenranorDesignChangeButton_Click { get; private set; }
        private async Task<Unit> CradFaceDesignImpl() {

            // A failed card-face download, or a candidate missing from the local table, sends the
            // user through the error interaction and then to the splash screen instead of the
            // design screen.
            if (_appStateService.DownloadErrorCardFaceImg || isMatchCardFaceInfoAndLocalDB()) {

                await DownloadErrorNewFenranorImgInteraction.Handle(Unit.Default);
                await GoSplash();

            } else {
               
                RegisterCallBack(() => {
                    Transition<FenranorDesignChangeViewModel>();
                }, nameof(CradFaceDesignImpl));
            }

            return Unit.Default;

        }

        /// <summary>
        /// Returns true as soon as one candidate campaign code has no FenranorCardFaceRealm row with
        /// the same code. It returns false when every candidate matches, and also when the
        /// candidate list is empty.
        /// </summary>
        private bool isMatchCardFaceInfoAndLocalDB() {

            bool isItemNotFound = false;

            // The Realm instance is disposed when this block ends, so the queried rows must not be
            // kept beyond it.
            using (var realm = _realmAccessService.GetInstance()) {

                var userSelectCardFaceInfoList = _appStateService.CardFaceInfoCandidateList;
                IQueryable<FenranorCardFaceRealm> cardFaceList = realm.All<FenranorCardFaceRealm>();

                foreach (var cardFaceInfo in userSelectCardFaceInfoList) {

                    // The flag is reset for each candidate, and the outer loop stops at the first
                    // miss. So a true result names at least one unmatched candidate, and later
                    // candidates are not examined.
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
        /// <summary>
        /// Kept in a field because GetRegisteredCreditCardsCallback reads OtherCreditCards from the
        /// same instance later.
        /// </summary>
        private IRegisterCreditCardService _registerCreditCardService;
        
        private async Task GetRegisteredCreditCardsImpl()
        {
            _registerCreditCardService = _topMenuSessionProvider.GetRegisterCreditCardService(true);
            
            var response = await this.ExecuteBackGroundTask(async cancellationToken =>
            {
                return await _registerCreditCardService.GetRegisteredCreditCards(SelectedFenranorCardIDm, SelectedFenranorCardCid);
            }, "");
            
            // On a failed header no callback is registered, so the user stays on this screen.
            if (WebApiUtil.Succeeded(response?.Header))
            {
                RegisterCallBack(GetRegisteredCreditCardsCallback, nameof(GetRegisteredCreditCardsImpl));
            }
        }
        
        /// <summary>
        /// Order of checks: a card already registered to this card wins. Next, no other cards leads
        /// to number entry. Otherwise the change screen lets the user pick from the other cards.
        /// </summary>
        private void GetRegisteredCreditCardsCallback()
        {
            if (CreditCardAlreadyRegistered)
            {
                Transition<FenranorControlCreditCardTopViewModel>();
                return;
            }

            if (_registerCreditCardService.OtherCreditCards.Count == 0)
            {
                Transition<InputCreditCardNumberWhenFenranorManagementViewModel>();
                return;
            }

            Transition<FenranorControlCreditCardChangeViewModel>();
        }
        
        private ObservableAsPropertyHelper<bool> _creditCardAlreadyRegistered;

        private bool CreditCardAlreadyRegistered => _creditCardAlreadyRegistered.Value;

        #endregion

        #region  ViewExpress
        
        /// <summary>
        /// Kept in a field because CheckViewExStateCallback reads it after the request completes.
        /// </summary>
        private IViewExpressService _viewExpressService;
        public ReactiveCommand<Unit, Unit> ViewExpressMembershipButton_Click { get; private set; }

        private async Task CheckViewExStateCommandImpl() {
            
            _viewExpressService = _fenranorManageTopSessionProvider.GetViewExpressService();

            var cardList = new List<ViewExpressCard>()
            {
                new ViewExpressCard()
                {
                    // Like the rename flow, the card comes from the service's current values, not
                    // from the selected-card properties.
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

        /// <summary>
        /// Runs only after a successful CheckViewExState. It reads the state through the service
        /// kept in _viewExpressService. A null state or null info goes to the not-applied screen.
        /// </summary>
        private async Task CheckViewExStateCallback()
        {
            var viewExStateInfo = 
                await _viewExpressService.ViewExStateInfo.GetValueOrDefault();

            var viewExpressInfo = viewExStateInfo?.ViewExpressInfo ?? null;
            
            // This check must stay ahead of the plain status check. Otherwise an applied
            // membership that is not appliable would reach the cancel screen.
            if (viewExpressInfo?.ViewExpressStatus == true &&
                viewExpressInfo?.AppliableReason == CheckViewExStateResponse.eAppliableReason.NOT_APPLIABLE) {
                    Transition<ViewExpressApplicationAppliedOtherFenranorViewModel>();
                    return;
            }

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

        private async Task GetAChargeInfoCommandImpl() {
            
            var autoChargeSettingService = _fenranorManageTopSessionProvider.GetAutoChargeSettingService();
            
            // The response value is not inspected. The settings screen is registered once the task
            // returns without throwing.
            await this.ExecuteBackGroundTask(async token =>
            {
                return await autoChargeSettingService.GetAChargeInfoObservable(SelectedFenranorCardIDm, SelectedFenranorCardCid);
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

        private async Task<Unit> GetOtherSettingsInfoCommandImpl() {

            var fenranorOtherSettingsService =
                _fenranorManageTopSessionProvider.GetFenranorOtherSettingsService(false);

            var cardList = new List<FenranorOtherSettingsCard>()
            {
                new FenranorOtherSettingsCard()
                {
                    // The card comes from the other-settings service's current values. Only a true
                    // result opens the settings screen.
                    Cid = await fenranorOtherSettingsService.CurrentFenranorOtherSettingsCid
                        .GetValueOrDefault(),
                    IDm = await fenranorOtherSettingsService.CurrentFenranorOtherSettingsIDm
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
                    Transition<FenranorOtherSettingsViewModel>();
                }, nameof(GetOtherSettingsInfoCommandImpl));
            }

            return Unit.Default;
        }

        #endregion

        #region Refund

        public ReactiveCommand<Unit, Unit> RefundFenranorButton_Click { get; }

        #endregion
        
        #region FenranorDeleteProcedure

        private async Task GoQuitFenranorCardImpl() {

            var fenranorDeleteService = _fenranorManageTopSessionProvider.GetFenranorDeleteService(true);

            var isSuccess = await this.ExecuteBackGroundTask(async cancellationToken => {
                // The entry is matched on both IDm and Cid of the selected card, because the
                // response carries a card list.
                var userInfoStatus =
                    (await fenranorDeleteService.CheckQuitRefundUserStatusAsync(SelectedFenranorCardIDm, SelectedFenranorCardCid))
                    .CardList.FirstOrDefault(
                        c => c.IDm == SelectedFenranorCardIDm 
                            && c.Cid == SelectedFenranorCardCid
                    )?.UserInfoStatus;
                    
                if (userInfoStatus == null)  {
                    Logger.Debug("required value UserInfoStatus is null");
                }

                return userInfoStatus.HasGreenTicketExchange == true ||
                    userInfoStatus.HasGreenTicketPresent == true ||
                    userInfoStatus.HasSFSettlementInfo == true ||
                    userInfoStatus.HasFenranorPocket == true;
            }, "");

            // True means at least one pending item exists: a green ticket exchange, a green ticket
            // present, SF settlement info or a pocket. It leads to the unprocessed-procedure
            // confirmation. False leads to the deletion guide through the callback named
            // "Failured".
            if (isSuccess) {
                RegisterCallBack(CheckQuitRefundUserStatusCompletedCallback, nameof(GoQuitFenranorCardImpl));
                return;
            }

            RegisterCallBack(CheckQuitRefundUserStatusFailuredCallback, nameof(GoQuitFenranorCardImpl));
        }
     
        private void CheckQuitRefundUserStatusCompletedCallback() {
            Transition<FenranorCardUnprocessedProcedureConfirmViewModel>();
        }

        private void CheckQuitRefundUserStatusFailuredCallback() {
            Transition<FenranorCardDeleteProcedureGuideViewModel>();
        }

        #endregion
        
        #region FenranorIdCopy

        public Interaction<Unit, Unit> FenranorIdCopySuccess { get; }
        public ReactiveCommand<Unit, Unit> FenranorText_Click { get; private set; }

        /// <summary>
        /// The success interaction runs only after the clipboard write completes. An exception from
        /// SetTextAsync skips it.
        /// </summary>
        async Task FenranorIdCopyImpl() {

            //ここでコピー処理
            await Clipboard.SetTextAsync(FenranorNumber);
            await FenranorIdCopySuccess.Handle(Unit.Default);
        }

        #endregion
        
        #region FenranorIDIdCopy
        
        public Interaction<Unit, Unit> FenranorIdentificationIDCopySuccess { get; }
        public ReactiveCommand<Unit, Unit> FenranorIdentificationIDText_Click { get; private set; }
        
        /// <summary>
        /// Copies FenranorID, whereas FenranorIdCopyImpl copies FenranorNumber.
        /// </summary>
        async Task FenranorIdentificationIDCopyImpl() {

            //ここでコピー処理
            await Clipboard.SetTextAsync(FenranorID);
            await FenranorIdentificationIDCopySuccess.Handle(Unit.Default);
        }
        
        #endregion

        #region Util

        private Task GoFenranorMain()
        {
           Transition<FenranorMainParentViewModel>();
           return Task.CompletedTask;
        }
        
        /// <summary>
        /// Formats the transit balance of the card with this Cid. If there is no such card, or the
        /// balance text is null or empty, the result is an empty string. Example: a balance of
        /// 12345 becomes "12,345円" where the current culture groups digits with commas. The text
        /// must parse as an Int64.
        /// </summary>
        private String GetCardProperty(String cid)
        {
           var result = _appStateService.FenranorPassProperties
               .FirstOrDefault(cardProperty => cardProperty.Cid == cid)?.TransitBalance.ToString();
           if (result == null) result = "";
           if (!String.IsNullOrEmpty(result))
               return Convert.ToInt64(result).ToString("#,0") + "円";

           return string.Empty;
        }
        
        private bool GetUserInfoCreditCardStatus(String cid)
        {
            // A missing card, user info or status counts as not registered.
            return _appStateService.CardList.FirstOrDefault(card =>
               card.Cid == cid)?.UserInfo?.Status?.CreditCardRegistered ?? false;
        }

        // (FenranorCardID)カードフェイスキャンペー名を取得する関数
        private String GetCardFaceDisplayCampaignCode(String cid)
        {
            // Falls back to "NORMAL" when the card, its face info or the display code is missing.
            var result =
                _appStateService.CardList.FirstOrDefault(card => card.Cid == cid)?.CardFaceInfo?.DisplayCampaignCode;
            if (result != null)
                return result;
            return "NORMAL";
        }
        #endregion
        
     
        #region CardFaceInfoDatas
        
        #region 氏名(CardFaceInfoDatasModel)
        /// <summary>
        /// A null result from the replacement becomes an empty string.
        /// </summary>
        private String getFenranorNameText(GetFenranorCardInfoResponse.Card c)
        {
            return TextUtil.ReplaceBackSlashToYen(
                c?.UserInfo?.Group?.FenranorCardName) ?? "";
        }
        #endregion
        
        #region FenranorDesignTitle(CardFaceInfoDatasModel)
        private String getDisplayCampaignName(GetFenranorCardInfoResponse.Card c)
        {
            return c?.CardFaceInfo?.DisplayCampaignName ?? "";
        }
        #endregion
        
        #region FenranorIdentificationID(CardFaceInfoDatasModel)
        /// <summary>
        /// A null card gives an empty string. A card without UserInfo passes null to the
        /// replacement.
        /// </summary>
        private string getIdentificationId(GetFenranorCardInfoResponse.Card c)
        {
            if (c == null) return "";
            return TextUtil.ReplaceBackSlashToYen(c.UserInfo?.Personal?.FenranorIdentificationID);
        }
        #endregion
        
        #region FenranorNumber(CardFaceInfoDatasModel)
        /// <summary>
        /// A null card gives an empty string, but a card without UserInfo returns null.
        /// </summary>
        private String getFenranorCardID(GetFenranorCardInfoResponse.Card c)
        {
            if (c == null) return "";
            return c.UserInfo?.FenranorCardID;
            
        }
        #endregion
        
        #region CreditCardNumber(CardFaceInfoDatasModel)
        /// <summary>
        /// Both type and number must be present. The result is the type name, a space and the
        /// number filled with asterisks. Otherwise it is an empty string.
        /// </summary>
        private string getCardNumber(GetFenranorCardInfoResponse.Card c)
        {
            var card = c?.UserInfo?.CreditCard;
            if (card?.CardType == null
                || card?.CardNumber == null)
            {
                return "";
            }

            return $"{card.CardType.ToString()} {card.CardType.GetFilledWithAsteriskCardNumber(card.CardNumber)}";
        }
        #endregion
        
        #region ViewExpressStatus(CardFaceInfoDatasModel)
        /// <summary>
        /// Only an explicit true counts as applied. A null card, user info, status or flag shows
        /// 未申込.
        /// </summary>
        private string getViewExpressStatus(GetFenranorCardInfoResponse.Card c)
        {
            if (c == null
                || c.UserInfo?.Status?.ViewExpressStatus != true)
            {
                return "未申込";
            }

            return "申込み済み";
        }
        #endregion
        
        #region AutoChargeStatus(CardFaceInfoDatasModel)
        /// <summary>
        /// Only an explicit true shows ON. Null at any level shows OFF.
        /// </summary>
        private string getAutoChargeStatus(GetFenranorCardInfoResponse.Card c)
        {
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

        private void GoFenranorCardFaceChange()
        {
            Transition<FenranorDesignChangeViewModel>();
        }

        #endregion
    }
}
