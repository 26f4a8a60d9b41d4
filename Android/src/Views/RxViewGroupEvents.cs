using System;
using Android.Views;
namespace Android.Views {
    /// <summary>
    /// Base of the view-group wrappers (RxTvViewEvents, RxGestureOverlayViewEvents); adds nothing to
    /// the view streams, as no wrapper or caller uses a view-group stream.
    /// </summary>
    public class RxViewGroupEvents : RxViewEvents {
		public RxViewGroupEvents (ViewGroup data) : base (data){
		}
    }

}
