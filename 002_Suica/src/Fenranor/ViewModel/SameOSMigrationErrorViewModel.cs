using Fenranor.Model.ApplicationStates;
using Fenranor.Model.ModelChange;
using Fenranor.Model.Services;
using Fenranor.Model;
using System.Reactive.Linq;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Disposables;


namespace Fenranor.ViewModel
{
    /// <summary>
    /// Error screen whose only action sends the user back to the first login screen.
    /// </summary>
    public class SameOSMigrationErrorViewModel : FenranorBaseViewModel
    {
        // FooterButton 設定 
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> Cmd_FooterMainButton { get; }
        

        public SameOSMigrationErrorViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState, null)
        {
            Cmd_FooterMainButton = CreateMSCommand(Transition<FirstLoginViewModel>);
        }
    }
}
