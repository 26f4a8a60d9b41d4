/*
 * Backs a dialog with two commands that each hand work to the view through an Interaction: one
 * asks the view to start the Osaifu app, the other asks it to close the dialog and then signals
 * dismissal through the base class's _dismissStream.
 */
#nullable enable
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;

namespace Suica.ViewModel;

public class OsaifuStartupViewModel : SuicaDialogBaseViewModel
{
    /// <summary>
    /// App起動Cmd
    /// </summary>
    public ReactiveCommand<Unit, Unit> StartOsaifuAppCmd { get; }

    /// <summary>
    /// DialogClose用Cmd
    /// </summary>
    public ReactiveCommand<Unit, Unit> CloseDialogCmd { get; }

    /// <summary>
    /// The view must register handlers for both interactions before the commands run, since
    /// ReactiveUI's Handle throws when no handler is registered.
    /// </summary>
    public Interaction<Unit, Unit> StartOsaifuAppInteraction { get; } = new(null);
    public Interaction<Unit, Unit> CloseDialogInteraction { get; } = new(null);

    public OsaifuStartupViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState) : base(backgroundTaskService, appState, null)
    {
        StartOsaifuAppCmd = CreateMSAsyncCommand(StartOsaifuAppCmdImpl, null, null, true, true);
        CloseDialogCmd = CreateMSAsyncCommand(CloseDialogCmdImpl, null, null, true, true);
    }

    /// <summary>
    /// Osaifu アプリ呼び出しコマンドIMPL
    /// </summary>
    private async Task StartOsaifuAppCmdImpl()
    {
        await StartOsaifuAppInteraction.Handle(Unit.Default);
    }
    
    /// <summary>
    /// ダイアログ閉じるコマンドIMPL
    /// </summary>
    private async Task CloseDialogCmdImpl()
    {
        await CloseDialogInteraction.Handle(Unit.Default);
        // Emitted only after the close handler has finished, so dismissal follows the view's
        // close.
        _dismissStream.OnNext(Unit.Default);
    }
    
}
