// Members and constructor lines of SuicaMainViewModel from another version, kept out of the build
// (Compile Remove in Suica.csproj): each reaches only classes or members no file holds
// (LogActionEvents, UpdateSuicaCardsCommand, CommonLog, CardType, BannerInfoOperationType, ...)
// and no job reaches it (a charge's completion, which SendChargeResult also announces as
// RechargeResult.CompleteChoudoCharge, runs through HandleChargeCompleteAsync;
// UnfinishedRecoveryEventArgs is never sent).
// The footer's ShowTicketDialog is built in SuicaMainViewModel.InteractionsAndConstructor.cs without its checks on
// CardType, IsGreenTickets and IsStoppedView, which no file declares. Also out: the
// charge start over deposit managers and indicators (ExecuteChargeImpl; the charge runs through
// ExecuteChargeConfirmAndExecuteChargeAsync), the ticket face dialogs behind FlagManager and
// ShowMessageDialog (the ticket list runs through StartRedemptionProcess), the banner steps to
// screens no file holds (MailAddressConfirm, MailAddressRegister, SuicaPocketBalanceRefund...,
// AdsdFirstPage; the banners run through the steps in SuicaMainViewModel.BannerSteps.cs), and the recovery
// and reservation steps over CardDAO, _appSession, RequestInfo, RecoveryType,
// UpdateReservationNewPassAsync and GetTicketGateService, which nothing calls.
namespace Suica.ViewModel
{
    public partial class SuicaMainViewModel
    {
    // from SuicaMainViewModel.InteractionsAndConstructor.cs (constructor)
            // Charge completion runs on the main thread because it ends in interactions that show
            // dialogs.
            MessageBus
                .Current
                .Listen<RechargeEventArgs>()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Where(r => r?.RechargeResult is RechargeResult.CompleteChoudoCharge)
                .Select(_ => Unit.Default)
                .InvokeCommand(Cmd_ExecuteChargeComplete);

    // from SuicaMainViewModel.InteractionsAndConstructor.cs (constructor)
            MessageBus
                .Current
                .Listen<UnfinishedRecoveryEventArgs>()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Select(_ => Unit.Default)
                .Subscribe(e =>
                {

                    // The flag is raised only around the command start, so the banner handler can
                    // tell this call came from a recovery message and not from a tap. It is
                    // cleared as soon as Execute().Subscribe() returns.
                    callingFromMessage = true;
                    //SelectedBannerItemIndex を更新 → Cmd_BannerAdapter_ItemSelected を実行
                    var bannerItem = _displayBannerInfo.FirstOrDefault(x => x.OperationType is BannerInfoOperationType.ShowSettlementThreeDSecureViewer);

                    SelectedBannerItemIndex = _displayBannerInfo.IndexOf(bannerItem);
                    Cmd_BannerAdapter_ItemSelected.Execute().Subscribe();
                    callingFromMessage = false;

                });

    // from SuicaMainViewModel.InteractionsAndConstructor.cs
            Cmd_ExecuteChargeComplete = CreateMSAsyncCommand(() => ExecuteChargeCompleteImpl());

