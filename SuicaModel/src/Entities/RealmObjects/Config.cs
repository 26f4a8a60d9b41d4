using PropertyChanged;
using Realms;

namespace Suica.Model.Entities.RealmObjects
{
    /// <summary>
    /// for creation query of database
    /// </summary>
    [Preserve(AllMembers = true)]
    public class Config : RealmObject
    {
        /// <summary>
        /// for creation query of staiton number
        /// </summary>
        [DoNotNotify]
        [Preserve]
        public string KeyWord
        {
            // Managed objects read from the Realm store; unmanaged ones use the backing field, so
            // a value set before adding to a realm lives only in _KeyWord.
            get => IsManaged ? (string)GetValue(nameof(KeyWord)) : _KeyWord;
            set
            {
                // DoNotNotify stops Fody weaving its own notification, so the unmanaged branch
                // raises it by hand.
                if (IsManaged)
                {
                    //resolve query in real db
                    SetValue(nameof(KeyWord), value);
                }
                else
                {
                    //backing field
                    _KeyWord = value;

                    //notify listeners of the change
                    RaisePropertyChanged(nameof(KeyWord));
                }
            }
        }
        private string _KeyWord;

        /// <summary>
        /// additional function to create query of station name
        /// </summary>
        [DoNotNotify]
        [Preserve]
        public string Replace
        {
            // Same managed/unmanaged split as KeyWord; the name passed to GetValue and SetValue
            // must match the persisted property name.
            get => IsManaged ? (string)GetValue(nameof(Replace)) : _Replace;
            set
            {
                if (IsManaged)
                {
                    //resolve query in real db
                    SetValue(nameof(Replace), value);
                }
                else
                {
                    //backing field
                    _Replace = value;

                    //notify listeners of the change
                    RaisePropertyChanged(nameof(Replace));
                }
            }
        }
        private string _Replace;
    }
}
