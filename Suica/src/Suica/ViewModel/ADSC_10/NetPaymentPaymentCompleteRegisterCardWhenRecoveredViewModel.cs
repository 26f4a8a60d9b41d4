/*
 * View model for the net-payment completion screen shown after a recovered settlement. The
 * constructor publishes the recovered amount to the payment service's Price and binds the selected
 * card IDm, Cid and transaction ID to read-only properties. A display type, worked out from the
 * return URL and the transaction-ID flag, sets the footer button labels. The top button stores the
 * settlement ID for the selected card, opens the return URL through WebUrlInteraction and then
 * goes to the main view. The bottom button goes straight to the main view.
 */
using DynamicData.Binding;
using MobileSuicaNGAPI.API.NACMSB;
using Newtonsoft.Json.Linq;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.NetPayment;
using Suica.Model.Services;
using Suica.ViewModel.ADSC_Main;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Suica.Model.Enum;
using System.Reactive.Disposables;
using Suica.Model.MemberStoreService;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using System.Web;
using System.Collections.Concurrent;
using System.Reactive.Disposables;

namespace Suica.ViewModel.ADSC_10

{
    public class NetPaymentPaymentCompleteRegisterCardWhenRecoveredViewModel : SuicaBaseViewModel
    {
        //-------- DI
        private readonly INetPaymentService _netPaymentService;
        private readonly IMembershipMenuSelectedSuicaCardService _membershipMenuSelectedSuicaCardService;
        private readonly IMainViewModelParam _mainViewModelParam;
        private readonly IMemberStoreService _memberStoreService;

        //-------- class local
        private readonly ObservableAsPropertyHelper<string> _selectedSuicaCardIDm;
        private readonly ObservableAsPropertyHelper<string> _selectedSuicaCardCid;
        private readonly ObservableAsPropertyHelper<string> _transactionID;
        public Interaction<string, Unit> WebUrlInteraction { get; } = new Interaction<string, Unit>();

        public NetPaymentPaymentCompleteRegisterCardWhenRecoveredViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            INetPaymentService netPaymentService,
            IMembershipMenuSelectedSuicaCardService membershipMenuSelectedSuicaCardService,
            IMemberStoreService memberStoreService,
            IMainViewModelParam mainViewModelParam) : base(backgroundTaskService, appStateService, null)
        {
            _netPaymentService = netPaymentService;
            _mainViewModelParam = mainViewModelParam;
            _membershipMenuSelectedSuicaCardService = membershipMenuSelectedSuicaCardService;
            _memberStoreService = memberStoreService;

            // A missing recovery record or amount is published as 0, so Price always gets a value.
            this._netPaymentService.Price.OnNext(_netPaymentService?.SfSettlementCompleteInfoWhenRecovered?.Amount??0);

            // Only TypeC shows a top label, so the other types give this command an empty button.
            FooterTopButtonClickCommand = CreateMSAsyncCommand(FooterTopButtonClickCommandoImpl);
            FooterBottomButtonClickCommand = CreateMSAsyncCommand(TransitionMainViewImpl);

            // These helpers are disposed with _disposeBag and track the latest value from each
            // service stream.
            this._selectedSuicaCardIDm = _membershipMenuSelectedSuicaCardService.SelectedSuicaIDm
                .ToProperty(this, x => x.SelectedSuicaCardIDm).DisposeWith(_disposeBag);
            this._selectedSuicaCardCid = _membershipMenuSelectedSuicaCardService.SelectedSuicaCid
            .ToProperty(this, x => x.SelectedSuicaCardCid).DisposeWith(_disposeBag);

            this._transactionID = _memberStoreService.TransactionIDForNetPayment
            .ToProperty(this, x => x.TransactionID).DisposeWith(_disposeBag);


        }

        /// <summary>
        /// Null when there is no recovery record. getDisplayType treats null and empty alike.
        /// </summary>
        public string ReturnUrl { get =>_netPaymentService?.SfSettlementCompleteInfoWhenRecovered?.ReturnUrl; }
        enum eDisplayType {
            TypeA,TypeB,TypeC
        }
        /// <summary>
        /// "OK" appears only for TypeC. TypeA and TypeB get an empty label.
        /// </summary>
        public string TopButtonText
        {
            get
            {
                if (getDisplayType() == eDisplayType.TypeC)
                    return "OK";
                else
                    return "";
            }
        }
        /// <summary>
        /// TypeC gets its own label here, while TypeA and TypeB show "OK".
        /// </summary>
        public string BottomButtonText
        {
            get
            {
                if (getDisplayType() == eDisplayType.TypeC)
                    return "設定せずに終了する";
                else
                    return "OK";
            }
        }
        /// <summary>
        /// Sets the main view to Top before navigating, so the main screen opens at its top
        /// display.
        /// </summary>
        private async Task TransitionMainViewImpl()
        {
            _mainViewModelParam.MainViewDisplayType = MainViewDisplayType.Top;
            await base.GoMainImpl();
        }
        public string SelectedSuicaCardIDm { get => _selectedSuicaCardIDm.Value; }
        public string SelectedSuicaCardCid { get => _selectedSuicaCardCid.Value; }
        public string TransactionID { get=>_transactionID.Value; }

        public ReactiveCommand<Unit, Unit> FooterTopButtonClickCommand { get; private set; }
        public ReactiveCommand<Unit, Unit> FooterBottomButtonClickCommand { get; private set; }
        private async Task FooterTopButtonClickCommandoImpl()
        {
            // The settlement ID falls back to 0 when the recovery record or its ID is missing. The
            // call runs through the background task service.
            BusinessResultCode businessResultCode = await _backgroundTaskService.ExecuteBackGroundTask(async (token)
                    => await _memberStoreService.SetSettlementIDAsync(SelectedSuicaCardIDm, SelectedSuicaCardCid,
                        _netPaymentService?.SfSettlementCompleteInfoWhenRecovered?.SettlementID??0));

            // On a non-success code nothing further happens, and the user stays on this screen.
            if (businessResultCode.IsSuccessCode())
            {
                // UrlEncode returns null for null input, so a missing transaction ID and an empty
                // one take the same branch.
                var encodedTransactionID = HttpUtility.UrlEncode(TransactionID);
                if(string.IsNullOrEmpty(encodedTransactionID))
                {                 
                    // Without a transaction ID, the return URL is opened unchanged.
                    await WebUrlInteraction.Handle(ReturnUrl);
                    await TransitionMainViewImpl();
                }
                else
                {
                    string url = "";
                    // The ID is appended as a query parameter. For example "ret?a=1" becomes
                    // "ret?a=1&ID=abc", and "ret" becomes "ret?ID=abc".
                    if (ReturnUrl.Contains("?"))
                        url = $"{ReturnUrl}&ID={encodedTransactionID}";
                    else
                        url = $"{ReturnUrl}?ID={encodedTransactionID}";

                    await WebUrlInteraction.Handle(url);
                    await TransitionMainViewImpl();
                }
            }
        }
        /// <summary>
        /// The checks run in order. An empty ReturnUrl gives TypeA, a NonDisplay transaction-ID
        /// flag gives TypeB, and anything else gives TypeC.
        /// </summary>
        private eDisplayType getDisplayType()
        {
            if (string.IsNullOrEmpty(ReturnUrl))
                return eDisplayType.TypeA;

            if (this._netPaymentService?.SfSettlementCompleteInfoWhenRecovered.CreateTransactionID == CheckSSSResultProcessResponse.eCreateTransactionID.NonDisplay)
                return eDisplayType.TypeB;

            return eDisplayType.TypeC;
        }
    }
}
