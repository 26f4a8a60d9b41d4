/*
 * Shows the green ticket held on the current card and offers a way on to buying or viewing green
 * tickets. Each display property is an ObservableAsPropertyHelper fed by WhenAnyValue on
 * CurrentCard, so replacing CurrentCard recomputes the stations, the year, month and day of
 * PurchaseDate, the fare and the fare type. A null anywhere in the CurrentCard, GreenTicketInfo,
 * TicketFace chain yields null rather than throwing. The subscriptions go into _disposeBag and end
 * with it. The purchase command fetches the green condition, stores it in the shared view
 * parameter, picks a display mode and transitions, while closing resets the top-menu session and
 * signals dismissal.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model.UseCaseSessionProviders;
using Suica.Debug.Utility;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using MobileSuicaNGAPI.API.NAIQCI;

namespace Suica.ViewModel
{
    /// <summary>
    /// グリーン券情報ダイアログ
    /// グリーン券情報ダイアログのViewModel
    /// メンバ方法は基本グリーン券情報(NAIQCIのレスポンス)のCard要素からグリーン券を取り出しviewへの変換を行います
    /// </summary>
    public class GreenTicketDialogViewModel : CheckGreenPurchasableViewModelBase
    {
        //グリーンセッションプロバイダ
        ITopMenuSessionProvider _topMenuSessionProvider;

        //グリーン券明細照会パラメータストア
        IGreenTicketViewParam _greenTicketViewParam;

        // ========== ViewModel Proxy Properties ==========

        //発駅
        readonly ObservableAsPropertyHelper<string> _departureStation;

        //着駅
        readonly ObservableAsPropertyHelper<string> _arrivalStation;

        //年
        readonly ObservableAsPropertyHelper<string> _validPeriodYear;

        //月
        readonly ObservableAsPropertyHelper<string> _validPeriodMonth;

        //日
        readonly ObservableAsPropertyHelper<string> _validPeriodDay;

        //料金
        readonly ObservableAsPropertyHelper<string> _price;

        //属性
        readonly ObservableAsPropertyHelper<string> _priceType;

        //グリーン券BTメニュー有効・非有効
        bool _isBtPassMenuEnabled;

        //グリーン券BTメニュー有効・非有効
        public bool IsBtPassMenuEnabled
        {
            get => _isBtPassMenuEnabled;
            // RaiseAndSetIfChanged notifies the view only on an actual change. Within this class,
            // only the constructor writes this flag.
            set => this.RaiseAndSetIfChanged(ref _isBtPassMenuEnabled, value);
        }

        /// <summary>
        /// グリーン券情報ダイアログのViewModel
        /// </summary>
        public GreenTicketDialogViewModel(IBackgroundTaskService backgroundTaskService
                , IAppStateService appStateService
                , ITopMenuSessionProvider topMenuSessionProvider
                , IGreenTicketViewParam greenTicketViewParam)
            : base(backgroundTaskService, appStateService, greenTicketViewParam)
        {
            //グリーンセッションプロバイダ
            _topMenuSessionProvider = topMenuSessionProvider;

            //グリーン券明細照会パラメータストア
            _greenTicketViewParam = greenTicketViewParam;

            //プロパティの初期化
            //発駅
            _departureStation = this.WhenAnyValue(vm => vm.CurrentCard, (currentCard) => currentCard?.GreenTicketInfo?.TicketFace?.DepartureStation)
                .ToProperty(this, vm => vm.DepartureStation)
                .DisposeWith(_disposeBag);

            //着駅
            _arrivalStation = this.WhenAnyValue(vm => vm.CurrentCard, (currentCard) => currentCard?.GreenTicketInfo?.TicketFace?.ArrivalStation)
                .ToProperty(this, vm => vm.ArrivalStation)
                .DisposeWith(_disposeBag);

            //年
            _validPeriodYear = this.WhenAnyValue(vm => vm.CurrentCard
                , (currentCard) => currentCard?.GreenTicketInfo?.TicketFace?.PurchaseDate?.Year.ToString())
                .ToProperty(this, vm => vm.ValidPeriodYear)
                .DisposeWith(_disposeBag);

            //月
            _validPeriodMonth = this.WhenAnyValue(vm => vm.CurrentCard
                , (currentCard) => currentCard?.GreenTicketInfo?.TicketFace?.PurchaseDate?.Month.ToString())
                .ToProperty(this, vm => vm.ValidPeriodMonth)
                .DisposeWith(_disposeBag);

            //日
            _validPeriodDay = this.WhenAnyValue(vm => vm.CurrentCard
                , (currentCard) => currentCard?.GreenTicketInfo?.TicketFace?.PurchaseDate?.Day.ToString())
                .ToProperty(this, vm => vm.ValidPeriodDay)
                .DisposeWith(_disposeBag);

            //料金
            _price = this.WhenAnyValue(vm => vm.CurrentCard, (card) => card?.GreenTicketInfo?.TicketFace)
                .Select((ticket) =>
                {
                    //金額が存在しなければnullを返す
                    if (ticket == null) { return null; }
                    // Fare is nullable, so a missing ticket face or a missing fare leaves Price
                    // null instead of showing "0 円". Otherwise the "#,0 円" format turns 1000 into
                    // "1,000 円".
                    if (!ticket.Fare.HasValue) { return null; };

                    //金額を返す
                    return ticket.Fare.Value.ToString("#,0 円");
                })
                .ToProperty(this, vm => vm.Price)
                .DisposeWith(_disposeBag);

            //属性
            _priceType = this.WhenAnyValue(vm => vm.CurrentCard, (currentCard) => currentCard?.GreenTicketInfo?.TicketFace?.FareType)
                .Select(ValueConverters.PriceTypeConverter)
                .ToProperty(this, vm => vm.PriceType)
                .DisposeWith(_disposeBag);
            //BT利用可能又は利用不可の場合はBTメニューが無効
            if (CurrentCard.UnfinishedState == GetSuicaCardInfoResponse.eUnfinishedState.unfinished || CurrentCard.UnfinishedState == GetSuicaCardInfoResponse.eUnfinishedState.sfDownload)
            {
                // Both unfinished and sfDownload turn the menu off; any other unfinished state,
                // including none, leaves it on. This is read once in the constructor, so a later
                // change of CurrentCard does not update the flag.
                IsBtPassMenuEnabled = false;
            }
            else
            {
                // Reaching either branch requires CurrentCard to be non-null already. The
                // condition above reads UnfinishedState without the ?. guards that the display
                // pipelines use.
                IsBtPassMenuEnabled = true;
            }

            //グリーン券購入画面へ遷移ボタン押下時イベント処理登録
            GoGreenMenuCommand = this.CreateMSAsyncCommand(async () =>
            {
                // The condition request runs inside the base class's background task wrapper. The
                // order matters: the response header is checked first, the response is stored, and
                // only then is Purchasable read and the view type set. The transition to
                // GreenTicketParentViewModel comes last, so the next screen can read both the
                // stored response and the chosen type from the shared _greenTicketViewParam.
                await ExecuteBackGroundTask(async (cancellationToken) =>
                {
                    //グリーン介助券可否情報開示情報取得アクションを実施する
                    var greenCheckResult = await _topMenuSessionProvider.GetFavoriteGreenSectionManager().GetGreenTicketConditionObservable();

                    //グリーン介助券可否情報開示情報取得アクションの実施結果がNGの場合処理を終了する
                    if (!MobileSuicaNGAPI.Util.WebApiUtil.Succeeded(greenCheckResult.Header))
                    {
                        //グリーン介助券可否情報開示情報実施失敗ログを残す
                        Logger.Debug("Failed to get green Info");

                        // On failure, only a debug log is written. Nothing is stored in the view
                        // parameter, the view type is not changed and no transition happens, so
                        // the dialog stays open.
                        return;
                    }

                    //グリーン介助券可否情報開示情報取得アクションの実施結果をグリーン券パラメータに保存する
                    _greenTicketViewParam.SetCheckGreenConditionResponse(greenCheckResult);

                    //グリーン券照会種別をグリーン券購入かグリーン券照会かを判定する
                    if (_greenTicketViewParam.Purchasable) {
                        //グリーン介助券可否情報開示情報取得アクションの実施結果が購入可の場合グリーン券照会種別をグリーン券購入にする
                        _greenTicketViewParam.GreenTicketViewType = GreenTicketDisplayType.BuyTicket;
                    } else {
                        //グリーン介助券可否情報開示情報取得アクションの実施結果が購入不可の場合グリーン券照会種別をグリーン券表示にする
                        _greenTicketViewParam.GreenTicketViewType = GreenTicketDisplayType.DisplayTicket;
                    }

                    //グリーン券購入からグリーン券照会画面へ遷移する
                    Transition<GreenTicketParentViewModel>();
                });
            });

            // Initialize on the top-menu session provider runs before the dismiss signal is
            // pushed. This means the session is already reset by the time any observer of
            // _dismissStream reacts.
            Cmd_CloseButton_Click = CreateMSCommand(() => 
            {
                //トップメニューセッションプロバイダの情報を初期化し残高照会画面へ戻る
                _topMenuSessionProvider.Initialize();
                // Pushing Unit.Default on the base class's _dismissStream is what closes this
                // dialog. Unlike the unfinished-history notice, this command does not call
                // GoBackImpl.
                _dismissStream.OnNext(Unit.Default);
            });

        }

        /// <summary>
        /// グリーン券購入画面へ遷移
        /// </summary>
        public ReactiveCommand<Unit, Unit> GoGreenMenuCommand { get; private set; }

        //ダイアログボタンのイベント処理登録
        public ReactiveCommand<Unit, Unit> Cmd_CloseButton_Click { get; private set; }

        //use case features
        /// <summary>
        /// 発駅
        /// </summary>
        public string DepartureStation { get { return _departureStation.Value; } }

        /// <summary>
        /// 着駅
        /// </summary>
        public string ArrivalStation { get { return _arrivalStation.Value; } }

        /// <summary>
        /// 年(有効開始日)
        /// </summary>
        public string ValidPeriodYear { get { return _validPeriodYear.Value; } }

        /// <summary>
        /// 月(有効開始日)
        /// </summary>
        public string ValidPeriodMonth { get { return _validPeriodMonth.Value; } }

        /// <summary>
        /// 日(有効開始日)
        /// </summary>
        public string ValidPeriodDay { get { return _validPeriodDay.Value; } }

        /// <summary>
        /// 料金
        /// </summary>
        public string Price { get { return _price.Value; } }

        /// <summary>
        /// 種別
        /// </summary>
        public string PriceType { get { return _priceType.Value; } }
    }
}
