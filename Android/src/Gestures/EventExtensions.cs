/*
 * Adds an Events() extension to GestureOverlayView that wraps the view in a new
 * RxGestureOverlayViewEvents object.
 */
using System.Reactive.Linq;
using Android.Views;
using Android.Gestures;
namespace Android.Gestures {
    public static class EventExtensions
    {
        public static RxGestureOverlayViewEvents Events(this GestureOverlayView item)
        {
            return new RxGestureOverlayViewEvents(item);
        }
    }
}
