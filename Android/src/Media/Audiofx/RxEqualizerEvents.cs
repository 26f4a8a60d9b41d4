/*
 * Extends the AudioEffect wrapper for Equalizer, adding its Parameter event as an observable on
 * top of the inherited streams.
 */
using System;
using System.Reactive.Linq;
using Android.Media.Audiofx;
namespace Android.Media.Audiofx {
    public class RxEqualizerEvents : RxAudioEffectEvents
    {
	    /// <summary>
	    /// Holds the same object that the base keeps, with the Equalizer type needed to reach
	    /// Parameter.
	    /// </summary>
	    private readonly Equalizer _data;
		public RxEqualizerEvents (Equalizer data) : base (data){
		    this._data = data;

		}

		


		/// <summary>
		/// Forwards only the event args, and removes the handler when the subscription is disposed.
		/// </summary>
		public IObservable<Equalizer.ParameterChangeEventArgs> Parameter  {
		    get {
		        return Observable.FromEvent<EventHandler<Equalizer.ParameterChangeEventArgs>, Equalizer.ParameterChangeEventArgs> (
		        eventHandler => (object sender, Equalizer.ParameterChangeEventArgs e) => eventHandler (e),
		        x => _data.Parameter += x,
		        x => _data.Parameter -= x);
		    }
		}

    }

}
