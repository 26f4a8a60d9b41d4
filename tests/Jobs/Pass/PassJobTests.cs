using ApiServer;
using Suica.ViewModel;
using Xunit;

namespace Suica.Tests.Jobs.Pass;

/// <summary>The app's start sets process-wide state (logger, IocUtil.Container), so these run apart from other tests.</summary>
[CollectionDefinition(nameof(PassJobTests), DisableParallelization = true)]
[Collection(nameof(PassJobTests))]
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

    [Fact]
    public async Task J18_ThePassOnTheCard_IsRefundedToThePayingCard_AndTakenOff()
    {
        using var app = await PassApp.StartAsync();

        await app.OpenPassMenuAsync();
        app.Show<CommuterPassMainViewModel>();
        await app.RunAsync("run Cmd_FooterBottomButton_Click");
        Assert.IsType<ConfirmRefundCommuterPassViewModel>(app.Runner.Current);

        await app.RunAsync("run Cmd_Footer_MainButtonClick", ("ShowRefundConfirmDialog", "true"));
        Assert.Contains(".ShowSucceededDialog(", app.Screen.ToString());
        Assert.Null(app.Card.Pass);
        var refund = Assert.Single(app.Card.Refunds);
        Assert.True(refund.Completed);
        Assert.Equal("creditCard", refund.RefundType);
        // 3 months for 19,380 yen, begun 20 days ago: one month's fare (6,800) and the fee (220) are kept.
        Assert.Equal(12_360, refund.RefundAmount);
    }
}