    // from SuicaMainViewModel.InteractionsAndConstructor.cs
        private async Task ExecuteChargeCompleteImpl()
        {

            LogActionEvents.StartSuicaCharge();

            // Refreshes the card info in the background after the charge so the success check
            // below reads the latest card state.
            var result = await ExecuteBackGroundTask(async cancellationToken =>
            {
                //定期券情報を取得する
                await _appStateService.SendCommandToBackgroundAsync(new UpdateSuicaCardsCommand(_suicaInfomationProvider));

                return _appStateService.GetBackgroundServiceResult<MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse>();
            });

            // A missing result is handled like a failed charge: a dialog, a failure notification
            // and a failure log entry, in that order.
            if (result is null)
            {
                await ChargeFailedInteraction.Handle(Unit.Default);
                _chargeFailedSubject.OnNext(Unit.Default);
                LogActionEvents.FinishChargeEvent(Suica.Model.BusinessEntity.CommonLog.ChargeEventStatus.Failure);
                return;
            }


            if ("0000".Equals(result.Header.ResultCode))
            {

                // The charge session is cleared only on success; after a failure it stays as it
                // was.
                _chargeSessionProvider.Clear();   //全部リセット

                // The dialog is awaited before the success notification and the log, so
                // subscribers see success only after the view has handled it.
                await ChargeSucceededInteraction.Handle(Unit.Default);
                _chargeSuccededSubject.OnNext(Unit.Default);
                LogActionEvents.FinishChargeEvent();

            }
            else
            {
                await ChargeFailedInteraction.Handle(Unit.Default);
                _chargeFailedSubject.OnNext(Unit.Default);
                //それ以外はエラー
                LogActionEvents.FinishChargeEvent(Suica.Model.BusinessEntity.CommonLog.ChargeEventStatus.Failure);
            }

        }

    // from SuicaMainViewModel.InteractionsAndConstructor.cs (ShowTicketDialog: the checks on card types, the green
    // ticket flag and the stopped view, and the ticket step's name, of another version)
            if (SuicaCardFaceInfoList.Count is 0 || _greenTicketViewParam.IsGreenTickets is true)

            // The SuicaChange, SuicaSaleStop, Desatsu and SuicaSimplePay card types, and a stopped
            // view, all lead to the commuter pass dialog.
            if (SuicaCardFaceInfoList.Items.ElementAt(SelectedSuicaCardFacePosition).Type is Suica.Model.BusinessEntity.Tickets.CardType.SuicaChange)
            {
                await ShowCommuterPassDialog.Handle(Unit.Default);
                _showCommuterPassDialogSubject.OnNext(Unit.Default);
                return;
            }
            if (SuicaCardFaceInfoList.Items.ElementAt(SelectedSuicaCardFacePosition).Type is Suica.Model.BusinessEntity.Tickets.CardType.SuicaSaleStop)
            {
                await ShowCommuterPassDialog.Handle(Unit.Default);
                _showCommuterPassDialogSubject.OnNext(Unit.Default);
                return;
            }
            if (SuicaCardFaceInfoList.Items.ElementAt(SelectedSuicaCardFacePosition).Type is Suica.Model.BusinessEntity.Tickets.CardType.Desatsu)
            {
                await ShowCommuterPassDialog.Handle(Unit.Default);
                _showCommuterPassDialogSubject.OnNext(Unit.Default);
                return;
            }

            if (SuicaCardFaceInfoList.Items.ElementAt(SelectedSuicaCardFacePosition).Type is Suica.Model.BusinessEntity.Tickets.CardType.SuicaSimplePay)
            {
                await ShowCommuterPassDialog.Handle(Unit.Default);
                _showCommuterPassDialogSubject.OnNext(Unit.Default);
                return;
            }


            if (_noticeDialogManager.IsStoppedView)
            {
                await ShowCommuterPassDialog.Handle(Unit.Default);
                _showCommuterPassDialogSubject.OnNext(Unit.Default);
                return;
            }

            await ShowCommuterTicketDialog_Impl();

    // from SuicaMainViewModel.InteractionsAndConstructor.cs
        public ReactiveCommand<Unit, Unit> Cmd_ExecuteChargeComplete { get; }
    
    // from SuicaMainViewModel.BannerActionsAndCharge.cs
        /// <summary>
        /// SFポケット残高返金画面に遷移する
        /// </summary>
        private async Task GoSuicaPocketAsync()
        {
            this.Transition<SuicaPocketBalanceRefundWeGoInputResultViewModel>();
        }

        /// <summary>
        /// メールアドレス確認処理
        /// </summary>
        private async Task GoConfirmMailaddressAsync()
        {
            this.Transition<MailAddressConfirmViewModel>();
        }

