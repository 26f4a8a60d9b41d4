/*
 * Adds an Events() extension to Effect and defines a wrapper that exposes the effect's Update
 * event as an IObservable of EffectUpdateEventArgs.
 */
using System;
using System.Reactive.Linq;
using Android.Media.Effect;
namespace Android.Media.Effect {
	public static class EventExtensions
	{
        /// <summary>
        /// Returns a new wrapper on each call, and that wrapper holds a reference to the effect.
        /// </summary>
        public static RxEffectEvents Events(this Effect item)
        {
            return new RxEffectEvents(item);
        }
	}

		
    public class RxEffectEvents
    {
	    private readonly Effect _data;
		public RxEffectEvents (Effect data){
		    this._data = data;

		}

		


		/// <summary>
		/// Attaches to Update on subscribe and detaches on dispose. Only the args are pushed to
		/// observers.
		/// </summary>
		public IObservable<EffectUpdateEventArgs> Update  {
		    get {
		        return Observable.FromEvent<EventHandler<EffectUpdateEventArgs>, EffectUpdateEventArgs> (
		        eventHandler => (object sender, EffectUpdateEventArgs e) => eventHandler (e),
		        x => _data.Update += x,
		        x => _data.Update -= x);
		    }
		}
    }

}
