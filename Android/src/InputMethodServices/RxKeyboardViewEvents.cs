/*
 * Turns the KeyboardView's events into IObservable streams. Key, Press, Release and Text carry
 * their typed event args, while the four swipe events use the plain EventHandler and deliver bare
 * EventArgs. The wrapper derives from RxViewEvents and passes the same view to the base, so the
 * base's streams are available on the same object. Each property getter builds a new observable
 * that attaches its handler when subscribed and detaches it when the subscription is disposed.
 */
using System;
using System.Reactive.Linq;
using Android.Views;
using Android.InputMethodServices;
namespace Android.InputMethodServices {
	public static class EventExtensions
	{
		/// <summary>
		/// Obsolete like the wrapper it returns, so callers get a compiler warning here as well.
		/// </summary>
		[Obsolete ("This class is obsoleted in this android platform")]
        public static RxKeyboardViewEvents Events(this KeyboardView item)
        {
            return new RxKeyboardViewEvents(item);
        }
	}
    [Obsolete ("This class is obsoleted in this android platform")]
    public class RxKeyboardViewEvents : RxViewEvents
    {
	    /// <summary>
	    /// Kept as a KeyboardView rather than a general view, so that the keyboard-specific events
	    /// below can be reached.
	    /// </summary>
	    private readonly KeyboardView _data;
		public RxKeyboardViewEvents (KeyboardView data) : base (data){
		    this._data = data;

		}

		/// <summary>
		/// Observers receive only the KeyEventArgs, because the conversion lambda discards the
		/// sender that the event passes.
		/// </summary>
		public IObservable<KeyboardView.KeyEventArgs> Key  {
		    get {
		        return Observable.FromEvent<EventHandler<KeyboardView.KeyEventArgs>, KeyboardView.KeyEventArgs> (
		        eventHandler => (object sender, KeyboardView.KeyEventArgs e) => eventHandler (e),
		        x => _data.Key += x,
		        x => _data.Key -= x);
		    }
		}

		/// <summary>
		/// Follows the same attach-on-subscribe, detach-on-dispose pattern as Key.
		/// </summary>
		public IObservable<KeyboardView.PressEventArgs> Press  {
		    get {
		        return Observable.FromEvent<EventHandler<KeyboardView.PressEventArgs>, KeyboardView.PressEventArgs> (
		        eventHandler => (object sender, KeyboardView.PressEventArgs e) => eventHandler (e),
		        x => _data.Press += x,
		        x => _data.Press -= x);
		    }
		}

		public IObservable<KeyboardView.ReleaseEventArgs> Release  {
		    get {
		        return Observable.FromEvent<EventHandler<KeyboardView.ReleaseEventArgs>, KeyboardView.ReleaseEventArgs> (
		        eventHandler => (object sender, KeyboardView.ReleaseEventArgs e) => eventHandler (e),
		        x => _data.Release += x,
		        x => _data.Release -= x);
		    }
		}

		/// <summary>
		/// Uses the non-generic pairing of EventHandler with EventArgs, because the swipe events
		/// are plain EventHandler events. Observers learn that a swipe happened but get no typed
		/// data with it.
		/// </summary>
		public IObservable<EventArgs> SwipeDownEvent  {
		    get {
		        return Observable.FromEvent<EventHandler, EventArgs> (
		        eventHandler => (object sender, EventArgs e) => eventHandler (e),
		        x => _data.SwipeDownEvent += x,
		        x => _data.SwipeDownEvent -= x);
		    }
		}

		/// <summary>
		/// Has the same shape as SwipeDownEvent.
		/// </summary>
		public IObservable<EventArgs> SwipeLeftEvent  {
		    get {
		        return Observable.FromEvent<EventHandler, EventArgs> (
		        eventHandler => (object sender, EventArgs e) => eventHandler (e),
		        x => _data.SwipeLeftEvent += x,
		        x => _data.SwipeLeftEvent -= x);
		    }
		}

		public IObservable<EventArgs> SwipeRightEvent  {
		    get {
		        return Observable.FromEvent<EventHandler, EventArgs> (
		        eventHandler => (object sender, EventArgs e) => eventHandler (e),
		        x => _data.SwipeRightEvent += x,
		        x => _data.SwipeRightEvent -= x);
		    }
		}

		public IObservable<EventArgs> SwipeUpEvent  {
		    get {
		        return Observable.FromEvent<EventHandler, EventArgs> (
		        eventHandler => (object sender, EventArgs e) => eventHandler (e),
		        x => _data.SwipeUpEvent += x,
		        x => _data.SwipeUpEvent -= x);
		    }
		}

		/// <summary>
		/// Like the other streams here, its handler stays attached only while a subscription is
		/// alive.
		/// </summary>
		public IObservable<KeyboardView.TextEventArgs> Text  {
		    get {
		        return Observable.FromEvent<EventHandler<KeyboardView.TextEventArgs>, KeyboardView.TextEventArgs> (
		        eventHandler => (object sender, KeyboardView.TextEventArgs e) => eventHandler (e),
		        x => _data.Text += x,
		        x => _data.Text -= x);
		    }
		}
    }

}
