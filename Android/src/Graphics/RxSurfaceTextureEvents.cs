/*
 * Wraps a SurfaceTexture so that its FrameAvailable event can be consumed as an IObservable of the
 * event args.
 */
using System;
using System.Reactive.Linq;
using Android.Graphics;
namespace Android.Graphics {
    public class RxSurfaceTextureEvents
    {
	    private readonly SurfaceTexture _data;
		public RxSurfaceTextureEvents (SurfaceTexture data){
		    this._data = data;

		}

		


		/// <summary>
		/// Nothing is attached to the texture until someone subscribes. Disposing the subscription
		/// detaches the handler again.
		/// </summary>
		public IObservable<SurfaceTexture.FrameAvailableEventArgs> FrameAvailable  {
		    get {
		        return Observable.FromEvent<EventHandler<SurfaceTexture.FrameAvailableEventArgs>, SurfaceTexture.FrameAvailableEventArgs> (
		        eventHandler => (object sender, SurfaceTexture.FrameAvailableEventArgs e) => eventHandler (e),
		        x => _data.FrameAvailable += x,
		        x => _data.FrameAvailable -= x);
		    }
		}
    }

}
