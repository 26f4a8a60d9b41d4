using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAKAEN;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.Utils;

namespace Suica.Model.NewIssueSuica
{
    /// <summary>
    /// Holds the credit card entered (or chosen) while a member issues a new card, in single-value
    /// replay subjects, and checks it with the server on behalf of the member's current card.
    /// </summary>
    public class RegisterCreditCardWhenNewIssueSuicaService : IRegisterCreditCardWhenNewIssueSuicaService
    {
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;

        /// <summary>
        /// Each subject keeps only its latest value, so a subscriber that arrives later still gets
        /// the current entry. Awaiting one of the Take(1) views below returns that value.
        /// </summary>
        public ReplaySubject<string> CardBrandType { get; } = new ReplaySubject<string>(1);

        public ReplaySubject<string> TokenVersion { get; } = new ReplaySubject<string>(1);

        public ReplaySubject<string> TokenizationOneTimePassword { get; } = new ReplaySubject<string>(1);

        public ReplaySubject<string> TdsrTransID { get; } = new ReplaySubject<string>(1);

        public ReplaySubject<string> TokenedCreditCardNumber { get; } = new ReplaySubject<string>(1);

        public ReplaySubject<string> InputCreditCardNumber { get; } = new ReplaySubject<string>(1);

        public ReplaySubject<string> InputCreditHolderName { get; } = new ReplaySubject<string>(1);

        public ReplaySubject<string> InputSecurityCode { get; } = new ReplaySubject<string>(1);

        public ObservableCollection<GetUserInfoDataResponse.CreditCard> CreditCards { get; } = new ObservableCollection<GetUserInfoDataResponse.CreditCard>();

        public ReplaySubject<string> CardPeriod { get; } = new ReplaySubject<string>(1);

        public ReplaySubject<eCreditCardType?> InputCreditCardNetwork { get; } = new ReplaySubject<eCreditCardType?>(1);

        public RegisterCreditCardWhenNewIssueSuicaService(IWebAPI webAPI, IAppStateService appStateService)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;

            InitCreditCardInfo();
        }

        private IObservable<string> IdmValueObservable => _appStateService.CurrentSuicaCardIdmSubject.Take(1);

        private IObservable<string> CidValueObservable => _appStateService.CurrentSuicaCardCidSubject.Take(1);

        /// <summary>
        /// Take(1) makes an await return the replayed value and finish. InitCreditCardInfo never
        /// sets InputCreditCardNetwork, CardBrandType or TokenVersion, so awaiting their views
        /// before they are first set waits until they are.
        /// </summary>
        public IObservable<eCreditCardType?> InputCreditCardNetworkObservable => InputCreditCardNetwork.Take(1);

        /// <summary>
        /// This emits only when the number changes, paired with the network already chosen.
        /// Changing only the network does not re-check the number, and a number entered before any
        /// network is chosen yields nothing.
        /// </summary>
        public IObservable<bool> IsValidCreditCardNumber => InputCreditCardNumber
            .WithLatestFrom(InputCreditCardNetwork, (x, y) => new
            {
                Number = x,
                CardNetwork = y
            })
            .Select(c => c.Number?.Length > 0 && c.Number.Length == c.CardNetwork.NumberOfDigits())
            .StartWith(false)
            .Publish()
            .RefCount();

        public IObservable<string> CardBrandTypeObservable => CardBrandType.Take(1);

        public IObservable<string> TokenVersionObservable => TokenVersion.Take(1);

        public IObservable<string> TokenedCardNumbereObservable => TokenedCreditCardNumber.Take(1);

        public IObservable<string> TdsrTransIDObservable => TdsrTransID.Take(1);

        public IObservable<string> CardNumberValueObservable => InputCreditCardNumber.Take(1);

        public IObservable<string> SecurityCodeValueObservable => InputSecurityCode.Take(1);

        public IObservable<string> CardPeriodValueObservable => CardPeriod.Take(1);

