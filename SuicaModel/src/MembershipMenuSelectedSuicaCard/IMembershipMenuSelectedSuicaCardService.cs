/*
 * Holds the displayed Suica's CID and IDm in ReplaySubjects, exposes card info as an observable,
 * and updates the card face selection for a given idm, cid and campaign code.
 */
using MobileSuicaNGAPI.API.NAIQCI;
using System;
using System.Threading.Tasks;

namespace Suica.Model.MembershipMenuSelectedSuicaCard
{
    /// <summary>
    /// ポイント残高等を取得するサービス
    /// </summary>
    public interface IMembershipMenuSelectedSuicaCardService
    {
        /// <summary>
        /// 表示しているSuicaのCID
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<string> SelectedSuicaCid { get; }

        /// <summary>
        /// 表示しているSuicaのIDm
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<string> SelectedSuicaIDm { get; }

        /// <summary>
        /// Suicaカードリストに追加されているSuicaのCIDとIDm
        /// </summary>
        IObservable<GetSuicaCardInfoResponse.Card> SuicaCardInfo { get; }


        /// <summary>
        /// Returns a plain Task with no data, so anything it yields must reach callers through the
        /// service's members.
        /// </summary>
        Task GetSuicaCardInfoAsync();


        /// <summary>
        /// カード顔情報選択済み情報を更新します。
        /// </summary>
        public Task UpdateCradFaceSelectInfo(string idm, string cid, string campainCode);



    }
}
