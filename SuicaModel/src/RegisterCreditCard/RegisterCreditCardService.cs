using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAKAMD;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using Suica.Model.ApplicationStates;
using WebApiUtil = MobileSuicaNGAPI.Util.WebApiUtil;
using Suica.Model.Constants;
using Suica.Model.MemberShips;
using Suica.Model.Utils;

namespace Suica.Model.RegisterCreditCard
{
    /// <summary>
    /// クレジットカード情報登録サービス. The card being entered is held in single-value replay
    /// subjects (the entry screens push the number, expiry, holder and security code, the
    /// tokenizer the token), read once each by its Take(1) observable; the card registered on the
    /// server comes from the user-information request (NAKAMD01), and registering or deleting it
    /// goes through NAKAMD03 after the checks of NACMSB11/12/17.
    /// </summary>
    public class RegisterCreditCardService : IRegisterCreditCardService
    {
        private readonly IWebAPI _webAPI;
        private readonly IPersonalEntity _personalEntity;
        private readonly IAppStateService _appStateService;

        private readonly ReplaySubject<GetUserInfoDataResponse.CreditCard?> _registeredCreditCard = new(1);

        public ReplaySubject<string> TokenizationOneTimePassword { get; } = new(1);
        public ReplaySubject<string?> TdsrTransID { get; } = new(1);
        public ReplaySubject<string?> CardBrandType { get; } = new(1);
        public ReplaySubject<string?> TokenVersion { get; } = new(1);
        public ReplaySubject<string?> TokenedCreditCardNumber { get; } = new(1);
        public ReplaySubject<string?> InputCreditCardNumber { get; } = new(1);
        public ReplaySubject<string?> InputCreditHolderName { get; } = new(1);
        public ReplaySubject<string?> InputSecurityCode { get; } = new(1);
        public ReplaySubject<bool> AutoChargeSettingNotice { get; } = new(1);
        public ReplaySubject<bool> AutoChargeReSettingNotice { get; } = new(1);
        public ReplaySubject<string?> CardPeriod { get; } = new(1);
        public ReplaySubject<eCreditCardType?> InputCreditCardNetwork { get; } = new(1);
        public ObservableCollection<GetUserInfoDataResponse.OtherCreditCard> OtherCreditCards { get; } = new();

        public RegisterCreditCardService(IWebAPI webAPI, IPersonalEntity personalEntity, IAppStateService appStateService)
        {
            _webAPI = webAPI;
            _personalEntity = personalEntity;
            _appStateService = appStateService;

            // Seeds the entry fields with null so their reads return at once. The brand, token
            // version and card network wait for their first value.
            InitCreditCardInfo();
        }

        /// <summary>
        /// Emits once GetRegisteredCreditCards has answered: the card registered on the server, or
        /// null when there is none.
        /// </summary>
        public IObservable<GetUserInfoDataResponse.CreditCard?> RegisteredCreditCard => _registeredCreditCard.AsObservable();

        public IObservable<eCreditCardType?> InputCreditCardNetworkObservable => InputCreditCardNetwork.Take(1);

        public IObservable<bool> IsValidCreditCardNumber => InputCreditCardNumber
            .WithLatestFrom(InputCreditCardNetwork, (number, network) => number?.Length > 0 && number.Length == network.NumberOfDigits())
            .StartWith(false)
            .Publish()
            .RefCount();

        public IObservable<string?> CardBrandTypeObservable => CardBrandType.Take(1);
        public IObservable<string?> TokenVersionObservable => TokenVersion.Take(1);
        public IObservable<string?> TokenedCardNumbereObservable => TokenedCreditCardNumber.Take(1);
        public IObservable<string?> TdsrTransIDObservable => TdsrTransID.Take(1);
        public IObservable<string?> CardNumberValueObservable => InputCreditCardNumber.Take(1);
        public IObservable<string?> SecurityCodeValueObservable => InputSecurityCode.Take(1);
        public IObservable<string?> CardPeriodValueObservable => CardPeriod.Take(1);
        public IObservable<string?> HolderNameValueObservable => InputCreditHolderName.Take(1);

        public async Task<GetAuthInfoForTokenConvResponse> GetAuthInfoForTokenConvAsync()
        {
            return await _webAPI.GetAuthInfoForTokenConvAsync(new GetAuthInfoForTokenConvRequest());
        }

