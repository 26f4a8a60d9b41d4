/*
 * Manages favourite green sections: registering and deleting them, loading green ticket info with
 * its exchange and present lists, and checking the green ticket condition. Station search is
 * inherited from IGreenStationSearchable. The lists are read-only to callers.
 * NotifyDataSetChangedStream carries a bare Unit signal.
 */
using MobileSuicaNGAPI.API.NAKHGR;
using Suica.Model.SearchStation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Threading.Tasks;

namespace Suica.Model.GreenTicket
{
    /// <summary>
    /// よくみる区間管理
    /// </summary>
    public interface IFavoriteGreenSectionManager : IGreenStationSearchable
    {
        IObservable<bool> IsGreenSectionInputValid { get; }
        IObservable<string> CurrentSuicaCardIdm { get; }
        IObservable<string> CurrentSuicaCardCid { get; }

        System.Reactive.Subjects.ReplaySubject<string> RegisterFavoriteDeparture { get; }
        System.Reactive.Subjects.ReplaySubject<string> RegisterFavoriteArrival { get; }
        /// <summary>
        /// A BehaviorSubject always holds a current value, so every new subscriber receives one
        /// notification as soon as it subscribes.
        /// </summary>
        System.Reactive.Subjects.BehaviorSubject<Unit> NotifyDataSetChangedStream { get; }

        void Initialize();
        Task<MobileSuicaNGAPI.API.NAKHGR.GetGreenTicketInfoResponse> GetGreenTicketInfoAsync();

        Task<CheckGreenConditionResponse> GetGreenTicketConditionObservable();

        GetGreenTicketInfoResponse.HistoryList LastHistory { get; }

        /// <summary>
        /// よくみる区間のリスト
        /// </summary>
        ReadOnlyObservableCollection<Section> FavoriteSectionLists { get; }


        ReadOnlyObservableCollection<GetGreenTicketInfoResponse.ExchangeList> ExchangeLists { get; }

        ReadOnlyObservableCollection<GetGreenTicketInfoResponse.PresentList> PresentLists { get; }

        Task<RegistFavoriteSectionResponse> RegisterFavoriteSectionAsync(string departureStation, string arrivalStation);

        /// <summary>
        /// Takes a list, so several sections can be deleted in one call, and returns a single bool
        /// for the whole call.
        /// </summary>
        Task<bool> DeleteFavoriteSectionAsync(List<DeleteFavoriteSectionRequest.FavoriteSection> favoriteSections);
    }
}
