/*
 * A view model whose only member is a constructor that forwards both services to the base class,
 * with null as the third argument; it is not sealed, so subclasses may extend it.
 */
using Suica.Model;
using Suica.Model.ApplicationStates;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ReactiveUI;
using Suica.Model.Services;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using O = Newtonsoft.Json.Linq;

namespace Suica.ViewModel
{
    public class SuicaManagementViewModel : SuicaBaseViewModel
    {
        #region Constructors

        public SuicaManagementViewModel(IBackgroundTaskService backgroundTaskService,IAppStateService appState)
            : base(backgroundTaskService, appState, null)
        {
        }

        #endregion
    }
}
