/*
 * Turns the playback-position, playback-state and transport-control events of a
 * RemoteControlClient into observable streams. Each getter creates a new FromEvent observable over
 * the stored client. A subscription hooks its handler onto the event and disposal unhooks it, and
 * only the event arguments are passed on.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Media;

namespace Android.Media
{
    /// <summary>
    /// Marked obsolete with false, so code that uses this wrapper builds with a warning instead of
    /// failing.
    /// </summary>
    [Obsolete("This class is obsoleted in this android platform", false)]
    public class RxRemoteControlClientEvents
    {
        /// <summary>
        /// The client instance the events are hooked on.
        /// </summary>
        readonly RemoteControlClient _data;

        public RxRemoteControlClientEvents(RemoteControlClient data)
        {
            _data = data;
        }

        public IObservable<RemoteControlClient.PlaybackPositionRemoteEventArgs> PlaybackPosition
        {
            get
            {
                // Reading the property attaches nothing; the handler is added only when the
                // returned observable is subscribed.
                return Observable.FromEvent<EventHandler<RemoteControlClient.PlaybackPositionRemoteEventArgs>, RemoteControlClient.PlaybackPositionRemoteEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.PlaybackPosition += h,
                    h => _data.PlaybackPosition -= h
                );
            }
        }

        public IObservable<RemoteControlClient.PlaybackStateRemoteEventArgs> PlaybackState
        {
            get
            {
                return Observable.FromEvent<EventHandler<RemoteControlClient.PlaybackStateRemoteEventArgs>, RemoteControlClient.PlaybackStateRemoteEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.PlaybackState += h,
                    h => _data.PlaybackState -= h
                );
            }
        }

        public IObservable<RemoteControlClient.TransportControlsRemoteEventArgs> TransportControls
        {
            get
            {
                // Transport-control raises before a subscription exists are lost, because nothing
                // is buffered or replayed.
                return Observable.FromEvent<EventHandler<RemoteControlClient.TransportControlsRemoteEventArgs>, RemoteControlClient.TransportControlsRemoteEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.TransportControls += h,
                    h => _data.TransportControls -= h
                );
            }
        }
    }
}