        /// <summary>
        /// メールアドレス登録処理
        /// </summary>
        private async Task SubMailAddressRegisterAsync()
        {
            this.Transition<MailAddressRegisterViewModel>();
        }

    // from SuicaMainViewModel.BannerActionsAndCharge.cs
        /// <summary>
        /// Starts a top-up. The finally block always signals success and hides the indicator, even
        /// on failure, a null result or an exception, so the indicator never stays on screen.
        /// </summary>
        private async Task ExecuteChargeImpl()
        {
            try
            {
                IChargeSessionProvider chargeSessionProvider = this._chargeSessionProvider;

                // チャージオブジェクトを初期化する(7.2.1.4. チャージ画面の初期表示)
                var chargeService = chargeSessionProvider.GetChargeService();
                var chargeDepositInfoManager = chargeSessionProvider.GetChargeDepositInfoManager();
                var chargePayDepositManager = chargeSessionProvider.GetChargePayDepositManager();
                var chargeCardFaceInfoManager = chargeSessionProvider.GetChargeCardFaceInfoManager();
                await this.ShowIndicator();
                var result = await this.ExecuteBackGroundTask<bool?>(async cancellationToken =>
                {
                    // After card emission, the current card is removed from the face info list. If
                    // 1 to 3 other cards remain, the flow jumps to the unauthenticated charge
                    // start. For example, 2 others remain gives a jump and returns true, while 0
                    // or 4 and more fall through to NotifyScreenTransition.
                    if (IsCardEmisson == true)
                    {
                        chargeCardFaceInfoManager.CardFaceInfo.RemoveAll(c => c.Cid == CurrentCid);
                        if (chargeCardFaceInfoManager.CardFaceInfo.Count > 0 &&
                            chargeCardFaceInfoManager.CardFaceInfo.Count < 4)
                        {
                            await this._topMenuSessionProvider.JumpUnauthenticatedToStarts(JumpTo.Charge);
                            // The face info list is always cleared on the emission path, whether
                            // or not the jump is taken.
                            chargeCardFaceInfoManager.CardFaceInfo.Clear();
                            return true;
                        }

                        chargeCardFaceInfoManager.CardFaceInfo.Clear();
                    }

                    return await chargeService.NotifyScreenTransition(cancellationToken);
                }, _ =>
                {
                    // do nothing
                }, err =>
                {
                    // Failure is broadcast on the message bus as both a charge-completed and a
                    // recharge event, so both kinds of subscriber are told.
                    SendChargeResult(ChargeResultEntity.Fail);
                    Logger.Debug($"{nameof(ExecuteChargeImpl)} failed with error: {err}");
                }, new CancellationToken(), true);

                // A null result means the background task produced no value, so deposit state is
                // left as it was and check mode is skipped.
                if (result == null)
                {
                    Logger.Debug($"{nameof(ExecuteChargeImpl)} result is null");
                    return;
                }

                // The emission flag alone is enough to go on to check mode, even when result is
                // false. The cast is reached only when the flag is not true, and result is already
                // known to be non-null there.
                if (IsCardEmisson == true || (bool)result)
                {
                    chargeDepositInfoManager.Clear();
                    chargePayDepositManager.Clear();
                    await ExecuteCheckMode();
                }
            }
            finally
            {
                // Fired on every exit path, including errors, so subscribers see this as the
                // charge flow ending rather than as proof of a successful charge.
                _chargeSuccededSubject.OnNext(Unit.Default);
                await this.HideIndicator();
            }
        }

    // from SuicaMainViewModel.BannerActionsAndCharge.cs
        /// <summary>
        /// The dialog opens only after the latest card emission. Otherwise error E1002011 is shown
        /// and nothing is emitted.
        /// </summary>
        private async Task ShowGreenTicketDialogImpl()
        {
            if (!FlagManager.IsLatestCardEmission())
            {
                await this.ShowMessageDialog(E1002011);
                return;
            }

            this._showGreenTicketDialogSubject.OnNext(Unit.Default);
        }

