/*
 * Extends the AudioEffect wrapper for BassBoost by adding the effect's Parameter event as an
 * observable. The inherited ControlStatus and EnableStatus streams stay available on the same
 * object.
 */
using System;
using System.Reactive.Linq;
using Android.Media.Audiofx;
namespace Android.Media.Audiofx {
    public class RxBassBoostEvents : RxAudioEffectEvents
    {
	    /// <summary>
	    /// Holds the same object passed to the base, typed as BassBoost so that its Parameter event
	    /// can be reached.
	    /// </summary>
	    private readonly BassBoost _data;
		public RxBassBoostEvents (BassBoost data) : base (data){
		    this._data = data;

		}

		


		/// <summary>
		/// Subscribing adds a handler to Parameter, and disposing removes it.
		/// </summary>
		public IObservable<BassBoost.ParameterChangeEventArgs> Parameter  {
		    get {
		        return Observable.FromEvent<EventHandler<BassBoost.ParameterChangeEventArgs>, BassBoost.ParameterChangeEventArgs> (
		        eventHandler => (object sender, BassBoost.ParameterChangeEventArgs e) => eventHandler (e),
		        x => _data.Parameter += x,
		        x => _data.Parameter -= x);
		    }
		}

    }

}
