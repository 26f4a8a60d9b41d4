using System;
using Android.Views;
namespace Android.Views {
    /// <summary>
    /// Base of the view wrappers (RxKeyboardViewEvents and, through RxViewGroupEvents, the view-group
    /// ones). The view's own streams are not generated here, as no wrapper or caller uses them.
    /// </summary>
    public class RxViewEvents {
		public RxViewEvents (View data) {
		}
    }

}
