/*
 * Declares SF refund handling. Repay info and the refund account are read-only streams, and two
 * Task<bool> calls fetch the repay data and register the refund.
 */
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.API.NASRRI;
using Suica.Model.SearchBank;
using System.Reactive.Subjects;

namespace Suica.Model.SFRefund
{
    public interface ISFRefundManager: IBankSearchable
    {
        /// <summary>
        /// SF払戻情報
        /// </summary>
        IObservable<GetRepayInfoResponse.SfRepayInfo> SfRepayInfo { get; }
        /// <summary>
        /// 払戻口座情報
        /// </summary>
        IObservable<MobileSuicaNGAPI.API.NAKAQT.CheckAccountInputResponse.BankAccount> BankAccount { get; }
        Task<bool> GetSFRepayObservable();
        /// <summary>
        /// repaymentType uses the enum nested in RequestRepayRegistRequest.
        /// </summary>
        Task<bool> RequestRepayRegisterObservable(RequestRepayRegistRequest.eRepaymentType repaymentType);
    }
}
