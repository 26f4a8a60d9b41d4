/*
 * Backs the detail screen for one unpaid net payment item and its pay and cancel buttons. The item
 * comes from the net payment service's unpaid list: it is the entry whose settlement ID matches
 * the service's selected key. Paying first asks for confirmation. A background task then sends the
 * settlement request and checks the result for the card that the response names. On success it
 * refreshes the Suica card info and stores the result card list back in the service. Each failing
 * step registers a callback that shows an error and returns to the main screen. A completion
 * transition is registered only after the whole task succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Suica.Model.ApplicationStates;
using Suica.Model.LaunchApplication;
using Suica.Model.NetPayment;
using Suica.Model.Services;
using Suica.Debug.Utility;
using MobileSuicaNGAPI;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NASPSE;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Suica.ViewModel.ADSC_10
{
    public class NetPaymentUnPaidDetailViewModel : SuicaBaseViewModel
    {
        private readonly INetPaymentService _netPaymentService;
        private readonly ILaunchAppService _launchAppService;
        /// <summary>
        /// Read-only mirrors of the service's current card CID and IDm streams; each emitted value
        /// updates the matching property and raises its change notification.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _paymentCardCid;
        private readonly ObservableAsPropertyHelper<string> _paymentCardIDm;

        public Interaction<Unit, bool> PaymentConfirm { get; } = new Interaction<Unit, bool>();
        public Interaction<Unit, Unit> PaymentError { get; } = new Interaction<Unit, Unit>();
        /// <summary>
        /// Asked before cancelling; only a true answer leads to any navigation.
        /// </summary>
        public Interaction<Unit, bool> PaymentCancelInteraction = new Interaction<Unit, bool>();

        public NetPaymentUnPaidDetailViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, INetPaymentService netPaymentService, ILaunchAppService launchAppService)
            : base(backgroundTaskService, appStateService, null)
        {
            _netPaymentService = netPaymentService;
            _launchAppService = launchAppService;

            ExecutePayment = CreateMSAsyncCommand(ExecutePayment_ClickImpl, null, null, true, true);
            ChargeCancelButton_Click = CreateMSAsyncCommand(PaymentCancelButton_ClickImpl, null, null, true, true);

            // Disposing through _disposeBag ends this subscription together with the view model's
            // other subscriptions.
            _paymentCardCid = _netPaymentService
                .CurrentNetPaymentCid
                .ToProperty(this, x => x.PaymentCardCid);

            _paymentCardCid.DisposeWith(_disposeBag);

            _paymentCardIDm = _netPaymentService
                .CurrentNetPaymentIDm
                .ToProperty(this, x => x.PaymentCardIDm);

            _paymentCardIDm.DisposeWith(_disposeBag);
        }

        /// <summary>
        /// 決済処理押下コマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> ExecutePayment { get; }

        /// <summary>
        /// 決済取消処理押下コマンド
        /// </summary>
        public ReactiveCommand<Unit, Unit> ChargeCancelButton_Click { get; }

        /// <summary>
        /// SSS決済カードのCID
        /// </summary>
        public string PaymentCardCid => _paymentCardCid.Value;

        /// <summary>
        /// SSS決済カードのID-m
        /// </summary>
        public string PaymentCardIDm => _paymentCardIDm.Value;

        /// <summary>
        /// 未決済情報
        /// </summary>
        public GetSfSettlementInfoResponse.UnpaidList NetPaymentUnpaidItem
        {
            get
            {
                // Recomputed on every read, so every display property below follows whatever the
                // service's list and key hold at that moment.
                var netPaymentUnpaidList = _netPaymentService.NetPaymentUnpaidItem;
                // A null list, a null key or no matching entry all yield null. For example,
                // SettlementID 1234 becomes "1234" and matches only a key of exactly "1234".
                if (null == netPaymentUnpaidList) return null;
                //選択インデックスキーから、選択した未決済情報を取得する
                return netPaymentUnpaidList.FirstOrDefault(i => i.SettlementID.ToString() == SelectedItemIndexKey);
            }
        }

        /// <summary>
        /// 選択インデックスキー文字列
        /// </summary>
        public string SelectedItemIndexKey
        {
            get
            {
                // The success flag is ignored, so this returns whatever the call leaves in value.
                _netPaymentService.SelectedItemIndexKey.TryGetValue(out string value);
                return value;
            }
        }

        /// <summary>
        /// サービス名称
        /// </summary>
        public string ServiceName => NetPaymentUnpaidItem?.ServiceName;

        /// <summary>
        /// 利用支払先名称
        /// </summary>
        public string UseShopName => NetPaymentUnpaidItem?.ShopName;

        /// <summary>
        /// サービス要求ID(支払時に仮入金時に作成したIDを設定)
        /// </summary>
        public string SettlementRequestId => NetPaymentUnpaidItem?.RequestID;

        /// <summary>
        /// 支払期限
        /// </summary>
        public string PaymentDeadline => NetPaymentUnpaidItem?.LimitDate?.ToString("yyyy/MM/dd HH:mm");

        /// <summary>
        /// 付加情報
        /// </summary>
        public string AddInfo => NetPaymentUnpaidItem?.AddInfo;

        /// <summary>
        /// 付加情報 Visibility
        /// </summary>
        public bool AddInfoVisibility => !string.IsNullOrEmpty(NetPaymentUnpaidItem?.AddInfo);

        /// <summary>
        /// 金額
        /// </summary>
        public int Price => NetPaymentUnpaidItem?.Amount ?? 0;

        /// <summary>
        /// 支払情報ID
        /// </summary>
        public int SettlementID => NetPaymentUnpaidItem?.SettlementID ?? 0;

        /// <summary>
        /// Suicaカード残額(決済で使用しないので入力クラスの初期化はしない)
        /// </summary>
        public int SfBalance => 0;

        /// <summary>
        /// 支払ボタン押下
        /// </summary>
        /// <returns></returns>
        private async Task ExecutePayment_ClickImpl()
        {
            // The whole payment runs only when the confirmation interaction answers true; any
            // other answer does nothing.
            if (await PaymentConfirm.Handle(System.Reactive.Unit.Default))
            {
                //仮入金（支払）
                var settlementCards = new SettlementCard()
                {
                    Cid = PaymentCardCid,
                    IDm = PaymentCardIDm,
                    SettlementID = SettlementID,
                    SfBalance = SfBalance,
                };
                // Set inside the background lambda and read after it is awaited, so it records
                // whether the lambda reached its end.
                var paymentSucceeded = false;
                await ExecuteBackGroundTask(async (cancellationToken) =>
                {
                    //処理中パネル表示
                    _isProgressingWithLinkageData = true;
                    // Settles the selected item against the card identified by the mirrored CID
                    // and IDm. The balance sent is always the fixed zero from SfBalance.
                    var response = await _netPaymentService.RequestSfSettlementAsync(settlementCards);
                    // A null response or an unsuccessful header registers the failure callback and
                    // ends the task before any card lookup.
                    if (!WebApiUtil.Succeeded(response?.Header))
                    {
                        Logger.Debug("Failed to RequestSfSettlement");
                        await RegisterCallBack(PaymentFailuredCallback, nameof(ExecutePayment_ClickImpl));
                        return;
                    }

                    //支払い用カードを求める
                    var card = response?.CardList.FirstOrDefault(c => c.Cid == PaymentCardCid && c.IDm == PaymentCardIDm);
                    // Null when no returned card matches both CID and IDm, or when the matched
                    // card has no BusinessID. That ID is then passed to the result check.
                    var settlementID = card?.BusinessID;

                    if (settlementID == null)
                    {
                        Logger.Debug("required value businessID is null");
                        await RegisterCallBack(PaymentFailuredCallback, nameof(ExecutePayment_ClickImpl));
                        return;
                    }

                    //決済状態確認取得を行う
                    var responseResult = await _netPaymentService.CheckSSSResultProcessAsync(PaymentCardIDm, PaymentCardCid, settlementID.Value);
                    // The same failure path is used when the result check does not succeed.
                    if (!WebApiUtil.Succeeded(responseResult?.Header))
                    {
                        Logger.Debug("Failed to RequestSfSettlement");
                        await RegisterCallBack(PaymentFailuredCallback, nameof(ExecutePayment_ClickImpl));
                        return;
                    }
                    // Reached only after both web calls succeed; the early returns above leave the
                    // flag as it was set.
                    _isProgressingWithLinkageData = false;
                    //最新のSuicaカード情報を取得
                    await _appStateService.GetSuicaCardInfoAsync(isReadChip: true);

                    //決済状態確認リストクリア
                    _netPaymentService.SSSResultProcessCardList.Clear();
                    //決済状態確認情報のカードリストを追加
                    _netPaymentService.SSSResultProcessCardList.AddRange(responseResult.CardList);
                    // Set only after the service's result list has been replaced with this
                    // response's cards.
                    paymentSucceeded = true;
                }, "");
                // Registered after the background task has finished, and only when every step
                // succeeded. This call is not awaited, unlike the failure registrations.
                if (paymentSucceeded)
                {
                    RegisterCallBack(PaymentCompletedCallback, nameof(ExecutePayment_ClickImpl));
                }
            }
        }

        /// <summary>
        /// Awaiting the error interaction first means the move to the main screen happens only
        /// after the error has been handled.
        /// </summary>
        private async Task PaymentFailuredCallback()
        {
            await PaymentError.Handle(System.Reactive.Unit.Default);
            await GoMainImpl();
        }

        private void PaymentCompletedCallback()
        {
            // Moves to the payment completion screen; this runs only through the success
            // registration.
            Transition<NetPaymentPaymentCompleteViewModel>();
        }

        private async Task PaymentCancelButton_ClickImpl()
        {
            if (await PaymentCancelInteraction.Handle(System.Reactive.Unit.Default))
            {
                // The checks run in order. A launch that resolves to AccountRestoreMF wins, then
                // the app state's transition-source flag, then the main screen as the default.
                if (this.getScreenID() == eScreenID.AccountRestoreMF)
                {
                    // Clears the launch view parameter and empties the launch query string before
                    // going to the splash screen.
                    _launchAppService.ClearLaunchViewParam();
                    _launchAppService.LunchParameterQuery = "";
                    await GoSplash();
                } else if (_appStateService.ScreenTransitionSource)
                {
                    await GoSuicaManagementTop();
                }
                else
                {
                    await GoMainImpl();
                }
            }
        }

        /// <summary>
        /// Resolves which screen the launch parameters point to. For example, with a StartUpID of
        /// NetPaymentSelection and a ScreenWhenUpdateCancelled of AccountRestoreMF, this returns
        /// AccountRestoreMF. Any other StartUpID is returned as is.
        /// </summary>
        private eScreenID?getScreenID()
        {
            var screenid = _launchAppService.LaunchViewParam.StartUpID;
            if (screenid == eScreenID.NetPaymentSelection)
            {
                screenid = _launchAppService.LaunchViewParam.ScreenWhenUpdateCancelled;
            }
            return screenid;
        }
    }
}
