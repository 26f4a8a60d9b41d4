/*
 * Backs the screen shown after a net payment finishes, filling its amount, shop, date, balance and
 * notice fields from the settlement result in the net payment service. The result is looked up
 * again on every property read, by matching each card's settlement ID against the service's
 * selected key. The display type (A, B or C) comes from the return URL and the result's
 * transaction flag, and it drives the footer button texts and what the bottom button does. The
 * bottom button may open the return URL and restart, restart from the splash screen, or refetch
 * settlement info and refresh card data before returning to the net payment top.
 */
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.LaunchApplication;
using Suica.Model.MemberStoreService;
using Suica.Model.NetPayment;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_Main;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using System.Reactive.Disposables;

namespace Suica.ViewModel.ADSC_10
{
    public class NetPaymentPaymentCompleteViewModel : SuicaBaseViewModel
    {

        #region NetPaymentPaymentCompleteViewModelのメンバー
        /// <summary>
        /// Read by most properties, so it is assigned first in the constructor, before the Price
        /// seeding that already reads SSSResultProcessCard.
        /// </summary>
        private readonly INetPaymentService _netPaymentService;
        private readonly IMembershipMenuSelectedSuicaCardService _membershipMenuSelectedSuicaCardService;
        private readonly IMainViewModelParam _mainViewModelParam;
        private readonly ILaunchAppService _launchAppService;
        private readonly IMemberStoreService _memberStoreService;
        /// <summary>
        /// 選択された端末の端末識別ID
        /// </summary>
        private readonly ObservableAsPropertyHelper<String?> _selectedSuicaCardIDm;
        /// <summary>
        /// 選択された端末のタッチサインID
        /// </summary>
        private readonly ObservableAsPropertyHelper<String?> _selectedSuicaCardCid;
        /// <summary>
        /// Picked by getDisplayType: TypeA when there is no return URL, TypeB when the transaction
        /// flag is NonDisplay, otherwise TypeC.
        /// </summary>
        private enum eDisplayType
        {
            TypeA,
            TypeB,
            TypeC
        };
        #endregion
        #region NetPaymentPaymentCompleteViewModelのコンストラクタ
        public NetPaymentPaymentCompleteViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, 
            INetPaymentService netPaymentService, 
            IMembershipMenuSelectedSuicaCardService membershipMenuSelectedSuicaCardService,
            ILaunchAppService launchAppService,
            IMemberStoreService memberStoreService,
            IMainViewModelParam mainViewModelParam)
            : base(backgroundTaskService, appStateService, null)
        {
            _netPaymentService = netPaymentService;
            _mainViewModelParam = mainViewModelParam;
            _membershipMenuSelectedSuicaCardService = membershipMenuSelectedSuicaCardService;
            _launchAppService = launchAppService;
            _memberStoreService = memberStoreService;

            // Seeds the service's Price with the matched settlement amount, or 0 when no result
            // matches, so Price and NetPaymentBalanceAfterPayment read it back later.
            _netPaymentService.Price.OnNext(SSSResultProcessCard?.SfSettlementCompleteInfo?.Amount ?? 0);

            TransitionMainView = CreateMSAsyncCommand(TransitionMainViewImpl);

            FooterTopButtonClickCommand = CreateMSCommand(FooterTopButtonClickCommandoImpl);
            FooterBottomButtonClickCommand = CreateMSAsyncCommand(FooterBottomButtonClickCommandImpl);

            // ToProperty keeps both card identifiers in step with the selection service, and
            // DisposeWith ends the subscriptions when the view model's dispose bag is disposed.
            _selectedSuicaCardIDm = _membershipMenuSelectedSuicaCardService.SelectedSuicaIDm.ToProperty(this, x => x.SelectedSuicaCardIDm).DisposeWith(_disposeBag);
            _selectedSuicaCardCid = _membershipMenuSelectedSuicaCardService.SelectedSuicaCid.ToProperty(this, x => x.SelectedSuicaCardCid).DisposeWith(_disposeBag);
        }
        #endregion
        /// <summary>
        /// モデルの取得
        /// SSSResultProcessCardList（お買物の決済結果通知データ）からSelectedItemIndexKeyと決済IDが一致する要素を返却
        /// </summary>

        #region SSSResultProcessCard（モデルの取得の配列）
        public MobileSuicaNGAPI.API.NACMSB.CheckSSSResultProcessResponse.Card? SSSResultProcessCard
        {
            // Recomputed on each read: a null list or no matching SettlementID gives null, and
            // with duplicate IDs the first match wins; an unset key is null and never equals a
            // string.
            get => this._netPaymentService.SSSResultProcessCardList?.FirstOrDefault(i => i.SfSettlementCompleteInfo.SettlementID.ToString() == SelectedItemIndexKey);
        }
        #endregion
        /// <summary>
        /// モデルの取得
        /// _netPaymentService.SelectedItemIndexKeyの値を返却
        /// </summary>

