using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using ReactiveUI;
using SimpleInjector;
using Suica.App;
using Suica.Model.AgreementInfo;
using Suica.Model.LaunchApplication;
using Suica.Model.Interfaces;
using Suica.Model.SearchStation;
using Suica.Model.UseCaseSessionProviders;
using Suica.ViewModel.ADSC_12;
using Xunit;
using Xunit.Abstractions;

namespace Suica.Tests.Start;

/// <summary>
/// The console program follows each transition by resolving the next view model from the
/// container, so every view model the start registers must be buildable from its registrations.
/// </summary>
[Collection(AppScreensCollection.Name)]
public class ScreenResolutionTests
{
    /// <summary>
    /// The two alternatives match two forms of the missing-type message; in the second, \2 requires
    /// the same type name to appear twice, and whichever group matched holds the name.
    /// </summary>
    private static readonly Regex Unregistered = new(@"No registration for type (\w+)|type (\w+), but \2 is not registered");

    private readonly ITestOutputHelper _output;

    public ScreenResolutionTests(ITestOutputHelper output) => _output = output;

    private static SuicaApp NewApp() => new(new SuicaAppOptions(Path.Combine(AppContext.BaseDirectory, "Assets"),
        Directory.CreateTempSubdirectory("suica-data").FullName));

    /// <summary>
    /// Built cold (no login, no flow started), a screen may still fail on the state the screens
    /// before it fill in; what must not fail is the wiring: a service that nothing is registered
    /// for although a class implements it. Services no class implements yet are listed.
    /// </summary>
    [Fact]
    public void EveryViewModelTheStartRegisters_FindsEveryServiceItTakesInTheContainer()
    {
        using var app = NewApp();
        var viewModels = app.Container.GetCurrentRegistrations().Select(r => r.ServiceType)
            .Where(typeof(ReactiveObject).IsAssignableFrom).ToList();
        var appTypes = typeof(SuicaApp).Assembly.GetTypes().Concat(typeof(IStreamProvider).Assembly.GetTypes()).ToList();
        // Classes named Mock… do not count as implementations, so an interface served only by a
        // mock lands in the unimplemented set and is listed rather than failed.
        var implemented = appTypes.Where(t => t.IsClass && !t.IsAbstract && !t.Name.StartsWith("Mock"))
            .SelectMany(t => t.GetInterfaces()).ToHashSet();
        var unimplemented = appTypes.Where(t => t.IsInterface && !implemented.Contains(t)).Select(t => t.Name).ToHashSet();

        var unwired = new List<string>();
        foreach (var type in viewModels)
        {
            // Resolving on a pool thread keeps a constructor that waits on state no earlier screen
            // filled in from hanging the test; after 2 s it is only logged and left running.
            var made = Task.Run(() => app.Container.GetInstance(type));
            try
            {
                if (!made.Wait(TimeSpan.FromSeconds(2)))
                {
                    _output.WriteLine($"{type.Name}: still waiting on its state after 2 s");
                }
            }
            catch (AggregateException ex)
            {
                // The first ActivationException in the chain whose message names a type decides;
                // any other failure is only written to the output.
                var missing = Chain(ex).OfType<ActivationException>().Select(e => Unregistered.Match(e.Message))
                    .Where(m => m.Success).Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).FirstOrDefault();
                // A missing service fails the test only when some class implements it; otherwise
                // it is just listed.
                if (missing != null && !unimplemented.Contains(missing))
                {
                    unwired.Add($"{type.Name}: {missing}");
                }
                _output.WriteLine($"{type.Name}: {(missing != null ? "nothing registered for " + missing : Chain(ex).Last().Message)}");
            }
        }

        // Keeps a registration query that finds few or no view models from passing the check below
        // with nothing tested.
        Assert.True(viewModels.Count > 100);
        Assert.True(unwired.Count == 0, string.Join("\n", unwired));
    }

    [Fact]
    public void TheGreenStationSearch_ServesTheFlowThatLastAskedForOne_NotTheLastStarted()
    {
        using var app = NewApp();
        var topMenu = app.Resolve<ITopMenuSessionProvider>();
        var buy = topMenu.GetBuyNewGreenTicketService(true);
        topMenu.GetFavoriteGreenSectionManager(true);

        // The buy flow asked for a search after the favorite manager was started, so the search
        // must be served by the buy flow.
        buy.SearchStationSide.OnNext(SearchStationSide.ArrivalStation);

        Assert.Same(buy, app.Resolve<IGreenStationSearchable>());
    }

    [Fact]
    public void AnItemScreen_GetsTheItemTheScreenThatOpensItChose()
    {
        using var app = NewApp();
        var launch = app.Resolve<ILaunchAppService>();
        launch.AgreementListMst = new ObservableCollection<AgreementInfo> { new() { Id = 3, Title = "Terms" }, new() { Id = 4, Title = "Privacy" } };
        launch.AgreementList = new ObservableCollection<AgreementInfo>(launch.AgreementListMst);
        var list = app.Resolve<AgreementListViewModel>();
        // The detail screen is resolved after the list screen has chosen, so it has to see that
        // same item instance.
        list.AgreementInfoDetail = list.AgreementInfoList.Items.Last();

        Assert.Same(list.AgreementInfoDetail, app.Resolve<AgreementDetailViewModel>().AgreementInfoDetail);
    }

    private static IEnumerable<Exception> Chain(Exception ex)
    {
        for (var e = ex; e != null; e = e.InnerException)
        {
            // An AggregateException with exactly one inner is replaced by that inner; one with
            // several is yielded as it is, and the walk still goes on through InnerException.
            yield return e is AggregateException { InnerExceptions.Count: 1 } a ? a.InnerExceptions[0] : e;
        }
    }
}
