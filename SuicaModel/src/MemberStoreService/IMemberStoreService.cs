/*
 * Fetches transaction IDs for Suica cards identified by idm and cid, and sets transaction,
 * settlement and Suica pocket IDs, plus a telegram ID. Each call returns a BusinessResultCode.
 * Results are read through CardList and through separate observables for each kind of transaction
 * ID. The selected card's CID and IDm sit in BehaviorSubjects.
 */
using MobileSuicaNGAPI.API.NACMSB;
using Suica.Model.Entities.RealmObjects;
using Suica.Model.Enum;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Suica.Model.MemberStoreService
{
    /// <summary>
    /// 取引IDを取得する
    /// </summary>
    public interface IMemberStoreService
    {
        /// <summary>
        /// Takes a list of named tuples, so one call covers several cards, each given as an idm and
        /// a cid.
        /// </summary>
        Task<BusinessResultCode> GetTransactionIDAsync(List<(string idm, string cid)> cardList);

        Task<BusinessResultCode> SetTransactionIDAsync(string idm, string cid, string transactionID);

        Task<BusinessResultCode> SetSettlementIDAsync(string idm, string cid, int settlementID);

        Task<BusinessResultCode> SetSuicaPocketIDAsync(string idm, string cid, int suicaPocketID);

        /// <summary>
        /// Unlike the other setters, this one takes no card, only the telegram ID.
        /// </summary>
        Task<BusinessResultCode> SetTelegramIDAsync(string telegramId);


        /// <summary>
        /// クレジットカード情報一覧
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<GetTransactionIDResponse.Card> CardList { get; }

        /// <summary>
        /// ネット決済の取引ID（マスタ）
        /// </summary>
        IObservable<string> TransactionIDForNetPayment { get; }

        /// <summary>
        /// Suicaポケットの取引ID
        /// </summary>
        IObservable<string> TransactionIDForSuicaPocket { get; }

        /// <summary>
        /// 新規発行のみかんたん記名までの取引ID
        /// </summary>
        IObservable<string> TransactionIDForIssueID { get; }

        /// <summary>
        /// 決済終了後の戻り画面（BarcodePayID）
        /// </summary>
        IObservable<string> ReturnURL { get; }

        /// <summary>
        /// 選択されているSuicaのCID
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> SelectedSuicaCid { get; }

        /// <summary>
        /// 選択されているSuicaのIDm
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> SelectedSuicaIDm { get; }
    }
}
