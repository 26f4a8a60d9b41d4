using MobileSuicaNGAPI.API.NAKAMD;
using System;
using System.Threading.Tasks;

namespace Suica.Model.RegisterCreditCard
{
    /// <summary>
    /// JCNデータ保持インターフェース.
    /// </summary>
    public interface IJCNDataProvider
    {
        /// <summary>
        /// JCNデータの読み込み.
        /// </summary>
        /// <returns>処理結果.</returns>
        Task<bool> LoadCreditCardData();

        /// <summary>
        /// カード情報取得.
        /// </summary>
        /// <param name="cardNumber">カード番号.</param>
        /// <param name="cardPeriod">カード期間.</param>
        /// <returns>カード情報.</returns>
        IObservable<RegistCreditCardInfoRequest.CreditCard?> GetCreditCardInfo(string cardNumber, string? cardPeriod);
    }
}
