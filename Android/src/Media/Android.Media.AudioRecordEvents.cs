/*
 * Turns the callback events of Android media objects into Rx observable streams. Each Events
 * extension method wraps the given object in a new wrapper that only stores it. Nothing is
 * attached to the object until someone subscribes to one of the wrapper's properties. Each
 * property getter builds a fresh observable with Observable.FromEvent: subscribing adds a handler
 * to the underlying event, and disposing the subscription removes it. The sender is dropped, so
 * only the event arguments reach observers.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Media;

namespace Android.Media
{
    /// <summary>
    /// Several namespaces here each declare their own EventExtensions class, so which Events
    /// overloads are in scope depends on which namespaces the caller imports.
    /// </summary>
    public static class EventExtensions
    {
        public static RxAudioRecordEvents Events(this AudioRecord item)
        {
            return new RxAudioRecordEvents(item);
        }

        public static RxAudioTrackEvents Events(this AudioTrack item)
        {
            return new RxAudioTrackEvents(item);
        }

        public static RxJetPlayerEvents Events(this JetPlayer item)
        {
            return new RxJetPlayerEvents(item);
        }

        public static RxMediaDrmEvents Events(this MediaDrm item)
        {
            return new RxMediaDrmEvents(item);
        }

        public static RxMediaPlayerEvents Events(this MediaPlayer item)
        {
            return new RxMediaPlayerEvents(item);
        }

        public static RxMediaRecorderEvents Events(this MediaRecorder item)
        {
            return new RxMediaRecorderEvents(item);
        }

        /// <summary>
        /// The false argument makes any use of this overload a compiler warning rather than an
        /// error, matching the obsolete wrapper it returns.
        /// </summary>
        [Obsolete("This class is obsoleted in this android platform", false)]
        public static RxRemoteControlClientEvents Events(this RemoteControlClient item)
        {
            return new RxRemoteControlClientEvents(item);
        }

        public static RxSoundPoolEvents Events(this SoundPool item)
        {
            return new RxSoundPoolEvents(item);
        }
    }

    public class RxAudioRecordEvents
    {
        /// <summary>
        /// The recorder every stream hooks into. It is stored as given with no null check, so a
        /// null recorder is only noticed when a subscription tries to add its handler.
        /// </summary>
        readonly AudioRecord _data;

        public RxAudioRecordEvents(AudioRecord data)
        {
            _data = data;
        }

        public IObservable<AudioRecord.MarkerReachedEventArgs> MarkerReached
        {
            get
            {
                // The first lambda adapts the Rx callback into an EventHandler that ignores sender
                // and forwards e. The other two lambdas attach that handler on each subscribe and
                // detach it on dispose.
                return Observable.FromEvent<EventHandler<AudioRecord.MarkerReachedEventArgs>, AudioRecord.MarkerReachedEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.MarkerReached += h,
                    h => _data.MarkerReached -= h
                );
            }
        }

        public IObservable<AudioRecord.PeriodicNotificationEventArgs> PeriodicNotification
        {
            get
            {
                return Observable.FromEvent<EventHandler<AudioRecord.PeriodicNotificationEventArgs>, AudioRecord.PeriodicNotificationEventArgs>(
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
                return Observable.FromEvent<EventHandler<AudioRoutingOnRoutingChangedEventArgs>, AudioRoutingOnRoutingChangedEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.RoutingChanged += h,
                    h => _data.RoutingChanged -= h
                );
            }
        }
    }
}
