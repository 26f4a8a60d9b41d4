/*
 * Adds banner-driven navigation, banner list rebuilding and charge notifications to the main view
 * model. Each Go…Async flow runs a data fetch through ExecuteBackGroundTask, then registers a
 * screen transition with RegisterCallBack, which in some flows depends on the fetch's result.
 * SummarizeDisplayBannersImpl reads CardList, CurrentIDm, CurrentCid and the app state service,
 * fills _displayBannerInfo under _bannerInfoListLock, and pushes visibility and flip to the UI
 * through SetBannerViewState. Charge and dialog outcomes reach the view through read-only
 * observables over private subjects, and SendChargeResult publishes charge completion on the
 * ReactiveUI MessageBus.
 */
using MFCCommonLibrary;
using MFCCommonLibrary.Models;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKHEV;
using MobileSuicaNGAPI.API.NAKHGR;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Newtonsoft.Json;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.Charge;
using Suica.Model.CommuterTicketInfo;
using Suica.Model.Constants;
using Suica.Model.Extensions;
using Suica.Model.OneShotCreditCard;
using Suica.Model.UseCaseSessionProviders;
using Suica.Model.Utils;
using Suica.ViewModel.ADSC_11;
using static MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using static MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eCardCondition;
using Xamarin.Essentials;
using Suica.Model.SFRefund;

namespace Suica.ViewModel
{
    public partial class SuicaMainViewModel : SettlementThreeDSecureBaseViewModel
    {
        /// <summary>
        /// Event args carrying one boolean, set only through the constructor and read-only to
        /// handlers.
        /// </summary>
        public class RecoveryCompletedEvent : EventArgs
        {
            public bool WasNetPayRecovered { get; private set; }

            public RecoveryCompletedEvent(bool wasNetPayRecovered)
            {
                this.WasNetPayRecovered = wasNetPayRecovered;
            }
        }

        /// <summary>
        /// Holds the texts for a two-button confirmation dialog: title and the left and right
        /// button labels, fixed at construction.
        /// </summary>
        public class RecoveryConfirmDialogModel
        {
            public RecoveryConfirmDialogModel(string title, string leftButtonText, string rightButtonText)
            {
                this.Title = title;
                this.LeftButtonText = leftButtonText;
                this.RightButtonText = rightButtonText;
            }

            public string Title { get; private set; }

            public string LeftButtonText { get; private set; }

            public string RightButtonText { get; private set; }
        }

        /// <summary>
        /// Holds the texts for a one-button dialog: title and button label, fixed at construction.
        /// </summary>
        public class RecoveryShowDialogModel
        {
            public RecoveryShowDialogModel(string title, string buttonText)
            {
                this.Title = title;
                this.ButtonText = buttonText;
            }

            public string Title { get; private set; }

            public string ButtonText { get; private set; }
        }

