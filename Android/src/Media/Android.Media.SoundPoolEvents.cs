/*
 * Provides an observable over a SoundPool's LoadComplete event. The getter builds a new FromEvent
 * observable that attaches a handler per subscription, detaches it on dispose, and emits one item
 * per raised load completion with the sender dropped.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Media;

namespace Android.Media
{
    public class RxSoundPoolEvents
    {
        readonly SoundPool _data;

        public RxSoundPoolEvents(SoundPool data)
        {
            _data = data;
        }

        public IObservable<SoundPool.LoadCompleteEventArgs> LoadComplete
        {
            get
            {
                return Observable.FromEvent<EventHandler<SoundPool.LoadCompleteEventArgs>, SoundPool.LoadCompleteEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.LoadComplete += h,
                    h => _data.LoadComplete -= h
                );
            }
        }
    }
}
