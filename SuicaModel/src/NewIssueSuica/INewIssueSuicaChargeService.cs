/*
 * Holds the choices made while issuing a new Suica with a charge (settlement mode, charge amount
 * and type, entered credit card, its type and masked number) as replay subjects, so a screen that
 * subscribes later still receives values already pushed.
 */
using MobileSuicaNGAPI.API.NAKAEN;
using Suica.Model.Charge;
using System.Reactive.Subjects;

namespace Suica.Model.NewIssueSuica
{
    /// <summary>
    /// Has no methods: callers store values with OnNext and read them by subscribing.
    /// </summary>
    public interface INewIssueSuicaChargeService
    {
        /// <summary>
        /// 新規発行利用者情報登録支払方法保持モード.
        /// </summary>
        ReplaySubject<RegistUserInfoTempProcessRequest.eSettlementMode> SelectSettlementSubject { get; }

        /// <summary>
        /// 新規発行利用者情報登録金額保持モード.
        /// </summary>
        ReplaySubject<ChargeAmountAndType> SelectAmountSubject { get; }

        /// <summary>
        /// クレジットカード 入力情報.
        /// </summary>
        ReplaySubject<RegistUserInfoTempProcessRequest.CreditCard> CreditCardInfoSubject { get; }

        /// <summary>
        /// クレジットカード 種別.
        /// </summary>
        ReplaySubject<MobileSuicaNGAPI.Constants.eCreditCardType?> CreditCardCardTypeSubject { get; }

        /// <summary>
        /// クレジットカードのマスク済み番号.
        /// </summary>
        ReplaySubject<string> MaskedCreditCardNumberSubject { get; }
    }
}
