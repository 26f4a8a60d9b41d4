/*
 * Dialog view model whose only state is the bindable `IsConfirmed` flag; the constructor just
 * passes its two services to the dialog base.
 */
using ReactiveUI;
using System.Reactive;
using System.Reactive.Threading.Tasks;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;

namespace Suica.ViewModel
{
    public class SelectRegisterCreditCardNewIssueImportCardConfirmDialogViewModel
        : SuicaDialogBaseViewModel
    {
        private bool _isConfirmed;
        public bool IsConfirmed
        {
            get => _isConfirmed;
            // `RaiseAndSetIfChanged` notifies bindings only when the value actually changes.
            set => this.RaiseAndSetIfChanged(ref _isConfirmed, value);
        }

        public SelectRegisterCreditCardNewIssueImportCardConfirmDialogViewModel(
            IBackgroundTaskService backgroundTaskService
            , IAppStateService appState
        ) : base(backgroundTaskService, appState)
        {
        }
    }
}
