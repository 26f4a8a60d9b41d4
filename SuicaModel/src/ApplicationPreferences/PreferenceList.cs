/*
 * A List<T> that passes itself to Parent.SetPreferenceList under Key after each Add, AddRange,
 * Remove or RemoveAt, unless Parent is null.
 */
using System.Collections.Generic;

namespace Suica.Model.ApplicationPreferences 
{
    // PreferenceList は Preferences の汎用リストです
    public class PreferenceList<T> : List<T>
    {
        public IPreferencesManager Parent;

        public string Key;

        /// <summary>
        /// These hide rather than override List&lt;T&gt; members, so calls through a List&lt;T&gt;
        /// or IList&lt;T&gt; reference skip the write-back.
        /// </summary>
        public new void Add(T item)
        {
            base.Add(item);
            Parent?.SetPreferenceList(Key, this);
        }

        public new void AddRange(IEnumerable<T> items)
        {
            base.AddRange(items);
            Parent?.SetPreferenceList(Key, this);
        }

        public new void Remove(T item)
        {
            base.Remove(item);
            Parent?.SetPreferenceList(Key, this);
        }

        public new void RemoveAt(int index)
        {
            base.RemoveAt(index);
            Parent?.SetPreferenceList(Key, this);
        }
    }
}
