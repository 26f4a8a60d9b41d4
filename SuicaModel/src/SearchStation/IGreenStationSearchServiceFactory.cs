/*
 * Builds a green-ticket station search service for a supplied IGreenStationSearchable.
 */
namespace Suica.Model.SearchStation
{
    public interface IGreenStationSearchServiceFactory
    {
        IGreenTicketStationSearchService SearchGreenTicketServiceFactory(IGreenStationSearchable searchable);
    }
}
