/*
 * Gives each of the six audio effect types an Events() extension that returns its own wrapper, and
 * defines the base wrapper for AudioEffect. The base exposes ControlStatus and EnableStatus as
 * observable streams. The BassBoost, reverb, Equalizer and Virtualizer wrappers derive from it and
 * add their Parameter streams. Because C# picks the overload for the most specific static type,
 * calling Events() on an Equalizer variable yields an RxEqualizerEvents rather than the base
 * wrapper.
 */
using System;
using System.Reactive.Linq;
using Android.Media.Audiofx;
namespace Android.Media.Audiofx {
	public static class EventExtensions
	{
        /// <summary>
        /// Chosen when the expression's static type is AudioEffect itself.
        /// </summary>
        public static RxAudioEffectEvents Events(this AudioEffect item)
        {
            return new RxAudioEffectEvents(item);
        }
        public static RxBassBoostEvents Events(this BassBoost item)
        {
            return new RxBassBoostEvents(item);
        }
        public static RxEnvironmentalReverbEvents Events(this EnvironmentalReverb item)
        {
            return new RxEnvironmentalReverbEvents(item);
        }
        public static RxEqualizerEvents Events(this Equalizer item)
        {
            return new RxEqualizerEvents(item);
        }
        public static RxPresetReverbEvents Events(this PresetReverb item)
        {
            return new RxPresetReverbEvents(item);
        }
        public static RxVirtualizerEvents Events(this Virtualizer item)
        {
            return new RxVirtualizerEvents(item);
        }
	}

		
    public class RxAudioEffectEvents
    {
	    /// <summary>
	    /// Private to this class, so the subclasses keep their own typed reference to the same
	    /// object.
	    /// </summary>
	    private readonly AudioEffect _data;
		public RxAudioEffectEvents (AudioEffect data){
		    this._data = data;

		}

		


		/// <summary>
		/// Attaches to ControlStatus when subscribed and detaches on dispose. Observers get
		/// ControlStatusChangeEventArgs without the sender.
		/// </summary>
		public IObservable<AudioEffect.ControlStatusChangeEventArgs> ControlStatus  {
		    get {
		        return Observable.FromEvent<EventHandler<AudioEffect.ControlStatusChangeEventArgs>, AudioEffect.ControlStatusChangeEventArgs> (
		        eventHandler => (object sender, AudioEffect.ControlStatusChangeEventArgs e) => eventHandler (e),
		        x => _data.ControlStatus += x,
		        x => _data.ControlStatus -= x);
		    }
		}

		/// <summary>
		/// Follows the same pattern, for the EnableStatus event.
		/// </summary>
		public IObservable<AudioEffect.EnableStatusChangeEventArgs> EnableStatus  {
		    get {
		        return Observable.FromEvent<EventHandler<AudioEffect.EnableStatusChangeEventArgs>, AudioEffect.EnableStatusChangeEventArgs> (
		        eventHandler => (object sender, AudioEffect.EnableStatusChangeEventArgs e) => eventHandler (e),
		        x => _data.EnableStatus += x,
		        x => _data.EnableStatus -= x);
		    }
		}
    }

}
