/*
 * Declares green-ticket station search over typed input, with lookup of a station by name.
 */
using System.Reactive;
using System.Reactive.Subjects;

namespace Suica.Model.SearchStation
{
    public interface IGreenTicketStationSearchService
    {
        ReplaySubject<string> InputtingStationName { get; }

        /// <summary>
        /// Greenきっぷ検索結果
        /// </summary>
        /// <returns></returns>
        IObservable<IEnumerable<ISearchStationEntity>> SearchGreenResultObservable();
    
        /// <summary>
        /// Returns Task&lt;Unit&gt;, so callers await it and get no value back.
        /// </summary>
        Task<Unit> DeleteInputStationName();
        /// <summary>
        /// Returns the concrete SearchStationEntityStandAlone type rather than the interface.
        /// </summary>
        SearchStationEntityStandAlone GetEntityByStationName(string StationName);
    }
}
