/*
 * Gives an obsolete Preference an Events extension whose wrapper exposes the PreferenceChange and
 * PreferenceClick events as observables. Each is built anew per property read with FromEvent, so a
 * handler lives only as long as its subscription.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Preferences;

namespace Android.Preferences
{
    public static class EventExtensions
    {
        /// <summary>
        /// Both the extension and the wrapper carry a warning-level Obsolete attribute, so callers
        /// see a warning, not a build error.
        /// </summary>
        [Obsolete("This class is obsoleted in this android platform", false)]
        public static RxPreferenceEvents Events(this Preference item)
        {
            return new RxPreferenceEvents(item);
        }
    }

    [Obsolete("This class is obsoleted in this android platform", false)]
    public class RxPreferenceEvents
    {
        readonly Preference _data;

        public RxPreferenceEvents(Preference data)
        {
            _data = data;
        }

        public IObservable<Preference.PreferenceChangeEventArgs> PreferenceChange
        {
            get
            {
                // The sender is dropped, so an observer that needs the preference has to keep its
                // own reference to it.
                return Observable.FromEvent<EventHandler<Preference.PreferenceChangeEventArgs>, Preference.PreferenceChangeEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.PreferenceChange += h,
                    h => _data.PreferenceChange -= h
                );
            }
        }

        public IObservable<Preference.PreferenceClickEventArgs> PreferenceClick
        {
            get
            {
                return Observable.FromEvent<EventHandler<Preference.PreferenceClickEventArgs>, Preference.PreferenceClickEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.PreferenceClick += h,
                    h => _data.PreferenceClick -= h
                );
            }
        }
    }
}
