using System;
using Android.Views;
using Android.Gestures;
namespace Android.Gestures {
    /// <summary>
    /// Wrapper that EventExtensions.Events hands out for a gesture overlay; the overlay's own gesture
    /// streams are not generated here, as no caller uses them.
    /// </summary>
    public class RxGestureOverlayViewEvents : RxViewGroupEvents {
		public RxGestureOverlayViewEvents (GestureOverlayView data) : base (data){
		}
    }

}
