using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKHTK;
using Suica.Model.BusinessEntity.Tickets;
using Suica.Model.Enum;
using Suica.Model.SearchBank;
using System;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.RefundCommuterPass
{
    /// <summary>
    /// 払い戻し定期モデルインターフェース.
    /// </summary>
    public interface IRefundCommuterPassService : IBankSearchable
    {
        /// <summary>
        /// 現在のIDm.
        /// </summary>
        IObservable<string?> CurrentCommuterPassIDm { get; }

        /// <summary>
        /// 現在のCID.
        /// </summary>
        IObservable<string?> CurrentCommuterPassCid { get; }

        /// <summary>
        /// 予約変更区間の存在フラグ取得.
        /// </summary>
        IObservable<bool> ReservationChangeSectionFlag { get; }

        /// <summary>
        /// 継続判定.
        /// </summary>
        IObservable<bool> CanContinue { get; }

        /// <summary>
        /// 定期期限状態.
        /// </summary>
        IObservable<TicketExpiryState?> PassExpiryState { get; }

        /// <summary>
        /// 定期情報の内、払い戻し対象となる部分.
        /// </summary>
        IObservable<GetPurchaseRefundPassInfoResponse.RefundInfo> RefundInfo { get; }

        /// <summary>
        /// 払戻対象定期の券面情報.
        /// </summary>
        IObservable<GetSuicaCardInfoResponse.CommuterPassInfoTicketFace?> RefundPassInfoTicketFace { get; }

        /// <summary>
        /// 支払い元クレジットカード.
        /// </summary>
        IObservable<GetSuicaCardInfoResponse.UserInfoCreditCard?> RefundCreditCard { get; }

        /// <summary>
        /// 定期券払い戻し処理で取得した入力前情報.
        /// </summary>
        /// <param name="idm">IDm.</param>
        /// <param name="cid">Cid.</param>
        /// <returns>返却コード.</returns>
        Task<BusinessResultCode> GetPassRefundInfoAsync(string? idm, string? cid);

        /// <summary>
        /// 定期券払い戻し処理で取得した銀行入力後情報.
        /// </summary>
        /// <param name="idm">IDm.</param>
        /// <param name="cid">Cid.</param>
        /// <param name="bankCode">銀行コード.</param>
        /// <param name="branchCode">支店コード.</param>
        /// <returns>「払戻定期情報照会処理」の処理結果.</returns>
        Task<GetPurchaseRefundPassInfoResponse> GetPassRefundInfoAfterBankInputAsync(string? idm, string? cid, string? bankCode, string? branchCode);

        /// <summary>
        /// 定期券払い戻し処理で取得した入力情報で払戻処理を行う.
        /// </summary>
        /// <param name="idm">IDm.</param>
        /// <param name="cid">Cid.</param>
        /// <param name="contents">払戻対象となる定期情報.</param>
        /// <param name="bankAccount">払戻先口座.</param>
        /// <returns>払戻処理の処理結果.</returns>
        Task<BusinessResultCode> RequestPassRefundAsync(string? idm, string? cid, RequestPassRefundRequest.RefundInfoContents? contents, RequestPassRefundRequest.BankAccount? bankAccount);

        /// <summary>
        /// リソース初期化.
        /// </summary>
        void Initialize();
    }
}