        /// <summary>
        /// The entered card, with the business type of the screen that asks whether it needs its
        /// security code.
        /// </summary>
        public async Task<CheckCreditCardInfoDataResponse> CheckCreditCardWhenChargeAsync(string? idm, string? cid, IBusinessTypeSelectable selectable)
        {
            var request = new CheckCreditCardInfoDataRequest();
            request.Header.BusinessType = selectable.SecurityCodeConfirmationForNecessity;
            request.AddCard(idm, cid, selectable.CreatePersonal(_personalEntity), await EnteredCardAsync(false));
            return await _webAPI.CheckCreditCardInfoDataAsync(request);
        }

        /// <summary>
        /// The entered card with its security code, with the business type of the screen that
        /// checks the code.
        /// </summary>
        public async Task<CheckCreditCardInfoDataResponse> CheckSecurityCodeWhenChargeAsync(string? idm, string? cid, IBusinessTypeSelectable selectable)
        {
            var request = new CheckCreditCardInfoDataRequest();
            request.Header.BusinessType = selectable.SecurityCodeConfirmationAfterInput;
            request.AddCard(idm, cid, selectable.CreatePersonal(_personalEntity), await EnteredCardAsync(true));
            return await _webAPI.CheckCreditCardInfoDataAsync(request);
        }

        /// <summary>
        /// Whether the card's payment card may be changed ("21") or deleted ("22"); a refusal comes
        /// back as the server's warning.
        /// </summary>
        public async Task<CheckCreditCardInfoDataResponse> CheckChangingAsync(string? idm, string? cid, string businessType)
        {
            var request = new CheckCreditCardInfoDataRequest();
            request.Header.BusinessType = businessType;
            request.AddCard(idm, cid, null, null);
            var response = await _webAPI.CheckCreditCardInfoDataAsync(request);
            WebApiUtil.ThrowIfError(response?.Header);
            return response;
        }

        /// <summary>
        /// Registers the given card, or else the one entered (tokenized number, expiry, security
        /// code, 3-D Secure transaction, holder). A diversion registers a card already registered
        /// on another of the member's cards. On success the auto-charge notices the server asks
        /// for are published.
        /// </summary>
        public async Task<RegistCreditCardInfoResponse> RegisterCreditCardAsync(string? idm, string? cid, bool isDiversionRegister, RegistCreditCardInfoRequest.CreditCard? creditCard = null)
        {
            var request = new RegistCreditCardInfoRequest();
            request.Header.BusinessType = isDiversionRegister ? RegistCreditCardInfoRequest.BusinessType_02 : RegistCreditCardInfoRequest.BusinessType_01;
            if (creditCard == null)
            {
                var entered = await EnteredCardAsync(true);
                creditCard = new RegistCreditCardInfoRequest.CreditCard
                {
                    BrandType = entered.BrandType,
                    TokenVersion = entered.TokenVersion,
                    CardNumber = entered.CardNumber,
                    CardPeriod = entered.CardPeriod,
                    SecurityCode = entered.SecurityCode,
                    TdsrTransID = await TdsrTransIDObservable,
                    CardholderName = await HolderNameValueObservable,
                };
            }
            request.AddCard(idm, cid, creditCard);

            var response = await _webAPI.RegistCreditCardInfoAsync(request);
            if (WebApiUtil.Succeeded(response?.Header))
            {
                var card = response.CardList?.FirstOrDefault(c => c.Cid == cid);
                AutoChargeSettingNotice.OnNext(card?.AutoChargeSettingNotice ?? false);
                AutoChargeReSettingNotice.OnNext(card?.AutoChargeReSettingNotice ?? false);
            }
            return response;
        }

        /// <summary>Stops paying by the card's credit card (NAKAMD03 type 11); true when the server agreed.</summary>
        public async Task<bool> DeleteCreditCardAsync(string? idm, string? cid)
        {
            var request = new RegistCreditCardInfoRequest();
            request.Header.BusinessType = RegistCreditCardInfoRequest.BusinessType_11;
            request.AddCard(idm, cid, null);
            var response = await _webAPI.RegistCreditCardInfoAsync(request);
            WebApiUtil.ThrowIfError(response?.Header);
            // The open credit-card screen keeps the card it shows; the management screen and the
            // member menu show the cards read again.
            await _appStateService.GetSuicaCardInfoAsync(false);
            return true;
        }

