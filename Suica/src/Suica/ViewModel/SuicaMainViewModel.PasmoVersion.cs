/*
 * Runs the main screen's menu actions for one card: commuter-pass reissue and hand-over, net
 * payment and pocket receipt, PASMO reissue and resume, refund, use and untagged history, stock
 * and free-history services, and prepaid e-money transfer. Most actions follow the same path:
 * confirm through a ReactiveUI interaction, copy CurrentIDm and CurrentCid into session services
 * from _topMenuSessionProvider, call web APIs inside ExecuteBackGroundTask or ShowProgressWrapper,
 * then push a page or register a callback that performs the transition. The session services are
 * the shared state, and each one is filled before the navigation that reads it.
 * RequestPrepaidEmoneyTransferProcessAsync stays suspended until the transfer screen calls back,
 * and then it reloads the balances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NASPSE;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.Util;
using ReactiveUI;
using Suica.Debug.Utility;
using Suica.Model;
using Suica.Model.Enum;
using Suica.Model.Infomations;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.NetPayment;
using Suica.Model.Utils;
using Xamarin.Essentials;

namespace Suica.ViewModel
{
    public partial class SuicaMainViewModel : SettlementThreeDSecureBaseViewModel
    {
        /// <summary>
        /// Refreshes the commuter-pass state and asks the user to confirm. It checks that
        /// redelivery is possible, initializes the redelivery service in the background, and then
        /// registers the move to the redelivery confirmation screen.
        /// </summary>
        async Task GoReissueCommuterPassAsync()
        {
            // Fills the commuter-pass session services from a fresh card-info call. The
            // confirmation dialog that follows is shown whatever this call returns.
            await InitCommuterPassConditionImpl();

            // A false answer from the dialog ends the flow before any service is touched.
            var result = await ShowRedeliveryPassDialogInterction.Handle(Unit.Default);
            if (!result)
            {
                return;
            }

            // Reads the redelivery status from the commuter-pass state provider. Only
            // REDELIVERY_NG stops the flow; any other value goes on to the redelivery service.
            var redelivery = await _topMenuSessionProvider.GetCommuterPassStateProvider(false).Redelivery.GetValueOrDefault(1500);
            if (redelivery == eRedelivery.REDELIVERY_NG)
            {
                // On REDELIVERY_NG the user sees the unavailable dialog and is sent back to the
                // main screen, so the redelivery service is never created.
                await ShowUnavailableRedeliveryDialogInterction.Handle(Unit.Default);
                await GoMainImpl();
                return;
            }

            // InitializeAsync runs to completion before the callback is registered, so the
            // confirmation screen starts from an initialized service. The transition is registered
            // whatever BusinessResultCode comes back.
            var redeliveryCommuterPassService = this._topMenuSessionProvider.GetRedeliveryCommuterPassService(true);

            await this.ExecuteBackGroundTask<BusinessResultCode>(
                ct =>
                {
                    return redeliveryCommuterPassService.InitializeAsync(ct);
                }, "");

            // Navigation goes through a callback keyed by this method's name rather than happening
            // directly inside the flow.
            RegisterCallBack(() =>
            {
                Transition<ConfirmRedeliveryCommuterPassViewModel>();
            }, nameof(GoReissueCommuterPassAsync));
        }

        /// <summary>
        /// Confirms that net payment should run for this card and records the card as selected. It
        /// then loads the SF settlement info and, when that call succeeds, opens the net payment
        /// tabs in Recovery mode.
        /// </summary>
        async Task GoSfSettlementAsync()
        {
            var result = await this.RecoveryExecutionConfirm.Handle(
                new RecoveryConfirmDialogModel(
                    "このSuicaでネット決済の\r\n支払い手続きを実施しますか？",
                    "キャンセル",
                    "OK"));
            // Cancelling the dialog returns before the selected-card service or the network is
            // touched.
            if (result == false)
            {
                return;
            }

            var selectedSuicaCardService = this._topMenuSessionProvider.GetMembershipMenuSelectedSuicaCardService(true);
            // IDm and CID are both pushed into the selected-card service so later screens act on
            // the card shown here. The same three steps appear in the pocket, PASMO and refund
            // flows.
            selectedSuicaCardService.SelectedSuicaIDm.OnNext(CurrentIDm);
            selectedSuicaCardService.SelectedSuicaCid.OnNext(CurrentCid);
            
            var netPaymentService = this._suicaManageTopSessionProvider.GetNetPaymentService(true);

            // The request is built inside the background lambda, so the secret, CID and version
            // values are read at the moment the call starts.
            var sfSettlementInfo = await this.ExecuteBackGroundTask(async ct =>
            {
                // osType is fixed at 0 here, while the OS version, app version and language come
                // from ApplicationContext.
                var request = new GetSfSettlementInfoRequest()
                {
                    secret = this.ApplicationContext.Secret,
                    cid = this.CurrentCid,
                    osType = 0, 
                    osVer = this.ApplicationContext.GetCommonOSVersionCode(),
                    appVer = this.ApplicationContext.GetCommonInputAppVersion(),
                    acceptLanguage = this.ApplicationContext.GetCommonInputAcceptLanguageCode(),
                };

                var response = await this.Api.NASPSEContext.GetSfSettlementInfoAsync(
                    isGetCommonMembershipInfo: true,
                    request,
                    cancellationToken: ct);
                return response;
            }, "");

            // When the settlement call does not succeed nothing further happens, and this method
            // shows no error dialog of its own.
            if (WebApiUtil.Succeeded(sfSettlementInfo?.Header))
            {
                // The tab mode is set before the callback runs, so the tab page opens on the
                // Recovery tab.
                netPaymentService.DisplayTabMode = DisplayTabMode.Recovery;
                // The callback first prepares the tab page and then pushes it. Because this async
                // lambda is typed as Action, whoever invokes it does not wait for the push to
                // finish.
                Action callback = async () =>
                {
                    await this.GoNetPaymentTabPageAsync();
                    await PushPage<NetPaymentTabViewModel>();
                };
                this.RegisterCallBack(callback, nameof(GoSfSettlementAsync));
            }
        }

        /// <summary>
        /// Confirms that a pocket receipt should run and records the card as selected. It then runs
        /// the prepaid e-money transfer flow against the receive-pocket host inside a background
        /// task.
        /// </summary>
        async Task GoReceiveSuicaPocketAsync()
        {
            var result = await this.RecoveryExecutionConfirm.Handle(
                new RecoveryConfirmDialogModel(
                    "このSuicaでSuicaポケットの\r\n受取手続きを実施しますか？",
                    "キャンセル",
                    "OK"));
            // Cancelling ends the flow before any session service is touched.
            if (result == false)
            {
                return;
            }

            var selectedSuicaCardService = this._topMenuSessionProvider.GetMembershipMenuSelectedSuicaCardService(true);
            selectedSuicaCardService.SelectedSuicaIDm.OnNext(CurrentIDm);
            selectedSuicaCardService.SelectedSuicaCid.OnNext(CurrentCid);

            var receiveSuicaPocketService = this._topMenuSessionProvider.GetReceiveSuicaPocketService(true);
            await this.ExecuteBackGroundTask(
                async ct =>
                {
                    // The awaited transfer process only returns after the transfer screen reports
                    // that it has finished, so this background task covers the whole external
                    // procedure plus the balance reload.
                    await RequestPrepaidEmoneyTransferProcessAsync(BaseAddress.ReceiveSuicaPocketHost, PrepaidEmoneyTransferProcess.ReceiveSuicaPocket, ct);
                },
                "");
        }

        /// <summary>
        /// Prepares the PASMO reissue. It stores the current card, reads the reissue progress for
        /// this IDm, selects the card and requires a registration check. When the state is at the
        /// start or in an input stage, it pushes the return route and registers the move to the
        /// second suspend-confirmation screen.
        /// </summary>
        async Task GoReissuePasmoAsync()
        {
            //再発行手続きの進捗状態により、画面遷移し分ける
            this._topMenuSessionProvider.CurrentSuicaCardFelicaInfo = this.CurrentSuicaCard;   //IDmから録済みPASMOの特定のため

            var pasmoProcessStateManageService = this._topMenuSessionProvider.GetPasmoProcessStateManageService(true);
            // The state is read before the registration check. Any state outside the listed set
            // leaves the transition stack and the callbacks untouched.
            var processState = pasmoProcessStateManageService.GetState(this.CurrentIDm);

            var selectedSuicaCardService = this._topMenuSessionProvider.GetMembershipMenuSelectedSuicaCardService(true);
            selectedSuicaCardService.SelectedSuicaIDm.OnNext(CurrentIDm);
            selectedSuicaCardService.SelectedSuicaCid.OnNext(CurrentCid);

            // A false registration result ends the flow before any stack change.
            var registerd = await this.RegistrationCheckAsync();
            if (registerd == false)
            {
                return;
            }

            // Only the not-started state and the six ReissueInput and ReissueInputCheck states
            // continue. For example, Suspend_ReissueConfirm does nothing here.
            if (processState == PasmoProcessState.BeforeStart ||
              processState == PasmoProcessState.Suspend_ReissueInput ||
              processState == PasmoProcessState.Error_ReissueInput ||
              processState == PasmoProcessState.Question_ReissueInput ||
              processState == PasmoProcessState.Suspend_ReissueInputCheck ||
              processState == PasmoProcessState.Error_ReissueInputCheck ||
              processState == PasmoProcessState.Question_ReissueInputCheck)
            {
                var transitions = this._topMenuSessionProvider.GetTransitions(true);
                // Peek reads the top entry without removing it. When the top is already a
                // ConfirmPasmoSuspendViewModel, nothing is pushed and no callback is registered.
                var peek = transitions.Peek();
                if (!(peek.Value is ConfirmPasmoSuspendViewModel))
                {
                    // The entries are pushed in this order, so ReissuePasmoInput1 ends up beneath
                    // two ConfirmPasmoSuspendViewModel entries, and going back passes them in
                    // reverse order.
                    transitions.Push(TransitionKind.ReissuePasmoInput1.ToTransitionStackItem());
                    transitions.Push(TransitionKind.ConfirmPasmoSuspendViewModel.ToTransitionStackItem());
                    transitions.Push(TransitionKind.ConfirmPasmoSuspendViewModel.ToTransitionStackItem());

                    this.RegisterCallBack(() =>
                    {
                        Transition<ConfirmPasmoSuspend2ViewModel>();
                    }, nameof(GoReissuePasmoAsync));

                }
            }

        }

        /// <summary>
        /// Resumes an interrupted PASMO reissue. It maps CurrentPasmoProcessState to the screen for
        /// that stage, pushes that screen's default route when the stack top is not the target, and
        /// registers the transition. The mapping is the same as in CheckViewModel.
        /// </summary>
        async Task GoResumeReissuePasmoAsync()
        {
            var transitions = this._topMenuSessionProvider.GetTransitions(true);
            // Any state not listed below keeps this default. For example, BeforeStart resumes at
            // MemberManageSelectViewModel.
            TransitionKind targetViewModel = TransitionKind.MemberManageSelectViewModel;
            // Example: Error_ConfirmSuspendCheck goes to UnconfirmedAddingHistoryViewModel,
            // Error_ReissueConfirmCheck goes to ReissuePasmoConfirmViewModel, and both
            // Question_ConfirmSuspend and Question_ReissueConfirm go to IOperationConfirm.
            switch (this.CurrentPasmoProcessState)
            {
                case PasmoProcessState.Suspend_ConfirmSuspend:
                    targetViewModel = TransitionKind.UnconfirmedAddingHistoryViewModel;
                    break;
                case PasmoProcessState.Error_ConfirmSuspend:
                case PasmoProcessState.Error_ConfirmSuspendCheck:
                    targetViewModel = TransitionKind.UnconfirmedAddingHistoryViewModel;
                    break;
                case PasmoProcessState.Question_ConfirmSuspend:
                    targetViewModel = TransitionKind.IOperationConfirm;
                    break;

                case PasmoProcessState.Suspend_ReissueInput:
                case PasmoProcessState.Error_ReissueInput:
                case PasmoProcessState.Question_ReissueInput:
                case PasmoProcessState.Suspend_ReissueInputCheck:
                case PasmoProcessState.Error_ReissueInputCheck:
                case PasmoProcessState.Question_ReissueInputCheck:
                    targetViewModel = TransitionKind.ReissuePasmoViewModel;
                    break;
                case PasmoProcessState.Suspend_ReissueConfirm:
                    targetViewModel = TransitionKind.ReissuePasmoConfirmViewModel;
                    break;
                case PasmoProcessState.Error_ReissueConfirm:
                case PasmoProcessState.Error_ReissueConfirmCheck:
                    targetViewModel = TransitionKind.ReissuePasmoConfirmViewModel;
                    break;
                case PasmoProcessState.Question_ReissueConfirm:
                    targetViewModel = TransitionKind.IOperationConfirm;
                    break;

                default:
                    break;
            }

            var peek = transitions.Peek();
            // Equals(object, object) compares the top entry's value with the TransitionKind. The
            // target's NormalModeDefaultRoute is pushed only when the top entry's value is not the
            // target itself.
            if (!Equals(peek.Value, targetViewModel))
            {
                transitions.Push(targetViewModel.NormalModeDefaultRoute.ToTransitionStackItem());
            }

            // The callback key is the target's name, not this method's name.
            RegisterCallBack(() =>
            {
                Transition(targetViewModel);
            }, targetViewModel.ToString());

        }

        /// <summary>
        /// Confirms the refund using resource texts and records the card as selected. It then runs
        /// RefundProcess in the background under a progress wrapper. On success it registers a
        /// callback that checks for an incomplete refund and opens the refund/sales page; on
        /// failure it shows an error unless the user cancelled.
        /// </summary>
        async Task GoRefundAsync()
        {
            var result = await this.RecoveryExecutionConfirm.Handle(
                new RecoveryConfirmDialogModel(
                    SuicaResources.Refund_Confirm_Text,
                    SuicaResources.Refund_Cancel_ButtonLabel,
                    SuicaResources.Refund_Proceed_ButtonLabel));
            if (result == false)
            {
                return;
            }

            var selectedSuicaCardService = this._topMenuSessionProvider.GetMembershipMenuSelectedSuicaCardService(true);
            selectedSuicaCardService.SelectedSuicaIDm.OnNext(CurrentIDm);
            selectedSuicaCardService.SelectedSuicaCid.OnNext(CurrentCid);

            var refundService = this._topMenuSessionProvider.GetRefundService(true);

            await ShowProgressWrapper(async ct =>
            {
                // The result is a nullable tuple. A null value is treated as a failure that is
                // only logged, while a tuple carries the success flag and the error type.
                var result = await this.ExecuteBackGroundTask<(bool result, WebAPIErrorType error)?>(async ct =>
                {
                    return await RefundProcess("工事中: MembershipMenu.History.Refund", ct);
                }, "");
                // The `is { }` pattern both rejects null and unwraps the nullable tuple into
                // refund.
                if (result is { } refund)
                {
                    if (refund.result)
                    {
                        // The check and the navigation are deferred into the callback, so they run
                        // when the callback is invoked rather than inside the progress wrapper.
                        this.RegisterCallBack(async () =>
                        {
                            var success = await this.CheckCompleteRefundIncompleteAsync();
                            // A false check stops before GoRefundOrSalesAsync, so the refund/sales
                            // page is never pushed.
                            if (success == false)
                            {
                                return;
                            }

                            await this.GoRefundOrSalesAsync();

                            await PushPage<RefundOrSalesViewModel>().ConfigureAwait(false);
                        }, nameof(GoRefundAsync));
                    }
                    else
                    {
                        Logger.Debug("返金API失敗");
                        // A Cancel error skips the error dialog, so when the user cancels nothing
                        // is shown and only the debug log is written.
                        if (refund.error != WebAPIErrorType.Cancel)
                        {
                            await ShowRefundError.Handle(Unit.Default);
                        }
                    }
                }
                else
                {
                    Logger.Debug("返金API失敗");
                }
            });
        }

        /// <summary>
        /// Passes the server's current issue time to the history service, then loads the latest use
        /// history under a progress wrapper. It shows an error or an empty-history dialog, or
        /// stores the response and opens the history page.
        /// </summary>
        async Task GoUseHistoryAsync()
        {
            var res = await this.Api.HIQCIContext.GetNowAsync();
            // The issue time is handed over before the history call, so the history service
            // already holds it when the page opens.
            await this._topMenuSessionProvider.GetSFUseHistoryService(true).UpdateMembershipMenuEmoneyHistoryIssueDayTime.Handle(res.issueTime.nowIssueTime.Value);

            await ShowProgressWrapper((ct) =>
            {
                return this.ExecuteBackGroundTask(async ct =>
                {
                    var response = await this.Api.SFGWContext.GetHistory5Async(
                        null, 5, null, 0, null, null, null, null, null).ConfigureAwait(false);
                    // On a failed header the whole response goes to the error interaction and the
                    // page is not pushed.
                    if (WebApiUtil.Failed(response?.Header))
                    {
                        await this.SFUseHistoryError.Handle(response);
                        return;
                    }

                    // The history is treated as empty only when both the business list and the
                    // transfer list have zero items. Both lists are dereferenced here, so this
                    // code expects them to be non-null.
                    if (response.body.businessHistoryList.Length == 0 && response.body.transferHistoryList.Length == 0)
                    {
                        await this.SFUseHistoryNone.Handle(Unit.Default);
                        return;
                    }

                    // The response is stored before the push so that SFUseHistoryViewModel reads
                    // the data that was just fetched.
                    this._topMenuSessionProvider.GetSFUseHistoryService(true).Response = response;
                    await this.PushPage<SFUseHistoryViewModel>().ConfigureAwait(false);
                }, "");
            });
        }

        /// <summary>
        /// Loads the NAS settlement info under a progress wrapper, turning failures and exceptions
        /// into null. It shows the no-tagged dialog when there are no issuers; otherwise it builds
        /// an issuer dictionary and opens the untagged history page.
        /// </summary>
        async Task GoUnconfirmedHistoryAsync()
        {
            var result = await ShowProgressWrapper(async ct =>
            {
                try
                {
                    var request = new GetNasSettlementInfoRequest
                    {
                        appVer = CommonApi.AppVer,
                    };
                    var response = await Api.NASGI.GetNasSettlementInfoAsync(request);
                    if (MobileSuicaNGAPI.Util.WebApiUtil.Failed(response?.Header))
                    {
                        // After the error dialog, the null return also reaches the no-tagged
                        // dialog below, so a failed call shows two dialogs in a row.
                        ShowErrorDialogImpl(response?.Header);
                        return null;
                    }

                    return response.body;
                }
                catch (Exception ex)
                {
                    Logger.Debug(ex);
                    // An exception is logged and reported through the API error dialog. It is then
                    // turned into null, which also leads to the no-tagged dialog.
                    await this.ShowAPIErrorDialogIntertion.Handle(Unit.Default);
                    return null;
                }
            }).ConfigureAwait(false);
            // A null result, a null issuer list and an empty list all end here.
            if (result?.nasIssuerList == null || result.nasIssuerList.Length == 0)
            {
                await this.ShowNoTaggedDialogInterction.Handle(Unit.Default);
            }
            else
            {
                var issuerList = new Dictionary<NasIssuerEnum, NasIssuer>();
                foreach (var issuer in result.nasIssuerList)
                {
                    // TryAdd keeps the first issuer for each identifier. For example, two entries
                    // whose GetIdentifier returns the same value leave only the earlier one.
                    issuerList.TryAdd(issuer.GetIdentifier(), issuer);
                }
                this._topMenuSessionProvider.GetUnTaggedHistoryService(true).IssuerList = issuerList;
                await this.PushPage<UnTaggedHistoryViewModel>();
            }
        }

        /// <summary>
        /// Loads the current card's settlement error history into its session service in the
        /// background, then pushes the error management page.
        /// </summary>
        async Task GoSettlementErrorManageViewModelAsync()
        {
            var settlementErrorHistoryService = this._topMenuSessionProvider.GetSettlementErrorHistoryService(true);
            // The page is pushed after the background task returns, so it reads the history that
            // was just stored.
            await this.ExecuteBackGroundTask(
                async ct=>
                {
                    settlementErrorHistoryService.CardErrorHistory = await SettlementErrorHistoryUtil.GetSuicaErrorHistory(
                        CurrentSuicaCard, null, ct, this.Api);
                },
                "");

            await this.PushPage<SettlementErrorManageViewModel>();
        }

        /// <summary>
        /// Tells the user that the next-day SF charge is starting, then asks the recovery service
        /// to begin. When that request succeeds, it registers a callback that runs GoRecoveryAsync
        /// with the same service instance.
        /// </summary>
        async Task RequestNextDaySFChargeImpl()
        {
            var result = await this.RecoveryExecutionShow.Handle(
                new RecoveryShowDialogModel(
                    "SF（電子マネー）の受け取り手続きを開始します。",
                    "OK"));
            if (result == false)
            {
                return;
            }

            var recoveryService = this._topMenuSessionProvider.GetRecoveryService(true);
            // RequestRecoveryProcessAsync decides the outcome. A false result is only logged, and
            // no callback is registered.
            var requested = await this.ExecuteBackGroundTask<bool>(
                ct =>
                {
                    return this.RequestRecoveryProcessAsync(recoveryService, ct);
                },
                "");
            if (requested)
            {
                // This RegisterCallBack overload takes a Task-returning function and is awaited
                // here.
                await this.RegisterCallBack(() =>
                {
                    return this.GoRecoveryAsync(recoveryService);
                }, nameof(RequestNextDaySFChargeImpl));
            }
            else
            {
                Logger.Debug("Failed to RequestRecoveryProcess.");
            }
        }

        /// <summary>
        /// Loads the card info with its confirmation digit and account info, then either shows the
        /// event-ticket dialog on failure or publishes the response and opens the event-ticket card
        /// selection.
        /// </summary>
        async Task GoChargeEventTicketAsync()
        {
            var response =
                await this.ExecuteBackGroundTask(
                    ct =>
                    {
                        return this.Api.SFGWContext.GetSuicaCardInfoAsync(
                            IDm: this.CurrentIDm,
                            isGetSuicaConfirmationDigit: true,
                            isGetAccountInfo: true,
                            isGetBalances: false,
                            isGetTotalAmounts: false,
                            cancellationToken: ct);
                    }).ConfigureAwait(false);

            if (WebApiUtil.Failed(response))
            {
                await ShowEventTicketDialog.Handle(Unit.Default);
                return;
            }

            // The response is published before the push so that the selection screen reads this
            // card's confirmation digit.
            this._topMenuSessionProvider.GetBalanceConfirmationSelectSuicaService(true).CurrentConfirmationDigitInfo.OnNext(response);

            await this.PushPage<EventTicketSelectSuicaCardViewModel>();
        }

        /// <summary>
        /// Works like the event-ticket flow, but failure shows the green-ticket dialog and success
        /// opens the green-ticket card selection.
        /// </summary>
        async Task GoChargeGreenTicketAsync()
        {
            var response =
                await this.ExecuteBackGroundTask(
                    ct =>
                    {
                        return this.Api.SFGWContext.GetSuicaCardInfoAsync(
                            IDm: this.CurrentIDm,
                            isGetSuicaConfirmationDigit: true,
                            isGetAccountInfo: true,
                            isGetBalances: false,
                            isGetTotalAmounts: false,
                            cancellationToken: ct);
                    }).ConfigureAwait(false);

            if (WebApiUtil.Failed(response))
            {
                await ShowGreenTicketDialog.Handle(Unit.Default);
                return;
            }

            // The same balance-confirmation service is fed here as in the event-ticket flow, so
            // whichever flow ran last sets CurrentConfirmationDigitInfo.
            this._topMenuSessionProvider.GetBalanceConfirmationSelectSuicaService(true).CurrentConfirmationDigitInfo.OnNext(response);

            await this.PushPage<GreenTicketSelectSuicaCardViewModel>();
        }

        /// <summary>
        /// Loads the account and total-amount info for the current IDm and derives the
        /// commuter-pass flags from it. It publishes the selectable accounts and the two flags to
        /// the acquire and transfer services, and records the last history date. It returns false
        /// only when the card-info call fails, and in that case none of the services change.
        /// </summary>
        async Task<bool> InitCommuterPassConditionImpl()
        {
            var response =
                await this.ExecuteBackGroundTask(
                    ct =>
                    {
                        return this.Api.SFGWContext.GetSuicaCardInfoAsync(
                            IDm: this.CurrentIDm,
                            isGetAccountInfo: true,
                            isGetTotalAmounts: true,
                            isGetBalances: false,
                            cancellationToken: ct);
                    }).ConfigureAwait(false);
            if (WebApiUtil.Failed(response))
            {
                return false;
            }

            var suicaCard = GetCurrentSuicaCard(response.SuicaCards, false);
            // True only when the current card is neither a business card nor a commuter pass. A
            // null card counts as both false, so it gives true. For example, isCommuterPass true
            // gives false.
            var isEternalAccountATT = ((suicaCard?.isBusiness ?? false) || (suicaCard?.isCommuterPass ?? false)) == false;
            var commuterPassAccounts = response.CommuterPassAccounts;
            // The pattern null-checks the accounts before counting them. A null or empty
            // collection gives false.
            var isCommuterPassAccountATT = commuterPassAccounts is { } values && values.Count() > 0;
            var isCommuterPass = (suicaCard?.isCommuterPass ?? false);

            // A commuter-pass card with accounts publishes a one-item list holding the account
            // chosen by CurrentCommuterPass. Every other case publishes the full collection as
            // received, which may be null.
            if (isCommuterPass && isCommuterPassAccountATT)
            {
                this._topMenuSessionProvider.GetAcquireSelectableCommuterPassProductService(true)
                    .CommuterPassAccounts
                    .OnNext(new List<CommuterPassAccount>()
                    {
                        CurrentCommuterPass(commuterPassAccounts)
                    });
            }
            else
            {
                this._topMenuSessionProvider.GetAcquireSelectableCommuterPassProductService(true)
                    .CommuterPassAccounts
                    .OnNext(commuterPassAccounts);
            }

            this._topMenuSessionProvider
                .GetTransferSelectableCommuterPassProductService(true)
                .IsEternalAccountAttested
                .OnNext(isEternalAccountATT);

            this._topMenuSessionProvider
                .GetTransferSelectableCommuterPassProductService(true)
                .IsCommuterPassAccountAttested
                .OnNext(isCommuterPassAccountATT);

            // When TotalAmounts is missing, the last-updated history time becomes null.
            this._csaManageService.LastUpdatedHistoryDateTime = response.TotalAmounts?.lastDataJstDate;

            return true;
        }

        /// <summary>
        /// Builds the IDm redirect model for a FeliCa service change, calls ServicesManage for the
        /// current CID, and stores the response and the redirect in their session services. It then
        /// hands the response to SetupResponseWebFIDo with a fixed screen identifier.
        /// </summary>
        public async Task GoChangeSetup1FelicaServiceManageViewModelAsync()
        {
            var currentSuicaCard = this.CurrentSuicaCard;
            IDmRedirectModel idmRedirect;
            var redirectService = this._topMenuSessionProvider.GetIDmRedirectService(true);
            // An existing redirect for this IDm is reused. Otherwise a model is built from the
            // current card, which must be non-null at this point.
            if (!redirectService.TryGet(CurrentIDm, out idmRedirect))
            {
                // In the fallback model, nowIDm is CurrentIDm and oldIDm is the card's own IDm,
                // while both prepay CIDs are taken from the card's CID.
                idmRedirect = new IDmRedirectModel()
                {
                    nowIDm = CurrentIDm,
                    nowIDm_PrepayCID = currentSuicaCard.GetCID(),
                    oldIDm = currentSuicaCard.GetIDm(),
                    oldIDm_PrepayCID = currentSuicaCard.GetCID(),
                };
            };

            var felicaChange = this._topMenuSessionProvider.GetFelicaChangeService(true);

            var felicaServiceManageService = this._topMenuSessionProvider.GetFelicaServiceManageService(true);
            var servicesManageResult = await this.ExecuteBackGroundTask(
            async ct =>
            {
                var api = this.Api;
                var result = await api.CSAAContext.ServicesManageAsync(true, new ServicesManageRequest()
                {
                    secret = api.CSAAContext.ApplicationContext.Secret,
                    cid = this.CurrentCid,
                    osType = 0,
                    osVer = api.CSAAContext.ApplicationContext.GetCommonOSVersionCode(),
                    appVer = api.CSAAContext.ApplicationContext.GetCommonInputAppVersion(),
                    acceptLanguage = api.CSAAContext.ApplicationContext.GetCommonInputAcceptLanguageCode(),
                    commonMembershipProcessId = "-1",
                    loginId = "-1",
                    nowIDm_PrepayCID = CurrentCid,
                    //CommonMembershipProcessCharge場合は、以下を指定
                    prodCS = null,
                });
                return result;
            }, "");
            // The response is stored without a success check, so a failed or null result also
            // reaches the service and SetupResponseWebFIDo.
            felicaServiceManageService.Response = servicesManageResult;

            felicaChange.RedirectModel = idmRedirect;
            // The API error state is reset after the redirect model is set, so the change screen
            // starts with no stale error.
            felicaChange.ApiErrorReset();

            await this.SetupResponseWebFIDo(servicesManageResult, lwWebFIDo.koutsuuMystudioTestKikan_idouServicesManege);

            return;
        }

        /// <summary>
        /// Queries the stock switching status for the current CID and sorts the result into three
        /// outcomes. It registers the continue-apply transition, pushes the stock selection page,
        /// or shows the inactive dialog.
        /// </summary>
        async Task GoStockHistoryAsync()
        {
            var isStockOverAmountFlg = false;
            var isLowStockManageTomorrowFlg = false;
            var isLowStockManegeTodayFlg = false;
            var isStockOverAmountManageTomorrowFlg = false;
            // The four flags are set inside the background lambda and read after it completes, so
            // every decision uses values from this call.
            await this.ExecuteBackGroundTask(
            async ct =>
            {
                var api = this.Api;
                var getStockInfoResult = await api.NASPSEContext.GetStockInfoAsync(true, "1", "0", "0", this.CurrentCid, 0,
                    api.NASPSEContext.ApplicationContext.GetCommonOSVersionCode(),
                    api.NASPSEContext.ApplicationContext.GetCommonInputAppVersion(),
                    api.NASPSEContext.ApplicationContext.GetCommonInputAcceptLanguageCode(),
                    null, null, null, null, "-1", "", this.CurrentCid, null, null, null);
                // Flags can change only while member stock switching is ON. With a reduction
                // balance, the over-amount flag is set only when the result code equals
                // _2402081000. With no reduction balance, all three remaining flags are set
                // together.
                if (getStockInfoResult.body.memberInfoGetStockSwitchingStatus == eMember_Info_Get_Stock_Switching_Status.ON)
                {
                    if (getStockInfoResult.body.memberInfoReductionBalanceGetStockSwitchingStatus == eMember_Info_Reduction_Balance_Get_Stock_Switching_Status.THERE_IS_A_REDUCTION_BALANCE)
                    {
                        if (getStockInfoResult.header.result.resultCode == eResultCode._2402081000)
                        {
                            isStockOverAmountFlg = true;
                        }
                    }
                    else if (getStockInfoResult.body.memberInfoReductionBalanceGetStockSwitchingStatus == eMember_Info_Reduction_Balance_Get_Stock_Switching_Status.NO_REDUCTION_BALANCE)
                    {
                        isLowStockManageTomorrowFlg = true;
                        isLowStockManegeTodayFlg = true;
                        isStockOverAmountManageTomorrowFlg = true;
                    }
                }
            }, "");
            // The over-amount case has priority. Because the other three flags are always set
            // together, the second test holds exactly when the no-reduction branch ran. For
            // example, an ON status with a reduction balance but a different result code falls
            // through to the inactive dialog.
            if (isStockOverAmountFlg)
            {
                this.RegisterCallBack(() =>
                {
                    Transition<MobileStockStockContinueApplySelectionViewModel>();
                },
                nameof(GoStockHistoryAsync));
            }
            else if (isLowStockManageTomorrowFlg && isLowStockManegeTodayFlg && isStockOverAmountManageTomorrowFlg)
            {
                await PushPage<MobileStockSelectionPageViewModel>();
            }
            else
            {
                await ShowStockHistoryInactiveDialog.Handle(Unit.Default);
            }
        }

        /// <summary>
        /// Checks whether free history service switching is ON for this CID. It pushes the
        /// continued-use selection page when it is, and shows the error dialog otherwise. Both
        /// actions happen inside the background task.
        /// </summary>
        async Task GoContinuationUseOfFreeHistoryServiceAsync()
        {
            await this.ExecuteBackGroundTask(async ct =>
            {
                var result = await Api.MSIQCIContext.CheckfreeServiceSwitchingAsync(false, "", "", 0, "", Api.MSIQCIContext.ApplicationContext.GetCommonInputAcceptLanguageCode(), "", "", "-1", "-1", this.CurrentCid, "-1");
                if (result.body.switchingFlg == ePpkk.ON)
                {
                    await this.PushPage<MobileFreeServiceContinuedUseSelectionViewModel>();
                }
                else
                {
                    await ShowContinuationUseOfFreeHistoryServiceError.Handle(Unit.Default);
                }
            }, "");
        }

        /// <summary>
        /// Runs three calls in sequence, each of which can return early. The transition to the free
        /// service settings is registered only when seat switching is not ON, the order status
        /// equals "2008" and the eligibility flag equals 1.
        /// </summary>
        public async Task UpdateFreeHistoryServiceContinuedUseDialogVisibilityAsync()
        {
            await ShowProgressWrapper(async _ =>
            {
                var getSeatInfoRes = await Api.MSIQCIContext.GetSeatInfoAsync(true, "", "1", "", CurrentCid, 0, "", "", "", "-1", "-1", CurrentCid);
                // A switching flag of ON ends the check at once, so the order query and the card
                // info call are skipped.
                if (getSeatInfoRes.body.switchingFlg == eMS_IQCI_switch_Flg.ON)
                {
                    return;
                }

                var orderQueryRes = await Api.MSIQCIContext.OrderQueryAsync(true, "", "", "", "1", 0, "", "", "", "-1", "-1", CurrentCid);
                if (orderQueryRes.body.status != "2008")
                {
                    return;
                }

                var res = await Api.CardGeneralnInfoAcquisitionIFContext.CardGeneralInfoGetAsync(true, "1", "1", "0", "0", CurrentIDm);
                if (res.body.eligibilityForUseOfFreeSuicaTransactionHistoryFlag != 1)
                {
                    return;
                }

                // The callback is keyed by the target view model's name rather than by this
                // method's name.
                this.RegisterCallBack(() =>
                {
                    this.Transition<MobileFreeServiceSettingsIndexPageViewModel>();
                }, nameof(MobileFreeServiceSettingsIndexPageViewModel));
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// 定期券引継ぎ元探索
        /// </summary>
        async Task GoCommuterPassForInheritLinkAsync()
        {
            // The wrapper lambda returns a tuple of value and exception instead of throwing, so
            // every failure reaches the checks below as data.
            var result = await this.ShowProgressWrapSuicaWalletExploreAsync(async ct =>
            {
                try
                {
                    var response = await this._mbHelper.MBInheritSrcExploreV2Async(ct);
                    return (response, null);
                }
                catch (Exception ex)
                {
                    Logger.Debug(ex);
                    return (default, ex);
                }
            }).ConfigureAwait(false);

            // On the exception path the tuple carries the default value, so data is null and the
            // failure still leads to an error branch.
            var data = result.Value;

            // A ServerCommunicationError and a null or failed response both show the same error
            // interaction and return before anything is stored.
            if (result.Error is ServerCommunicationError sce)
            {
                await this.ZippedInheritCommuterReferenceSendErrorInteraction.Handle(Unit.Default);
                return;
            }
            else if (data == null || WebApiUtil.Failed(data.Header))
            {
                await this.ZippedInheritCommuterReferenceSendErrorInteraction.Handle(Unit.Default);
                return;
            }

            // The response is published before the push. The two hand-over flows below later read
            // Response.Value from this service.
            this._topMenuSessionProvider.GetZippedInheritCommuterReferenceService(true).Response.OnNext(data);

            await this.PushPage<ZippedInheritCommuterReferenceViewModel>().ConfigureAwait(false);
        }

        /// <summary>
        /// Only opens the selection page for the hand-over processing; no API call or state change
        /// happens here.
        /// </summary>
        async Task GoCommuterPassForInheritLoginAsync()
        {
            await this.PushPage<ZippedInheritCommuterProcessingSelectionViewModel>();
        }

        /// <summary>
        /// Confirms the hand-over and requires the reference response stored by the link flow. It
        /// then explores the destination pass. On failure it branches on the message code; on
        /// success it runs the account transfer, sets the hand-over flags and registers the move to
        /// the destination screen.
        /// </summary>
        async Task GoCommuterPassForInheritDestinationViewModelAsync()
        {
            var result = await this.ShowZippedAccountInteraction.Handle(Unit.Default);
            if (result == false)
            {
                return;
            }

            // A null response means the link flow has not stored a reference yet, and the method
            // ends without a dialog.
            var response = this._topMenuSessionProvider.GetZippedInheritCommuterReferenceService(true).Response.Value;
            if (response == null)
            {
                return;
            }

            //連動定期（引継ぎ先）探索を実施し、引継可能な学割連動定期が存在するかチェック
            var response2 = await this._mbHelper.SfZ5InheritDestExploreV2Async();
            if (WebApiUtil.Failed(response2?.Header))
            {
                //メッセージコードにより処理切り分け
                var messageCode = response2?.Header?.Result?.MessageCode ?? "";

                // "8059" registers the login ID selection, and "1338" runs the account transfer
                // and then registers the mail setting screen. Any other code registers nothing.
                // The return after the switch keeps the success steps from running on any failure.
                switch (messageCode)
                {
                    case "8059":
                        //JREカードログインID選択
                        this.RegisterCallBack(() =>
                        {
                            this.Transition<ZippedInheritCommuterLoginIdSelectionViewModel>();
                        }, nameof(GoCommuterPassForInheritDestinationViewModelAsync));

                        break;
                    case "1338":
                        //メール通知先登録設定
                        await ZippedAccountBGM();

                        this.RegisterCallBack(() =>
                        {
                            this.Transition<ZippedInheritCommuterMailSettingViewModel>();
                        }, nameof(GoCommuterPassForInheritDestinationViewModelAsync));

                        break;
                    default:
                        //「連動定期」の引継ぎができません（引継カードが異なる）
                        break;
                }

                return;
            }

            //遷移
            await this.ZippedAccountBGM();

            // The flags come from the reference response, not from response2. IsAllowedUnpaid is
            // true only when salesControlFlg is 0.
            this._topMenuSessionProvider.GetZillmedAccountInheritService(true).BarcodeFlag = response.body.bcdFlag;
            this._topMenuSessionProvider.GetZillmedAccountInheritService(true).IsAllowedUnpaid = response.body.salesControlFlg == 0;
            this._topMenuSessionProvider.GetZillmedAccountInheritService(true).IsInheritZillmedAccount = true;

            this.RegisterCallBack(() =>
            {
                this.Transition<CommuterPassForInheritDestinationViewModel>();
            }, nameof(GoCommuterPassForInheritDestinationViewModelAsync));
        }

        /// <summary>
        /// Uses the same confirmation and stored-reference checks as the destination flow but skips
        /// the destination exploration. It runs the account transfer and registers the move to the
        /// card set selection.
        /// </summary>
        async Task GoZillmedAccountViewModelAsync()
        {
            var result = await this.ShowZippedAccountInteraction.Handle(Unit.Default);
            if (result == false)
            {
                return;
            }

            var response = this._topMenuSessionProvider.GetZippedInheritCommuterReferenceService(true).Response.Value;
            if (response == null)
            {
                return;
            }

            //JREカードログインID選択画面へ遷移
            await this.ZippedAccountBGM();
            this.RegisterCallBack(() =>
            {
                this.Transition<ReissuanceCommuterPassCardSetSelectionViewModel>();
            }, nameof(GoZillmedAccountViewModelAsync));
        }

        /// <summary>
        /// Builds a membership transfer request from the current card and calls
        /// MembershipTransferMyselfAsync in the background. On success it saves and shows the
        /// returned API message. It returns no result, so callers go on with their transitions
        /// whatever the outcome.
        /// </summary>
        async Task ZippedAccountBGM()
        {
            var arguments = new MembershipTransferSuicaRequest
            {
                IDmCardId = this.CurrentIDm,
                PrepaidCardNo = this.CurrentCid,
                //アカウントステータス種別取得
                AccountStatusEnumGetter = () => this.CurrentAccountStatusEnum,
                ApplicationInfo = this.ApplicationInfo,
                TopMenuSessionProvider = this._topMenuSessionProvider,
                //引継ぎ元リーダライタ個体識別番号
                FromReaWriIDNo = this.CurrentReader ?? "",
                //引継ぎ元リーダライタ製造番号
                FromReaWriSerialNo = this.CurrentReader ?? "",
                //引継ぎ元端末識別番号
                DeviceUUID = this.LannozaAppCore.DeviceService.GetUuid(),
                //引継ぎ元識別情報
                UnifiedLoginId = "1"
            };

            // The lock, the fare list, the shopping info and the ComInfo all come from the shared
            // framework object and are passed straight to the transfer call.
            var framework = this.LannozaAppCore.Framework;
            var suicaPasLock = framework.GetForUseSuicaPasmoLock();
            var fares = this.Farelist;
            var suicaTransactionService = framework.SuicaTransactionService;
            var transportationService = suicaTransactionService.CreateTransportationService(fares);

            var result = await this.ExecuteBackGroundTask(
            ct =>
            {
                var result = transportationService.MembershipTransferMyselfAsync(
                    suicaPasLock,
                    fares["390"],
                    fares["021"],
                    arguments,
                    framework.SuicaShoppingInputInfo,
                    framework.ComInfo,
                    null,
                    ct);

                return result;
            }, "");

            // When the HTTP result is not a success, the method returns without saving or showing
            // any message.
            if (result.httpMessageResult.isSuccess == false)
            {
                return;
            }

            // The message is saved before it is shown, and the display is awaited so callers
            // continue only after it has been shown.
            this.SaveApiMessage(result);
            await this.ShowApiMessage(result.httpMessageResult).ConfigureAwait(false);
        }

        /// <summary>
        /// Loads the card info with account, balances and totals, publishes it to the
        /// transportation card service and opens the FeliCa state check page. The response is
        /// published without a success check.
        /// </summary>
        async Task GoSFWalletViewModelAsync()
        {
            var response =
            await this.ExecuteBackGroundTask(
                ct =>
                {
                    return this.Api.SFGWContext.GetSuicaCardInfoAsync(
                        IDm: this.CurrentIDm,
                        isGetAccountInfo: true,
                        isGetBalances: true,
                        isGetTotalAmounts: true,
                        cancellationToken: ct);
                }).ConfigureAwait(false);

            this._transportationCardService.SuicaCardInfo.OnNext(response);
            await this.PushPage<RelayCheckFeliCaStateViewModel>().ConfigureAwait(false);
        }

        /// <summary>
        /// Sets the balance service's progress flag, loads the card info with the stock URL scope
        /// and rebuilds ReservedStocks from a stock info call. It returns the card-info response,
        /// or null when the card list, the current card or the stock body is missing. The finally
        /// block clears the progress flag on every exit, including exceptions.
        /// </summary>
        async Task<GetSuicaCardInfoResponse> ShowCardInfoProgress()
        {
            var suicaBalanceService = this._transportationSessionProvider.GetSuicaBalanceService(true);
            suicaBalanceService.IsNowProgress.Value = true;
            return await this.ExecuteBackGroundTask(
            async ct =>
            {
                try
                {
                    SuicaCard suicaCard = null;
                    var response = await this.Api.SFGWContext.GetSuicaCardInfoAsync(
                        IDm: this.CurrentIDm,
                        isGetStockUrlsScope: true,
                        isGetBalances: false,
                        isGetTotalAmounts: false,
                        cancellationToken: ct);
                    if (response?.SuicaCards == null)
                    {
                        return null;
                    }
                    else
                    {
                        suicaCard = GetCurrentSuicaCard(response.SuicaCards, false);
                        if (suicaCard == null)
                        {
                            return null;
                        }
                    }
                    // Without a stock info list, the reserved stocks are cleared to an empty array
                    // and the card response is still returned. On the null returns above,
                    // ReservedStocks keeps its old value.
                    if (response.body.stockInfoList == null)
                    {
                        suicaBalanceService.ReservedStocks = new PreservedStock[0];
                        return response;
                    }

                    var apis = this.Api;
                    // The three switching statuses are sent as the string form of their
                    // identifiers, and the card-type argument is "2" for SuicaCardType1 and "1"
                    // otherwise.
                    var getStockInfoRes = await apis.NASPSEContext.GetStockInfoAsync(
                        true,
                        eMember_Info_Get_Stock_Switching_Status.OFF.GetIdentifier().ToString(),
                        eMember_Info_Reduction_Balance_Get_Stock_Switching_Status.NONE.GetIdentifier().ToString(),
                        eEmoney_Get_Stock_Switching_Status.NONE.GetIdentifier().ToString(),
                        this.CurrentCid,
                        eOsType.ANDROID.GetIdentifier(),
                        apis.CommonApi.GetCommonOSVersionCode(),
                        apis.CommonApi.GetCommonInputAppVersion(),
                        apis.CommonApi.GetCommonInputAcceptLanguageCode(),
                        null, //cardNo
                        null, //flowerMoneyCert
                        null, //Isuserid
                        null, //Mdl
                        suicaCard is SuicaCardType1 ? "2" : "1",
                        null, //suicaCardPid
                        null, //suicaCardType
                        this.CurrentIDm,
                        null, //Loginid
                        null, //switchKbn
                        null, //serverId
                        cancellationToken: ct
                    );
                    if (getStockInfoRes?.body == null)
                    {
                        return null;
                    }

                    // The previous array is read before it is replaced so that images carry over.
                    // For example, a previous entry with KeyString "12" gives its image to a new
                    // item whose eMoneykind prints as 12.
                    var lastReservedBalance = suicaBalanceService.ReservedStocks;

                    var reservedStocks = new List<PreservedStock>();
                    foreach (var item in getStockInfoRes.body.MEMBER_INFO_EMONEY_STOCK_STATUS_LIST)
                    {
                        var lastReservedBalanceItem = lastReservedBalance
                            .EmptyIfNull()
                            .FirstOrDefault(x => x.KeyString == item.eMoneykind.ToString());

                        // JSIGNAL items keep their class and use eMoneyPoint as the balance. Every
                        // other item is marked EMoney and uses eMoneyBalance.
                        if (item.eMoneyCKind == (int)eKind.JSIGNAL)
                        {
                            var preservedStock = new PreservedStock()
                            {
                                id = int.Parse(item.eMoneykind.ToString()),
                                stockClass = (int)eKind.JSIGNAL,
                                name = item.eMoneyName,
                                detailUrl = item.eMoneyLinkURL,
                                image = lastReservedBalanceItem?.image,
                                isUpdateing = false,
                                balanceInfo = item.eMoneyPoint,
                            };
                            reservedStocks.Add(preservedStock);
                        }
                        else
                        {
                            var preservedStock = new PreservedStock()
                            {
                                id = int.Parse(item.eMoneykind.ToString()),
                                stockClass = (int)eKind.EMoney,
                                name = item.eMoneyName,
                                detailUrl = item.eMoneyLinkURL,
                                image = lastReservedBalanceItem?.image,
                                isUpdateing = false,
                                balanceInfo = item.eMoneyBalance,
                            };
                            reservedStocks.Add(preservedStock);
                        }
                    }
                    // The array is swapped in once the loop ends, so readers never see a partly
                    // built list.
                    suicaBalanceService.ReservedStocks = reservedStocks.ToArray();
                    return response;
                }
                finally
                {
                    suicaBalanceService.IsNowProgress.Value = false;
                }
            }, "").ConfigureAwait(false);
        }

        /// <summary>
        /// Opens the prepaid e-money transfer screen for the given host and process. It waits until
        /// that screen calls the finished delegate, then unlocks and reloads the balances. The
        /// session service is filled with every value the screen needs before the transition is
        /// registered.
        /// </summary>
        async Task RequestPrepaidEmoneyTransferProcessAsync(string url, PrepaidEmoneyTransferProcess process, CancellationToken cancellationToken)
        {
            var finished = false;
            // The local function captures finished, so a call from the transfer screen flips the
            // flag that the polling loop below reads.
            void onFinished()
            {
                finished = true;
            }

            // ShowCardInfoProgress returns null when the card list, the current card or the stock
            // response is missing, and the flow stops here in that case.
            var getSuicaCardInfo = await this.ShowCardInfoProgress();
            if (getSuicaCardInfo == null)
            {
                return;
            }
            var suicaCard = GetCurrentSuicaCard(getSuicaCardInfo.SuicaCards, false, nameof(RequestPrepaidEmoneyTransferProcessAsync));
            var suicaServicePath = GetSuicaServicePath(suicaCard.cardState);
            var suicaCardType = suicaCard.cardType;
            // The PIN is UTF-8 encoded and packed with the IDm and the service path into a Base64
            // argument for the transfer screen.
            var pass = Encoding.UTF8.GetBytes(this.CurrentPinCode);
            var param = PasswordShortcutArgument.CreateSuicaPass(
                    this.CurrentIDm,
                    suicaServicePath,
                    pass)
                        .ToBase64String();

            var receiveSuicaPocket = await this.Api.NASPSEContext.GetReceiveSuicaPocketAsync(
                eOsType.ANDROID.GetIdentifier(),
                this.ApplicationContext.GetCommonOSVersionCode(),
                this.ApplicationContext.GetCommonInputAppVersion(),
                this.ApplicationContext.GetCommonInputAcceptLanguageCode(),
                this.ApplicationContext.PrepaidAppliSecret);
            var systemCode = receiveSuicaPocket?.body?.systemCode;
            // Without a system code the method returns before the service is filled or the screen
            // opens. No dialog is shown here.
            if (systemCode == null)
            {
                return;
            }
            var prepaidEmoneyTransferProvider = await this.Api.NASPSEContext.GetPrepaidEmoneyTransferProviderAsync(
                this.ApplicationContext.CtifId,
                systemCode,
                process,
                this.ApplicationContext.PrepaidAppliId);

            // The query of the given URL is replaced by the provider's query. Only the host of the
            // built URI is passed on.
            var uri = new UriBuilder(url);
            uri.Query = prepaidEmoneyTransferProvider?.Query;
            var Uri = uri.Uri;

            var prepaidEmoneyService = this.SuicaManageTopSessionProvider.GetPrepaidEmoneyService(true);
            // Every value is pushed into the service before the callback is registered, so the
            // transfer screen finds them all set when it opens.
            prepaidEmoneyService.SuicaPass.OnNext(param);
            prepaidEmoneyService.HostName.OnNext(Uri.Host);
            prepaidEmoneyService.SuicaCardType.OnNext(suicaCardType.ToString());
            prepaidEmoneyService.IDm.OnNext(this.CurrentIDm);
            prepaidEmoneyService.CID.OnNext(this.CurrentCid);
            prepaidEmoneyService.CtifId.OnNext(this.ApplicationContext.CtifId);
            prepaidEmoneyService.PrepaidAppliSecret.OnNext(this.ApplicationContext.PrepaidAppliSecret);
            prepaidEmoneyService.PrepaidAppliId.OnNext(this.ApplicationContext.PrepaidAppliId);
            prepaidEmoneyService.Query.OnNext(prepaidEmoneyTransferProvider?.Query);
            prepaidEmoneyService.OsType.OnNext(eOsType.ANDROID.GetIdentifier().ToString());
            prepaidEmoneyService.OsVer.OnNext(this.ApplicationContext.GetCommonOSVersionCode());
            prepaidEmoneyService.AppVer.OnNext(this.ApplicationContext.GetCommonInputAppVersion());
            prepaidEmoneyService.AcceptLanguage.OnNext(this.ApplicationContext.GetCommonInputAcceptLanguageCode());
            prepaidEmoneyService.FareAccessParam.OnNext(XmlWriteUtil.CreateFareAccessParamXml(
                CurrentIDm,
                suicaServicePath,
                this.CurrentPinCode,
                this.CurrentCid,
                this.ApplicationContext.GetCommonOSVersionCode(),
                prepaidEmoneyTransferProvider?.Mdl70,
                this.ApplicationContext.GetCommonInputAcceptLanguageCode()));
            // The screen receives the delegate through OnFinished, and the loop below ends only
            // after that delegate has been called.
            prepaidEmoneyService.OnFinished.OnNext(onFinished);

            this.RegisterCallBack(() =>
            {
                this.Transition<PrepaidEmoneyTransferViewModel>(UINavigator.TransitionMode.PushAsSinglePage);
            }, process.ToString());

            // The loop polls every 100 ms and does not check cancellationToken, so the wait lasts
            // until the screen reports that it has finished.
            while (finished == false)
            {
                await Task.Delay(TimeSpan.FromMilliseconds(100));
            }

            // After the transfer it unlocks and reloads the balances under a progress wrapper. The
            // new card info is published without a success check.
            this.UnlockForReissuancePasmoOperation();
            await ShowProgressWrapper(
                (cancellationToken) =>
                {
                    return this.ExecuteBackGroundTask(async ct =>
                    {
                        // 再取得
                        // SF残高確認
                        var response =
                            await this.Api.SFGWContext.GetSuicaCardInfoAsync(
                                IDm: this.CurrentIDm,
                                isGetAccountInfo: false,
                                isGetBalances: true,
                                isGetTotalAmounts: false,
                                cancellationToken: ct);
                        this._transportationCardService.SuicaCardInfo.OnNext(response);
                    });
                }).ConfigureAwait(false);
        }

        /// <summary>
        /// Maps a PASMO reissue state to the screen where that stage resumes. Unlisted states
        /// return MemberManageSelectViewModel. For example, Question_ReissueInputCheck returns
        /// ReissuePasmoViewModel, and Question_ReissueConfirm returns IOperationConfirm.
        /// </summary>
        protected TransitionKind CheckViewModel(PasmoProcessState processState)
        {
            TransitionKind targetViewModel = TransitionKind.MemberManageSelectViewModel;
            switch (processState)
            {
                case PasmoProcessState.Suspend_ConfirmSuspend:
                    targetViewModel = TransitionKind.UnconfirmedAddingHistoryViewModel;
                    break;
                case PasmoProcessState.Error_ConfirmSuspend:
                case PasmoProcessState.Error_ConfirmSuspendCheck:
                    targetViewModel = TransitionKind.UnconfirmedAddingHistoryViewModel;
                    break;
                case PasmoProcessState.Question_ConfirmSuspend:
                    targetViewModel = TransitionKind.IOperationConfirm;
                    break;

                case PasmoProcessState.Suspend_ReissueInput:
                case PasmoProcessState.Error_ReissueInput:
                case PasmoProcessState.Question_ReissueInput:
                case PasmoProcessState.Suspend_ReissueInputCheck:
                case PasmoProcessState.Error_ReissueInputCheck:
                case PasmoProcessState.Question_ReissueInputCheck:
                    targetViewModel = TransitionKind.ReissuePasmoViewModel;
                    break;
                case PasmoProcessState.Suspend_ReissueConfirm:
                    targetViewModel = TransitionKind.ReissuePasmoConfirmViewModel;
                    break;
                case PasmoProcessState.Error_ReissueConfirm:
                case PasmoProcessState.Error_ReissueConfirmCheck:
                    targetViewModel = TransitionKind.ReissuePasmoConfirmViewModel;
                    break;
                case PasmoProcessState.Question_ReissueConfirm:
                    targetViewModel = TransitionKind.IOperationConfirm;
                    break;

                default:
                    break;
            }
            return targetViewModel;
        }
    }
}
