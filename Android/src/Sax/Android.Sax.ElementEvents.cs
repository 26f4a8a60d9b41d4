/*
 * Exposes the start, end and end-text events of a SAX Element as observables. Each getter returns
 * a new FromEvent observable over the stored element. A subscription adds its handler to the event
 * and disposing it removes that handler, and only the event arguments are forwarded.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Sax;

namespace Android.Sax
{
    public static class EventExtensions
    {
        public static RxElementEvents Events(this Element item)
        {
            return new RxElementEvents(item);
        }
    }

    public class RxElementEvents
    {
        readonly Element _data;

        public RxElementEvents(Element data)
        {
            _data = data;
        }

        public IObservable<EventArgs> EndElement
        {
            get
            {
                // EndElement is a non-generic EventHandler, so its items are base EventArgs
                // instances.
                return Observable.FromEvent<EventHandler, EventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.EndElement += h,
                    h => _data.EndElement -= h
                );
            }
        }

        public IObservable<EndTextElementEventArgs> EndTextElement
        {
            get
            {
                return Observable.FromEvent<EventHandler<EndTextElementEventArgs>, EndTextElementEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.EndTextElement += h,
                    h => _data.EndTextElement -= h
                );
            }
        }

        public IObservable<StartElementEventArgs> StartElement
        {
            get
            {
                // Observers are called synchronously while StartElement is being raised, since no
                // scheduler is given.
                return Observable.FromEvent<EventHandler<StartElementEventArgs>, StartElementEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.StartElement += h,
                    h => _data.StartElement -= h
                );
            }
        }
    }
}
