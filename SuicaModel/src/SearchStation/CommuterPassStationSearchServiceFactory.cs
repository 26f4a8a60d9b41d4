/*
 * Builds a CommuterPassStationSearchService for a given ICommuterPassSearchable. Each service gets
 * the character converter and Realm access service that were injected into the factory once. Every
 * call returns a new service, and the factory holds no other state.
 */
using Suica.Model.Interfaces;
using Suica.Model.Utils;

namespace Suica.Model.SearchStation
{
    public class CommuterPassStationSearchServiceFactory : ICommuterPassStationSearchServiceFactory
    {
        private readonly IJapaneseCharacterConverter _japaneseCharacterConverter;
        private readonly IRealmAccessService _realmAccessService;
        public CommuterPassStationSearchServiceFactory(IJapaneseCharacterConverter japaneseCharacterConverter,
            IRealmAccessService realmAccessService)
        {
            _japaneseCharacterConverter = japaneseCharacterConverter;
            _realmAccessService = realmAccessService;
        }

        public ICommuterPassStationSearchService SearchCommuterPassStationServiceFactory(
            ICommuterPassSearchable searchable)
        {
            return new CommuterPassStationSearchService(searchable, _japaneseCharacterConverter, _realmAccessService);
        }
    }
}
