/*
 * Extends the AudioEffect wrapper for EnvironmentalReverb with an observable over its Parameter
 * event, next to the inherited ControlStatus and EnableStatus streams.
 */
using System;
using System.Reactive.Linq;
using Android.Media.Audiofx;
namespace Android.Media.Audiofx {
    public class RxEnvironmentalReverbEvents : RxAudioEffectEvents
    {
	    /// <summary>
	    /// Holds the same instance that the base holds, but typed as EnvironmentalReverb for access
	    /// to Parameter.
	    /// </summary>
	    private readonly EnvironmentalReverb _data;
		public RxEnvironmentalReverbEvents (EnvironmentalReverb data) : base (data){
		    this._data = data;

		}

		


		/// <summary>
		/// Creates a new observable on each read, and attaches its handler only while subscribed.
		/// </summary>
		public IObservable<EnvironmentalReverb.ParameterChangeEventArgs> Parameter  {
		    get {
		        return Observable.FromEvent<EventHandler<EnvironmentalReverb.ParameterChangeEventArgs>, EnvironmentalReverb.ParameterChangeEventArgs> (
		        eventHandler => (object sender, EnvironmentalReverb.ParameterChangeEventArgs e) => eventHandler (e),
		        x => _data.Parameter += x,
		        x => _data.Parameter -= x);
		    }
		}

    }

}
