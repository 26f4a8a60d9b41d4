/*
 * Holds the card details entered during membership registration in one-value replay subjects and
 * builds web API requests from them. Each request method reads the current value of each subject
 * by awaiting a Take(1) view. That await completes at once when the subject already holds a value,
 * and waits until one is pushed when it does not. The constructor calls InitCreditCardInfo to seed
 * most subjects with null, so those awaits never wait. CardBrandType, TokenVersion and
 * InputCreditCardNetwork are not seeded, so a caller must push them before any method that reads
 * them can finish.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NAKAEN;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using MobileSuicaNGAPI.API.NAKAMD;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.Utils;

namespace Suica.Model.RegisterMembership
{
    /// <summary>
    /// The three check methods differ in the header BusinessType and in which card fields they
    /// send; GetMethodUrlAsync builds its own request type.
    /// </summary>
    public class RegisterCreditCardWhenRegisterMembershipService : IRegisterCreditCardWhenRegisterMembershipService
    {
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;

        /// <summary>
        /// A buffer size of 1 means a new subscriber gets only the most recent value pushed, which
        /// is what the Take(1) getters below rely on.
        /// </summary>
        public ReplaySubject<string> TokenizationOneTimePassword { get; } = new ReplaySubject<string>(1);

        public ReplaySubject<string> TdsrTransID { get; } = new ReplaySubject<string>(1);

        public ReplaySubject<string> CardBrandType { get; private set; } = new ReplaySubject<string>(1);

        public ReplaySubject<string> TokenVersion { get; } = new ReplaySubject<string>(1);

        public ReplaySubject<string> TokenedCreditCardNumber { get; } = new ReplaySubject<string>(1);

        public ReplaySubject<string> InputCreditCardNumber { get; } = new ReplaySubject<string>(1);

        public ReplaySubject<string> InputCreditHolderName { get; } = new ReplaySubject<string>(1);

        public ReplaySubject<string> InputSecurityCode { get; } = new ReplaySubject<string>(1);

        public ReplaySubject<string> CardPeriod { get; private set; } = new ReplaySubject<string>(1);

        public ObservableCollection<GetUserInfoDataResponse.OtherCreditCard> OtherCreditCards { get; private set; } = new ObservableCollection<GetUserInfoDataResponse.OtherCreditCard>();

        /// <summary>
        /// Nullable, and never seeded with null, so IsValidCreditCardNumber gives nothing but its
        /// starting false until a network is pushed here.
        /// </summary>
        public ReplaySubject<eCreditCardType?> InputCreditCardNetwork { get; private set; } = new ReplaySubject<eCreditCardType?>(1);

        public RegisterCreditCardWhenRegisterMembershipService(IWebAPI webAPI, IAppStateService appStateService)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;

            InitCreditCardInfo();
        }

        public IObservable<string> IdmValueObservable
        {
            // Take(1) ends the sequence after the first value, so awaiting this yields that value
            // rather than waiting for the app state subject to complete.
            get { return _appStateService.CurrentSuicaCardIdmSubject.Take(1); }
        }

        public IObservable<string> CidValueObservable
        {
            get { return _appStateService.CurrentSuicaCardCidSubject.Take(1); }
        }

        public IObservable<string> TdsrTransIDObservable
        {
            get { return TdsrTransID.Take(1); }
        }

        public IObservable<string> CardBrandTypeObservable
        {
            get { return CardBrandType.Take(1); }
        }

        public IObservable<string> TokenVersionObservable
        {
            get { return TokenVersion.Take(1); }
        }

        public IObservable<string> TokenedCardNumbereObservable
        {
            get { return TokenedCreditCardNumber.Take(1); }
        }

        public IObservable<string> CardNumberValueObservable
        {
            get { return InputCreditCardNumber.Take(1); }
        }

        public IObservable<string> HolderNameValueObservable
        {
            get { return InputCreditHolderName.Take(1); }
        }

        public IObservable<string> SecurityCodeValueObservable
        {
            get { return InputSecurityCode.Take(1); }
        }

        public IObservable<string> CardPeriodValueObservable
        {
            get { return CardPeriod.Take(1); }
        }

        /// <summary>
        /// Builds the card block for the temporary registration request, or returns null when the
        /// entered number or period is empty.
        /// </summary>
        public async Task<RegistUserInfoTempProcessRequest.CreditCard> UserInfoCreditCard()
        {
            var cardNumber = await CardNumberValueObservable;
            var cardPeriod = await CardPeriodValueObservable;
            var tdsrTransId = await TdsrTransIDObservable;

            // Right after InitCreditCardInfo both values are null, so this returns null until the
            // user's entries have been pushed.
            if (string.IsNullOrEmpty(cardNumber) || string.IsNullOrEmpty(cardPeriod))
            {
                Logger.Debug("Null value in CardNumber or CardPeriod");
                return null;
            }

            // These awaits run only after the check passes; brand type and token version have no
            // seeded value, so this call waits here until they have been pushed.
            var brandType = await CardBrandTypeObservable;
            var tokenVersion = await TokenVersionObservable;
            var securityCode = await SecurityCodeValueObservable;
            var holderName = await HolderNameValueObservable;
            var tokenedCardNumber = await TokenedCardNumbereObservable;

            // CardNumber is filled with the tokenized number, not the raw input, which serves only
            // as the emptiness check above.
            return new RegistUserInfoTempProcessRequest.CreditCard
            {
                BrandType = brandType,
                TokenVersion = tokenVersion,
                CardNumber = tokenedCardNumber,
                CardPeriod = cardPeriod,
                SecurityCode = securityCode,
                TdsrTransID = tdsrTransId,
                CardholderName = holderName,
            };
        }

        public IObservable<eCreditCardType?> InputCreditCardNetworkObservable
        {
            get
            {
                return InputCreditCardNetwork.Take(1);
            }
        }

        /// <summary>
        /// WithLatestFrom emits only when a number is pushed and a network has already been pushed;
        /// numbers pushed before any network are dropped. A null or empty number gives false. If
        /// NumberOfDigits returns 16 for the current network, a 16-character number gives true and
        /// 15 characters give false. StartWith(false) gives subscribers an initial value.
        /// Publish().RefCount() lets subscribers to one returned sequence share a single
        /// subscription.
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

        /// <summary>
        /// Sends an empty request; the response comes straight from the web API.
        /// </summary>
        public async Task<GetAuthInfoForTokenConvResponse> GetAuthInfoForTokenConvAsync()
        {
            var request = new GetAuthInfoForTokenConvRequest();
            return await _webAPI.GetAuthInfoForTokenConvAsync(request);
        }

        /// <summary>
        /// Sends brand, token version, tokenized number and period, with no security code or 3-D
        /// Secure transaction ID.
        /// </summary>
        public async Task<CheckCreditCardInfoDataResponse> CheckCreditCardWhenRegisterMembershipAsync(CheckCreditCardInfoDataRequest.Personal personal)
        {
            var request = new CheckCreditCardInfoDataRequest();
            // 機能：クレジットカード登録
            request.Header.BusinessType = "01";
            
            var brandType = await CardBrandTypeObservable;
            var tokenVersion = await TokenVersionObservable;
            var cardNumber = await TokenedCardNumbereObservable;
            var validPeriod = await CardPeriodValueObservable;

            var creditCard = new CheckCreditCardInfoDataRequest.CreditCard
            {
                BrandType = brandType,
                TokenVersion = tokenVersion,
                CardNumber = cardNumber,
                CardPeriod = validPeriod,
            };

            // The first two AddCard arguments are passed as null; only the personal data and this
            // card block are supplied.
            request.AddCard(null, null, personal, creditCard);

            return await _webAPI.CheckCreditCardInfoDataAsync(request);
        }

        /// <summary>
        /// Sends the same fields as the card check plus the entered security code, which is null if
        /// none was pushed after InitCreditCardInfo.
        /// </summary>
        public async Task<CheckCreditCardInfoDataResponse> CheckSecurityCodeWhenRegisterMembershipAsync(CheckCreditCardInfoDataRequest.Personal personal)
        {
            var request = new CheckCreditCardInfoDataRequest();
            // 機能：セキュリティコードチェック
            request.Header.BusinessType = "11";
            
            var brandType = await CardBrandTypeObservable;
            var tokenVersion = await TokenVersionObservable;
            var cardNumber = await TokenedCardNumbereObservable;
            var validPeriod = await CardPeriodValueObservable;
            var securityCode = await SecurityCodeValueObservable;
            
            var creditCard = new CheckCreditCardInfoDataRequest.CreditCard
            {
                BrandType = brandType,
                TokenVersion = tokenVersion,
                CardNumber = cardNumber,
                CardPeriod = validPeriod,
                SecurityCode = securityCode,
            };

            request.AddCard(null, null, personal, creditCard);
            
            return await _webAPI.CheckCreditCardInfoDataAsync(request);
        }

        /// <summary>
        /// Sends the same card fields as CheckCreditCardWhenRegisterMembershipAsync; only the
        /// business type differs.
        /// </summary>
        public async Task<CheckCreditCardInfoDataResponse> CheckThreeDSecureAuthenticationPossibleAsync(CheckCreditCardInfoDataRequest.Personal personal)
        {
            var request = new CheckCreditCardInfoDataRequest();
            // 機能：3Dセキュア認証可否チェック
            request.Header.BusinessType = "31";
            
            var brandType = await CardBrandTypeObservable;
            var tokenVersion = await TokenVersionObservable;
            var cardNumber = await TokenedCardNumbereObservable;
            var validPeriod = await CardPeriodValueObservable;
            
            var creditCard = new CheckCreditCardInfoDataRequest.CreditCard
            {
                BrandType = brandType,
                TokenVersion = tokenVersion,
                CardNumber = cardNumber,
                CardPeriod = validPeriod,
            };

            request.AddCard(null, null, personal, creditCard);
            return await _webAPI.CheckCreditCardInfoDataAsync(request);
        }

        /// <summary>
        /// Builds a GetMethodUrlRequest with the cardholder name and no token version. Personal
        /// must not be null, because its mail address and phone number are read directly.
        /// </summary>
        public async Task<GetMethodUrlResponse> GetMethodUrlAsync(CheckCreditCardInfoDataRequest.Personal personal)
        {
            var request = new GetMethodUrlRequest();
            
            var brandType = await CardBrandTypeObservable;
            var cardNumber = await TokenedCardNumbereObservable;
            var validPeriod = await CardPeriodValueObservable;
            var holderName = await HolderNameValueObservable;
            
            var creditCard = new GetMethodUrlRequest.CreditCard
            {
                BrandType = brandType,
                CardNumber = cardNumber,
                CardPeriod = validPeriod,
                CardholderName = holderName,
            };

            // The mail address is passed through TextUtil.ReplaceYenToBackSlash before it goes
            // into the request; the phone number is passed unchanged.
            request.AddCard(
                creditCard,
                TextUtil.ReplaceYenToBackSlash(personal.MailAddress),
                null,
                null,
                personal.PhoneNumber);
            
            return await _webAPI.GetMethodUrlAsync(request);
        }

        /// <summary>
        /// Adds the stored 3-D Secure transaction ID to the usual card fields; it is null unless a
        /// value was pushed to TdsrTransID after the last InitCreditCardInfo.
        /// </summary>
        public async Task<CheckCreditCardInfoDataResponse> CheckThreeDSecureResult(CheckCreditCardInfoDataRequest.Personal personal)
        {
            var request = new CheckCreditCardInfoDataRequest();
            // 機能：3Dセキュア認証結果照会
            request.Header.BusinessType = "41";
            
            var brandType = await CardBrandTypeObservable;
            var tokenVersion = await TokenVersionObservable;
            var cardNumber = await TokenedCardNumbereObservable;
            var validPeriod = await CardPeriodValueObservable;
            var tdsrTransId = await TdsrTransIDObservable;
            
            var creditCard = new CheckCreditCardInfoDataRequest.CreditCard
            {
                BrandType = brandType,
                TokenVersion = tokenVersion,
                CardNumber = cardNumber,
                CardPeriod = validPeriod,
                TdsrTransID = tdsrTransId,
            };

            request.AddCard(null, null, personal, creditCard);
            
            return await _webAPI.CheckCreditCardInfoDataAsync(request);
        }

        /// <summary>
        /// Pushes null into seven subjects, replacing their buffered value, so later reads see
        /// null. CardBrandType, TokenVersion and InputCreditCardNetwork keep what they held. Live
        /// subscribers to IsValidCreditCardNumber get false for the null number once a network has
        /// been pushed.
        /// </summary>
        public void InitCreditCardInfo()
        {
            // The reset order matters little, because each subject holds only its own latest
            // value.
            TokenizationOneTimePassword.OnNext(null);
            TdsrTransID.OnNext(null);
            TokenedCreditCardNumber.OnNext(null);
            InputCreditCardNumber.OnNext(null);
            InputSecurityCode.OnNext(null);
            CardPeriod.OnNext(null);
            InputCreditHolderName.OnNext(null);
        }
    }
}
