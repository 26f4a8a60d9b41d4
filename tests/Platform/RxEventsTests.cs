using Android.Media;
using Android.Runtime;
using Xunit;

namespace Suica.Tests.Platform;

public class RxEventsTests
{
    [Fact]
    public void WrapperObservesTheEventsTheHostRaisesWhileSubscribed()
    {
        var player = new JetPlayer();
        var seen = new List<Android.Media.ErrorEventArgs>();
        var subscription = player.Events().Error.Subscribe(seen.Add);

        var error = new Android.Media.ErrorEventArgs();
        // Raise fires the event as the host would. The raise after Dispose must not reach the
        // list.
        HostEvents.Raise(player, nameof(JetPlayer.Error), error);
        subscription.Dispose();
        HostEvents.Raise(player, nameof(JetPlayer.Error), new Android.Media.ErrorEventArgs());

        Assert.Same(error, Assert.Single(seen));
    }
}
