// Stand-in for android.view.ViewGroup of the phone's platform (Mono.Android): the base class the Rx wrappers of Android name; it holds no members, as none are called.
namespace Android.Views
{
	public class ViewGroup : View
	{
	}
}