        #region SelectedItemIndexKey（モデルの取得の配列）
        public string? SelectedItemIndexKey
        {
            get
            {
                // When the service holds no key, TryGetValue leaves key null, so the result lookup
                // finds nothing.
                this._netPaymentService.SelectedItemIndexKey.TryGetValue(out var key);
                return key;
            }
        }
        #endregion
        /// <summary>
        /// モデルの取得
        /// _netPaymentService.TransitBalanceの値をDecimal型で返します
        /// </summary>

        #region TransitBalance（モデルの取得の配列）
        public Decimal TransitBalance
        {
            get {
                // When no balance has been set, TryGetValue leaves 0, so the balance after payment
                // becomes minus the price.
                this._netPaymentService.TransitBalance.TryGetValue(out var balance);
                return balance;
            }
        }
        #endregion
        /// <summary>
        /// モデルの取得
        /// SSSResultProcessCard（SSSResultProcessCard））がnullの場合はnullを返却
        /// 上記条件でいずれも満たさない場合はServiceNameの返却
        /// </summary>
        /// <return>string?</return>

        #region ServiceName(iAPIのタイトル名)
        public string? ServiceName
        {
            get => SSSResultProcessCard?.SfSettlementCompleteInfo?.ServiceName;
        }
        #endregion
        /// <summary>
        /// モデルの取得
        /// SSSResultProcessCard（SSSResultProcessCard）がnullの場合はnullを返却
        /// 上記条件でいずれも満たさない場合はShopNameの返却
        /// </summary>
        /// <return>string?</return>

        #region UseShopName(iAPIのタイトル名)
        public string? UseShopName
        {
            get => SSSResultProcessCard?.SfSettlementCompleteInfo?.ShopName;
        }
        #endregion
        /// <summary>
        /// モデルの取得
        /// TransitBalance（TransitBalance）と
        /// Price（Price）の差分を返却
        /// </summary>
        /// <return>decimal</return>

        #region NetPaymentBalanceAfterPayment（NetPaymentBalanceAfterPayment)
        public decimal NetPaymentBalanceAfterPayment
        {
            // Worked example: a balance of 1000 and a price of 300 give 700.
            get => TransitBalance - Price;
        }
        #endregion
        /// <summary>
        /// モデルの取得
        /// CompleteDate（CompleteDate）がnullの場合はnullを返却
        /// 上記条件でいずれも満たさない場合はCompleteDateの返却
        /// </summary>
        /// <return>CompleteDate始発日時yyyy/MM/dd HH:mm</return>

        #region NetPaymentPaymentCompletedDate(ご利用日時)
        public string? NetPaymentPaymentCompletedDate
        {
            // Null when there is no result or no date; otherwise the value is formatted with
            // minutes and no seconds.
            get => (SSSResultProcessCard?.SfSettlementCompleteInfo?.CompleteDate == null) ? null : $"{SSSResultProcessCard.SfSettlementCompleteInfo.CompleteDate.Value.ToString("yyyy/MM/dd HH:mm")}";
        }
        #endregion
        /// <summary>
        /// モデルの取得
        /// SSSResultProcessCard（SSSResultProcessCard）がnullの場合はnullを返却
        /// 上記条件でいずれも満たさない場合はAddInfoの返却
        /// </summary>
        /// <return>string?</return>

        #region AddInfo
        public string? AddInfo
        {
            get => SSSResultProcessCard?.SfSettlementCompleteInfo?.AddInfo;
        }
        #endregion
        /// <summary>
        /// 付加情報
        /// AddInfoがnullまたは空文字ではない場合はtrueを返却
        /// 上記条件でいずれも満たさない場合はfalseの返却
        /// </summary>
        /// <return>bool</return>

        #region ご案内表示の判定
        public Boolean AddInfoVisibility
        {
            // Null and "" both hide the notice.
            get => (string.IsNullOrEmpty(AddInfo)) ? false : true;
        }
        #endregion
        /// <summary>
        /// 上部ボタンの表示
        /// getDisplayTypeがTypeCの場合はtrueを返却
        /// 上記条件でいずれも満たさない場合はfalseの返却
        /// </summary>
        /// <return>bool</return>

