/*
 * Holds the station-search state that a commuter-pass flow shares: the side being searched, the
 * pass type, and the departure, arrival and via stations.
 */
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Interfaces;
using System.Collections.ObjectModel;
using System.Reactive.Subjects;

namespace Suica.Model.SearchStation
{
    public interface ICommuterPassSearchable
    {
        ReplaySubject<SearchStationSide> SearchStationSide { get; }
        ReplaySubject<PassType?> CommuterPassType { get; }
        ReplaySubject<ISearchStationEntity> SearchingDepartureStationEntity { get; }
        ReplaySubject<ISearchStationEntity> SearchingArivalStationEntity { get; }
        /// <summary>
        /// Via stations are an ObservableCollection rather than a subject, so several can be held
        /// in order.
        /// </summary>
        ObservableCollection<ISearchStationEntity> SearchingViaStationEntities { get; }

    }
}
