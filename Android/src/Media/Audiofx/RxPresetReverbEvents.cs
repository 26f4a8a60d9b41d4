/*
 * Extends the AudioEffect wrapper for PresetReverb, so that its Parameter event can be observed
 * alongside the inherited ControlStatus and EnableStatus.
 */
using System;
using System.Reactive.Linq;
using Android.Media.Audiofx;
namespace Android.Media.Audiofx {
    public class RxPresetReverbEvents : RxAudioEffectEvents
    {
	    /// <summary>
	    /// Holds the same instance as the base, typed as PresetReverb so that its own Parameter
	    /// event is visible.
	    /// </summary>
	    private readonly PresetReverb _data;
		public RxPresetReverbEvents (PresetReverb data) : base (data){
		    this._data = data;

		}

		


		/// <summary>
		/// Attaches on subscribe, detaches on dispose, and drops the sender.
		/// </summary>
		public IObservable<PresetReverb.ParameterChangeEventArgs> Parameter  {
		    get {
		        return Observable.FromEvent<EventHandler<PresetReverb.ParameterChangeEventArgs>, PresetReverb.ParameterChangeEventArgs> (
		        eventHandler => (object sender, PresetReverb.ParameterChangeEventArgs e) => eventHandler (e),
		        x => _data.Parameter += x,
		        x => _data.Parameter -= x);
		    }
		}

    }

}