        #region 上部ボタンの表示
        public Boolean IsTopButtonDisplay
        {
            get
            {
                // Only TypeC has a top button, which goes to card registration.
                if (getDisplayType() == eDisplayType.TypeC)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion
        /// <summary>
        /// モデルの取得
        /// SSSResultProcessCard（SSSResultProcessCard）がnullの場合はnullを返却
        /// 上記条件でいずれも満たさない場合はReturnUrlの返却
        /// </summary>
        /// <return>string?</return>

        #region 返却先のURL
        public string? ReturnUrl
        {
            get => SSSResultProcessCard?.SfSettlementCompleteInfo?.ReturnUrl;
        }
        #endregion
        /// <summary>
        /// モデルの取得
        /// _netPaymentService.Priceの値を返却
        /// </summary>
        /// <return>decimal</return>

        #region 支払い額
        public decimal Price
        {
            get
            {
                // Same read pattern as TransitBalance: 0 if the service holds no price.
                this._netPaymentService.Price.TryGetValue(out var price);
                return price;
            }
        }
        #endregion
        /// <summary>
        /// TopButtonText
        /// 上部ボタンのテキスト
        /// getDisplayTypeがTypeCの場合はネット決済カードに設定するを返却
        /// 上記条件でいずれも満たさない場合は""の返却
        /// </summary>
        /// <return>string</return>

        #region 上部ボタンの表示の判定(判定)
        public string TopButtonText
        {
            get
            {
                if (getDisplayType() == eDisplayType.TypeC)
                {
                    return "ネット決済カードに設定する";
                }
                return "";
            }
        }
        #endregion
        /// <summary>
        /// BottomButtonText
        /// 下部ボタンのテキスト
        ///     getDisplayTypeがTypeCの場合は設定せずに終了するを返却
        ///     getDisplayTypeがTypeBの場合はOK（購入サイトへ）を返却
        ///     上記条件でいずれも満たさない場合はOKの返却
        /// </summary>
        /// <return>string</return>

        #region 下部ボタンの表示の判定(判定)
        public string BottomButtonText
        {
            get
            {
                // getDisplayType runs again for each check, so the card lookup can run twice in
                // one read.
                if (getDisplayType() == eDisplayType.TypeC)
                {
                    // 設定しない場合
                    return "設定せずに終了する";
                }
                else if (getDisplayType() == eDisplayType.TypeB)
                {
                    // 購入先サイトへ遷移する場合
                    return "OK（購入サイトへ）";
                }
                return "OK";
            }
        }
        #endregion

        public ReactiveCommand<Unit, Unit> TransitionMainView { get; }

        private async Task TransitionMainViewImpl()
        {
            // Set before GoMainImpl so the main view opens on its top display.
            _mainViewModelParam.MainViewDisplayType = MainViewDisplayType.Top;
            await GoMainImpl();
        }


        #region 選択された端末の端末識別ID(Viewへデータを移動する用にGetで返却)
        public String? SelectedSuicaCardIDm
        {
            get => this._selectedSuicaCardIDm.Value;
        }
        #endregion
        /// <summary>
        /// 選択された端末のタッチサインID(Viewへデータを移動する用にGetで返却)
        /// </summary>
        /// <return>string?</return>

        #region 選択された端末のタッチサインID(Viewへデータを移動する用にGetで返却)
        public String? SelectedSuicaCardCid
        {
            get => this._selectedSuicaCardCid.Value;
        }
        #endregion
        /// <summary>
        /// 上部ボタンの押下（コマンド）
        /// ネット決済カード設定画面へ遷移する
        /// </summary>

        #region  上部ボタンの押下
        public ReactiveCommand<Unit, Unit> FooterTopButtonClickCommand { get; private set; }
        #endregion
        /// <summary>
        /// 下部ボタンの押下（コマンド）
        /// </summary>

        #region 下部ボタンの押下
        public ReactiveCommand<Unit, Unit> FooterBottomButtonClickCommand { get; private set; }
        #endregion
        #region WebViewを開くイベント
        public ReactiveCommand<Unit, Unit> LinkButton_Click { get; }

        public IObservable<Unit> GetSfSettlementInfoErrorObservable => _getSfSettlementInfoErrorSubject.AsObservable();
        private Subject<Unit> _getSfSettlementInfoErrorSubject = new();
        public Interaction<string, Unit> WebUrlInteraction { get; } = new();
        #endregion
        void FooterTopButtonClickCommandoImpl()
        {
            // Only reachable from the TypeC top button; it moves to the card registration screen.
            this.Transition<NetPaymentPaymentCompleteRegisterCardViewModel>();

        }
        /// <summary>
        /// 下部ボタンの押下（コマンド）
        /// getDisplayTypeがTypeBの場合は返却先のURLを開いてから起動画面へ遷移
        /// 起動画面IDがOrderCompleteSettlementの場合は起動画面へ遷移
        /// 上記条件でいずれも満たさない場合は決済情報を取得し、
        /// 成功時はカード情報を更新してネット決済トップへ戻り、失敗時はエラーを通知
        /// </summary>

        #region  下部ボタンの押下（コマンド）
        async Task FooterBottomButtonClickCommandImpl()
        {
            // The display type is checked before the screen ID, so a TypeB result opens its return
            // URL even when the app started on OrderCompleteSettlement.
            if (getDisplayType() == eDisplayType.TypeB)
            {

                _launchAppService.ClearLaunchViewParam();
                // The launch parameters and query are cleared so that GoSplash starts again
                // without the launch that opened this screen.
                _launchAppService.LunchParameterQuery = "";

                // ReturnUrl is non-empty here, because an empty URL would have given TypeA;
                // GoSplash waits until the view's handler finishes.
                await WebUrlInteraction.Handle(ReturnUrl!);

                await GoSplash();
            }
            else if (getScreenID() == eScreenID.OrderCompleteSettlement)
            {
                _launchAppService.ClearLaunchViewParam();
                _launchAppService.LunchParameterQuery = "";
                await GoSplash();
            }
            else
            {
                // GetSfSettlementInfoAsync runs as a background task; a null result counts as a
                // failure in the check below.
                var executeResult = await this.ExecuteBackGroundTask<MobileSuicaNGAPI.API.NASPSE.GetSfSettlementInfoResponse>(GetSfSettlementInfoAsync);

                if (WebApiUtil.Succeeded(executeResult?.Header))
                {
                    // The card data is reread from the chip before returning, so the net payment
                    // top shows fresh values.
                    await this.ExecuteBackGroundTask(UpdateSuicaCardInfoAsync);

                    Transition(PopStackKeys.ReturnNetPaymentTop);
                }
                else
                {
                    Logger.Debug("failed to get sfSettlementInfo");
                    // On failure the screen does not move; the view subscribed to
                    // GetSfSettlementInfoErrorObservable has to show the error.
                    _getSfSettlementInfoErrorSubject.OnNext(Unit.Default);
                }
            }
        }

        #endregion
        /// <summary>
        /// 起動画面IDを取得する
        /// アップデート中の場合はアップデートキャンセル時の画面IDを返却
        /// </summary>
        /// <return>画面IDが取得できない場合はnull</return>

        #region LaunchAppServiceのCurrentLaunchAppの判定
        private eScreenID? getScreenID()
        {
            var screenID = _launchAppService.LaunchViewParam.StartUpID;
            // During an update move, the screen to use after a cancelled update stands in for the
            // startup screen.
            if (screenID == eScreenID.UpdateMoving)
            {
                screenID = _launchAppService.LaunchViewParam.ScreenWhenUpdateCancelled;
            }
            return screenID;
        }
        #endregion
        /// <summary>
        /// モデルの取得
        /// ReturnUrlがnullまたは空文字の場合はTypeAを返却
        /// SfSettlementCompleteInfo.CreateTransactionIDがNewの場合はTypeBを返却
        /// 上記条件でいずれも満たさない場合TypeCを返却
        /// </summary>
        /// <return>TypeA｜TypeB｜TypeC</return>

        #region getDisplayType(決済成功メッセージの表示タイプ)の判定
        private eDisplayType getDisplayType()
        {
            // Because ReturnUrl is null when no result matches, a missing result also gives TypeA.
            if (string.IsNullOrEmpty(ReturnUrl))
            {
                return eDisplayType.TypeA;
            }
            else if (SSSResultProcessCard.SfSettlementCompleteInfo.CreateTransactionID == MobileSuicaNGAPI.API.NACMSB.CheckSSSResultProcessResponse.eCreateTransactionID.NonDisplay)
            {
                return eDisplayType.TypeB;
            }
            else
            {
                return eDisplayType.TypeC;
            }
        }
        #endregion

        private async Task<MobileSuicaNGAPI.API.NASPSE.GetSfSettlementInfoResponse> GetSfSettlementInfoAsync(System.Threading.CancellationToken cancellationToken)
        {
            // The card is built from the current IDm and Cid selection at the time the command
            // runs.
            NetPaymentCard selectCard = new NetPaymentCard{ Cid = SelectedSuicaCardCid, IDm = SelectedSuicaCardIDm};
            return await _netPaymentService.GetSfSettlementInfoAsync(selectCard);
        }

        private async Task UpdateSuicaCardInfoAsync(System.Threading.CancellationToken token)
        {
            // isReadChip true makes the app state service read the card info again through the
            // chip.
            await _appStateService.GetSuicaCardInfoAsync(isReadChip: true);
        }
    }
}