        private async Task ShowEventTicketDialogImpl()
        {
            await ShowMessageDialog(E1002009);
        }

        /// <summary>
        /// Checks run in this order: not yet up to date shows an error; a pending IC pass
        /// confirmation shows the pre-check dialog; a failed pass lookup does nothing more here;
        /// otherwise the pass face screen is opened.
        /// </summary>
        private async Task<Unit> ShowTicketFaceDialogImpl()
        {
            if (!FlagManager.IsLatestCardEmission())
            {
                //●最新化未済
                await ShowMessageDialog(E1002021);
            }
            else if (ShowCommuterInfoConfirmMessage())
            {
                //※IC定期情報確認前ダイアログ
                this._showCommuterTicketObservable.OnNext(Unit.Default);
            }
            else if (!await new CommuterTicketHandler(this._topMenuSessionProvider).ShowCommuterTicketProc())
            {
                // IC定期券面一覧取得世代管理DB更新処理
                // ＩＣ定期券面一覧取得
                // 定期券状態取得
                // ※反則金状態はTransion時に確認する
                // 反則金精算待ち
                //10002
            }
            else
            {
                // IC定期券面表示画面へ遷移
                this.Transition<SuicaCommutePasseViewModel>();
            }

            return Unit.Default;
        }

    // from SuicaMainViewModel.CardFacesAndBanners.cs
        async Task GetTicketGateStatusWhenRefundCallback()
        {
            //　改札状態取得API通信
            await ExecuteBackGroundTask(async token => {
                await _topMenuSessionProvider.GetTicketGateService(false).GetEventTicketRefund();
            },"");
            // The refund screen choice is made once the ticket gate status request completes.
            RegisterCallBack(GetPassRefundInfoCompletedCallback, nameof(GetTicketGateStatusWhenRefundCallback));
        }

    // from SuicaMainViewModel.Unlock.cs
        /// <summary>
        /// 予約定期券の購入確認
        /// </summary>
        private async Task ConfirmReservationCommuterPassAsync()
        {
            if (!await ReservationPassDialogInteraction.Handle(Unit.Default))
                return;

            await ExecuteBackGroundTask(UpdateReservationNewPassAsync, "");

            // Re-reads the reservation state after the background refresh above; GetValueOrDefault
            // waits up to 1500 before using a default.
            if (await _topMenuSessionProvider.GetCommuterPassStateProvider(false).ReservationNewPass.GetValueOrDefault(1500) == eReservationNewPass.Unavailable)
            {
                await ShowUnavailableReservationNewPassDialogInterction.Handle(Unit.Default);
                await GoMainImpl();
                return;
            }

            // Purchase is deferred through a callback only when the reservation is still
            // available.
            RegisterCallBack(() => GoPurchaseReservationCommuterPassAsync(), "GoPurchaseReservationCommuterPassAsync");
        }

    // from SuicaMainViewModel.Unlock.cs
        private async Task ApplyDeleteRecoveryAsync(bool deletedCardWasRecoverd, bool wasNetPayRecovered, bool netPayOrSuicaPocketWasRecovered)
        {
            // Post-recovery process.
            if (_appSession.SessionPurchase.Mode == SessionPurchase.PurchaseMode.Priority)
            {
                await GetNetPayAndSuicaFullInfo();
                await ExecutionCompletedConfirm.Handle(AppMessages.SuicaRecoveryComplete);
            }
            else if (deletedCardWasRecoverd)
            {
                await ApplyPostpayRecoveryAsync();
            }

            // Only one service message is shown: NetPay takes precedence over Suica Pocket.
            if (wasNetPayRecovered == true)
            {
                await ExecutionCompletedConfirm.Handle(AppMessages.NetPayRecoveryComplete);
            }
            else if (netPayOrSuicaPocketWasRecovered == true)
            {
                await ExecutionCompletedConfirm.Handle(AppMessages.SuicaPocketRecoveryComplete);
            }
        }

