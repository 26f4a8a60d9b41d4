using System.Reactive.Linq;
using Android.Content;
using MFCBindingLibrary.Interfaces;

namespace Suica.App
{
    /// <summary>
    /// The activity side of the chip library, as the app gives it: the app's context, and starting
    /// another app's screen. This host shows no other app's screen, so such a start comes back
    /// cancelled (activity result 0), as when the member backs out of it.
    /// </summary>
    public sealed class HostMfiDelegate : IMFIDelegate
    {
        private const int ActivityResultCanceled = 0;

        private readonly Context _context = new HostContext();

        public Context GetContext() => _context;

        public IObservable<int> StartActivity(Intent intent) => Observable.Return(ActivityResultCanceled);

        private sealed class HostContext : Context
        {
        }
    }
}
