/*
 * Exposes green ticket purchase history as a read-only observable list, alongside an async fetch
 * that returns a BusinessResultCode.
 */
using Suica.Model.Entities.RealmObjects;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
namespace Suica.Model.GreenTicket
{
    /// <summary>
    /// 緑の窓口購入履歴
    /// </summary>
    public interface IGreenTicketPurchaseHistory
    {
        /// <summary>
        /// 緑の窓口購入履歴
        /// </summary>
        ReadOnlyObservableCollection<GreenTicketHitoryEntity> HistoryList { get; }

        Task<Enum.BusinessResultCode> GetGreenTicketHistoryAsync();
    }
}