    // from SuicaMainViewModel.Unlock.cs
        /// <summary>
        /// 回収処理
        /// </summary>
        /// <returns></returns>
        private async Task RecoveryMoveNext()
        {
            // リカバリ処理
            var recoveryService = IocUtil.Resolve<IRecoveryService>()!;

            var deletedCardWasRecoverd = false;
            var wasNetPayRecovered = false;
            var netPayOrSuicaPocketWasRecovered = false;

            // 回収依頼を行った結果回収処理の結果を伺う必要がある場合はtrueで、そうでない場合はfalse
            async Task<bool> SendRecoveryRequestAsync(CancellationToken cancellationToken)
            {
                // 回収依頼
                var requestRecoveryProcessResponse = await recoveryService.RequestRecoveryProcessAsync(CurrentIDm, CurrentCid);
                // A missing header or an error result code returns false before the card list is
                // read.
                if (!WebApiUtil.Succeeded(requestRecoveryProcessResponse?.Header))
                    return false;

                var card = requestRecoveryProcessResponse.CardList?.FirstOrDefault(c => c.Cid == CurrentCid && c.IDm == CurrentIDm);
                if (card == null)
                    throw new Exception("Required value RequestRecoveryProcessAsync#CardList data is null or empty.");

                // BusinessID is nullable in this response, so it is checked explicitly before
                // .Value is taken below.
                if (card.BusinessID == null)
                {
                    throw new Exception("Required value RequestRecoveryProcessAsync#BusinessID data is Null.");
                }

                if (card.LinkageData == null)
                {
                    throw new Exception("Required value RequestRecoveryProcessAsync#LinkageData data is Null.");
                }

                int businessID = card.BusinessID.Value;
                string linkageData = card.LinkageData;

                if (string.IsNullOrEmpty(linkageData))
                    throw new Exception("Required value RequestRecoveryProcessAsync#LinkageData is null or empty.");

                // 装置起動/ 認証
                await _felicaProvider.CardAccess(CurrentCid, linkageData);

                var checkSSSResultProcessResponse = await recoveryService.CheckSSSResultProcessAsync(
                     CurrentIDm,
                     CurrentCid,
                     businessID);

                if (!WebApiUtil.Succeeded(checkSSSResultProcessResponse.Header))
                    return false;

                var sssResultCard = checkSSSResultProcessResponse.CardList?.FirstOrDefault(c => c.Cid == CurrentCid && c.IDm == CurrentIDm);
                if (sssResultCard == null)
                    throw new Exception("Required value CheckSSSResultProcessResponse#CardList data is null or empty.");

                // A LinkAcquirementResult of 0 is treated as a failed Cid link and aborts the
                // recovery with an exception rather than returning false.
                if (sssResultCard.LinkAcquirementResult == 0)
                    throw new Exception("Cid link is in an error state.");

                // The lambda sets the three captured flags, so they are only meaningful after
                // SendRecoveryRequestAsync has finished; ApplyDeleteRecoveryAsync reads them
                // afterwards.
                _userDataManager.UpdateCardIfNeeded(sssResultCard.Cid, realm =>
                {
                    if (sssResultCard.NetPayRecoveredFlg != null)
                    {
                        if (sssResultCard.NetPayRecoveredFlg.Value == true)
                            wasNetPayRecovered = true;
                    }

                    // The lookup result is dereferenced without a null check, so a card for this
                    // Cid must already be stored.
                    var card = realm.FindByCid<CardDAO>(sssResultCard.Cid);

                    // Only the Backup state moves to Complete; any other NetPayStatus is left as
                    // it is, and IsRecovered is cleared alongside it.
                    switch (card.DeletedDatailInfo.NetPayStatus)
                    {
                        case CardDAO.NetPayStatusBackup:
                            card.DeletedDatailInfo.NetPayStatus = CardDAO.NetPayStatusComplete;
                            card.DeletedDatailInfo.IsRecovered = false;
                            wasNetPayRecovered = true;
                            break;
                    }

                    // Suica Pocket
                    if (sssResultCard.SuicaPocketInfo != null)
                    {
                        switch (sssResultCard.SuicaPocketInfo.SuicaPocketHasDeadlineFlg)
                        {
                            // A flag of 1 restores the backed-up pocket state, and a Closed pocket
                            // also takes the pending deadline from the response; any other value
                            // marks the card as having no Suica Pocket.
                            case 1:
                                switch (card.DeletedDatailInfo.SuicaPocketStatus)
                                {
                                    case CardDAO.SuicaPocketStatusBackupActive:
                                        card.DeletedDatailInfo.SuicaPocketStatus = CardDAO.SuicaPocketStatusActive;
                                        netPayOrSuicaPocketWasRecovered = true;
                                        break;
                                    case CardDAO.SuicaPocketStatusBackupClosed:
                                        card.DeletedDatailInfo.SuicaPocketStatus = CardDAO.SuicaPocketStatusClosed;
                                        card.DeletedDatailInfo.SuicaPocketPendingDeadline = sssResultCard.SuicaPocketInfo.SuicaPocketDeadline;
                                        netPayOrSuicaPocketWasRecovered = true;
                                        break;
                                }
                                break;

                            default:
                                card.DeletedDatailInfo.SuicaPocketStatus = CardDAO.NoSuicaPocket;
                                break;
                        }
                    }

                    switch (sssResultCard.SaibaiDeleteRecoverFlg)
                    {
                        case (int)CheckSSSResultProcessResponse.eSaibaiDeleteRecoverFlg.FatalPostpayToComplete:
                            card.DeletedDatailInfo.PostpayStatus = CardDAO.PostpayStatusComplete;
                            // NotAbleUnRegistPostpayKeepUsageFlg is read with .Value, so the
                            // response must carry it whenever this case applies.
                            card.DeletedDatailInfo.PostpayContinuousUsageDisabled = sssResultCard.NotAbleUnRegistPostpayKeepUsageFlg.Value == 1;
                            deletedCardWasRecoverd = true;
                            break;
                        case (int)CheckSSSResultProcessResponse.eSaibaiDeleteRecoverFlg.PostpayChargeMinInformation:
                            card.DeletedDatailInfo.PostpayStatus = CardDAO.PostpayStatusComplete;
                            card.Privilege.PrepayOrPostpay = (int)PrepayOrPostpayState.PostpayChargeMin;
                            deletedCardWasRecoverd = true;
                            break;
                    }
                });

                // True only when the matching card reports NotAbleRecover; when it is false the
                // "next" branch below makes the result true on its own.
                var IsNotAbleRecoverPostPayCard = checkSSSResultProcessResponse.CardList.Where(c => c.Cid == CurrentCid && c.IDm == CurrentIDm && c.SaibaiDeleteRecoverFlg == (int)CheckSSSResultProcessResponse.eSaibaiDeleteRecoverFlg.NotAbleRecover).Any();

                using (var realm = Realm.GetInstance())
                {
                    // The callback returns true whenever a CardDAO exists for CurrentCid and any
                    // one branch holds, so the final AutoChargeable branch only matters when the
                    // first three are false; since it also requires DeletedDatailInfo non-null,
                    // the third branch already covers it.
                    return realm.FirstOrDefault<CardDAO>(x => x.Cid == CurrentCid) is var cardDao
                        && (
                            // 自動優先
                            _appSession.SessionPurchase.Mode == SessionPurchase.PurchaseMode.Priority
                            // 次へ
                            || (!IsNotAbleRecoverPostPayCard)
                            // AutoChargeTargetDateUpdate
                            || cardDao.DeletedDatailInfo != null
                            // AutoChargeable
                            || (deletedCardWasRecoverd
                                && cardDao.DeletedDatailInfo != null
                                && cardDao.DeletedDatailInfo.PostpayContinuousUsageDisabled.PropertyValue != true
                                && (cardDao.PaymentActivation.PostPayAcitivtationStatus.PropertyValue == (int)PostPayStatus.unactivated
                                    || cardDao.PaymentActivation.PostPayAcitivtationStatus.PropertyValue == (int)PostPayStatus.registering_Subscription
                                    || cardDao.PaymentActivation.PostPayAcitivtationStatus.PropertyValue == (int)PostPayStatus.registered
                                    || cardDao.PaymentActivation.PostPayAcitivtationStatus.PropertyValue == (int)PostPayStatus.deregistering)
                                && (cardDao.PaymentActivation.PostpayMaintenanceStatus.PropertyValue == (int)PostPayMaintenanceStatus.completed
                                    || cardDao.PaymentActivation.PostpayMaintenanceStatus.PropertyValue == (int)PostPayMaintenanceStatus.fatalStatus)
                                && cardDao.Privilege.TicketAutochargeSettingsCount.PropertyValue > 0
                                && cardDao.Privilege.PrepayOrPostpay == (int)PrepayOrPostpayState.Postpay)
                            );
                }
            }

            // 回収依頼送信
            if (!await ExecuteBackGroundTask(SendRecoveryRequestAsync, "SendRecoveryRequest"))
            {
                RegisterCallBack(() => GoMainImpl(), "GoMainImpl");
                return;
            }

            await ApplyDeleteRecoveryAsync(deletedCardWasRecoverd, wasNetPayRecovered, netPayOrSuicaPocketWasRecovered);
        }

