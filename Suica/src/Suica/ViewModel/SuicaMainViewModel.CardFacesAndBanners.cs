/*
 * Builds one card-face entry for each Suica card that is neither deleted nor lost, then restores
 * which card is selected and drives the ticket panels, status button and status banner shown for
 * the card at a given position. It also routes a banner tap to the flow matching the banner's
 * notice contents. Card data is joined by Cid across CardList, SuicaPassProperties and the app
 * state service's lists. The position-based methods read SuicaCardFaceInfoList by index, so they
 * only see current data after UpdateSuicaCardFaceInfoImpl has rebuilt the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using DynamicData;
using MFCCommonLibrary.Models;
using MobileSuicaNGAPI;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.Constants;
using Newtonsoft.Json;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.CommuterTicketInfo;
using Suica.Model.Notifications;
using Suica.Model.Utils;
using Suica.ViewModel.ADSC_Main;

namespace Suica.ViewModel{
    public partial class SuicaMainViewModel : SettlementThreeDSecureBaseViewModel
    {
        /// <summary>
        /// Rebuilds the card-face list from scratch, then re-points the selection and announces the
        /// update on _suicaCardFaceInfoUpdatedObservable so subscribers refresh after the selection
        /// is set.
        /// </summary>
        private void UpdateSuicaCardFaceInfoImpl(){
            // The clear and refill run under _cardListLock so other users of the same lock never
            // see a half-built list.
            lock(_cardListLock){
                _suicaCardFaceInfoList.Clear();
                foreach(GetSuicaCardInfoResponse.Card card in CardList){
                    GetSuicaCardInfoResponse.eUnfinishedState unfinishedState = card.UnfinishedState?? default;
                    GetSuicaCardInfoResponse.eCardCondition cardCondition = card.CardCondition?? default;
                    // A card with no matching pass property shows a balance of 0. The nullable
                    // cast lets the missing case fall through to that default.
                    int suicaPoint = (int?)SuicaPassProperties.FirstOrDefault(spp => spp.Cid == card.Cid)?.TransitBalance ?? 0;
                    string iccCartUnsetGreenSale = _appStateService.SuicaPassProperties.FirstOrDefault(property => property.Cid == card.Cid)?.GreenSaleInfo;
                    MobileSuicaNGAPI.Constants.eCreditCardType? creditCardType = card.UserInfo?.CreditCard?.CardType;
                    // A masked number is built only when both the number and the card type are
                    // present. For example, number "1234" with a known type becomes "**** 1234",
                    // and a missing type gives null.
                    string cardNumber = !string.IsNullOrEmpty(card.UserInfo?.CreditCard?.CardNumber) && card.UserInfo?.CreditCard?.CardType != null ? "**** "+ card.UserInfo.CreditCard.CardNumber : null;
                    // A card missing from SuicaCardInfoList counts as active, so it still gets a
                    // face.
                    var cancelStatus = _appStateService.SuicaCardInfoList.FirstOrDefault(status => status.CardInfo.Cid == card.Cid)?.CardInfo.CardStatus ?? MfCardStatus.STATUS_ACTIVE;
                    bool isNegaState = _appStateService.SuicaPassProperties.FirstOrDefault(property => property.Cid == card.Cid)?.NegaState ?? false;

                    bool isDefault = false;
                    // The main card is the one whose CardInfo sits at CardPosition 0. With no such
                    // entry, no card is marked as main.
                    var defaultCard = SuicaCardInfoList.FirstOrDefault(sci => sci.CardInfo.CardPosition == 0);
                    if (defaultCard != null)
                    {
                        isDefault = card.Cid == defaultCard.CardInfo.Cid;
                    }
                    string displayCampaignCode = card.CardFaceInfo?.DisplayCampaignCode ?? "";

                    // Deleted and lost cards are dropped here. That makes list positions differ
                    // from CardList positions whenever such cards exist.
                    if (cancelStatus != MfCardStatus.STATUS_DELETED && cancelStatus != MfCardStatus.STATUS_LOST) 
                    {
                        // A missing group name falls back to the fixed Japanese placeholder, and
                        // backslashes in a set name are replaced with yen signs.
                        _suicaCardFaceInfoList.Add(new SuicaCardFaceInfo(cardName: card.UserInfo?.Group?.SuicaCardName?.ReplaceBackSlashToYen() ?? "名称未設定のSuica",
                            chargedBalance: suicaPoint,
                            idm: card.IDm,
                            cid: card.Cid,
                            tickets: card.GetTicketFaces(iccCartUnsetGreenSale),
                            unfinished: unfinishedState,
                            cardCondition: cardCondition,
                            creditCardType: creditCardType,
                            cardStatus: cancelStatus,
                            isNegaState: isNegaState,
                            maskedCardNumber: cardNumber,
                            isMainCard:isDefault,
                            displayCampaignCode: displayCampaignCode));
                    }
                    
                }
            }

            // The previous selection is kept by Cid, not by index, so a card that moved position
            // after the rebuild stays selected.
            var selectedSuicaCardFaceInfo = SuicaCardFaceInfoList.Items.FirstOrDefault(c => c.Cid == CurrentCid);
            if (selectedSuicaCardFaceInfo == null)
            {
                // The current Cid is no longer listed, so selection falls back to the first entry.
                // Its Cid and IDm are pushed to the subjects so the rest of the model follows the
                // new current card.
                var firstCardInfo = SuicaCardFaceInfoList.Items.FirstOrDefault();
                var firstCardIndex = SuicaCardFaceInfoList.Items.IndexOf(firstCardInfo);
                Logger.Debug($"Restore cardIndex:{firstCardIndex}");
                DefaultCardSelectedPosition = firstCardIndex;
                SelectedSuicaCardFacePosition = DefaultCardSelectedPosition;
                if (firstCardInfo != null)
                {
                    Logger.Debug($"currentCard is null. set first card to current, Cid:{firstCardInfo.Cid} IDm:{firstCardInfo.IDm}");
                    CurrentSuicaCardCidSubject.OnNext(firstCardInfo.Cid);
                    CurrentSuicaCardIdmSubject.OnNext(firstCardInfo.IDm);
                }
                else
                {
                    Logger.Debug("SuicaCardFaceInfo has no member.");
                }
            }
            else
            {
                var selecteedSuicaIndex = SuicaCardFaceInfoList.Items.IndexOf(selectedSuicaCardFaceInfo);
                Logger.Debug($"Restore cardIndex:{selecteedSuicaIndex}");
                DefaultCardSelectedPosition = selecteedSuicaIndex;
                SelectedSuicaCardFacePosition = DefaultCardSelectedPosition;
            }
            // This is raised on every rebuild, including when the list ended up empty.
            _suicaCardFaceInfoUpdatedObservable.OnNext(System.Reactive.Unit.Default);
        }
        
        /// <summary>
        /// Fills _currentCardTicketFaces with the tickets of the card at this position and chooses
        /// between the "bought" and "no ticket" panels. It also publishes that card's unfinished
        /// state.
        /// </summary>
        async Task UpdateTicketFaceList(int position)
        {
            // The list is refilled on a worker thread under _ticketFaceListLock. An out-of-range
            // position leaves the list empty.
            await Task.Run(() =>
            {
                lock (_ticketFaceListLock)
                {
                    _currentCardTicketFaces.Clear();
                    // Count() <= position catches positions past the end. For example, 2 cards and
                    // position 2 returns with no tickets.
                    if (SuicaCardFaceInfoList.Items.Count() <= position)
                    {
                        return;
                    }
                    var selectedCardInfo = SuicaCardFaceInfoList.Items.ElementAtOrDefault(position);
                    if (selectedCardInfo == null)
                    {
                        Logger.Debug("selectedCardInfo is null");
                        return;
                    }
                    _currentCardTicketFaces.AddRange(selectedCardInfo.Tickets);
                }
            });
            // The count is read after the await, outside the lock.
            var hasTicket = _currentCardTicketFaces.Any();
            bool alwaysShowing = true;
            var selectedCardInfoShow = SuicaCardFaceInfoList.Items.ElementAtOrDefault(position);
            if (selectedCardInfoShow == null)
            {
                // For a position with no card, both visibilities and
                // CurrentCardPosition_UnfinishedState keep their previous values.
                return;
            }
            // Only an active, normal, non-negative card in normal, sfDownload or
            // useDateRenew state switches to the bought/no-ticket panels; every other case
            // hides both.
            if (selectedCardInfoShow.CardStatus == MfCardStatus.STATUS_ACTIVE && selectedCardInfoShow.CardCondition == GetSuicaCardInfoResponse.eCardCondition.available 
                && !selectedCardInfoShow.IsNegaState)
            {
                if ((selectedCardInfoShow.Unfinished == GetSuicaCardInfoResponse.eUnfinishedState.normal || selectedCardInfoShow.Unfinished == GetSuicaCardInfoResponse.eUnfinishedState.sfDownload ||
                    selectedCardInfoShow.Unfinished == GetSuicaCardInfoResponse.eUnfinishedState.useDateRenew))
                {
                    alwaysShowing = false;
                }
            }

            if (!alwaysShowing)
            {
                // For example, an active, available, non-nega card in sfDownload state with two
                // tickets shows the bought panel and hides the no-ticket panel.
                ClBoughtTicket_Visibility = hasTicket;
                ClNoTicket_Visibility = !hasTicket;
            }
            else
            {
                // 常にチケット情報を表示
                ClBoughtTicket_Visibility = false;
                ClNoTicket_Visibility = false;
            }
            CurrentCardPosition_UnfinishedState = selectedCardInfoShow.Unfinished;
        }
        
        /// <summary>
        /// Shows the card status button only for an active, available, non-nega card whose
        /// unfinished state is exactly normal. This is stricter than the ticket panels, which also
        /// accept sfDownload and useDateRenew. An out-of-range position leaves the button as it
        /// was.
        /// </summary>
        void UpdateButtonVisibility(int position)
        {
            var selectedCardInfo = SuicaCardFaceInfoList.Items.ElementAtOrDefault(position);
            if (selectedCardInfo == null)
            {
                Logger.Debug("selectedCardInfo is null");
                return;
            }

            if (selectedCardInfo.CardStatus == MfCardStatus.STATUS_ACTIVE && selectedCardInfo.CardCondition == GetSuicaCardInfoResponse.eCardCondition.available
            && !selectedCardInfo.IsNegaState && selectedCardInfo.Unfinished == GetSuicaCardInfoResponse.eUnfinishedState.normal)
            {
                BtCardStatus_Visibility = true;
            }
            else
            {
                BtCardStatus_Visibility = false;
            }
        }
        
        
        /// <summary>
        /// Shows the status banner for any active, available, non-nega card, whatever its
        /// unfinished state. An out-of-range position leaves the banner as it was.
        /// </summary>
        void UpdateBannerVisibility(int position)
        {
            var selectedCardInfo = SuicaCardFaceInfoList.Items.ElementAtOrDefault(position);
            if (selectedCardInfo == null)
            {
                Logger.Debug("selectedCardInfo is null");
                return;
            }

            if (selectedCardInfo.CardStatus == MfCardStatus.STATUS_ACTIVE && selectedCardInfo.CardCondition == GetSuicaCardInfoResponse.eCardCondition.available
            && !selectedCardInfo.IsNegaState)
            {
                BannerCardStatus_Visibility = true;
            }
            else
            {
                BannerCardStatus_Visibility = false;
            }
        }
        public ReactiveCommand<Unit, Unit> Cmd_ShowNotificationPopUp { get; }
        public ReactiveCommand<Unit, Unit> Cmd_ModelChangeProcedureContainer_Click { get; private set; }
        private bool _modelChangeProcedureContainer_Visibility;
        public bool ModelChangeProcedureContainer_Visibility {
            get => _modelChangeProcedureContainer_Visibility;
            set => this.RaiseAndSetIfChanged(ref _modelChangeProcedureContainer_Visibility, value);
        }

        private void ModelChangeProcedureContainerTaskImpl()
        {
            // The flag is stored before the transition so it is already set when
            // CardKeepingViewModel runs.
            _preferencesManager.IsModelChangeAnnounceEntering = true;
            Transition<CardKeepingViewModel>();
        }
        
        #region Archive Banner Info
        public ReadOnlyObservableCollection<GetSuicaCardInfoResponse.Banner> BannerList => _appStateService.BannerList;
        public IObservableList<BannerInfo> DisplayBannerInfo { get; }

        private PersonalNoticeDetailEntity _selectedPersonalNotice;
        public PersonalNoticeDetailEntity SelectedPersonalNotice {
            get => _selectedPersonalNotice;
            set => this.RaiseAndSetIfChanged(ref _selectedPersonalNotice, value);
        }

        private int _bannerNoMsg_Visibility;
        public int BannerNoMsg_Visibility 
        {
            get => _bannerNoMsg_Visibility;
            set => this.RaiseAndSetIfChanged(ref _bannerNoMsg_Visibility, value);
        }
       
        private bool _isBannerNeedFlip;
        public bool IsBannerNeedFlip
        {
            get => _isBannerNeedFlip;
            set => this.RaiseAndSetIfChanged(ref _isBannerNeedFlip, value);
        }
        
        private int _selectedBannerItemIndex;
        public int SelectedBannerItemIndex
        {
            get => _selectedBannerItemIndex;
            set => this.RaiseAndSetIfChanged(ref _selectedBannerItemIndex, value);
        }
        public ReactiveCommand<Unit, Unit> Cmd_BannerAdapter_ItemSelected { get; private set; }
       
        /// <summary>
        /// Handles a banner tap. With several banners and no call from a message, it opens the
        /// banner message screen. Otherwise it runs the action of the banner at
        /// SelectedBannerItemIndex.
        /// </summary>
        private async Task ExecuteBannerTaskImpl()
        {
            if (_displayBannerInfo.Count > 1 && !callingFromMessage)
            {
                Transition<BannerMessageViewModel>();
            }
            else
            {
                // SelectedBannerItemIndex must lie within _displayBannerInfo at this point.
                var selectedBanner = _displayBannerInfo[SelectedBannerItemIndex];

                // A null Banner or NoticeContents, or any value not listed below, matches no case,
                // so the tap does nothing.
                switch (selectedBanner.Banner?.NoticeContents)
                {
                    case GetSuicaCardInfoResponse.eNoticeContents.personalNotice:
                        // 各端末ごとに個人宛お知らせの既読処理を行います。
                        if (_preferencesManager.WillShowingPersonalNotice != null
                            && _preferencesManager.WillShowingPersonalNotice.Find(x =>
                            x.Id == selectedBanner.Banner.PersonalNotice.MessageID) == null)
                        {
                            // The notice ID is recorded with false only when it is not already in
                            // the list, and the preferences are saved before moving on. A repeated
                            // tap adds no duplicate.
                            var wsPN = new PersonalNotice(selectedBanner.Banner.PersonalNotice.MessageID.Value, false);
                            _preferencesManager.WillShowingPersonalNotice.Add(wsPN);
                            await _preferencesManager.SavePreferences();
                        }
                        // 個人宛お知らせ用Entityを生成する
                        SelectedPersonalNotice = new PersonalNoticeDetailEntity(selectedBanner.Banner.PersonalNotice);
                        // SelectedPersonalNotice is set before the transition so the detail screen
                        // has the entity to read.
                        Transition<PersonalNoticeDetailViewModel>();
                        break;
                    case GetSuicaCardInfoResponse.eNoticeContents.unfinished:
                        await UnfinishedRecoveryImpl();
                        break;
                    case GetSuicaCardInfoResponse.eNoticeContents.sfDownload:
                        await RequestNextDaySFChargeImpl();
                        break;
                    case GetSuicaCardInfoResponse.eNoticeContents.useDateRenew:
                        await ExecuteRequestUnlock();
                        break;
                    case GetSuicaCardInfoResponse.eNoticeContents.passRefundReservation:
                        await RefundReservedCommuterPassAsync();
                        break;
                    case GetSuicaCardInfoResponse.eNoticeContents.greenRefundReservation:
                        await GoGreenTicketRefundAsync();
                        break;
                    case GetSuicaCardInfoResponse.eNoticeContents.eventRefundReservation:
                        await GoEventTicketRefundAsync();
                        break;
                    case GetSuicaCardInfoResponse.eNoticeContents.sfRepayment:
                        await GoSFRefundAsync();
                        break;
                    case GetSuicaCardInfoResponse.eNoticeContents.quitFeeSetting:
                        await StartQuitFeeSettingAsync();
                        break;
                    // Regular and student pass reservations share one purchase flow.
                    case GetSuicaCardInfoResponse.eNoticeContents.passReservation:
                    case GetSuicaCardInfoResponse.eNoticeContents.studentPassReservation:
                        await GoPurchaseReservationCommuterPassAsync();
                        break;
                    case GetSuicaCardInfoResponse.eNoticeContents.passReissue:
                        await GoReissueCommuterPassAsync();
                        break;
                    case GetSuicaCardInfoResponse.eNoticeContents.subMailAddressRegist:
                        await StartSubMailRegistrationAsync();
                        break;
                    case GetSuicaCardInfoResponse.eNoticeContents.mailAddressConfirm:
                        await ConfirmMailAddressAsync();
                        break;
                    case GetSuicaCardInfoResponse.eNoticeContents.sfSettlement:
                        await GoSfSettlementAsync();
                        break;
                    case GetSuicaCardInfoResponse.eNoticeContents.suicaPocket:
                        // Unlike the other cases, the pocket is opened through
                        // ExecuteBackGroundTask.
                        await ExecuteBackGroundTask(_ => OpenSuicaPocketAsync());
                        break;
                    // Green presents and point exchange share the green ticket receive flow.
                    case GetSuicaCardInfoResponse.eNoticeContents.greenPresent:
                    case GetSuicaCardInfoResponse.eNoticeContents.pointExchange:
                        await GoGreenTicketReceiveAsync();
                        break;
                }
            }
        }
        
        #region 各バナー処理
        
        #region グリーン払い戻し

        bool IsRefund => _isRefund.Value;

        GetSuicaCardInfoResponse.eRefundReservationState? RefundType => _refundType.Value;

        /// <summary>
        /// Each read builds a new pipeline. It maps every Cid emitted on CurrentSuicaCardCidSubject
        /// to that card's green ticket refund reservation state, and emits null when the card or
        /// any link in the chain is missing.
        /// </summary>
        IObservable<GetSuicaCardInfoResponse.eRefundReservationState?> _refundReservationState
        {
            get
            {
                return _appStateService.CurrentSuicaCardCidSubject.Select(cid => _appStateService.CardList.FirstOrDefault(card => card.Cid == cid))
                        .Select(currentCard => currentCard?.GreenTicketInfo?.Condition?.RefundReservationState);
            }
        }
        
        /// <summary>
        /// Registers, under this method's name, a callback that loads green ticket data and opens
        /// the green ticket screen in ticket display mode. Exceptions thrown while registering or
        /// awaiting go to HandleException.
        /// </summary>
        private async Task GoGreenTicketRefundAsync()
        {
            try
            {
                await RegisterCallBack(async () => {
                    await InitGreenTicketConditionAndInfo();
                    _greenTicketViewParam.GreenTicketViewType = GreenTicketDisplayType.DisplayTicket;
                    // 遷移先に応じて変更になるのでここでfalseを代入
                    _appStateService.IsFromSingleBanner = false;
                    Transition<GreenTicketParentViewModel>();
                }, nameof(GoGreenTicketRefundAsync));
                
            }
            catch(Exception error)
            {
                HandleException(error);
            }
        }
        
        /// <summary>
        /// Sets IsFromSingleBanner to true, then picks the refund screen. A bankAccount reservation
        /// goes to the bank account screen, and any other state, null included, goes to the confirm
        /// screen.
        /// </summary>
        private void GreenRefundInfoCompletedCallback()
        {
            // 遷移先に応じて変更になるのでここでtrueを代入
            _appStateService.IsFromSingleBanner = true;
            if (RefundType == GetSuicaCardInfoResponse.eRefundReservationState.bankAccount)
            {
                Transition<RefundGreenTicketByBankAccountViewModel>();
                return;
            }

            Transition<RefundGreenTicketConfirmViewModel>();
        }
        #endregion
        
        /// <summary>
        /// Picks the refund path for a reserved commuter pass from two provider flags, each read
        /// with GetValueOrDefault(1500).
        /// </summary>
        async Task RefundReservedCommuterPassAsync()
        {
            var commuterPassProvider = _topMenuSessionProvider.GetCommuterPassStateProvider(false);
            var existsReservationChangeSectionTicket = await commuterPassProvider.ExistsReservationChangeSectionTicket.GetValueOrDefault(1500);
            var existsReservationSchoolPassModifiable = await commuterPassProvider.ExistsReservationSchoolPassModifiable.GetValueOrDefault(1500);
            // Only the flag pair (true, false) goes to the change-section flow. For example,
            // (true, true) and (false, any) both open the commuter pass main screen.
            if (existsReservationChangeSectionTicket && !existsReservationSchoolPassModifiable)
            {
                // 定新変更画面のみ対象
                await RegisterCallBack(async () => {
                    await ChangeSectionReservationCommuterPassAsync();
                }, nameof(RefundReservedCommuterPassAsync));
            }
            else
            {
                await RegisterCallBack(async () => {
                    await InitCommuterPassConditionImpl();
                    // 遷移先に応じて変更になるのでここでfalseを代入
                    _appStateService.IsFromSingleBanner = false;
                    Transition<CommuterPassMainParentViewModel>();
                }, nameof(RefundReservedCommuterPassAsync));
            }
        }
        
        #region イベント券払い戻し

        #region 改札状態取得キャンセル用
        /// <summary>
        /// Loads the event menu info first and registers the transition to the event ticket screen
        /// only if that load reports success. A failed load stops here.
        /// </summary>
        async Task GoEventTicketRefundAsync()
        {
            var success = await ExecuteBackGroundTask(async cancellationToken => {
                return await _topMenuSessionProvider.GetEventTicketService(false).GetEventMenuInfo();
            },"");
            // A false result means the background task failed, so no callback is registered.
            if (!success) return;
            RegisterCallBack(() => {
                Transition<EventTicketParentViewModel>();
            }, nameof(GoEventTicketRefundAsync));
        }

        bool _transferAccountFlg;

        public bool TransferAccountFlg
        {
            get => _transferAccountFlg;
            set => this.RaiseAndSetIfChanged(ref _transferAccountFlg, value);
        }
        
        /// <summary>
        /// Picks the event ticket refund screen from TransferAccountFlg. When true, the user is
        /// guided to register a bank account; otherwise the refund confirmation opens.
        /// </summary>
        void GetPassRefundInfoCompletedCallback()
        {
            if (TransferAccountFlg)
            {
                Transition<GuideRegisterBankAccountForRefundEventTicketViewModel>();
            }
            else
            {
                Transition<EventTicketConfirmRefundEventTicketViewModel>();
            }
            
        }
        #endregion

        #endregion
        #endregion
        #endregion
    }
}