        /// <summary>
        /// The card's registered credit card and those on the member's other cards (NAKAMD01 type
        /// 03); published through RegisteredCreditCard and OtherCreditCards.
        /// </summary>
        public async Task<GetUserInfoDataResponse> GetRegisteredCreditCards(string? idm, string? cid)
        {
            var request = new GetUserInfoDataRequest();
            request.Header.BusinessType = GetUserInfoDataRequest.BusinessType_03;
            request.AddCard(idm, cid);
            var response = await _webAPI.GetUserInfoDataAsync(request);
            if (WebApiUtil.Succeeded(response?.Header))
            {
                var userInfo = response.CardList?.FirstOrDefault(c => c.Cid == cid)?.UserInfo;
                OtherCreditCards.Clear();
                foreach (var other in userInfo?.OtherCreditCardList ?? new())
                {
                    OtherCreditCards.Add(other);
                }
                _registeredCreditCard.OnNext(userInfo?.CreditCard);
            }
            return response;
        }

        public async Task<CheckCreditCardInfoDataResponse> CheckThreeDSecureAuthenticationPossibleAsync(string? idm, string? cid, IBusinessTypeSelectable selectable)
        {
            var request = new CheckCreditCardInfoDataRequest();
            // 機能：3Dセキュア認証可否チェック
            request.Header.BusinessType = CheckCreditCardInfoDataRequest.BusinessType_31;
            request.AddCard(idm, cid, selectable.CreatePersonal(_personalEntity), await EnteredCardAsync(false));
            return await _webAPI.CheckCreditCardInfoDataAsync(request);
        }

        public async Task<GetMethodUrlResponse> GetMethodUrlAsync(string? idm, string? cid, string mailAddress, string phoneNumber)
        {
            var request = new GetMethodUrlRequest();
            var creditCard = new GetMethodUrlRequest.CreditCard
            {
                BrandType = await CardBrandTypeObservable,
                CardNumber = await TokenedCardNumbereObservable,
                CardPeriod = await CardPeriodValueObservable,
                CardholderName = await HolderNameValueObservable,
            };
            request.AddCard(creditCard, TextUtil.ReplaceYenToBackSlash(mailAddress), idm, cid, phoneNumber);
            return await _webAPI.GetMethodUrlAsync(request);
        }

        public async Task<CheckCreditCardInfoDataResponse> CheckThreeDSecureResult(string? idm, string? cid)
        {
            var request = new CheckCreditCardInfoDataRequest();
            // 機能：3Dセキュア認証結果照会
            request.Header.BusinessType = CheckCreditCardInfoDataRequest.BusinessType_41;
            var creditCard = await EnteredCardAsync(false);
            creditCard.TdsrTransID = await TdsrTransIDObservable;
            request.AddCard(idm, cid, null, creditCard);
            return await _webAPI.CheckCreditCardInfoDataAsync(request);
        }

        /// <summary>
        /// Pushes null instead of recreating the subjects, so subscribers stay attached. The
        /// brand, token version, card network and the registered cards keep their values.
        /// </summary>
        public void InitCreditCardInfo()
        {
            TokenizationOneTimePassword.OnNext(null);
            TdsrTransID.OnNext(null);
            TokenedCreditCardNumber.OnNext(null);
            InputCreditCardNumber.OnNext(null);
            InputSecurityCode.OnNext(null);
            CardPeriod.OnNext(null);
            InputCreditHolderName.OnNext(null);
        }

        /// <summary>The entered card as the checks send it: tokenized number, brand, version, expiry.</summary>
        private async Task<CheckCreditCardInfoDataRequest.CreditCard> EnteredCardAsync(bool withSecurityCode)
        {
            return new CheckCreditCardInfoDataRequest.CreditCard
            {
                BrandType = await CardBrandTypeObservable,
                TokenVersion = await TokenVersionObservable,
                CardNumber = await TokenedCardNumbereObservable,
                CardPeriod = await CardPeriodValueObservable,
                SecurityCode = withSecurityCode ? await SecurityCodeValueObservable : null,
            };
        }
    }
}
