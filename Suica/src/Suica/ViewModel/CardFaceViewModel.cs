/*
 * Shows one Suica card on a card face. The constructor copies the card's ID, name, formatted
 * balance and flags from a SuicaCardFaceInfo, then loads the face image from the Realm store by
 * the card's display campaign code, falling back to a default bitmap. Whenever the app state
 * reports that card info was fetched, the card is found again by ID and its unfinished flag and
 * status-button visibility are recomputed. The recharge command passes the card to the charge
 * session and resets one-shot credit-card info before asking the view to show the recharge dialog.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.Interfaces;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.Interfaces;
using Suica.Model.OneShotCreditCard;
using Suica.Model.Services;
using Suica.Model.SuicaCardFace;
using Suica.Model.UseCaseSessionProviders;

namespace Suica.ViewModel
{
    public class CardFaceViewModel : SuicaBaseViewModel
    {
        private readonly IChargeSessionProvider _chargeSessionProvider;
        private readonly IOneShotCreditCardService _oneShotCreditCardService;
        private readonly SuicaCardFaceInfo _suicaCardFaceInfo;

        /// <summary>
        /// The recharge command raises this. The view must register a handler, and the command
        /// finishes only when that handler's result completes.
        /// </summary>
        public Interaction<Unit, Unit> ShowRechargeDialog { get; } = new Interaction<Unit, Unit>();

        private readonly IRealmAccessService _realmAccessService;

        public CardFaceViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        SuicaCardFaceInfo suicaCardFaceInfo,
        IChargeSessionProvider chargeSessionProvider,
        IOneShotCreditCardService oneShotCreditCardService,
        IRealmAccessService realmAccessService,
        ILogger logger = null) : base(backgroundTaskService, appStateService, logger)
        {
            _chargeSessionProvider = chargeSessionProvider;

            _suicaCardFaceInfo = suicaCardFaceInfo;

            _oneShotCreditCardService = oneShotCreditCardService;

            Cid = suicaCardFaceInfo.Cid;
            CardName = suicaCardFaceInfo.CardName;
            // The "#,0" format adds group separators and drops decimals, so a balance of 12345
            // shows as "12,345" under a culture that groups digits with commas.
            RemainingAmountText = suicaCardFaceInfo.ChargedBalance.ToString("#,0");
            IsMainCard = suicaCardFaceInfo.IsMainCard;
            IsUnfinishedCard = suicaCardFaceInfo.Unfinished == GetSuicaCardInfoResponse.eUnfinishedState.unfinished;

            _realmAccessService = realmAccessService;

            Cmd_RechargeButton_Click = CreateMSAsyncCommand(Cmd_RechargeButton_ClickImpl);

            // This has to run after Cid is set, because it finds the card by that ID.
            UpdateButtonVisibility();

            // The subscription is added to _disposeBag, so it ends when that bag is disposed.
            // ObserveOn moves the handler onto the main thread because the handler raises
            // property-change notifications.
            Observable.FromEventPattern(h => appStateService.GetSuicaCardInfoCompleted += h,
                  h => appStateService.GetSuicaCardInfoCompleted -= h)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(_ =>
                {
                    var card = appStateService.CardList.FirstOrDefault(c => c.Cid == Cid);

                    // If the card is no longer in the list, card is null and the comparison is
                    // false, so the card is shown as not unfinished.
                    IsUnfinishedCard = card?.UnfinishedState == GetSuicaCardInfoResponse.eUnfinishedState.unfinished;

                    UpdateButtonVisibility();
                })
                .DisposeWith(_disposeBag);

            RefleshCardFaceImg();
        }

        public byte[] CardFaceImg
        {
            get => _cardFaceImg;
            set => this.RaiseAndSetIfChanged(ref _cardFaceImg, value);
        }

        public string Cid
        {
            get => _cid;
            set => this.RaiseAndSetIfChanged(ref _cid, value);
        }

        public string CardName
        {
            get => _cardName;
            set => this.RaiseAndSetIfChanged(ref _cardName, value);
        }

        public bool IsMainCard
        {
            get => _isMainCard;
            set => this.RaiseAndSetIfChanged(ref _isMainCard, value);
        }

        public bool IsUnfinishedCard
        {
            get => _isUnfinishedCard;
            set => this.RaiseAndSetIfChanged(ref _isUnfinishedCard, value);
        }

        public string RemainingAmountText
        {
            get => _remainingAmountText;
            set => this.RaiseAndSetIfChanged(ref _remainingAmountText, value);
        }

        public bool BtCardStatus_Visibility
        {
            get => _btCardStatus_Visibility;
            set => this.RaiseAndSetIfChanged(ref _btCardStatus_Visibility, value);
        }

        public ReactiveCommand<Unit, Unit> Cmd_RechargeButton_Click { get; private set; }

        private byte[] _cardFaceImg;
        private string _cid;
        private string _cardName;
        private bool _isMainCard;
        private bool _isUnfinishedCard;
        private string _remainingAmountText;
        private bool _btCardStatus_Visibility;


        private async Task Cmd_RechargeButton_ClickImpl()
        {
            // The card is pushed into the charge service's subject before the dialog opens, so the
            // recharge flow already holds the selected card.
            _chargeSessionProvider.GetChargeService(true).SelectedCardFaceInfoSubject.OnNext(_suicaCardFaceInfo);

            _oneShotCreditCardService.InitCreditCardInfo();

            // This waits for the view's handler, so the command stays executing until the dialog
            // interaction completes.
            await ShowRechargeDialog.Handle(Unit.Default);

            return;
        }

        private void UpdateButtonVisibility()
        {
            // A card missing from the list counts as available and unfinished, so the status
            // button is shown for it. A listed card that is not in the unfinished state hides the
            // button.
            var condition = _appStateService.CardList.FirstOrDefault(c => c.Cid == Cid)?.CardCondition ?? GetSuicaCardInfoResponse.eCardCondition.available;
            var unfinishedState = _appStateService.CardList.FirstOrDefault(c => c.Cid == Cid)?.UnfinishedState ?? GetSuicaCardInfoResponse.eUnfinishedState.unfinished;
            BtCardStatus_Visibility = condition == GetSuicaCardInfoResponse.eCardCondition.available && unfinishedState == GetSuicaCardInfoResponse.eUnfinishedState.unfinished;
        }

        private byte[] OutputImageFromDataBaseAsync(string campainCode)
        {

            byte[] result = null;
            // The Realm instance is disposed when the using block ends, after ImageBody has been
            // read.
            using (var realm = _realmAccessService.GetInstance())
            {
                // Find looks up the record by primary key and returns null when no record has that
                // campaign code, which leaves result null.
                var resultRealmObject = realm.Find<SuicaCardFaceRealm>(campainCode);

                if (resultRealmObject != null)
                {
                    result = resultRealmObject.ImageBody;
                }
            }

            return result;
        }

        public void RefleshCardFaceImg()
        {
            string campaignCode = _suicaCardFaceInfo.DisplayCampaignCode;

            byte[] result = OutputImageFromDataBaseAsync(campaignCode);

            if (result != null)
            {
                CardFaceImg = result;
            }
            else
            {
                // There is no stored image for the campaign code, so the app-wide default bitmap
                // is used. Because this method is public, callers can reload the image later.
                CardFaceImg = _appStateService.NormalImgBitmap;
            }
        }
    }
}
