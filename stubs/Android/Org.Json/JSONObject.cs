// Stand-in for org.json.JSONObject of the phone's platform: the base class of Com's
// CachedCardInfoJson binding, which only derives from it.
using Android.Runtime;

namespace Org.Json
{
	public class JSONObject : Java.Lang.Object
	{
		public JSONObject ()
		{
		}

		protected JSONObject (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
