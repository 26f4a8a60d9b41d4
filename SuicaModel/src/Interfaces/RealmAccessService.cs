using Realms;

namespace Suica.Model.Interfaces
{
    /// <summary>The app's one database (text resources, notices, stations), in a file the start gives.</summary>
    public class RealmAccessService : IRealmAccessService
    {
        public RealmAccessService(string databasePath)
        {
            RealmConfiguration = new RealmConfiguration(databasePath);
        }

        public RealmConfiguration RealmConfiguration { get; }

        public Realm GetInstance() => Realm.GetInstance(RealmConfiguration);
    }
}