        /// <summary>
        /// 次年度定期券購入画面へ遷移する
        /// </summary>
        private async Task GoPurchaseReservationCommuterPassAsync()
        {
            // 区間変更予約済みバナータップ時
            if (await this._topMenuSessionProvider
                         .GetCommuterPassStateProvider(false)
                         .ExistsReservationChangeSectionTicket.GetValueOrDefault())
            {
                // When a section-change reservation already exists, the user is asked first
                // through ShowChangeSectionReservationPassDialogInteraction; only a true answer
                // leads on to reloading the pass state, fetching fare info and moving to the
                // confirm-route screen.
                await this.RegisterCallBack(async () =>
                {
                    if (await this.ShowChangeSectionReservationPassDialogInteraction.Handle(Unit.Default))
                    {
                        await this.ExecuteBackGroundTask(async cancellationToken =>
                        {
                            //「次年度定期券購入区分」取得のため、ボタン表示判定APL取得
                            await InitCommuterPassConditionImpl();
                            // The pass menu is reloaded first. Then reservation fare info for the
                            // selected card, matched by CurrentIDm and CurrentCid, is requested.
                            await this._topMenuSessionProvider
                                      .GetReservationCommuterPassService(true)
                                      .GetReservationTicketFareInfo(this.CurrentIDm, this.CurrentCid);
                        }, "");
                        // Registered once the background task completes, without checking the
                        // task's result.
                        this.RegisterCallBack(() =>
                        {
                            this.Transition<ReservationCommuterPassConfirmRouteViewModel>();
                        }, nameof(GoPurchaseReservationCommuterPassAsync));
                    }
                }, nameof(GoPurchaseReservationCommuterPassAsync));
            }
            else
            {
                // With no reservation present, no dialog is shown. The pass state is reloaded and
                // checked before any fare info is fetched.
                await this.RegisterCallBack(async () =>
                {
                    await this.ExecuteBackGroundTask(async cancellationToken =>
                    {
                        // 次年度定期券を購入後は購入アプリを起動する導線としないので処理終了
                        await InitCommuterPassConditionImpl();
                        // Returning here skips the fare info request when the next-year pass is
                        // already confirmed.
                        if (await this._topMenuSessionProvider.GetCommuterPassStateProvider(false).ReservationNewPass.GetValueOrDefault() == eReservationNewPass.IsAlreadyConfirmed)
                        {
                            return;
                        }

                        //「次年度定期券購入区分」取得のため、ボタン表示判定APL取得
                        await this._topMenuSessionProvider
                                  .GetReservationCommuterPassService(true)
                                  .GetReservationTicketFareInfo(this.CurrentIDm, this.CurrentCid);
                    }, "");
                    // The same check is repeated outside the background task, because the return
                    // inside it only leaves that lambda; this return is what keeps the transition
                    // from being registered.
                    if (await this._topMenuSessionProvider.GetCommuterPassStateProvider(false).ReservationNewPass.GetValueOrDefault() == eReservationNewPass.IsAlreadyConfirmed)
                    {
                        return;
                    }

                    this.RegisterCallBack(() =>
                    {
                        this.Transition<ReservationCommuterPassConfirmRouteViewModel>();
                    }, nameof(GoPurchaseReservationCommuterPassAsync));
                }, nameof(GoPurchaseReservationCommuterPassAsync));
            }
        }

        /// <summary>
        /// 再発行確認画面へ遷移する
        /// </summary>
        private async Task GoReissueCommuterPassAsync()
        {
            // Loads the first redelivery data before the confirmation screen; the transition is
            // registered whatever the task reports.
            await ExecuteBackGroundTask(_ => ReceiveFirstRedeliveryAsync());
            this.RegisterCallBack(() =>
            {
                this.Transition<ConfirmRedeliveryCommuterPassViewModel>();
            }, nameof(GoReissueCommuterPassAsync));
        }

        /// <summary>
        /// SF精算画面に遷移する
        /// </summary>
        private async Task GoSfSettlementAsync()
        {
            // Loads the balance info first, then presents the net payment tab from a registered
            // callback.
            await ExecuteBackGroundTask(_ => GetAmountBalanceInfoAsync());
            this.RegisterCallBack(() =>
            {
                PresentNetPaymentTab();
            }, nameof(GoSfSettlementAsync));
        }

        /// <summary>
        /// SF払戻画面に遷移する
        /// </summary>
        private async Task GoSFRefundAsync()
        {
            var viewModel = this._topMenuSessionProvider.GetSFRefundManager(true);

            // Unlike the other flows, the move to SFRefundViewModel happens only when the
            // repay-info task reports success; otherwise the failure is only logged.
            if (await this.ExecuteBackGroundTask(async _ => await viewModel.GetSFRepayObservable(), ""))
            {
                this.RegisterCallBack(() =>
                {
                    Transition<SFRefundViewModel>();
                }, nameof(GoSFRefundAsync));
            }
            else
            {
                Logger.Debug("Failed to get repay info");
            }

        }

