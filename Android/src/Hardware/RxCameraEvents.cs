/*
 * Exposes the Camera's FaceDetection and ZoomChange events as IObservable streams, through an
 * Events() extension and a wrapper that holds the camera. Both the extension and the wrapper carry
 * Obsolete, so every call site gets a compiler warning.
 */
using System;
using System.Reactive.Linq;
using Android.Media;
using Android.Hardware;
namespace Android.Hardware {
	public static class EventExtensions
	{
		/// <summary>
		/// Returns a new wrapper on every call, and that wrapper keeps a reference to the camera.
		/// </summary>
		[Obsolete ("This class is obsoleted in this android platform")]
        public static RxCameraEvents Events(this Camera item)
        {
            return new RxCameraEvents(item);
        }
	}
    [Obsolete ("This class is obsoleted in this android platform")]
    public class RxCameraEvents
    {
	    private readonly Camera _data;
		public RxCameraEvents (Camera data){
		    this._data = data;

		}

		/// <summary>
		/// Adds the handler on subscribe and removes it on dispose. Only the args are forwarded.
		/// </summary>
		public IObservable<Camera.FaceDetectionEventArgs> FaceDetection  {
		    get {
		        return Observable.FromEvent<EventHandler<Camera.FaceDetectionEventArgs>, Camera.FaceDetectionEventArgs> (
		        eventHandler => (object sender, Camera.FaceDetectionEventArgs e) => eventHandler (e),
		        x => _data.FaceDetection += x,
		        x => _data.FaceDetection -= x);
		    }
		}

		/// <summary>
		/// Follows the same pattern as FaceDetection, for ZoomChange.
		/// </summary>
		public IObservable<Camera.ZoomChangeEventArgs> ZoomChange  {
		    get {
		        return Observable.FromEvent<EventHandler<Camera.ZoomChangeEventArgs>, Camera.ZoomChangeEventArgs> (
		        eventHandler => (object sender, Camera.ZoomChangeEventArgs e) => eventHandler (e),
		        x => _data.ZoomChange += x,
		        x => _data.ZoomChange -= x);
		    }
		}
    }

}
