/*
 * Exposes an AudioTrack's marker, periodic-notification and routing-change events as observables,
 * built the same way as the AudioRecord wrapper. The constructor only keeps the track, and each
 * property getter returns a new FromEvent observable that hooks the event per subscription and
 * passes on only the event arguments.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Media;

namespace Android.Media
{
    public class RxAudioTrackEvents
    {
        /// <summary>
        /// Held as given with no null check, so a null track only fails when a subscription tries
        /// to add its handler.
        /// </summary>
        readonly AudioTrack _data;

        public RxAudioTrackEvents(AudioTrack data)
        {
            _data = data;
        }

        public IObservable<AudioTrack.MarkerReachedEventArgs> MarkerReached
        {
            get
            {
                return Observable.FromEvent<EventHandler<AudioTrack.MarkerReachedEventArgs>, AudioTrack.MarkerReachedEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.MarkerReached += h,
                    h => _data.MarkerReached -= h
                );
            }
        }

        public IObservable<AudioTrack.PeriodicNotificationEventArgs> PeriodicNotification
        {
            get
            {
                return Observable.FromEvent<EventHandler<AudioTrack.PeriodicNotificationEventArgs>, AudioTrack.PeriodicNotificationEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.PeriodicNotification += h,
                    h => _data.PeriodicNotification -= h
                );
            }
        }

        public IObservable<AudioRoutingOnRoutingChangedEventArgs> RoutingChanged
        {
            get
            {
                // RoutingChanged uses the same argument type as the AudioRecord wrapper's routing
                // stream.
                return Observable.FromEvent<EventHandler<AudioRoutingOnRoutingChangedEventArgs>, AudioRoutingOnRoutingChangedEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.RoutingChanged += h,
                    h => _data.RoutingChanged -= h
                );
            }
        }
    }
}
