using System.Reactive.Subjects;
using MobileSuicaNGAPI.API.NAKAEN;
using MobileSuicaNGAPI.Constants;

namespace Suica.Model.NewIssueSuica
{
    /// <summary>
    /// Suica新規発行で保持するクレジットカード情報のサービスインターフェース.
    /// </summary>
    public interface INewCreditCardInfoContainer
    {
        /// <summary>
        /// SUICA新規発行時のモード.
        /// </summary>
        public IssueNewSuicaCardMode IssueNewSuicaCardMode { get; set; }

        /// <summary>
        /// クレジットカード情報.
        /// </summary>
        public ReplaySubject<RegistUserInfoTempProcessRequest.CreditCard> CreditCardInfoSubject { get; }

        /// <summary>
        /// マスク済みカード番号.
        /// </summary>
        public ReplaySubject<string> MaskedCreditCardNumberSubject { get; }

        /// <summary>
        /// クレジットカード決済種別.
        /// </summary>
        public ReplaySubject<eCreditCardType?> CreditCardCardTypeSubject { get; }

        /// <summary>
        /// 初期化呼び出し.
        /// </summary>
        void Initialize();
    }
}
