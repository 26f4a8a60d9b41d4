/*
 * Declares green ticket refunds: fetching refund info and requesting the refund, with the ticket
 * face, amounts, credit card and payout account exposed as observables. Bank search is inherited
 * from IBankSearchable.
 */
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.API.NAKHGR;
using Suica.Model.Enum;
using Suica.Model.SearchBank;
using System;
using System.Threading.Tasks;

namespace Suica.Model.GreenTicket
{
    /// <summary>
    /// RequestGreenRefund takes no arguments, so whatever it sends comes from the implementation
    /// rather than from the caller.
    /// </summary>
    public interface IRefundGreenTicketService : IBankSearchable
    {
        /// <summary>
        /// 払い戻し情報取得
        /// </summary>
        Task<BusinessResultCode> GetGreenRefundInfo();

        /// <summary>
        /// 払い戻し申込み
        /// </summary>
        Task<BusinessResultCode> RequestGreenRefund();

        /// <summary>
        /// チケット券面情報
        /// </summary>
        IObservable<GetGreenRefundInfoResponse.TicketFace> TicketFace { get; }

        /// <summary>
        /// 払い戻し金額情報
        /// </summary>
        IObservable<GetGreenRefundInfoResponse.Contents> RefundAmount { get; }

        /// <summary>
        /// クレジットカード情報
        /// </summary>
        IObservable<GetGreenRefundInfoResponse.CreditCard> CreditCard { get; }

        /// <summary>
        /// 払出し口座情報
        /// </summary>
        IObservable<CheckAccountInputResponse.BankAccount> BankAccount { get; }
    }
}
