using System.Reactive.Linq;
using Suica.App;
using Suica.Model.Charge;
using Suica.ViewModel;
using Xunit;

namespace Suica.Tests.ViewModels;

/// <summary>J01: the charge dialog's amount buttons, through the view model the app's container builds.</summary>
[Collection(Suica.Tests.Start.AppScreensCollection.Name)]
public class RechargeDialogTests
{
    /// <summary>
    /// A fresh temp data directory per app keeps one test's stored state out of another.
    /// </summary>
    private static SuicaApp NewApp() => new(new SuicaAppOptions(
        Path.Combine(AppContext.BaseDirectory, "Assets"), Directory.CreateTempSubdirectory("suica-data").FullName));

    [Fact]
    public async Task AnAmountButton_SelectsThatAmount_OnlyWhileTheBalanceStaysWithinTheLimit()
    {
        using var app = NewApp();
        // Drives the dialog with the same text commands as the console program; its output is
        // discarded.
        var runner = new Suica.Start.ScreenRunner(app.Resolve, new[] { typeof(SuicaApp).Assembly }, TextWriter.Null);
        await runner.ExecuteAsync("open RechargeDialogViewModel");
        var dialog = Assert.IsType<RechargeDialogViewModel>(runner.Current);

        // From 19500 a 1000 charge would exceed the limit, so that button is disabled while the
        // just-charge command stays enabled.
        await runner.ExecuteAsync("set CurrentAmount 19500");
        Assert.False(await dialog.Yen1000ButtonClicked.CanExecute.FirstAsync());
        Assert.True(await dialog.JustChargeClicked.CanExecute.FirstAsync());

        // From 1980 a 1000 charge stays within the limit, so the button selects 1000 and clears
        // the other-amount selection.
        await runner.ExecuteAsync("set CurrentAmount 1980");
        await runner.ExecuteAsync("run Yen1000ButtonClicked");
        Assert.Equal(1000, dialog.SelectedChargeAmount.Amount);
        Assert.Equal(SelectableChargeType._1000, dialog.SelectedChargeAmount.ChargeType);
        Assert.True(dialog.Yen1000ButtonSelected);
        Assert.False(dialog.OtherChargeButtonSelected);
    }

    [Fact]
    public async Task OnTheCardTab_TheDialogReadsTheCurrentCardsBalance_SoItsAmountButtonsWork()
    {
        using var jobs = new Suica.Tests.Jobs.Account.AccountJobs();
        await jobs.LoginAsync();
        var runner = jobs.Screens();

        // Cmd_GetCurrentBalance reads the logged-in card's balance, 1000 here, into CurrentAmount;
        // without it the amount buttons have no balance to check against.
        await Suica.Tests.Jobs.Account.AccountJobs.Type(runner, "open SuicaMainViewModel", "open RechargeDialogViewModel", "run Cmd_GetCurrentBalance");

        var dialog = Assert.IsType<RechargeDialogViewModel>(runner.Current);
        Assert.Equal(1000, dialog.CurrentAmount);
        Assert.True(await dialog.Yen1000ButtonClicked.CanExecute.FirstAsync());
    }
}
