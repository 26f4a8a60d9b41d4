/*
 * Wraps a TvView as an observable event source, adding UnhandledInputEvent to the streams of its
 * RxViewGroupEvents base, which receives the same view.
 */
using System;
using System.Reactive.Linq;
using Android.Views;
using Android.Media.TV;
namespace Android.Media.TV {
    public class RxTvViewEvents : RxViewGroupEvents {
        /// <summary>
        /// Typed as TvView so that the TV-specific event can be reached.
        /// </summary>
        private readonly TvView _data;
		public RxTvViewEvents (TvView data) : base (data){
		    this._data = data;

		}

		

		/// <summary>
		/// Only the args are forwarded, and the handler stays attached only while a subscription is
		/// alive.
		/// </summary>
		public IObservable<TvView.UnhandledInputEventEventArgs> UnhandledInputEvent  {
		    get {
		        return Observable.FromEvent<EventHandler<TvView.UnhandledInputEventEventArgs>, TvView.UnhandledInputEventEventArgs> (
		        eventHandler => (object sender, TvView.UnhandledInputEventEventArgs e) => eventHandler (e),
		        x => _data.UnhandledInputEvent += x,
		        x => _data.UnhandledInputEvent -= x);
		    }
		}
    }

}
