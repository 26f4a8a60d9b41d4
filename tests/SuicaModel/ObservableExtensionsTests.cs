using System.Reactive.Subjects;
using Suica.Model.Utils;
using Xunit;

namespace Suica.Tests.SuicaModel;

public class ObservableExtensionsTests
{
    [Fact]
    public async Task GetValueOrDefault_TakesCurrentValueOrOneWithinTimeout()
    {
        Assert.Equal("current", await new BehaviorSubject<string>("current").GetValueOrDefault());

        var later = new Subject<int>();
        // A plain Subject replays nothing, so the wait must begin before the value is pushed.
        var waiting = later.GetValueOrDefault(1500);
        later.OnNext(7);
        Assert.Equal(7, await waiting);
    }

    [Fact]
    public async Task GetValueOrDefault_GivesDefaultWhenNothingComesInTime()
    {
        // Nothing arrives, so the default for the type comes back: null here, 0 after 50 ms below.
        Assert.Null(await new Subject<string>().GetValueOrDefault());
        Assert.Equal(0, await new Subject<int>().GetValueOrDefault(50));
    }
}
