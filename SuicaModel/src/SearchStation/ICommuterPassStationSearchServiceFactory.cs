/*
 * Creates a station-search service bound to a supplied ICommuterPassSearchable state holder.
 */
namespace Suica.Model.SearchStation
{
    public interface ICommuterPassStationSearchServiceFactory
    {
        ICommuterPassStationSearchService SearchCommuterPassStationServiceFactory(ICommuterPassSearchable searchable);
    }
}
