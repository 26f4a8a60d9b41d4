/*
 * Builds GreenTicketStationSearchService instances. The converter and Realm access service are
 * injected into the factory once. Each SearchGreenTicketServiceFactory call pairs them with the
 * IGreenStationSearchable it is given and returns a new service that reads and writes that
 * searchable's station subjects.
 */
using MFCCommonLibrary;
using Realms;
using Suica.Model.Interfaces;
using Suica.Model.Utils;

namespace Suica.Model.SearchStation
{
    public class GreenStationSearchServiceFactory : IGreenStationSearchServiceFactory
    {
        private readonly IJapaneseCharacterConverter _japaneseCharacterConverter;
        private readonly IRealmAccessService _realmAccessService;
        public GreenStationSearchServiceFactory(IJapaneseCharacterConverter japaneseCharacterConverter,
            IRealmAccessService realmAccessService)
        {
            _japaneseCharacterConverter = japaneseCharacterConverter;
            _realmAccessService = realmAccessService;
        }

        public IGreenTicketStationSearchService SearchGreenTicketServiceFactory(
            IGreenStationSearchable searchable)
        {
            return new GreenTicketStationSearchService(searchable, _japaneseCharacterConverter, _realmAccessService);
        }
    }
}
