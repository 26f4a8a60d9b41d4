/*
 * Adds an Events extension for ConnectivityManager whose wrapper exposes DefaultNetworkActive as
 * an observable. Subscribing adds a handler to that event, and disposing the subscription removes
 * it.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Net;

namespace Android.Net
{
    public static class EventExtensions
    {
        public static RxConnectivityManagerEvents Events(this ConnectivityManager item)
        {
            return new RxConnectivityManagerEvents(item);
        }
    }

    public class RxConnectivityManagerEvents
    {
        readonly ConnectivityManager _data;

        public RxConnectivityManagerEvents(ConnectivityManager data)
        {
            _data = data;
        }

        public IObservable<EventArgs> DefaultNetworkActive
        {
            get
            {
                // The event uses a non-generic EventHandler, so each item is the base EventArgs
                // that was raised, with the sender discarded.
                return Observable.FromEvent<EventHandler, EventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.DefaultNetworkActive += h,
                    h => _data.DefaultNetworkActive -= h
                );
            }
        }
    }
}
