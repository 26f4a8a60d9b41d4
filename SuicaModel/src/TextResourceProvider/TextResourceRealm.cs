/*
 * Realm table row for one text entry, keyed by the combined "screenId.id" string.
 */
using Realms;

namespace Suica.Model.TextResourceProvider
{
    public class TextResourceRealm : RealmObject
    {
        [PrimaryKey] public string Id { get; set; }

        public string Type { get; set; }

        public string Value { get; set; }
    }
}
