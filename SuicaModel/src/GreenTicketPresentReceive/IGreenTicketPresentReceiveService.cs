/*
 * Covers receiving a green ticket present or a point exchange. The chosen type is exposed as an
 * observable, while the selected item and the departure and arrival station names are held in
 * ReplaySubjects. Fare info comes through an observable. The async calls take the card's idm and
 * cid and return a bool. Station search is inherited from IGreenStationSearchable.
 */
using MobileSuicaNGAPI.API.NAKHGR;
using Suica.Model.SearchStation;
using System;
using System.Threading.Tasks;

namespace Suica.Model.GreenTicketPresentReceive
{
    //緑の窓口ポイント交換・プレゼント受け取り
    public interface IGreenTicketPresentReceiveService : IGreenStationSearchable
    {
        /// <summary>
        /// 選択した条件（ポイント交換orプレゼント受け取り）
        /// </summary>
        IObservable<GreenTicketPresentType?> SelectedPresentType { get; }
        /// <summary>
        /// 選択されたプレゼント情報          
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<GetGreenTicketInfoResponse.PresentList> SelectedPresent { get; }
        /// <summary>
        /// 選択されたポイント交換情報          
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<GetGreenTicketInfoResponse.ExchangeList> SelectedPointExchange { get; }


        /// <summary>
        /// 緑の窓口ポイント・プレゼント発送条件情報
        /// GetGreenFareResponseを使っている
        /// </summary>
        IObservable<GetGreenFareResponse.GreenTicketInfo> GreenTicketFareInfo { get; }

        /// <summary>
        /// プレゼント発送元駅名
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<string> ReceiveTicketDeparture { get; }

        /// <summary>
        /// プレゼント発券駅名（発送先）
        /// </summary>
        System.Reactive.Subjects.ReplaySubject<string> RcceiveTicketArrival { get; }

        /// <summary>
        /// Each of these three calls takes idm and cid explicitly rather than reading a selected
        /// card from the service.
        /// </summary>
        Task<bool> GetGreenTicketFare(string idm, string cid);
        Task<bool> ReceivePresent(string idm, string cid);
        Task<bool> ReceivePointExchange(string idm, string cid);
    }
}
