/*
 * Stores the screen id given at construction and exposes a footer command that moves to
 * FirstLoginViewModel when run; the command is built with the base helper CreateMSCommand.
 */
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;


namespace Suica.ViewModel;

public class AlternateIdMigrationErrorViewModel : SuicaBaseViewModel
{
    public ReactiveUI.ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> Cmd_FooterLinkButton { get; }
    public string? ScreenId { get; set; }

    public AlternateIdMigrationErrorViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, string screenId) : base(backgroundTaskService, appState)
    {
        ScreenId = screenId;
        Cmd_FooterLinkButton = CreateMSCommand(() => Transition<FirstLoginViewModel>(), null, null, true);
    }
}
