/*
 * Screen model for a same-OS migration error page. Its only action, the footer main button
 * command, navigates to the first-login screen through the base class's generic Transition method.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.ModelChange;
using Suica.Model.Services;
using Suica.Model;
using System.Reactive.Linq;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Disposables;


namespace Suica.ViewModel
{
    public class SameOSMigrationErrorViewModel : SuicaBaseViewModel
    {
        // FooterButton 設定 
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> Cmd_FooterMainButton { get; }
        

        public SameOSMigrationErrorViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState, IModelChangeService modelChangeService) : base(backgroundTaskService, appState, null)
        {
            Cmd_FooterMainButton = CreateMSCommand(Transition<FirstLoginViewModel>);
        }
    }
}
