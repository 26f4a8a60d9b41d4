/*
 * Declares commuter-pass station search. Typed text goes into InputtingStationName, and each
 * search method returns an observable of matching entities for one role: departure, arrival or
 * via, or a green-pass end.
 */
using Suica.Model.Utils;
using System.Reactive.Subjects;

namespace Suica.Model.SearchStation
{
    public interface ICommuterPassStationSearchService
    {
        ReplaySubject<string> InputtingStationName { get; }
        /// <summary>
        /// A plain settable string rather than a subject, so changes to it raise no notification.
        /// </summary>
        string CurrentStationKey { get; set; }

        IObservable<IEnumerable<ISearchStationEntity>> SearchPassDepartureResultObservable();

        IObservable<IEnumerable<ISearchStationEntity>> SearchPassArrivalResultObservable();

        IObservable<IEnumerable<ISearchStationEntity>> SearchPassViaResultObservable();

        IObservable<IEnumerable<ISearchStationEntity>> SearchGreenPassDepartureResultObservable();

        IObservable<IEnumerable<ISearchStationEntity>> SearchGreenPassArrivalResultObservable();

        /// <summary>
        /// Synchronous and returns nothing.
        /// </summary>
        void DeleteInputStationName();
    }
}
