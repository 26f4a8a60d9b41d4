/*
 * Adapts a MediaPlayer's ten events into observable streams that can be composed with Rx
 * operators. The wrapper keeps only the player reference, and each property getter returns a new
 * FromEvent observable. The event handler is added when a subscription starts and removed when it
 * is disposed, so a subscription that is never disposed keeps its handler attached to the player.
 * Only the event arguments are forwarded, never the sender. Errors from the player come through as
 * normal items rather than ending a stream.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Media;

namespace Android.Media
{
    public class RxMediaPlayerEvents
    {
        /// <summary>
        /// The player whose events every stream hooks. It is stored without a null check.
        /// </summary>
        readonly MediaPlayer _data;

        public RxMediaPlayerEvents(MediaPlayer data)
        {
            _data = data;
        }

        public IObservable<EventArgs> BufferingUpdate
        {
            get
            {
                // The stream's element type is the base EventArgs while the handler type is
                // BufferingUpdateEventArgs. The e value therefore converts implicitly when
                // forwarded, and subscribers receive it typed as EventArgs, so reading its
                // buffering fields needs a cast.
                return Observable.FromEvent<EventHandler<MediaPlayer.BufferingUpdateEventArgs>, EventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.BufferingUpdate += h,
                    h => _data.BufferingUpdate -= h
                );
            }
        }

        public IObservable<MediaPlayer.CompletionEventArgs> Completion
        {
            get
            {
                // To react to a single end of playback, combine this with Take(1) or dispose the
                // subscription; otherwise the handler stays attached for later completions.
                return Observable.FromEvent<EventHandler<MediaPlayer.CompletionEventArgs>, MediaPlayer.CompletionEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.Completion += h,
                    h => _data.Completion -= h
                );
            }
        }

        public IObservable<MediaPlayer.ErrorEventArgs> Error
        {
            get
            {
                return Observable.FromEvent<EventHandler<MediaPlayer.ErrorEventArgs>, MediaPlayer.ErrorEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.Error += h,
                    h => _data.Error -= h
                );
            }
        }

        public IObservable<MediaPlayer.InfoEventArgs> Info
        {
            get
            {
                // Each raise of Info yields one item; repeated reports are not merged or filtered.
                return Observable.FromEvent<EventHandler<MediaPlayer.InfoEventArgs>, MediaPlayer.InfoEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.Info += h,
                    h => _data.Info -= h
                );
            }
        }

        public IObservable<MediaPlayer.MediaTimeDiscontinuityEventArgs> MediaTimeDiscontinuity
        {
            get
            {
                return Observable.FromEvent<EventHandler<MediaPlayer.MediaTimeDiscontinuityEventArgs>, MediaPlayer.MediaTimeDiscontinuityEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.MediaTimeDiscontinuity += h,
                    h => _data.MediaTimeDiscontinuity -= h
                );
            }
        }

        public IObservable<MediaPlayer.PreparedEventArgs> Prepared
        {
            get
            {
                // Subscribe before starting preparation, because FromEvent does not replay events
                // raised before the handler is added.
                return Observable.FromEvent<EventHandler<MediaPlayer.PreparedEventArgs>, MediaPlayer.PreparedEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.Prepared += h,
                    h => _data.Prepared -= h
                );
            }
        }

        public IObservable<EventArgs> SeekComplete
        {
            get
            {
                // As with BufferingUpdate, the raised SeekCompleteEventArgs reaches observers
                // typed as plain EventArgs.
                return Observable.FromEvent<EventHandler<MediaPlayer.SeekCompleteEventArgs>, EventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.SeekComplete += h,
                    h => _data.SeekComplete -= h
                );
            }
        }

        public IObservable<MediaPlayer.SubtitleDataEventArgs> SubtitleData
        {
            get
            {
                return Observable.FromEvent<EventHandler<MediaPlayer.SubtitleDataEventArgs>, MediaPlayer.SubtitleDataEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.SubtitleData += h,
                    h => _data.SubtitleData -= h
                );
            }
        }

        public IObservable<MediaPlayer.TimedMetaDataAvailableEventArgs> TimedMetaDataAvailable
        {
            get
            {
                return Observable.FromEvent<EventHandler<MediaPlayer.TimedMetaDataAvailableEventArgs>, MediaPlayer.TimedMetaDataAvailableEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.TimedMetaDataAvailable += h,
                    h => _data.TimedMetaDataAvailable -= h
                );
            }
        }

        public IObservable<VideoSizeChangedEventArgs> VideoSizeChanged
        {
            get
            {
                // VideoSizeChangedEventArgs is used unqualified, unlike the MediaPlayer-nested
                // argument types above.
                return Observable.FromEvent<EventHandler<VideoSizeChangedEventArgs>, VideoSizeChangedEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.VideoSizeChanged += h,
                    h => _data.VideoSizeChanged -= h
                );
            }
        }
    }
}
