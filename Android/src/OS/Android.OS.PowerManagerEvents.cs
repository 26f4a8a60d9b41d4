/*
 * Wraps a PowerManager so its ThermalStatus event can be observed. The getter returns a new
 * FromEvent observable that attaches a handler when subscribed, detaches it when the subscription
 * is disposed, and emits each ThermalStatusChangedEventArgs without the sender.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.OS;

namespace Android.OS
{
    public class RxPowerManagerEvents
    {
        readonly PowerManager _data;

        public RxPowerManagerEvents(PowerManager data)
        {
            _data = data;
        }

        public IObservable<PowerManager.ThermalStatusChangedEventArgs> ThermalStatus
        {
            get
            {
                return Observable.FromEvent<EventHandler<PowerManager.ThermalStatusChangedEventArgs>, PowerManager.ThermalStatusChangedEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.ThermalStatus += h,
                    h => _data.ThermalStatus -= h
                );
            }
        }
    }
}
