/*
 * A dialog view model that holds one IsConfirmed flag, which raises change notifications for
 * binding. Everything else comes from SuicaDialogBaseViewModel, and the constructor passes its
 * services to it unchanged.
 */
using Suica.Model;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using ReactiveUI;
using System.Reactive;
using Suica.Model.TextResourceProvider;
using MFCCommonLibrary;

namespace Suica.ViewModel
{
    public class SelectImportSuicaCardConfirmDialogViewModel : SuicaDialogBaseViewModel
    {
        private bool _isConfirmed;

        public bool IsConfirmed
        {
            get
            {
                return _isConfirmed;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _isConfirmed, value);
            }
        }

        public SelectImportSuicaCardConfirmDialogViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appState)
            : base(backgroundTaskService, appState)
        {
        }
    }
}
