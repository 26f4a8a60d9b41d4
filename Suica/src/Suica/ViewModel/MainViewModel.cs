/*
 * A view model with no members of its own: its constructor hands both services to the base class
 * and null for the third argument, so all behaviour comes from the base.
 */
using Suica.Model.Services;
using Suica.Model;

using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using Suica.Model.ApplicationStates;
using ReactiveUI;

namespace Suica.ViewModel
{
    public class MainViewModel : SuicaBaseViewModel
    {
        #region Constructors

        public MainViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState)
            : base(backgroundTaskService, appState, null)
        {
        }

        #endregion
    }
}
