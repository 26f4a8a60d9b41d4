/*
 * Adds an Events() extension to MediaSessionManager and defines a wrapper that turns the manager's
 * Session2TokensChanged event into an IObservable stream of its event args.
 */
using System;
using System.Reactive.Linq;
using Android.Media.Session;
namespace Android.Media.Session {
	public static class EventExtensions
	{
        public static RxMediaSessionManagerEvents Events(this MediaSessionManager item)
        {
            return new RxMediaSessionManagerEvents(item);
        }
	}

		
    public class RxMediaSessionManagerEvents
    {
	    private readonly MediaSessionManager _data;
		public RxMediaSessionManagerEvents (MediaSessionManager data){
		    this._data = data;

		}

		


		/// <summary>
		/// Each read returns a new observable, and nothing is attached to the manager until it is
		/// subscribed. Disposing the subscription removes the handler, and the sender is discarded.
		/// </summary>
		public IObservable<MediaSessionManager.Session2TokensChangedEventArgs> Session2TokensChanged  {
		    get {
		        return Observable.FromEvent<EventHandler<MediaSessionManager.Session2TokensChangedEventArgs>, MediaSessionManager.Session2TokensChangedEventArgs> (
		        eventHandler => (object sender, MediaSessionManager.Session2TokensChangedEventArgs e) => eventHandler (e),
		        x => _data.Session2TokensChanged += x,
		        x => _data.Session2TokensChanged -= x);
		    }
		}
    }

}