        /// <summary>
        /// Rebuilds the banner list for the selected card. Runs off the main thread under
        /// _bannerInfoListLock, so the list is never rebuilt by two calls at once.
        /// BannerNoMsg_Visibility ends as ViewGone (0) when no card has banners, ViewInvisible (1) when
        /// some card has banners but none are shown for this one, and ViewVisible (2) when this card
        /// shows at least one.
        /// </summary>
        private async Task SummarizeDisplayBannersImpl()
        {
            await Task.Run(() =>
            {
                lock (_bannerInfoListLock)
                {
                    _displayBannerInfo.Clear();
                    // Resets to ViewInvisible with no flip before filtering, so stale banners from the
                    // previous card are not left visible while the new list is worked out.
                    SetBannerViewState(ViewInvisible, false);

                    // Checked across every card, not just the selected one. It decides between
                    // ViewInvisible and ViewGone when the selected card ends up showing nothing.
                    var hasAnyBanner = CardList.Any(item => item.BannerList != null && item.BannerList.Count > 0);
                    // The selected card is found by matching both IDm and Cid. A missing card or
                    // an empty banner list leaves nothing to show.
                    var banners = CardList.FirstOrDefault(c => c.IDm == CurrentIDm && c.Cid == CurrentCid)?.BannerList;
                    if (banners == null || !banners.Any())
                    {
                        SetBannerViewState(hasAnyBanner ? ViewInvisible : ViewGone, false);
                        return;
                    }

                    // Card status is looked up by Cid alone, while nega state and card condition
                    // match both IDm and Cid; any missing entry gives null, which fails the check
                    // below.
                    var cardStatus = _appStateService.SuicaCardInfoList.FirstOrDefault(c => c.CardInfo.Cid == CurrentCid)?.CardInfo.CardStatus;
                    var negaState = _appStateService.SuicaPassProperties.FirstOrDefault(c => c.IDm == CurrentIDm && c.Cid == CurrentCid)?.NegaState;
                    var cardCondition = CardList.FirstOrDefault(c => c.IDm == CurrentIDm && c.Cid == CurrentCid)?.CardCondition;

                    // Banners appear only for an active, available card whose nega state is
                    // explicitly false. For example, an active, available card with nega state
                    // true gives ViewInvisible when some other card has banners.
                    if (!(cardStatus == MfCardStatus.STATUS_ACTIVE && cardCondition == eCardCondition.available && negaState == false))
                    {
                        SetBannerViewState(hasAnyBanner ? ViewInvisible : ViewGone, false);
                        return;
                    }

                    // Each banner gets its default title set in place and is then sorted ascending
                    // by Order. Both steps are deferred until LimitBannerDisplayByGroup enumerates
                    // the sequence, still inside the lock.
                    var orderedBanners = banners.Select(b =>
                    {
                        BannerExtensions.SetBannerDefaultTitle(b);
                        return b;
                    })?.OrderBy(s => s.Order);
                    if (orderedBanners == null)
                    {
                        SetBannerViewState(hasAnyBanner ? ViewInvisible : ViewGone, false);
                        return;
                    }

                    // LimitBannerDisplayByGroup decides which ordered banners are kept; each kept
                    // one is added as a BannerButton entry.
                    foreach (var banner in BannerExtensions.LimitBannerDisplayByGroup(orderedBanners))
                    {
                        _displayBannerInfo.Add(new BannerInfo(banner, BannerButtonType.BannerButton));
                    }

                    // Flip is turned on only when more than one banner is shown. For example,
                    // three shown banners give ViewVisible with flip, one gives ViewVisible without
                    // flip, and none falls back to ViewInvisible or ViewGone.
                    SetBannerViewState(_displayBannerInfo.Any() ? ViewVisible : hasAnyBanner ? ViewInvisible : ViewGone, _displayBannerInfo.Count > 1);
                }
            });
        }