        public IObservable<string> HolderNameValueObservable => InputCreditHolderName.Take(1);

        public async Task<GetAuthInfoForTokenConvResponse> GetAuthInfoForTokenConvAsync()
        {
            var request = new GetAuthInfoForTokenConvRequest();
            return await _webAPI.GetAuthInfoForTokenConvAsync(request);
        }

        /// <summary>
        /// クレジットカード情報チェック（新規発行）: the tokenized card, for the member's current card.
        /// </summary>
        public async Task<CheckCreditCardInfoDataResponse> CheckCreditCardAsync()
        {
            var request = new CheckCreditCardInfoDataRequest();
            // 機能：クレジットカード登録
            request.Header.BusinessType = "01";
            // The tokenized card carries no security code and no 3-D Secure transaction ID. The
            // arguments are awaited left to right.
            request.AddCard(await IdmValueObservable, await CidValueObservable, null, await TokenedCreditCard());
            return await _webAPI.CheckCreditCardInfoDataAsync(request);
        }

        /// <summary>
        /// セキュリティコード確認: the card check with the security code added.
        /// </summary>
        public async Task<CheckCreditCardInfoDataResponse> CheckSecurityCodeAsync()
        {
            var request = new CheckCreditCardInfoDataRequest();
            // 機能：セキュリティコードチェック
            request.Header.BusinessType = "11";
            // TokenedCreditCard returns a new object on each call, so adding the security code
            // here does not reach any other request.
            var creditCard = await TokenedCreditCard();
            creditCard.SecurityCode = await SecurityCodeValueObservable;
            request.AddCard(await IdmValueObservable, await CidValueObservable, null, creditCard);
            return await _webAPI.CheckCreditCardInfoDataAsync(request);
        }

