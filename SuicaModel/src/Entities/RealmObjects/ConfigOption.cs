using PropertyChanged;
using Realms;

namespace Suica.Model.Entities.RealmObjects
{
    /// <summary>
    /// ConfigOption for creation query of database
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ConfigOption : RealmObject
    {
        /// <summary>
        /// max pattern of search result must not less than iFeliCa search result.
        /// </summary>
        [DoNotNotify]
        [Preserve]
        public int MaxPattern
        {
            // An unmanaged object returns the backing field, which is 0 until set; a managed one
            // reads the stored int.
            get => IsManaged ? (int)GetValue(nameof(MaxPattern)) : _MaxPattern;
            set
            {
                // Writes to a managed object go to the Realm store and need an open write
                // transaction.
                if (IsManaged)
                {
                    //resolve query in real db
                    SetValue(nameof(MaxPattern), value);
                }
                else
                {
                    //backing field
                    _MaxPattern = value;

                    //notify listeners of the change
                    RaisePropertyChanged(nameof(MaxPattern));
                }
            }
        }
        private int _MaxPattern;
    }
}
