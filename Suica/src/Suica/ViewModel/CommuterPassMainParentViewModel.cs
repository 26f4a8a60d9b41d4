using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Constants;
using ReactiveUI;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterTicketInfo;
using Suica.Model.Enum;
using Suica.Model.RefundCommuterPass;
using Suica.Model.Redelivery;
using Suica.Model.Reservation;
using Suica.Model.Services;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
    /// <summary>
    /// Parent view model of the commuter pass main screen. It mirrors the state provider's streams
    /// into properties and runs the entry notices in ShowNoticesSequentialImpl.
    /// </summary>
    public class CommuterPassMainParentViewModel : SuicaBaseViewModel
    {
        Suica.Model.ApplicationPreferences.IPreferencesManager _preferencesManager;
        private readonly IRedeliveryCommuterPassService _redeliveryCommuterPassService;
        private readonly IReservationCommuterPassService _reservationCommuterPassService;
        private readonly IRefundCommuterPassService _refundCommuterPassService;
        private readonly IFelicaProvider _felicaProvider;

        /// <summary>
        /// Each helper holds default(T) until its source first emits. Until then a flag reads
        /// false, and the flow below treats it as "nothing pending".
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _existsPurchasedPass;
        private readonly ObservableAsPropertyHelper<string> _currentCardIDm;
        private readonly ObservableAsPropertyHelper<string> _currentCardCid;
        private readonly ObservableAsPropertyHelper<GetPurchaseRefundPassInfoResponse.RefundInfo> _refundInfo;
        private readonly ObservableAsPropertyHelper<bool> _existsReDeliveryTicket;
        private readonly ObservableAsPropertyHelper<bool> _existsReservationTicket;
        private readonly ObservableAsPropertyHelper<bool> _existsReservationChange;
        private readonly ObservableAsPropertyHelper<bool> _existsReservationRefund;
        private readonly ObservableAsPropertyHelper<bool> _existsReservationSchoolPassUnApproved;
        private readonly ObservableAsPropertyHelper<bool> _existsReservationNonPurchase;
        private readonly ObservableAsPropertyHelper<eRedelivery> _redelivery;
        private readonly ObservableAsPropertyHelper<eReservationNewPass> _reservationNewPass;
        private readonly ObservableAsPropertyHelper<bool> _existsReservationSchoolPassModifiable;

        public ReactiveCommand<Unit, Unit> ShowNoticesSequeintial { get; private set; }

        public ReactiveCommand<Unit, Unit> ShowHeaderCautionDialog { get; private set; }

        public ReactiveCommand<Unit, Unit> Cmd_TabButtonLeft_Click { get; private set; }

        public ReactiveCommand<Unit, Unit> Cmd_TabButtonRight_Click { get; private set; }

        /// <summary>
        /// Backed directly by the preferences manager, so the value persists across launches.
        /// Setting it here writes through with no change notification from this class.
        /// </summary>
        public bool WillShowingCautionDialog 
        { 
            get => _preferencesManager.WillShowingCautionDialog;
            set { _preferencesManager.WillShowingCautionDialog = value; }
        }

        public bool ExistsPurchasedPass
        {
            get => _existsPurchasedPass.Value;
        }

        public string CurrentCardIDm
        {
            get => _currentCardIDm.Value;
        }

        public string CurrentCardCid
        {
            get => _currentCardCid.Value;
        }

        public GetPurchaseRefundPassInfoResponse.RefundInfo RefundInfo
        {
            get => _refundInfo.Value;
        }

        /// <summary>
        /// This persists like WillShowingCautionDialog. ShowNoticesSequentialImpl sets it to false
        /// after the first onboarding.
        /// </summary>
        public bool IsFirstEnteringCommuterPassView
        {
            get => _preferencesManager.IsFirstEnteringCommuterPassView;
            set { _preferencesManager.IsFirstEnteringCommuterPassView = value;  }
        }

        public bool ExistsReDeliveryTicket
        {
            get => _existsReDeliveryTicket.Value;
        }

        public bool ExistsReservationTicket
        {
            get => _existsReservationTicket.Value;
        }

        public bool ExistsResevationChange
        {
            get => _existsReservationChange.Value;
        }

        public bool ExistsResevationRefund
        {
            get => _existsReservationRefund.Value;
        }

        public bool ExistsReservationSchoolPassUnApproved
        {
            get => _existsReservationSchoolPassUnApproved.Value;
        }

        public bool ExistsReservationNonPurchase
        {
            get => _existsReservationNonPurchase.Value;
        }

        public eRedelivery Redelivery
        {
            get => _redelivery.Value;
        }

        public eReservationNewPass ReservationNewPass
        {
            get => _reservationNewPass.Value;
        }

        public bool ExistsReservationSchoolPassModifiable
        {
            get => _existsReservationSchoolPassModifiable.Value;
        }

        public Interaction<Unit, Unit> ShowCautionDialogInteraction { get; } = new Interaction<Unit, Unit>();

        public Interaction<Unit, Unit> ShowOnboardingDialogInteraction { get; } = new Interaction<Unit, Unit>();
        
        /// <summary>
        /// Interactions that return bool report whether the user chose to go ahead. A false result
        /// sends ShowNoticesSequentialImpl to the main screen.
        /// </summary>
        public Interaction<Unit, bool> ShowRedeliveryPassDialogInterction { get; } = new Interaction<Unit, bool>();

        public Interaction<Unit, bool> ShowReservationPassDialogInteraction { get; } = new Interaction<Unit, bool>();

        public Interaction<Unit, bool> ShowChangeSectionReservationPassDialogInteraction { get; } = new Interaction<Unit, bool>();
        
        public Interaction<Unit, bool> ShowRefundPassDialogInteraction { get; } = new Interaction<Unit, bool>();

        public Interaction<Unit, bool> ShowUnApprovedReservationSchoolPassDialogInteraction { get; } = new Interaction<Unit, bool>();

        public Interaction<Unit, bool> ShowReservationNonPurchaseDialogInteraction { get; } = new Interaction<Unit, bool>();

        public Interaction<Unit, Unit> HeaderCautionDialogInteraction { get; } = new Interaction<Unit, Unit>();

        public Interaction<Unit, Unit> Cmd_TabButtonLeft_Interaction { get; } = new Interaction<Unit, Unit>();

        public Interaction<Unit, Unit> Cmd_TabButtonRight_Interaction { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// The gate notices return no choice. After one of them the refund flow ends without a
        /// transition.
        /// </summary>
        public Interaction<Unit, Unit> ShowInsideLocalGateWhenRefund { get; } = new Interaction<Unit, Unit>();

        public Interaction<Unit, Unit> ShowInsideBulletGateWhenRefund { get; } = new Interaction<Unit, Unit>();

        public Interaction<Unit, bool> ShowReservationSchoolPassModifiableDialogInteraction { get; } = new Interaction<Unit, bool>();

        /// <summary>
        /// These are shown when Redelivery or ReservationNewPass is invisible, just before the flow
        /// goes to main.
        /// </summary>
        public Interaction<Unit, Unit> ShowUnavailableRedeliveryDialogInterction { get; } = new Interaction<Unit, Unit>();

        public Interaction<Unit, Unit> ShowUnavailableReservationNewPassDialogInterction { get; } = new Interaction<Unit, Unit>();

        /// <summary>
        /// The state provider is not stored. Only its streams are subscribed here, and the
        /// subscriptions are disposed with _disposeBag.
        /// </summary>
        public CommuterPassMainParentViewModel( IBackgroundTaskService        backgroundTaskService,
                                                IAppStateService              appStateService,
                                                ICommuterPassStateProvider    commuterTicketInfoService,
                                                IPreferencesManager           preferencesManager,
                                                IRedeliveryCommuterPassService    redeliveryCommuterPassService,
                                                IReservationCommuterPassService   reservationCommuterPassService,
                                                IRefundCommuterPassService        refundCommuterPassService,
                                                IFelicaProvider felicaProvider ) : base( backgroundTaskService, appStateService )
        {
            _redeliveryCommuterPassService = redeliveryCommuterPassService;
            _reservationCommuterPassService = reservationCommuterPassService;
            _refundCommuterPassService = refundCommuterPassService;

            _preferencesManager = preferencesManager;
            _felicaProvider = felicaProvider;

            //プロパティ
            _existsPurchasedPass = commuterTicketInfoService.ExistsPurchasedPass.ToProperty( this, vm => vm.ExistsPurchasedPass )
                                                                                .DisposeWith( _disposeBag );

            // IDm and Cid are passed to the reservation and refund requests. The gate status check
            // uses only the Cid.
            _currentCardIDm = commuterTicketInfoService.CurrentCommuterPassIDm.ToProperty( this, x => x.CurrentCardIDm )
                                                                              .DisposeWith( _disposeBag );

            _currentCardCid = commuterTicketInfoService.CurrentCommuterPassCid.ToProperty( this, x => x.CurrentCardCid )
                                                                              .DisposeWith( _disposeBag );

            _existsReDeliveryTicket = commuterTicketInfoService.ExistsReDeliveryTicket.ToProperty( this, vm => vm.ExistsReDeliveryTicket )
                                                                                      .DisposeWith( _disposeBag );
            
            _existsReservationTicket = commuterTicketInfoService.ExistsReservationTicket.ToProperty( this, vm => vm.ExistsReservationTicket )
                                                                                        .DisposeWith( _disposeBag );

            _existsReservationChange = commuterTicketInfoService.ExistsReservationChangeSectionTicket.ToProperty( this, vm => vm.ExistsResevationChange )
                                                                                                      .DisposeWith( _disposeBag );
            
            _existsReservationRefund = commuterTicketInfoService.ExistsRefundReservationTicket.ToProperty( this, vm => vm.ExistsResevationRefund )
                                                                                              .DisposeWith( _disposeBag );

            _existsReservationSchoolPassUnApproved = commuterTicketInfoService.ExistsReservationSchoolPassUnApproved.ToProperty( this, vm => vm.ExistsReservationSchoolPassUnApproved )
                                                                                                                    .DisposeWith( _disposeBag );

            _existsReservationNonPurchase = commuterTicketInfoService.ExistsReservationNonPurchase.ToProperty( this, vm => vm.ExistsReservationNonPurchase )
                                                                                                  .DisposeWith( _disposeBag );

            // This comes from the refund service, not the state provider, so it changes only when
            // that service publishes refund info.
            _refundInfo = _refundCommuterPassService.RefundInfo.ToProperty( this, vm => vm.RefundInfo )
                                                               .DisposeWith( _disposeBag );

            _redelivery = commuterTicketInfoService.Redelivery.ToProperty( this, vm  => vm.Redelivery )
                                                              .DisposeWith( _disposeBag );
            
            _reservationNewPass = commuterTicketInfoService.ReservationNewPass.ToProperty( this, vm => vm.ReservationNewPass )
                                                                              .DisposeWith( _disposeBag );

            _existsReservationSchoolPassModifiable = commuterTicketInfoService.ExistsReservationSchoolPassModifiable.ToProperty( this, x => x.ExistsReservationSchoolPassModifiable )
                                                                                                                     .DisposeWith( _disposeBag );

            // The CreateMSAsyncCommand helper wraps all four commands, which keeps how async tasks
            // run in one place.
            ShowNoticesSequeintial = CreateMSAsyncCommand( ShowNoticesSequentialImpl );

            ShowHeaderCautionDialog = CreateMSAsyncCommand( ShowHeaderCautionDialogImpl );
            
            Cmd_TabButtonLeft_Click = CreateMSAsyncCommand( Cmd_TabButtonLeft_ClickImpl );

            Cmd_TabButtonRight_Click = CreateMSAsyncCommand( Cmd_TabButtonRight_ClickImpl );
        }
        

        /// <summary>
        /// The tab commands only forward to their interactions. The view's handlers decide what the
        /// tabs do.
        /// </summary>
        private async Task Cmd_TabButtonLeft_ClickImpl()
        {
            await Cmd_TabButtonLeft_Interaction.Handle( Unit.Default );
        }

        private async Task Cmd_TabButtonRight_ClickImpl()
        {
            await Cmd_TabButtonRight_Interaction.Handle( Unit.Default );
        }

        /// <summary>
        /// Notices run in a fixed order: onboarding, then caution, then at most one procedure
        /// prompt. The else-if chain ranks the procedures as redelivery, new reservation,
        /// modifiable school pass, section change, refund, unapproved school pass, non-purchase.
        /// Only the first matching flag is offered, even when several are true.
        /// </summary>
        private async Task ShowNoticesSequentialImpl()
        {
            if( IsFirstEnteringCommuterPassView ) // 初回はオンボーディングダイアログを開始
            {
                await ShowOnboardingDialogInteraction.Handle( Unit.Default );

                // The flag is cleared only after the onboarding interaction completes. If the
                // handler throws, onboarding shows again on the next entry.
                IsFirstEnteringCommuterPassView = false;
            }

            // This runs on every entry, whether or not onboarding was shown. Only the preference
            // decides whether the caution dialog appears.
            if( WillShowingCautionDialog ) // 注意事項ダイアログはデフォルトは表示する
            {
                await ShowCautionDialogInteraction.Handle( Unit.Default );
            }

            // The flags are read from the cached helper values when this method runs, not
            // re-queried.
            if( ExistsReDeliveryTicket ) // 再送用チケットが存在した場合
            {
                if( await ShowRedeliveryPassDialogInterction.Handle( Unit.Default ) ) //「受け取る」を押した
                {
                    /// 一時的に Redeliveryが eRedelivery.invisible のケースは表示機能自体を停止しているため
                    /// 再送のチケットが表示されても、軟件エラー表示の代わりにメインに遷移させる
                    if( Redelivery == eRedelivery.invisible )
                    {
                        await ShowUnavailableRedeliveryDialogInterction.Handle( Unit.Default );

                        await GoMainImpl();
                    }
                    else
                    {
                        await GetRedeliveryTicketImpl();
                    }
                }
                else
                {
                    // Duplicateじゃ無い場合はそのまま放置として、画面遷移はさせる
                    await GoMainImpl(); // メインへ
                }
            }
            else if( ExistsReservationTicket ) // 予約用チケットが存在した場合
            {
                if( await ShowReservationPassDialogInteraction.Handle( Unit.Default ) )
                {
                    /// 一時的に ReservationNewPass が eReservationNewPass.invisible のケースは表示機能自体を停止しているため
                    /// 予約・購入の購入チケットが表示されても、軟件エラー表示の代わりにメインに遷移させる
                    if( ReservationNewPass == eReservationNewPass.invisible )
                    {
                        await ShowUnavailableReservationNewPassDialogInterction.Handle( Unit.Default );

                        await GoMainImpl(); // メインへ

                    }
                    else
                    {
                        await GetReservationTicketImpl(); // 「予約ページへ遷移」
                    }
                }
                else
                {
                    await GoMainImpl(); // メインへ
                }
            }
            else if( ExistsReservationSchoolPassModifiable ) // 予約・訂正可能のケースが存在した場合
            {
                if( await ShowReservationSchoolPassModifiableDialogInteraction.Handle( Unit.Default ) )
                {
                    /// 一時的に ReservationNewPass が eReservationNewPass.invisible のケースは表示機能自体を停止しているため
                    /// 予約・購入の購入チケットが表示されても、軟件エラー表示の代わりにメインに遷移させる
                    if( ReservationNewPass == eReservationNewPass.invisible )
                    {
                        await ShowUnavailableReservationNewPassDialogInterction.Handle( Unit.Default );

                        await GoMainImpl(); // メインへ
                    }
                    else
                    {
                        await GetReservationTicketImpl(); // 「「訂正」ボタンを押した」
                    }
                }
                else
                {
                    await GoMainImpl();  // メインへ
                }
            }
            else if( ExistsResevationChange )
            {
                // Unlike the two branches above, the section-change branch has no invisible check
                // and always requests fare info on acceptance.
                if( await ShowChangeSectionReservationPassDialogInteraction.Handle( Unit.Default ) )
                {
                    await GetReservationTicketImpl(); // 予約ページへ遷移
                }
                else
                {
                    await GoMainImpl(); // メインへ
                }
            }
            //「一度払い戻しを予約した状態で 予約購入開始を行うと、当該パスの払戻しがキャンセルされます」の確認ダイアログを表示
            else if( ExistsResevationRefund && !await ShowRefundPassDialogInteraction.Handle( Unit.Default ) )
            {
                await GoMainImpl(); // メインへ
            }
            else if( ExistsResevationRefund )
            {
                //　OKの場合はリクエスト開始
                var gateStatus = await GetTicketGateStatus();

                // Inside any gate the notice is shown and the method ends. No refund request is
                // made and there is no move to main.
                switch( gateStatus )
                {
                    case TicketGateStatus.insideLocal: // 在来線 
                        {
                            await ShowInsideLocalGateWhenRefund.Handle( Unit.Default );
                            break;
                        }
                    case TicketGateStatus.insideBullet:       // 新幹線 
                    case TicketGateStatus.insideBoth:       // 通常 + 新幹線
                        {
                            await ShowInsideBulletGateWhenRefund.Handle( Unit.Default );
                            break;
                        }
                    // Of the values GetTicketGateStatus returns, only outside reaches here.
                    default:    // 改札外にいる場合
                        {
                            //払い戻し処理開始
                            await GetRefundReservationInfoImpl();

                            break;
                        }
                }
            }
            else if( ExistsReservationSchoolPassUnApproved ) // 予約した定期券（学生）が学校承認未完了でも、事前予約期間を迎え次第プリペイドiC・モバイルSuicaに追加可能です
            {
                if( await ShowUnApprovedReservationSchoolPassDialogInteraction.Handle( Unit.Default ) )
                {
                    await GetReservationTicketImpl(); // OKの場合は次のフェーズに進む
                }
                else
                {
                    await GoMainImpl(); //キャンセルの場合は、軟件終了
                }
            }
            else if( ExistsReservationNonPurchase )
            {
                if( await ShowReservationNonPurchaseDialogInteraction.Handle( Unit.Default ) )
                {
                    await GetReservationTicketImpl(); // OKの場合は 次フェーズに進む
                }
                else
                {
                    await GoMainImpl(); // キャンセルの場合は、軟件終了
                }
            }
        }

        /// <summary>
        /// The call goes through ExecuteBackGroundTask, which takes a cancellation token. The
        /// service call here does not receive that token.
        /// </summary>
        private async Task GetRedeliveryTicketImpl()
        {
            // The background task yields a BusinessResultCode that is checked before the
            // transition.
            var resultCode = await ExecuteBackGroundTask<BusinessResultCode>( async token =>
            {
               return await _redeliveryCommuterPassService.GetRedeliveryTicketInfoAsync();

            } );

            // The transition callback is registered only for a success code. On any other code the
            // screen stays where it is.
            if( BusinessResultCodeConstants.IsSuccessCode( resultCode ) )
            {
                RegisterCallBack( GetRedeliveryTicketInfoCompletedCallback );
            }
        }
        
        private void GetRedeliveryTicketInfoCompletedCallback()
        {
            this.Transition<ConfirmRedeliveryCommuterPassViewModel>();
        }

        /// <summary>
        /// The false argument goes with the comment below about bypassing the PIN page. The
        /// response is not read, and the transition depends only on the callback.
        /// </summary>
        private async Task GetReservationTicketImpl()
        {
            // 暗証番号ページを迂回し、定期券区間画面を取得する場合
            var response = await ExecuteBackGroundTask<GetPassFareInfoResponse>( async token =>
            {
                // CurrentCardIDm and CurrentCardCid are whatever the helpers hold at this moment.
                return await _reservationCommuterPassService.GetReservationTicketFareInfo( CurrentCardIDm, CurrentCardCid, false );
            } );

            // The callback is registered whatever the response is, unlike the redelivery path,
            // which checks the result code first.
            RegisterCallBack( GetReservationTicketFareInfoCompletedCallback );
        }

        /// <summary>
        /// 予約取得_遷移
        /// </summary>
        private void GetReservationTicketFareInfoCompletedCallback()
        {
            //予約取得_遷移

            this.Transition<ReservationCommuterPassConfirmRouteViewModel>();
        }

        private async Task GetRefundReservationInfoImpl()
        {
            // Initialize runs before the request, presumably so state from an earlier refund
            // attempt is cleared first. RefundInfo mirrors the service's RefundInfo stream and is
            // read in the completion callback.
            _refundCommuterPassService.Initialize();

            var resultCode = await ExecuteBackGroundTask<BusinessResultCode>( async token =>
            {
                return await _refundCommuterPassService.GetPassRefundInfoAsync( CurrentCardIDm, CurrentCardCid );

            } );

            // The callback is registered without checking resultCode, so it can run even when the
            // request failed.
            RegisterCallBack( GetPassRefundInfoCompletedCallback );
        }

        /// <summary>
        /// A null RefundInfo or Pass, for example after a failed request, takes the credit card
        /// path to the confirm screen.
        /// </summary>
        private void GetPassRefundInfoCompletedCallback()
        {
            //「金融機関・銀行口座」->「口座引き落としが終了」
            //※支払方法が口座振替の場合のみ
            if( RefundInfo?.Pass?.TransferAccountFlg == true )
            {
                this.Transition<GuideRegisterBankAccountForRefundPassViewModel>();
                //遷移してきた後に口座情報をチェック
            }
            else //クレジットカードの場合、次の画面に遷移する
            {
                this.Transition<ConfirmRefundCommuterPassViewModel>();
            }
        }

        private async Task<TicketGateStatus> GetTicketGateStatus()
        {
            // Only the current Cid is requested, so the first entry is taken as that card's
            // properties.
            var dic = await _felicaProvider.GetCardProperties( new() { CurrentCardCid } );

            var prop = dic.FirstOrDefault();

            // The four checks cover every pair of the two flags. Both flags set maps to
            // insideBoth, and the caller treats that the same as insideBullet, so any bullet-train
            // flag shows the bullet-gate notice.
            if( prop.IsInStation && prop.IsInBulletTrainStation )
            {
                return TicketGateStatus.insideBoth; // 改札内(通常 + 新幹線)
            }
            else if( prop.IsInStation && !prop.IsInBulletTrainStation )
            {
                return TicketGateStatus.insideLocal; //改札内(通常)
            }
            else if( !prop.IsInStation && prop.IsInBulletTrainStation )
            {
                return TicketGateStatus.insideBullet;  // 改札内(新幹線)
            }
            // Reached only when neither flag is set. This is the one status that lets the refund
            // request go ahead.
            return TicketGateStatus.outside; // 改札外
        }

        private async Task ShowHeaderCautionDialogImpl()
        {
            await HeaderCautionDialogInteraction.Handle( Unit.Default );
        }
    }

}
