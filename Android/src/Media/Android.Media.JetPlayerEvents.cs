/*
 * Wraps a JetPlayer so that each of its eight events can be consumed as an observable stream. The
 * wrapper holds only the player, and every property getter creates a new observable through
 * Observable.FromEvent, so two reads of the same property yield independent observables. A
 * subscription adds one handler to the player's event, and disposing the subscription removes that
 * handler. None of the streams ever completes by itself.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Media;

namespace Android.Media
{
    public class RxJetPlayerEvents
    {
        /// <summary>
        /// The player whose events are hooked. It is not checked for null when stored.
        /// </summary>
        readonly JetPlayer _data;

        public RxJetPlayerEvents(JetPlayer data)
        {
            _data = data;
        }

        public IObservable<EventArgs> Close
        {
            get
            {
                // Close is a plain EventHandler, so the stream carries the base EventArgs instance
                // the player raises, with the sender discarded.
                return Observable.FromEvent<EventHandler, EventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.Close += h,
                    h => _data.Close -= h
                );
            }
        }

        public IObservable<JetPlayer.JetEventEventArgs> JetEvent
        {
            get
            {
                // Observers are called synchronously from inside the player's event raise, because
                // no scheduler is passed to FromEvent.
                return Observable.FromEvent<EventHandler<JetPlayer.JetEventEventArgs>, JetPlayer.JetEventEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.JetEvent += h,
                    h => _data.JetEvent -= h
                );
            }
        }

        public IObservable<ErrorEventArgs> Error
        {
            get
            {
                // Errors reported by the player arrive as ordinary OnNext items, not as OnError,
                // so the stream stays open after one.
                return Observable.FromEvent<EventHandler<ErrorEventArgs>, ErrorEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.Error += h,
                    h => _data.Error -= h
                );
            }
        }

        public IObservable<JetPlayer.NumQueuedEventArgs> NumQueued
        {
            get
            {
                // Each raise of NumQueued becomes one item. Raises that happen before a
                // subscription exists are not replayed.
                return Observable.FromEvent<EventHandler<JetPlayer.NumQueuedEventArgs>, JetPlayer.NumQueuedEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.NumQueued += h,
                    h => _data.NumQueued -= h
                );
            }
        }

        public IObservable<JetPlayer.PauseEventEventArgs> PauseEvent
        {
            get
            {
                return Observable.FromEvent<EventHandler<JetPlayer.PauseEventEventArgs>, JetPlayer.PauseEventEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.PauseEvent += h,
                    h => _data.PauseEvent -= h
                );
            }
        }

        public IObservable<JetPlayer.QueueEventEventArgs> QueueEvent
        {
            get
            {
                return Observable.FromEvent<EventHandler<JetPlayer.QueueEventEventArgs>, JetPlayer.QueueEventEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.QueueEvent += h,
                    h => _data.QueueEvent -= h
                );
            }
        }

        public IObservable<JetPlayer.SetUserIdEventArgs> SetUserId
        {
            get
            {
                // SetUserId and UserIdSet are two separate events with their own argument types,
                // and each gets its own stream and handler.
                return Observable.FromEvent<EventHandler<JetPlayer.SetUserIdEventArgs>, JetPlayer.SetUserIdEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.SetUserId += h,
                    h => _data.SetUserId -= h
                );
            }
        }

        public IObservable<JetPlayer.UserIdSetEventArgs> UserIdSet
        {
            get
            {
                return Observable.FromEvent<EventHandler<JetPlayer.UserIdSetEventArgs>, JetPlayer.UserIdSetEventArgs>(
                    eventHandler => (sender, e) => eventHandler(e),
                    h => _data.UserIdSet += h,
                    h => _data.UserIdSet -= h
                );
            }
        }
    }
}
