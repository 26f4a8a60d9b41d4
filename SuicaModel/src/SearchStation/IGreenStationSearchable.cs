/*
 * State holder for green-ticket station search. Departure and arrival are BehaviorSubjects, so
 * each always has a current value, which may be null.
 */
using Suica.Model.CommuterPassPurchase;
using Suica.Model.Interfaces;
using System.Reactive.Subjects;

namespace Suica.Model.SearchStation
{
    public interface IGreenStationSearchable
    {
        ReplaySubject<SearchStationSide> SearchStationSide { get; }
        BehaviorSubject<ISearchStationEntity> SearchingDepartureStationEntity { get; }
        BehaviorSubject<ISearchStationEntity> SearchingArrivalStationEntity { get; }
    }
}
