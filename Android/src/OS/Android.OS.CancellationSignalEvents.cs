/*
 * Supplies Events extensions for CancellationSignal and PowerManager in the Android.OS namespace.
 * The CancellationSignal wrapper turns CancelEvent into an observable in which each subscription
 * adds a handler and removes it on dispose.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.OS;

namespace Android.OS
{
    public static class EventExtensions
    {
        public static RxCancellationSignalEvents Events(this CancellationSignal item)
        {
            return new RxCancellationSignalEvents(item);
        }

        public static RxPowerManagerEvents Events(this PowerManager item)
        {
            return new RxPowerManagerEvents(item);
        }
    }

    public class RxCancellationSignalEvents
    {
        readonly CancellationSignal _data;

        public RxCancellationSignalEvents(CancellationSignal data)
        {
            _data = data;
        }

        public IObservable<EventArgs> CancelEvent
        {
            get
            {
                // A cancellation raised before subscribing is not replayed; only later raises
                // produce items.
                return Observable.FromEvent<EventHandler, EventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.CancelEvent += h,
                    h => _data.CancelEvent -= h
                );
            }
        }
    }
}