    // from SuicaMainViewModel.Notices.cs
        internal async Task StartQuitFeeSettingAsync()
        {
            var confirmResult = await ConfirmQuitFeeSettingDialogInteraction.Handle(Unit.Default);
            if (confirmResult == true)
            {
                // トップメニューで退会手数料設定が選択された際に表示されたカードが選択する初期値
                var memberShipMenuSelectedSuicaProvider = _topMenuSessionProvider.GetMembershipMenuSelectedSuicaCardService(true);
                ((SubjectBase<string>)memberShipMenuSelectedSuicaProvider.SelectedSuicaIDm).OnNext(CurrentIDm);
                ((SubjectBase<string>)memberShipMenuSelectedSuicaProvider.SelectedSuicaCid).OnNext(CurrentCid);
                // 退会手数料設定で共通的に利用する値を初期化しておく
                var suicaDeleteService = _suicaManageTopSessionProvider.GetSuicaDeleteService(true);
                // The task returns false on cancellation, on a card info error or on a failed
                // station query. Any false result sends the user back to this main screen.
                var result = await ExecuteBackGroundTask<bool>(token =>
                {
                    return Task.Run(() =>
                    {
                        // MFC08_SuicaGetが呼び出された場合は処理を中断する
                        if (token.IsCancellationRequested == true) return false;
                        // エラー時は情報ダイアログを表示しTOPメニュー画面に戻る
                        var suicaInfo = Getting_SuicaInfo(out bool errorOccurd);
                        if (suicaInfo == null || errorOccurd == true) return false;
                        // 現在地の手数料駅に関する情報を取得
                        var queryForQuitFeeStation = _suicaManageTopSessionProvider.PopQuitFeeDisplayUseStationQuery();
                        /*
                         * 退会手数料だと手数料駅から申し込みなので、連続運賃は利用できず
                         * ３種から登録範囲を探す場合p32の条件でのチェックが不要のため事前に使用機が限定できる３種をリクエストしている
                         */
                        queryForQuitFeeStation.StationUseLimitType = PI07_GetQuitFeeStationInfoList.eStationUseLimitType.利用制限駅３種;
                        // The limit type must be set before Select, because the query reads it.
                        var stationResult = queryForQuitFeeStation.Select();
                        if (stationResult.Code != RestRequestResult.ResultCode.Success)
                        {
                            // エラー時は情報ダイアログを表示しTOPメニュー画面に戻る
                            // DBの検索に失敗しました。
                            OpenInformationMessageDialog(
                                "DBの検索に失敗しました。",
                                stationResult,
                                isPrintLog: true
                            );
                            return false;
                        }
                        // ログイン日時履歴の編集
                        var historyOfLoginDateAndTimeProvider = _suicaManageTopSessionProvider.PopHistoryOfLoginDateAndTimeProvider();
                        // Login history is updated only when the session provider holds one.
                        if (historyOfLoginDateAndTimeProvider != null)
                        {
                            historyOfLoginDateAndTimeProvider.UpdateAndSaveHistory();
                        }
                        
                        // SuicaInfo and the query are stored before the start signal below, so
                        // subscribers to that signal see a fully populated service.
                        suicaDeleteService.SuicaInfo = suicaInfo;
                        suicaDeleteService.QueryForQuitFeeStation = queryForQuitFeeStation;
                        ((Subject<bool>)suicaDeleteService.ResultOfStartingDeleteProcess).OnNext(true);
                        return true;
                    });
                }, "");
                
                if (result == true)
                {
                    // The transition is registered as a callback instead of being run here, so it
                    // happens after the background task has finished.
                    RegisterCallBack(() =>
                    {
                        Transition<Suica.ViewModel.ADSD_50.AdsdFirstPageViewModel>();
                    }, "StartQuitFeeSettingAsync");
                }
                else
                {
                    RegisterCallBack(() =>
                    {
                        Suica.Debug.Utility.Logger.Debug("StartQuitFeeSettingAsync handle register");
                        Transition<SuicaMainViewModel>();
                    }, "StartQuitFeeSettingAsync");
                }
            }
        }

