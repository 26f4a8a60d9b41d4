/*
 * Runs a stored-value charge for the selected card and records the result. Screens push the card
 * face, amount and type, settlement method and Google Pay token into the subjects. ExecuteCharge
 * awaits each of those values and builds a ChargeCardEntity from them. It then sends the charge
 * request, passes the returned linkage data to the FeliCa provider when the result is "0000", runs
 * the SSS check, and stores the result in preferences. ExecuteCheckMode sends the same request in
 * check mode. The subjects are the shared state and must hold values before either method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAKHSF;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Constants;
using Suica.Debug.Utility;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.Utils;
using static MobileSuicaNGAPI.API.NAKHSF.RequestSFChargeRequest;

namespace Suica.Model.Charge
{
	public class ChargeService : IChargeService
	{
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IFelicaProvider _felicaProvider;
        private readonly IPreferencesManager _preferencesManager;
        private readonly IAppProperties _appProperties;
        public int CurrentBalance { get; set; }
        /// <summary>
        /// Holds one value, so late readers such as ExecuteCharge and ExecuteCheckMode still get
        /// the most recently selected card.
        /// </summary>
        public ReplaySubject<SuicaCardFaceInfo> SelectedCardFaceInfoSubject { get; } = new(1);
        /// <summary>
        /// Starts as null and goes back to null in Initialize, so an amount must be selected again
        /// before each charge.
        /// </summary>
        public BehaviorSubject<ChargeAmountAndType?> ChargeAmountAndType { get; } = new(null);
        public ReplaySubject<eSettlementInfoMode> SelectSettlementSubject { get; } = new(1);
        public ReplaySubject<string?> GooglePayTokenSubject { get; } = new(1);
        private ReplaySubject<(eCreditCardType?, string?)> _maskedCardNumber = new(1);
        /// <summary>
        /// Publish().RefCount() shares one subscription among all subscribers, and the one-item
        /// replay gives late subscribers the last pair.
        /// </summary>
        public IObservable<(eCreditCardType? creditCardType, string creditCardNumber)> MaskedCreditCard => _maskedCardNumber.AsObservable().Publish().RefCount();
        public ChargeService(IWebAPI webAPI, IAppStateService appStateService, IFelicaProvider felicaProvider, IPreferencesManager preferences, IAppProperties appProperties)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            _felicaProvider = felicaProvider;
            _preferencesManager = preferences;
            _appProperties = appProperties;
            // Every selected card face republishes its credit card type and masked number, so
            // MaskedCreditCard always follows the latest selection.
            SelectedCardFaceInfoSubject.Subscribe((scfi) =>
            {
                _maskedCardNumber.OnNext((scfi.CreditCardType, scfi.MaskedCreditCardNumber));
            });
        }

        /// <summary>
        /// isOneShotFlag chooses the one-shot request form. creditCard is passed unchanged to the
        /// request builder. The method throws when the response has no card whose Cid matches the
        /// selected card.
        /// </summary>
        public async Task<ChargeResultEntity?> ExecuteCharge(bool isOneShotFlag, RequestSFChargeRequest.CreditCard? creditCard = null) {
            var selectAmount = await ChargeAmountAndType.GetValueOrDefault();
            var selectedCardFaceInfo = await SelectedCardFaceInfoSubject.GetValueOrDefault();
            var settlementInfo = await SelectSettlementSubject.GetValueOrDefault();
            var googlePayToken = await GooglePayTokenSubject.GetValueOrDefault();
                        
            var chargeModel = new ChargeCardEntity(selectedCardFaceInfo, settlementInfo, selectAmount.Amount, selectAmount.ChargeType);

            // The flag is true only while the charge request is in flight and is cleared as soon
            // as it returns.
            _appStateService.ResultCode2xxxErrorFromLinkageDataApi = true;
            var response = await RequestSFCharge(chargeModel, googlePayToken, isOneShotFlag, creditCard);

            _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;

            // サーバのチャージ処理成功し、チャージが成功した
            if (response.Header.ResultCode == "0000")
            {
                // Only a "0000" result triggers the chip write. Other result codes skip it but
                // still go on to the card lookup and the SSS check below.
                await WriteChargeToChipData(response, chargeModel);
            }
            // Matching is by the selected card's Cid. A null CardList also ends in the exception
            // below.
            var card = response.CardList?.FirstOrDefault(responseCard => responseCard?.Cid == chargeModel.ChargeCardFaceInfo?.Cid);

            if (card == null)
            {
                Logger.Debug("chargeCard not found in RequestSFChageResponse#CardList!!");
                throw new Exception("chargeCard not found in RequestSFChageResponse#CardList!!");
            }

            // The SSS check runs after every charge response that contains the card. Its result is
            // not used here.
            await CheckSSSResultAsync(card.IDm!, card.Cid!, card.BusinessID);
            var chargeAmount = chargeModel.ChargeAmount;
            var oldBalance = chargeModel.ChargeCardFaceInfo.ChargedBalance;

            // The new balance is computed locally rather than read from the response. For example,
            // a ChargedBalance of 1000 and a ChargeAmount of 3000 record 1000 and 4000.
            var chargeResult = new ChargeResultEntity(
                card.Cid!, 
                card.IDm!, 
                oldBalance, 
                oldBalance + chargeAmount, 
                chargeModel.SelectedChargeType,
                chargeAmount
            );
            // When exactly one stored entry has this Cid, it is removed before the new result is
            // added, so the card keeps a single latest entry.
            var lastChargeResult = _preferencesManager.LastChargeResult;
            if (lastChargeResult != null)
            {
                //すでにチャージ結果保存領域（カレントのユーザが普段使用しているカードが保存される）チャージを行った際のCidと合致するものが存在するか
                var chargeResults = lastChargeResult.Where(x => x.Cid == card.Cid);
                if (chargeResults.Count() == 1)
                {
                    //既にチャージ結果を保存しているカードがチャージ対象の場合は古いものを破棄する
                    lastChargeResult.Remove(chargeResults.First());
                }
            }
            else
            {
                //チャージ結果の保存が未実施であるので保存領域（Listオブジェクト）を作成しておく
                lastChargeResult = new PreferenceList<ChargeResultEntity>();
                // The new list is assigned before the Add at the end, so the result goes into the
                // list the preferences manager holds.
                _preferencesManager.LastChargeResult = lastChargeResult;
            }
            lastChargeResult.Add(chargeResult);

            return chargeResult;
        }

        /// <summary>
        /// Builds the request in either the regular or the one-shot form. Returns null when Google
        /// Pay is selected without a usable token.
        /// </summary>
        private async Task<RequestSFChargeResponse> RequestSFCharge(ChargeCardEntity model, string? googlePayToken, bool isOneShotFlag, RequestSFChargeRequest.CreditCard? creditcard)
        {
            var callBack = new RequestSFChargeRequest();
            string? token = null;
            //GooglePayのトークン取得時には、Tokenをセットする必要があるので処理を分ける
            if (model.SettlementInfo == eSettlementInfoMode.GooglePay)
            {
                //PaymentTokenがユーザ設定の場合は事前登録からCcardのトークンを取得できていなかったらチャージ処理ができない
                if ((_appProperties.UsePaymentToken && _appProperties.PaymentToken == null) || (!_appProperties.UsePaymentToken && string.IsNullOrEmpty(googlePayToken)))
                {
                    Logger.Debug("Invalid Operation:Select GooglePay without PaymentToken");
                    return null;
                }
                // The token source follows UsePaymentToken: either the preregistered PaymentToken
                // or the value pushed into GooglePayTokenSubject. For any other settlement mode
                // the token stays null.
                if (_appProperties.UsePaymentToken)
                {
                    token = _appProperties.PaymentToken;
                }
                else
                {
                    token = googlePayToken;
                }

            }
            if(!isOneShotFlag)
            {
                callBack.AddCard(
                    model.ChargeCardFaceInfo.IDm,
                    model.ChargeCardFaceInfo.Cid,
                    model.ChargeAmount,
                    model.SettlementInfo,
                    token,
                    model.ChargeCardFaceInfo.ChargedBalance,
                    creditcard
                );
            }
            else
            {
                // The one-shot form takes neither the settlement mode nor the token, so any Google
                // Pay token chosen above is not sent on this path.
                callBack.AddCard_OneShot(
                    model.ChargeCardFaceInfo.IDm,
                    model.ChargeCardFaceInfo.Cid,
                    model.ChargeAmount,
                    model.ChargeCardFaceInfo.ChargedBalance,
                    creditcard
                );
            }
            //MobileSuicaNGAPIでWebAPIをたたきます
            return await _webAPI.RequestSFChargeAsync(callBack);
        }

        /// <summary>
        /// Uses the same card, amount and settlement values as ExecuteCharge but sends no token or
        /// credit card. isOneShot goes into oneshotKessaiFlag instead of choosing a different
        /// builder.
        /// </summary>
        public async Task ExecuteCheckMode(bool? isOneShot = default )
        {
            var selectAmount = await ChargeAmountAndType.GetValueOrDefault();
            var selectedCardFaceInfo = await SelectedCardFaceInfoSubject.GetValueOrDefault();
            var settlementInfo = await SelectSettlementSubject.GetValueOrDefault();

            var chargeModel = new ChargeCardEntity(selectedCardFaceInfo, settlementInfo, selectAmount.Amount, selectAmount.ChargeType);

            var callBack = new RequestSFChargeRequest();
            callBack.AddCard(
                chargeModel.ChargeCardFaceInfo.IDm,
                chargeModel.ChargeCardFaceInfo.Cid,
                chargeModel.ChargeAmount,
                chargeModel.SettlementInfo,
                null,
                chargeModel.ChargeCardFaceInfo.ChargedBalance,
                null,
                oneshotKessaiFlag: isOneShot
            );

            callBack.SetCheckMode();

            //MobileSuicaNGAPIでWebAPIをたたきます(レスポンスの確認は行わない)
            await _webAPI.RequestSFChargeAsync(callBack);
        }

        /// <summary>
        /// Retries the check with the count and interval from WebAccessConstants and returns the
        /// last response.
        /// </summary>
        private async Task<CheckSSSResultProcessResponse> CheckSSSResultAsync(string idm, string cid, int businessID)
        {
			//SSS照合処理API（NACMSB）はブラックカードで実行できなくなったので
			//ここでブラックカードロックを解除する
			await _appStateService.RefleshChip(false);

			var callBack = new CheckSSSResultProcessRequest();
			callBack.AddCard(idm, cid, businessID);
			return await _webAPI.CheckSSSResultProcessWithRetryAsync(callBack, WebAccessConstants.CheckSSSResultRetryCount, WebAccessConstants.CheckSSSResultRetryTimeSpan);
		}

		/// <summary>
		/// Each card in the response list, not only the charged one, is passed to CardAccess one
		/// after another. Returns false only when the list is null.
		/// </summary>
		private async Task<bool> WriteChargeToChipData(RequestSFChargeResponse response, ChargeCardEntity charge)
		{
            var rCard = response?.CardList;
            if (rCard == null)
            {
                Logger.Debug("ChargedCard not found in response");
                return false;
            }
            foreach (var card in rCard)
            {
                await _felicaProvider.CardAccess(card.Cid!, card.LinkageData!).GetAwaiter();
            }

			return true;
		}

        /// <summary>
        /// Clears only the amount. The card, settlement and token subjects keep their last values.
        /// </summary>
        public void Initialize()
        {
            ChargeAmountAndType.OnNext(null);
        }

        /// <summary>
        /// Value equality over all four fields, used to compare charge requests.
        /// </summary>
        private class ChargeCardEntity : IEquatable<ChargeCardEntity?>
        {
            public SuicaCardFaceInfo ChargeCardFaceInfo { get; set; }        
            public eSettlementInfoMode SettlementInfo { get; set; }
            public int ChargeAmount { get; set; }
            public SelectableChargeType? SelectedChargeType { get; set; }

            public ChargeCardEntity(
            SuicaCardFaceInfo chargeCardFaceInfo,
            eSettlementInfoMode settlementInfo,
            int chargeAmount,
            SelectableChargeType? selectedChargeType)
            {
                ChargeCardFaceInfo = chargeCardFaceInfo;
                SettlementInfo = settlementInfo;
                ChargeAmount = chargeAmount;
                SelectedChargeType = selectedChargeType;
            }

            public override bool Equals(object? obj)
            {
                return Equals(obj as ChargeCardEntity);
            }

            public bool Equals(ChargeCardEntity? other)
            {
                return other != null &&
                       EqualityComparer<SuicaCardFaceInfo>.Default.Equals(ChargeCardFaceInfo, other.ChargeCardFaceInfo) &&
                       SettlementInfo == other.SettlementInfo &&
                       ChargeAmount == other.ChargeAmount &&
                       EqualityComparer<SelectableChargeType?>.Default.Equals(SelectedChargeType, other.SelectedChargeType);
            }

            public override int GetHashCode()
            {
                // Each step multiplies the running hash by -1521134295 and adds the next field's
                // hash. Overflow wraps around unless the project turns on checked arithmetic.
                var hashCode = 71696833;
                hashCode = hashCode * -1521134295 + EqualityComparer<SuicaCardFaceInfo>.Default.GetHashCode(ChargeCardFaceInfo);
                hashCode = hashCode * -1521134295 + SettlementInfo.GetHashCode();
                hashCode = hashCode * -1521134295 + ChargeAmount.GetHashCode();
                hashCode = hashCode * -1521134295 + SelectedChargeType.GetHashCode();
                return hashCode;
            }
        }
    }
}
