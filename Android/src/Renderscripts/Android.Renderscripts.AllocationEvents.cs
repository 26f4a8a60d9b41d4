/*
 * Adds an Events extension for a RenderScript Allocation whose wrapper turns BufferAvailable into
 * an observable. Subscribing adds the handler, and disposing the subscription removes it.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Renderscripts;

namespace Android.Renderscripts
{
    public static class EventExtensions
    {
        public static RxAllocationEvents Events(this Allocation item)
        {
            return new RxAllocationEvents(item);
        }
    }

    public class RxAllocationEvents
    {
        readonly Allocation _data;

        public RxAllocationEvents(Allocation data)
        {
            _data = data;
        }

        public IObservable<Allocation.BufferAvailableEventArgs> BufferAvailable
        {
            get
            {
                // No items appear for buffers that became available before the subscription was
                // made, because FromEvent does not replay.
                return Observable.FromEvent<EventHandler<Allocation.BufferAvailableEventArgs>, Allocation.BufferAvailableEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.BufferAvailable += h,
                    h => _data.BufferAvailable -= h
                );
            }
        }
    }
}