    // from SuicaMainViewModel.SubMailAndUnlockBanners.cs
        /// <summary>
        /// 未完了可否の問い合わせ
        /// </summary>
        private async Task ShowRecoveryAlertsAndProcess()
        {
            // Recovery only starts if the user confirms this dialog.
            if (await RecoveryExecutionShow.Handle(new RecoveryShowDialogModel("前回の処理が完了していません。\n前回の処理を継続します。", "OK")))
            {
                var service = _topMenuSessionProvider.GetRecoveryService(true);
                // The card selection is published before recovery starts, so the service sees the
                // card currently shown.
                var selection = _topMenuSessionProvider.GetMembershipMenuSelectedSuicaCardService(true);
                selection.SelectedSuicaIDm.OnNext(CurrentIDm);
                selection.SelectedSuicaCid.OnNext(CurrentCid);
                // The callbacks set these flags. They stay false for any recovery kind that the
                // service does not report as recovered.
                bool wasNetPayRecovered = false;
                bool netPayOrSuicaPocketWasRecovered = false;
                bool deletedCardWasRecoverd = false;
                if (await ExecuteBackGroundTask(async (ct) =>
                {
                    await service.ExecuteAutoRecoveryNoConfirmAsync(RequestInfo.WithHttpClientBehaviorDefinition(),
                        (recovered, infos) => wasNetPayRecovered = recovered,
                        (recovered,ng, _, _) => netPayOrSuicaPocketWasRecovered = recovered, (recovered, _) => deletedCardWasRecoverd = recovered, ct);
                    // The background task succeeds when at least one of the three recovery kinds
                    // succeeded. Only then is UnfinishedRecoveryImpl registered as a callback.
                    return wasNetPayRecovered || netPayOrSuicaPocketWasRecovered || deletedCardWasRecoverd;
                }))
                {

                    await RegisterCallBack(async () =>
                    {
                    await UnfinishedRecoveryImpl();
                        }, nameof(UnfinishedRecoveryImpl));
                }
                else
                {
                    Logger.Debug("Failed to RequestRecoveryProcess.");
                }
            }
        }
    }
}
