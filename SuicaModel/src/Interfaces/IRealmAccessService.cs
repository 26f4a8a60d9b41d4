/*
 * Exposes the Realm configuration and a way to get a Realm instance.
 */
using Realms;

namespace Suica.Model.Interfaces
{
    public interface IRealmAccessService
    {
        RealmConfiguration RealmConfiguration { get; }
        Realm GetInstance();
    }
}
