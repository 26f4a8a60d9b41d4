/*
 * Serves net payment: the selected card's IDm and Cid, the settlement detail, and separate
 * observable lists of unpaid, paid and expired items. DisplayTabMode records a tab. The async
 * calls fetch settlement info for a card, register a settlement, check SSS result processing for
 * an idm, cid and business ID, and reload the transit balance for a cid. Balance, price and
 * business ID are BehaviorSubjects, so each always holds a current value that readers can take at
 * once.
 */
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NASPSE;
using Suica.Model.Entities.RealmObjects;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Suica.Model.NetPayment
{
    /// <summary>
    /// ネット決済情報取得
    /// </summary>
    public interface INetPaymentService
    {
        #region IDm, Cid
        /// <summary>
        /// ネット決済画面で選択されているSuicaカードIDm
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<string> CurrentNetPaymentIDm { get; }

        /// <summary>
        /// ネット決済画面で選択されているSuicaカードCid
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<string> CurrentNetPaymentCid { get; }
        #endregion
        /// <summary>
        /// ネット決済明細API
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<GetSfSettlementInfoResponse.SfSettlementInfo> SfSettlementInfo { get; }
        /// <summary>
        /// 未払い一覧
        /// </summary>
        ObservableCollection<MobileSuicaNGAPI.API.NASPSE.GetSfSettlementInfoResponse.UnpaidList> NetPaymentUnpaidItem { get; }
        /// <summary>
        /// 支払い済み一覧
        /// </summary>
        ObservableCollection<MobileSuicaNGAPI.API.NASPSE.GetSfSettlementInfoResponse.PaidList> NetPaymentPaidItem { get; }
        /// <summary>
        /// 支払い期限切れ一覧
        /// </summary>
        ObservableCollection<MobileSuicaNGAPI.API.NASPSE.GetSfSettlementInfoResponse.ExpiredList> NetPaymentExpiredItem { get; }
        /// <summary>
        /// 未払い一覧・支払い済み一覧・支払い期限切れ一覧のIndexKey
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<string> SelectedItemIndexKey { get; }

        /// <summary>
        /// This is a plain List, unlike the observable collections above, so changes to it raise no
        /// notifications. It has no setter, so callers can change its items but cannot replace the
        /// list.
        /// </summary>
        List<MobileSuicaNGAPI.API.NACMSB.CheckSSSResultProcessResponse.Card> SSSResultProcessCardList { get; }
        /// <summary>
        /// 締め処理復旧伝文のSF精算完了情報
        /// </summary>
        MobileSuicaNGAPI.API.NACMSB.CheckSSSResultProcessResponse.SfSettlementCompleteInfo SfSettlementCompleteInfoWhenRecovered { get; set; }
        /// <summary>
        /// 交通系電子マネー残高
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<decimal> TransitBalance { get; }
        /// <summary>
        /// 料金
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<decimal> Price { get; }

        /// <summary>
        /// 売上高のMax値系の情報　購入画面で処理
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<int> NetPaymentBusinessID { get; }

        /// <summary>
        /// A plain settable property with no change notification, unlike the subjects around it.
        /// </summary>
        DisplayTabMode DisplayTabMode { get; set; }

        #region API
        /// <summary>
        /// ネット決済明細一覧API
        /// </summary>
        /// <param name="card">ネット決済を実行するカード</param>
        /// <returns>ネット決済明細API</returns>
        Task<GetSfSettlementInfoResponse> GetSfSettlementInfoAsync(NetPaymentCard card);
        
        /// <summary>
        /// ネット決済明細情報登録API
        /// </summary>
        /// <param name="settlementCard">ネット決済登録を実行するカード</param>
        Task<RequestSfSettlementResponse> RequestSfSettlementAsync(SettlementCard settlementCard);

        /// <summary>
        /// 決済締め処理復旧 結果処理取得API
        /// </summary>
        Task<CheckSSSResultProcessResponse> CheckSSSResultProcessAsync(string idm, string cid, int businessID);
        #endregion
        /// <summary>
        /// Returns a Task of Unit, which carries no value, so awaiting it only signals completion.
        /// It takes only a cid, whereas CheckSSSResultProcessAsync needs an idm as well.
        /// </summary>
        Task<System.Reactive.Unit> ReloadTransitBalanceAsync(string cid);

    }
}
