/*
 * Builds the quit-refund request for the card being deleted and sends the user to the next
 * confirmation screen. The card's IDm and Cid, and the express-linkage flag, are copied from
 * ISuicaDeleteService observables into properties. GetQuitRefundCommand loads event IC chip info,
 * reads the card's live balance and station state through IFelicaProvider, and passes a request
 * built from these to the service. The reply decides whether a prompt is shown, and
 * BankAccountInput picks the next screen.
 */
#nullable enable

namespace Suica.ViewModel.ADSC_10
{
    using System;
    using System.Linq;
    using System.Reactive;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Threading.Tasks;
    using MFCCommonLibrary.Interfaces;
    using MFCCommonLibrary.Models;
    using MobileSuicaNGAPI.API.NAKAQT;
    using ReactiveUI;
    using Suica.Debug.Utility;
    using Suica.Model.ApplicationStates;
    using Suica.Model.EventTicket;
    using Suica.Model.Services;
    using Suica.Model.SuicaDelete;

    public class SuicaCardDeleteProcedureGuideViewModel : SuicaBaseViewModel
    {

        /// <summary>
        /// Shows the server's message; the returned bool says whether to go on to the next screen
        /// (true) or stay here (false).
        /// </summary>
        public Interaction<string, bool> NoticeErrorConfirm { get; } =
            new ReactiveUI.Interaction<string, bool>();

        private readonly ISuicaDeleteService _suicaDeleteService;
        private readonly IFelicaProvider _felicaProvider;
        private readonly IEventTicketService _eventTicketService;
        /// <summary>
        /// Each helper caches the latest value of its source and raises change notification for the
        /// matching property; the subscriptions end when _disposeBag is disposed.
        /// </summary>
        private readonly ObservableAsPropertyHelper<string> _deleteCardIDm;
        private readonly ObservableAsPropertyHelper<string> _deleteCardCid;
        private readonly ObservableAsPropertyHelper<bool?> _viewExpressStatus;
        public SuicaCardDeleteProcedureGuideViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            ISuicaDeleteService suicaDeleteService,
            IFelicaProvider felicaProvider,
            IEventTicketService eventTicketService)
        : base(backgroundTaskService, appStateService)
        {
            _suicaDeleteService = suicaDeleteService;
            _felicaProvider = felicaProvider;
            _eventTicketService = eventTicketService;

            GetQuitRefundCommand = CreateMSAsyncCommand(GetQuitRefundCommandImpl);

            _deleteCardIDm = _suicaDeleteService.CurrentSuicaDeleteIDm
                .ToProperty(this, vm => vm.DeleteCardIDm)
                .DisposeWith(_disposeBag);

            _deleteCardCid = _suicaDeleteService.CurrentSuicaDeleteCid
                .ToProperty(this, vm => vm.DeleteCardCid)
                .DisposeWith(_disposeBag);

            // ViewExpressStatus stays null until the service pushes its first status reply.
            _viewExpressStatus = _suicaDeleteService.QuitRefundUserStatus
                .Select(x => x.UserInfoStatus.ViewExpressStatus)
                .ToProperty(this, vm => vm.ViewExpressStatus)
                .DisposeWith(_disposeBag);

        }

        public string? DeleteCardIDm => _deleteCardIDm.Value;

        public string? DeleteCardCid => _deleteCardCid.Value;

        public bool? ViewExpressStatus => _viewExpressStatus.Value;

        /// <summary>
        /// When the service holds no status yet, this returns a new empty status instead of null;
        /// null comes back only when the held reply has no UserInfoStatus.
        /// </summary>
        public CheckQuitRefundUserStatusResponse.UserInfoStatus QuitRefundUserStatus
        {
            get
            {
                if (!_suicaDeleteService.QuitRefundUserStatus.TryGetValue(out var card))
                {
                    return new();
                }

                return card.UserInfoStatus;
            }
        }

        /// <summary>
        /// True only when the express status is exactly true; a null status or a null flag gives
        /// false.
        /// </summary>
        public bool ExicBookinglinkageStatus
        {
            get
            {
                var quitRefundUserStatus = QuitRefundUserStatus;

                if (quitRefundUserStatus == null)
                {
                    return false;
                }
                return quitRefundUserStatus.ViewExpressStatus is true;
            }
        }

        /// <summary>
        /// Reads the refund-info reply held by the service, not the local result; no value, a null
        /// reply, a null UserInfoStatus or a non-true flag all give false, which selects the plain
        /// delete confirmation.
        /// </summary>
        public bool BankAccountInput
        {
            get
            {
                if (_suicaDeleteService.GetQuitRefundInfo.TryGetValue(out var card))
                {
                    if (card == null)
                    {
                        return false;
                    }
                    return card.UserInfoStatus?.BankAccountInput is true;
                }
                return false;
            }
        }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> GetQuitRefundCommand { get; private set; }

        private async Task<System.Reactive.Unit> GetQuitRefundCommandImpl()
        {
            var result = await ExecuteBackGroundTask<GetQuitRefundInfoResponse>(
                async cancellationToken =>
                {
                    await _eventTicketService.GetEventIcChipInfo();

                    // Asks for the one card named by DeleteCardCid; a null or empty list leaves
                    // cardProperty null.
                    var cardProperty = (await _felicaProvider.GetCardProperties(
                        [DeleteCardCid],
                        false))?.FirstOrDefault();

                    if (cardProperty == null)
                    {
                        Logger.Debug("required value:cardProperty is null");
                        // A null here makes result null below, so the command ends with no prompt
                        // and no transition.
                        return null;
                    }

                    var card = new GetQuitRefundInfoCard
                    {
                        Cid = DeleteCardCid,
                        IDm = DeleteCardIDm,
                        IcChipInfo = new GetQuitRefundInfoRequest.IcChipInfo()
                        {
                            SFBalance = (int)cardProperty.TransitBalance, // intに丸める
                            InOut = cardProperty.IsInStation,
                            ShinkansenInOut = cardProperty.IsInBulletTrainStation,
                            GreenSaleInfo = cardProperty.GreenSaleInfo,
                            GreenPunched = cardProperty.IsGreenCarTicketUsed,
                        },
                    };

                    return await _suicaDeleteService.GetQuitRefundInfoAsync(card);
                },
                "");


            if (result == null)
            {
                return Unit.Default;
            }

            // The prompt and navigation run inside RegisterCallBack, tagged with this method's
            // name.
            await RegisterCallBack(async () =>
            {
                // Only this exact code shows the prompt; any other code or a missing Header goes
                // straight to the transition below, and a match means Header is non-null when
                // Message is read.
                if (result.Header?.ResultCode == "1300")
                {
                    if (await NoticeErrorConfirm.Handle(result.Header.Message))
                    {
                        // Example: code "1300", user confirms, BankAccountInput true gives the
                        // bank-account refund confirmation; confirming with false gives the delete
                        // confirmation; declining gives no transition.
                        if (BankAccountInput)
                        {
                            Transition<SuicaCardBankAccountRefundConfirmViewModel>();
                        }
                        else
                        {
                            Transition<SuicaCardDeleteConfirmViewModel>();
                        }
                        return;
                    }
                    return;
                }
                if (BankAccountInput)
                {
                    Transition<SuicaCardBankAccountRefundConfirmViewModel>();
                }
                else
                {
                    Transition<SuicaCardDeleteConfirmViewModel>();
                }
            }, nameof(GetQuitRefundCommandImpl));

            return Unit.Default;
        }

    }
}
