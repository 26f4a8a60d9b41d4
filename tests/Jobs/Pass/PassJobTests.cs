using ApiServer;
using Suica.ViewModel;
using Xunit;

namespace Suica.Tests.Jobs.Pass;

public class PassJobTests
{
    [Fact]
    public async Task J21_AWaitingPass_IsWrittenToTheCard_FromThePassMenuNotice()
    {
        using var app = await PassApp.StartAsync(state => state.PassesOf(PassApp.IDm).Pass!.Delivery = PassDelivery.AwaitingDelivery);

        await app.OpenPassMenuAsync();

        await app.RunAsync("run ShowNoticesSequeintial", ("ShowRedeliveryPassDialogInterction", "true"));
        Assert.IsType<ConfirmRedeliveryCommuterPassViewModel>(app.Runner.Current);

        // The waiting pass is already within its validity, so the screen asks before writing it.
        await app.RunAsync("run RequestRedeliveryTicket", ("ShowConfirmRedeliveryDialogInterction", "true"), ("LaunchWalletAppConfirmation", "false"));
        Assert.Contains(".ShowIssueSuccessPopup(", app.Screen.ToString());
        Assert.Equal(PassDelivery.OnCard, app.Card.Pass!.Delivery);
        Assert.Empty(app.Card.PendingWrites);
    }
}
