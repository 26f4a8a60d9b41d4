/*
 * Exposes a MediaRecorder's Error and Info events as observables. Each getter returns a new
 * FromEvent observable that adds a handler on subscribe, removes it on dispose, and forwards only
 * the event arguments.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Media;

namespace Android.Media
{
    public class RxMediaRecorderEvents
    {
        readonly MediaRecorder _data;

        public RxMediaRecorderEvents(MediaRecorder data)
        {
            _data = data;
        }

        public IObservable<MediaRecorder.ErrorEventArgs> Error
        {
            get
            {
                // Recorder errors come out as OnNext items, so the stream does not end on them and
                // the subscription must still be disposed.
                return Observable.FromEvent<EventHandler<MediaRecorder.ErrorEventArgs>, MediaRecorder.ErrorEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.Error += h,
                    h => _data.Error -= h
                );
            }
        }

        public IObservable<MediaRecorder.InfoEventArgs> Info
        {
            get
            {
                return Observable.FromEvent<EventHandler<MediaRecorder.InfoEventArgs>, MediaRecorder.InfoEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.Info += h,
                    h => _data.Info -= h
                );
            }
        }
    }
}
