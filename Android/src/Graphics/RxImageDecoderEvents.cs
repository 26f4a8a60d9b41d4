/*
 * Gives ImageDecoder and SurfaceTexture an Events() extension that returns a new wrapper object on
 * every call. It also defines the ImageDecoder wrapper, which turns the decoder's PartialImage
 * event into an IObservable stream of its event args.
 */
using System;
using System.Reactive.Linq;
using Android.Graphics;
namespace Android.Graphics {
	public static class EventExtensions
	{
        public static RxImageDecoderEvents Events(this ImageDecoder item)
        {
            return new RxImageDecoderEvents(item);
        }
        public static RxSurfaceTextureEvents Events(this SurfaceTexture item)
        {
            return new RxSurfaceTextureEvents(item);
        }
	}

		
    public class RxImageDecoderEvents
    {
	    private readonly ImageDecoder _data;
		public RxImageDecoderEvents (ImageDecoder data){
		    this._data = data;

		}

		


		/// <summary>
		/// Each read builds a new observable. A handler is attached to the decoder only when
		/// something subscribes, and it is removed when that subscription is disposed. The sender
		/// is dropped, so only the args reach observers.
		/// </summary>
		public IObservable<ImageDecoder.PartialImageEventArgs> PartialImage  {
		    get {
		        return Observable.FromEvent<EventHandler<ImageDecoder.PartialImageEventArgs>, ImageDecoder.PartialImageEventArgs> (
		        eventHandler => (object sender, ImageDecoder.PartialImageEventArgs e) => eventHandler (e),
		        x => _data.PartialImage += x,
		        x => _data.PartialImage -= x);
		    }
		}
    }

}