        /// <summary>
        /// Called from the Task.Run worker, so visibility and flip are assigned together on the
        /// main thread. The call returns without waiting for the assignment.
        /// </summary>
        private void SetBannerViewState(int visibility, bool isFlip)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                BannerNoMsg_Visibility = visibility;
                IsBannerNeedFlip = isFlip;
            });
        }

        /// <summary>
        /// Resets the one-shot credit card info, then loads the pass menu for the selected card in
        /// a background task and returns that task's result. GoPurchaseReservationCommuterPassAsync
        /// calls it from inside its own background task.
        /// </summary>
        private async Task<bool> InitCommuterPassConditionImpl()
        {
            var service = this._topMenuSessionProvider
                              .GetCommuterPassStateProvider(true);

            this._oneShotCreditCardService.InitCreditCardInfo();

            return await this.ExecuteBackGroundTask(
                async cancellationToken => await service.GetPassMenuObservable(CurrentIDm, CurrentCid), "");
        }

        /// <summary>
        /// Fetches the green ticket condition. Only a response whose header WebApiUtil.Succeeded
        /// accepts is stored in _greenTicketViewParam, and the lambda returns true only in that
        /// case.
        /// </summary>
        private async Task<bool> InitGreenTicketConditionAndInfo()
        {
            var service = this._topMenuSessionProvider.GetFavoriteGreenSectionManager(true);
            return await this.ExecuteBackGroundTask(async cancellationToken =>
            {
                var response = await service.GetGreenTicketConditionObservable();
                if (WebApiUtil.Succeeded(response?.Header))
                {
                    _greenTicketViewParam.SetCheckGreenConditionResponse(response);
                    return true;
                }
                else
                {
                    Logger.Debug("Failed to get green Info");
                    return false;
                }
            }, "");
        }

        /// <summary>
        /// The subjects are exposed through AsObservable, so subscribers can listen but cannot push
        /// values.
        /// </summary>
        public IObservable<Unit> ChargeFailedObservable { get { return this._chargeFailedSubject.AsObservable(); } }

        public IObservable<Unit> ChargeSuccededObservable
        {
            get { return this._chargeSuccededSubject.AsObservable(); }
        }

        #region Public Commands

        public ReactiveCommand<Unit, Unit> Cmd_ExecuteCharge { get; }

        #endregion Public Commands

        #region public Properties

        public bool IsShowChargeProgress { get; set; }

        #endregion

        #region Private Methods

        private async Task ExecuteCheckMode()
        {
            var chargeService = this._chargeSessionProvider.GetChargeService();
            await chargeService.ExecuteCheckMode(null);
        }

        /// <summary>
        /// Publishes two messages on the global ReactiveUI MessageBus with no contract: one
        /// carrying the charge result entity, and one reporting the CompleteChoudoCharge recharge
        /// result. Any listener for either message type receives it.
        /// </summary>
        private void SendChargeResult(ChargeResultEntity entity)
        {
            ReactiveUI.MessageBus.Current.SendMessage(new ChargeCompletedEventArgs(entity), null);
            ReactiveUI.MessageBus.Current.SendMessage(new RechargeEventArgs(RechargeResult.CompleteChoudoCharge), null);
        }

        #endregion Private Methods

        #region Public Command

        public ReactiveCommand<Unit,Unit> Cmd_HistoryButton_Click { get; }
        public ReactiveCommand<Unit,Unit> Cmd_TicketListAdapter_ItemClick { get; }
        /// <summary>
        /// Returns the stored observable directly, unlike the neighbouring properties, which wrap
        /// subjects with AsObservable.
        /// </summary>
        public IObservable<Unit> ShowCommuterTicketObservable { get { return _showCommuterTicketObservable; } }

        public IObservable<Unit> ShowGreenTicketDialogObservable
        {
            get { return this._showGreenTicketDialogSubject.AsObservable(); }
        }

        public IObservable<Unit> ShowCommuterPassDialogObservable
        {
            get { return this._showCommuterPassDialogSubject.AsObservable(); }
        }
        #endregion Public Command

        #region Public Method

        #endregion Public Method
    }
}
