using MobileSuicaNGAPI.API.NAKHTK;
using Suica.Model.Enum;
using System;
using System.Threading.Tasks;

namespace Suica.Model.Redelivery
{
    /// <summary>
    /// 定期券再配送モデルインターフェース.
    /// </summary>
    public interface IRedeliveryCommuterPassService
    {
        /// <summary>
        /// 定期券再配送の取得を行う.
        /// </summary>
        /// <returns>定期券再配送情報の取得.</returns>
        Task<BusinessResultCode> GetRedeliveryTicketInfoAsync();

        /// <summary>
        /// 定期券再配送の実施を行う.
        /// </summary>
        /// <returns>配送要求の成否.</returns>
        Task<BusinessResultCode> RequestRedeliveryTicketAsync();

        /// <summary>
        /// 再配送対象の切符情報の変更通知オブザーバブル.
        /// </summary>
        IObservable<GetPurchaseRefundPassInfoResponse.CommuterPassInfo> RedeliveryCardInfoObservable { get; }
    }
}
