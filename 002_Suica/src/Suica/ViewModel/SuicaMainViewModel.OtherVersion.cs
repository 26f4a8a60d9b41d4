// Members and constructor lines of SuicaMainViewModel from another version, kept out of the build
// (Compile Remove in Suica.csproj): each reaches only classes or members no file holds
// (LogActionEvents, UpdateSuicaCardsCommand, CommonLog, CardType, BannerInfoOperationType, ...)
// and no job reaches it (RechargeResult.CompleteChoudoCharge and UnfinishedRecoveryEventArgs are
// never sent; the footer ticket dialog is opened from TicketMenuDialog instead).
namespace Suica.ViewModel
{
    public partial class SuicaMainViewModel
    {
    // from SuicaMainViewModel.2.cs (constructor)
            // Charge completion runs on the main thread because it ends in interactions that show
            // dialogs.
            MessageBus
                .Current
                .Listen<RechargeEventArgs>()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Where(r => r?.RechargeResult is RechargeResult.CompleteChoudoCharge)
                .Select(_ => Unit.Default)
                .InvokeCommand(Cmd_ExecuteChargeComplete);

    // from SuicaMainViewModel.2.cs (constructor)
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

    // from SuicaMainViewModel.2.cs
            Cmd_ExecuteChargeComplete = CreateMSAsyncCommand(() => ExecuteChargeCompleteImpl());

    // from SuicaMainViewModel.2.cs
            Cmd_FooterButton_Click = CreateMSAsyncCommand(() => ShowTicketDialog());

    // from SuicaMainViewModel.2.cs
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

    // from SuicaMainViewModel.2.cs
        /// <summary>
        /// The order of these checks matters. The empty-list check must come first, because the
        /// card type checks below call ElementAt on the selected position.
        /// </summary>
        private async Task ShowTicketDialog()
        {
            //定期券および通勤通学者用看板が未登録 → 「定期券を登録しよう」ダイアログを表示
            if (SuicaCardFaceInfoList.Count is 0 || _greenTicketViewParam.IsGreenTickets is true)
            {
                await ShowGreenTicketDialog.Handle(Unit.Default);
                _showGreenTicketDialogSubject.OnNext(Unit.Default);
                return;
            }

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

            // With no ticket faces on the current card, the event ticket dialog is shown instead
            // of the ticket details.
            if (CurrentCardTicketFaces.Count is 0)
            {
                //乗車券がない場合、乗車券を登録するダイアログを表示する
                await ShowEventTicketDialog.Handle(Unit.Default);
                _showCommuterTicketObservable.OnNext(Unit.Default);
                return;
            }

            //払い戻し申請済みの定期であればエラーダイアログを表示して終了
            if (IsRefund)
            {
                // A card with a refund reservation only gets the "not available" dialog; the
                // ticket dialog is never opened for it.
                await ShowUnavailableReservationNewPassDialogInterction.Handle(Unit.Default);
                return;
            }

            //単券情報が存在するため、単券情報画面を表示する
            await ShowCommuterTicketDialog_Impl();
            return;

        }

    // from SuicaMainViewModel.2.cs
        public ReactiveCommand<Unit, Unit> Cmd_ExecuteChargeComplete { get; }
    }
}
