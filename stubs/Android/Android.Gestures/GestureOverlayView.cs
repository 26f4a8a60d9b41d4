// Stand-in for android.gesture.GestureOverlayView of the phone's platform (Mono.Android): the base class the Rx wrappers of Android name; it holds no members, as none are called.
namespace Android.Gestures
{
	public class GestureOverlayView : Android.Views.ViewGroup
	{
	}
}
