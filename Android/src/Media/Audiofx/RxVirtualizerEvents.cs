/*
 * Extends the AudioEffect wrapper for Virtualizer, adding an observable over its Parameter event
 * to the streams inherited from the base.
 */
using System;
using System.Reactive.Linq;
using Android.Media.Audiofx;
namespace Android.Media.Audiofx {
    public class RxVirtualizerEvents : RxAudioEffectEvents
    {
	    /// <summary>
	    /// Holds the same object passed to the base, typed as Virtualizer to reach the Parameter
	    /// event.
	    /// </summary>
	    private readonly Virtualizer _data;
		public RxVirtualizerEvents (Virtualizer data) : base (data){
		    this._data = data;

		}

		


		/// <summary>
		/// The handler lives on the virtualizer only as long as some subscription to this
		/// observable is active.
		/// </summary>
		public IObservable<Virtualizer.ParameterChangeEventArgs> Parameter  {
		    get {
		        return Observable.FromEvent<EventHandler<Virtualizer.ParameterChangeEventArgs>, Virtualizer.ParameterChangeEventArgs> (
		        eventHandler => (object sender, Virtualizer.ParameterChangeEventArgs e) => eventHandler (e),
		        x => _data.Parameter += x,
		        x => _data.Parameter -= x);
		    }
		}

    }

}