        /// <summary>
        /// 登録済クレカ取得: the member's registered credit cards (NAKAMD01, credit card info), into
        /// CreditCards. True when the server answered 0000.
        /// </summary>
        public async Task<bool> GetRegisteredOtherCreditCards()
        {
            var request = new GetUserInfoDataRequest();
            request.Header.BusinessType = GetUserInfoDataRequest.BusinessType_03;
            request.AddCard(await IdmValueObservable, await CidValueObservable);
            var response = await _webAPI.GetUserInfoDataAsync(request);
            // A null response or header also counts as failure. CreditCards then keeps what it
            // listed before.
            if (response?.Header?.ResultCode != "0000")
            {
                return false;
            }

            // The list is cleared only after a successful answer, so a failed call leaves earlier
            // contents visible.
            CreditCards.Clear();
            // A null CardList is read as empty, and cards without UserInfo are skipped.
            foreach (var userInfo in (response.CardList ?? new()).Select(card => card.UserInfo).Where(userInfo => userInfo != null))
            {
                // The main card comes before the other cards, so on a duplicate the first one seen
                // is kept. Null cards and cards with no number are dropped by the filter below.
                var cards = new[] { userInfo.CreditCard }
                    .Concat((userInfo.OtherCreditCardList ?? new()).Select(other => other.CreditCard));
                foreach (var creditCard in cards.Where(c => c?.CardNumber != null))
                {
                    // The same card registered to several Suica cards is listed once.
                    if (!CreditCards.Any(known => known.CardNumber == creditCard.CardNumber && known.CardPeriod == creditCard.CardPeriod))
                    {
                        CreditCards.Add(creditCard);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// ３ｄｓ認証可能チェック.
        /// </summary>
        public async Task<CheckCreditCardInfoDataResponse> CheckThreeDSecureAuthenticationPossibleAsync()
        {
            var request = new CheckCreditCardInfoDataRequest();
            // 機能：3Dセキュア認証可否チェック
            request.Header.BusinessType = "31";
            request.AddCard(await IdmValueObservable, await CidValueObservable, null, await TokenedCreditCard());
            return await _webAPI.CheckCreditCardInfoDataAsync(request);
        }

        public async Task<GetMethodUrlResponse> GetMethodUrlAsync(string mailAddress, string phoneNumber)
        {
            var request = new GetMethodUrlRequest();
            // The tokenized number is sent here, never the raw input.
            var creditCard = new GetMethodUrlRequest.CreditCard
            {
                BrandType = await CardBrandTypeObservable,
                CardNumber = await TokenedCardNumbereObservable,
                CardPeriod = await CardPeriodValueObservable,
                CardholderName = await HolderNameValueObservable,
            };
            request.AddCard(
                creditCard,
                TextUtil.ReplaceYenToBackSlash(mailAddress),
                await IdmValueObservable,
                await CidValueObservable,
                phoneNumber);
            return await _webAPI.GetMethodUrlAsync(request);
        }

        /// <summary>
        /// ３ｄｓ認証結果チェック: needs TdsrTransID to be set first.
        /// </summary>
        public async Task<CheckCreditCardInfoDataResponse> CheckThreeDSecureResult()
        {
            var request = new CheckCreditCardInfoDataRequest();
            // 機能：3Dセキュア認証結果照会
            request.Header.BusinessType = "41";
            var creditCard = await TokenedCreditCard();
            // If TdsrTransID was never set after InitCreditCardInfo, it is null here and is sent
            // as null.
            creditCard.TdsrTransID = await TdsrTransIDObservable;
            request.AddCard(await IdmValueObservable, await CidValueObservable, null, creditCard);
            return await _webAPI.CheckCreditCardInfoDataAsync(request);
        }

        /// <summary>
        /// The entered card for the issue request, or null when the number or the expiry is missing.
        /// The raw number is used only for that check; the tokenized number is what gets sent.
        /// </summary>
        public async Task<RegistUserInfoTempProcessRequest.CreditCard> UserInfoCreditCard()
        {
            var cardNumber = await CardNumberValueObservable;
            var cardPeriod = await CardPeriodValueObservable;
            var tdsrTransId = await TdsrTransIDObservable;

            // Callers must handle a null card. The security code, holder name and 3-D Secure ID
            // may still be null in a returned card.
            if (string.IsNullOrEmpty(cardNumber) || string.IsNullOrEmpty(cardPeriod))
            {
                Logger.Debug("Null value in CardNumber or CardPeriod");
                return null;
            }

            return new RegistUserInfoTempProcessRequest.CreditCard
            {
                BrandType = await CardBrandTypeObservable,
                TokenVersion = await TokenVersionObservable,
                CardNumber = await TokenedCardNumbereObservable,
                CardPeriod = cardPeriod,
                SecurityCode = await SecurityCodeValueObservable,
                TdsrTransID = tdsrTransId,
                CardholderName = await HolderNameValueObservable,
            };
        }

        /// <summary>
        /// Pushes null so existing subscribers stay attached; the brand, token version and network
        /// keep their earlier values.
        /// </summary>
        public void InitCreditCardInfo()
        {
            // The constructor calls this too, so every subject reset here has a value from the
            // start, and awaiting its view never waits.
            TokenizationOneTimePassword.OnNext(null);
            TdsrTransID.OnNext(null);
            TokenedCreditCardNumber.OnNext(null);
            InputCreditCardNumber.OnNext(null);
            InputSecurityCode.OnNext(null);
            CardPeriod.OnNext(null);
            InputCreditHolderName.OnNext(null);
        }

        /// <summary>
        /// A new object is built on each call, and callers add the security code or 3-D Secure ID
        /// themselves. The period is the entered expiry.
        /// </summary>
        private async Task<CheckCreditCardInfoDataRequest.CreditCard> TokenedCreditCard() => new CheckCreditCardInfoDataRequest.CreditCard
        {
            BrandType = await CardBrandTypeObservable,
            TokenVersion = await TokenVersionObservable,
            CardNumber = await TokenedCardNumbereObservable,
            CardPeriod = await CardPeriodValueObservable,
        };
    }
}
