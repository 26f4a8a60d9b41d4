/*
 * Backs a net payment completion screen that either returns the user to a store web page or goes
 * back to the net payment top. The current settlement card is looked up on every access from the
 * service's result list by the selected key, and its return URL and transaction-ID setting pick
 * the display type that sets both button labels. The top button registers the settlement ID in the
 * background and, on success, clears launch parameters, opens the return URL with any transaction
 * ID appended as an ID query parameter, then goes to the splash. The bottom button either goes
 * straight to the splash or fetches settlement info for the selected card, refreshes card info and
 * pops back, signalling failure through an error observable.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using System.Web;
using MobileSuicaNGAPI.API.NACMSB;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.LaunchApplication;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.MemberStoreService;
using Suica.Model.NetPayment;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_02;
using Suica.Debug.Utility;
using MobileSuicaNGAPI.Constants;
using System.Reactive.Linq;

namespace Suica.ViewModel.ADSC_10
{
    public class NetPaymentPaymentCompleteRegisterCardViewModel : SuicaBaseViewModel
    {
        private readonly INetPaymentService _netPaymentService;
        private readonly IMembershipMenuSelectedSuicaCardService _membershipMenuSelectedSuicaCardService;
        private readonly ILaunchAppService _launchAppService;
        private readonly IMemberStoreService _memberStoreService;
        private readonly ObservableAsPropertyHelper<String> _selectedSuicaCardIDm;
        private readonly ObservableAsPropertyHelper<String> _selectedSuicaCardCid;
        private readonly ObservableAsPropertyHelper<String> _transactionID;
        /// <summary>
        /// Backs GetSfSettlementInfoErrorObservable and emits one Unit each time the settlement
        /// info fetch in the bottom button handler does not succeed.
        /// </summary>
        private Subject<Unit> _getSfSettlementInfoErrorSubject = new Subject<Unit>();
        /// <summary>
        /// Receives the final return URL; the top button handler awaits the view's handling of it
        /// before going to the splash.
        /// </summary>
        public Interaction<string, Unit> WebUrlInteraction { get; } = new Interaction<string, Unit>();

        public Interaction<Unit, Boolean> ShowConfirmLinkageStoreInteraction { get; } = new Interaction<Unit, bool>();

        public NetPaymentPaymentCompleteRegisterCardViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, INetPaymentService netPaymentService, IMembershipMenuSelectedSuicaCardService membershipMenuSelectedSuicaCardService, ILaunchAppService launchAppService, IMemberStoreService memberStoreService) : base(backgroundTaskService, appStateService)
        {
            _netPaymentService = netPaymentService;
            _membershipMenuSelectedSuicaCardService = membershipMenuSelectedSuicaCardService;
            _launchAppService = launchAppService;
            _memberStoreService = memberStoreService;
            // Pushes the settled amount into the shared Price stream once, at construction, using
            // whatever key is selected at that moment; 0 is sent when no card matches or it has no
            // completion info.
            _netPaymentService.Price.OnNext(SSSResultProcessCard?.SfSettlementCompleteInfo?.Amount ?? 0);
            FooterTopButtonClickCommand = CreateMSAsyncCommand(FooterTopButtonClickCommandoImpl);
            FooterBottomButtonClickCommand = CreateMSAsyncCommand(FooterBottomButtonClickCommandImpl);
            // Mirrors the latest selected card IDm and Cid as properties, disposed with
            // _disposeBag; the bottom button builds its NetPaymentCard from them.
            _selectedSuicaCardIDm = _membershipMenuSelectedSuicaCardService.SelectedSuicaIDm
                .ToProperty(this, x => x.SelectedSuicaCardIDm)
                .DisposeWith(_disposeBag);
            _selectedSuicaCardCid = _membershipMenuSelectedSuicaCardService.SelectedSuicaCid
                .ToProperty(this, x => x.SelectedSuicaCardCid)
                    .DisposeWith(_disposeBag);
            // Mirrors the latest transaction ID, which the top button appends to the return URL.
            _transactionID = _memberStoreService.TransactionIDForNetPayment.ToProperty(this, x => x.TransactionID)
                .DisposeWith(_disposeBag);
        }

        public CheckSSSResultProcessResponse.Card SSSResultProcessCard
        {
            get
            {
                // Matches by comparing each settlement ID as a string with the key, so
                // SettlementID 12345 matches key "12345"; yields null when the list is null or
                // nothing matches.
                return _netPaymentService.SSSResultProcessCardList?.FirstOrDefault(i => i.SfSettlementCompleteInfo.SettlementID.ToString() == SelectedItemIndexKey);
            }
        }

        public String SelectedItemIndexKey
        {
            get
            {
                // The out value is returned whether or not TryGetValue reports success.
                _netPaymentService.SelectedItemIndexKey.TryGetValue(out string value);
                return value;
            }
        }

        public String ReturnUrl => SSSResultProcessCard?.SfSettlementCompleteInfo?.ReturnUrl;

        public String TopButtonText
        {
            get
            {
                // Only TypeC offers two choices: "OK" on top and the exit-without-setting label
                // below; TypeA and TypeB leave the top label empty and show "OK" below.
                if (getDisplayType() == eDisplayType.TypeC)
                {
                    return "OK";
                }
                else
                {
                    return "";
                }
            }
        }

        public String BottomButtonText
        {
            get
            {
                if (getDisplayType() == eDisplayType.TypeC)
                {
                    return "設定せずに終了する";
                }
                else
                {
                    return "OK";
                }
            }
        }

        public String SelectedSuicaCardIDm => _selectedSuicaCardIDm.Value;
        public String SelectedSuicaCardCid => _selectedSuicaCardCid.Value;

        public ReactiveCommand<Unit, Unit>
            FooterTopButtonClickCommand { get; private set; }

        public ReactiveCommand<Unit, Unit>
            FooterBottomButtonClickCommand { get; private set; }

        public ReactiveCommand<Unit, Unit> LinkButton_Click { get; }

        public IObservable<Unit> GetSfSettlementInfoErrorObservable => _getSfSettlementInfoErrorSubject.AsObservable();

        public string TransactionID => _transactionID.Value;

        private async Task FooterTopButtonClickCommandoImpl()
        {
            var result = await _backgroundTaskService.ExecuteBackGroundTask(
                async token => await SetSettlementIDAsync(token),
                showIndicator: true);

            // Anything but a success code ends the handler with no navigation.
            if (BusinessResultCodeConstants.IsSuccessCode(result))
            {
                // Launch parameters are reset before leaving for the splash.
                _launchAppService.ClearLaunchViewParam();
                _launchAppService.LunchParameterQuery = "";

                // The encoded ID decides the URL: an empty result means the return URL is opened
                // unchanged.
                string transaction = HttpUtility.UrlEncode(TransactionID);
                if (transaction.Length == 0)
                {
                    await WebUrlInteraction.Handle(ReturnUrl);
                    await GoSplash();
                }
                else
                {
                    string u = "";
                    // Appends with the right separator, e.g. "shop/done?x=1" becomes
                    // "shop/done?x=1&ID=abc" and "shop/done" becomes "shop/done?ID=abc".
                    if (ReturnUrl.Contains("?"))
                    {
                        u = ReturnUrl + "&ID=" + transaction;
                    }
                    else
                    {
                        u = ReturnUrl + "?ID=" + transaction;
                    }
                    await WebUrlInteraction.Handle(u);
                    await GoSplash();
                }
            }
        }


        private async Task FooterBottomButtonClickCommandImpl()
        {
            // When the effective launch screen is the membership introduction, no API call is made
            // and the user goes straight to the splash.
            if (getScreenID() == eScreenID.MobileSuicaNgIntroductionOfMembershipType)
            {
                _launchAppService.ClearLaunchViewParam();
                _launchAppService.LunchParameterQuery = "";

                await GoSplash();
            }
            else
            {
                // Runs the fetch through the base class background task wrapper using the mirrored
                // Cid and IDm.
                var getSfSettlementInfoResponse = await ExecuteBackGroundTask(async cancellationToken =>
                {
                    var card = new NetPaymentCard()
                    {
                        Cid = SelectedSuicaCardCid,
                        IDm = SelectedSuicaCardIDm
                    };

                    return await _netPaymentService.GetSfSettlementInfoAsync(card);
                });

                // Success is judged from the response header, passed as null when no response came
                // back.
                if (MobileSuicaNGAPI.Util.WebApiUtil.Succeeded(getSfSettlementInfoResponse?.Header))
                {
                    // Refreshes Suica card info with true before popping back, so the net payment
                    // top is reached only after the refresh completes.
                    await ExecuteBackGroundTask(async token =>
                    {
                        await _appStateService.GetSuicaCardInfoAsync(true);
                    });
                    {
                        Transition(PopStackKeys.ReturnNetPaymentTop);
                    }
                }
                else
                {
                    Logger.Debug("failed to get sfSettlementInfo");
                    // Subscribers of GetSfSettlementInfoErrorObservable handle the failure; the
                    // user stays on this screen.
                    _getSfSettlementInfoErrorSubject.OnNext(Unit.Default);
                }
            }
        }

        /// <summary>
        /// Uses the startup screen ID, but when the app was launched through the launch guidance
        /// screen it uses the screen recorded for a cancelled update instead.
        /// </summary>
        private eScreenID? getScreenID()
        {
            eScreenID? screenID = _launchAppService.LaunchViewParam.StartUpID;
            if (screenID == eScreenID.ApplicationLaunchGuidance)
            {
                screenID = _launchAppService.LaunchViewParam.ScreenWhenUpdateCancelled;
            }
            return screenID;
        }

        enum eDisplayType
        {
            TypeA,
            TypeB,
            TypeC
        }

        /// <summary>
        /// TypeA when there is no return URL, TypeB when the transaction ID creation setting is
        /// NonDisplay, otherwise TypeC.
        /// </summary>
        private eDisplayType getDisplayType()
        {
            if (String.IsNullOrEmpty(ReturnUrl))
            {
                return eDisplayType.TypeA;
            }
            else
            {
                if (SSSResultProcessCard.SfSettlementCompleteInfo.CreateTransactionID == CheckSSSResultProcessResponse.eCreateTransactionID.NonDisplay)
                {
                    return eDisplayType.TypeB;
                }

                return eDisplayType.TypeC;
            }
        }

        /// <summary>
        /// Registers the settlement for the current card, sending 0 as the settlement ID when no
        /// completion info is present.
        /// </summary>
        private async Task<BusinessResultCode> SetSettlementIDAsync(System.Threading.CancellationToken token)
        {
            return await _memberStoreService.SetSettlementIDAsync(
                SSSResultProcessCard.IDm,
                SSSResultProcessCard.Cid,
                SSSResultProcessCard?.SfSettlementCompleteInfo?.SettlementID ?? 0);
        }
    }
}
