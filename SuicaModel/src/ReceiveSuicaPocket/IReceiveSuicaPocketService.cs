using MobileSuicaNGAPI.API.NASPPR;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reactive;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.API.NACMSB;
using System;

namespace Suica.Model.ReceiveSuicaPocket
{
    /// <summary>
    /// SUICAポケット受取モデルインターフェース.
    /// </summary>
    public interface IReceiveSuicaPocketService
    {
        /// <summary>
        /// 現在のIDm.
        /// </summary>
        string CurrentSuicaPocketIDm { get; }

        /// <summary>
        /// 現在のCID.
        /// </summary>
        string CurrentSuicaPocketCid { get; }

        /// <summary>
        /// 利用規約同意済みフラグ.
        /// </summary>
        bool IsAgreeTermsOfService { get; set; }

        /// <summary>
        /// 現在選択中のSUICAポケット受取情報のIndex.
        /// </summary>
        int SelectedSuicaPocketInfoIndex { get; }

        /// <summary>
        /// SUICA ポケット未受取情報リスト.
        /// </summary>
        IReadOnlyList<GetSuicaPocketInfoResponse.UnreceivedList> UnreceivedListItems { get; }

        /// <summary>
        /// SUICA ポケット受取済情報リスト.
        /// </summary>
        IReadOnlyList<GetSuicaPocketInfoResponse.ReceivedList> ReceivedListItems { get; }

        /// <summary>
        /// SUICA ポケット未受取有効期限切れ情報リスト.
        /// </summary>
        IReadOnlyList<GetSuicaPocketInfoResponse.ExpiredList> ExpiredListItems { get; }

        /// <summary>
        /// SUICAポケット受取結果.
        /// </summary>
        CheckSSSResultProcessResponse.SuicaPocketCompleteInfo CompleteInfo { get; }

        /// <summary>
        /// レジューム時のSUICAポケット受取結果.
        /// </summary>
        CheckSSSResultProcessResponse.SuicaPocketCompleteInfo SuicaPocketCompleteInfoWhenRecovered { get; set; }

        /// <summary>
        /// SUICA残額.
        /// </summary>
        int TransitBalance { get; }

        /// <summary>
        /// チャージ単価.
        /// </summary>
        int ChargePrice { get; }

        /// <summary>
        /// プロパティなどの変更通知オブザーバブル.
        /// </summary>
        IObservable<Unit> PropertyChangedObservable { get; }

        /// <summary>
        /// SUICAポケット受取情報の取得.
        /// </summary>
        /// <param name="idm">IDm.</param>
        /// <param name="cid">CID.</param>
        /// <returns>処理完了.</returns>
        Task<Unit> InitializeAsync(string idm, string cid);

        /// <summary>
        ///　SUICAポケット受取情報取得.
        /// </summary>
        /// <returns>処理完了.</returns>
        Task<Unit> GetSuicaPocketInfoAsync();

        /// <summary>
        /// 未受取情報リストのIndexの変更.
        /// </summary>
        /// <param name="index">Index.</param>
        void SetSelectedSuicaPocketInfoIndex(int index);

        /// <summary>
        /// SUICAポケット受取入力処理.
        /// </summary>
        /// <returns>処理完了.</returns>
        Task<Unit> RequestSuicaPocketReceiveAsync();

        /// <summary>
        /// 残額取得.
        /// </summary>
        /// <returns>処理完了.</returns>
        Task<Unit> ReloadTransitBalanceAsync();
    }
}
