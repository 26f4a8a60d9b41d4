using System.Reactive.Linq;
using Android.Content;
using MFCBindingLibrary.Services;
using MFCCommonLibrary.Exceptions;
using Xunit;

namespace Suica.Tests.Com;

/// <summary>
/// The device path of the chip binding on a host with no chip service to bind.
/// </summary>
public sealed class MFIUtilTests
{
    [Fact]
    public async Task Connect_FailsWhenTheChipServiceCannotBeBound()
    {
        var util = new MFIUtil(null!);

        await Assert.ThrowsAsync<MfiException>(async () => await util.Connect(new HostContext()));
    }

    private sealed class HostContext : Context
    {
    }
}
