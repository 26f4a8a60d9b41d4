/*
 * Lets the user choose how a new card is issued: `MySuica`, `CommuterPass` or `ImportCard`.
 * `ModeSelected` is derived from `IssueMode` and is true once a mode is set, which enables the
 * footer command. The footer command switches on the mode and opens the name-registration screen
 * that matches it.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.NewIssueSuica;
using Suica.Model.Services;

namespace Suica.ViewModel
{
    public class SelectNewIssueSuicaCardViewModel : SuicaBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; }

        private ObservableAsPropertyHelper<bool> _modeSelected;
        public bool ModeSelected => _modeSelected.Value;

        private IssueNewSuicaCardMode? _mode;
        public IssueNewSuicaCardMode? IssueMode
        {
            get => _mode;
            set => this.RaiseAndSetIfChanged(ref _mode, value);
        }


        public SelectNewIssueSuicaCardViewModel(
            IBackgroundTaskService backgroundTaskService
            , IAppStateService appState
        ) : base(backgroundTaskService, appState)
        {
            // `ToProperty` turns the `HasValue` stream into the read-only `ModeSelected`.
            // `DisposeWith` adds the helper to `_disposeBag`, so the subscription ends when that
            // bag is disposed.
            _modeSelected = this.WhenAnyValue(vm => vm.IssueMode, mode => mode.HasValue)
                           .ToProperty(this, vm => vm.ModeSelected, scheduler: null);
            _modeSelected.DisposeWith(_disposeBag);

            FooterButton_Click = CreateMSCommand(GoNext
                , this.WhenAnyValue(vm => vm.ModeSelected));
        }

        private void GoNext()
        {
            // A mode outside the three listed cases, or null, leaves the switch without any
            // transition.
            switch (IssueMode)
            {
                case IssueNewSuicaCardMode.MySuica:
                    this.Transition<RegisterNameNewIssueMySuicaViewModel>();
                    break;
                case IssueNewSuicaCardMode.CommuterPass:
                    this.Transition<RegisterNameNewIssueCommuterPassViewModel>();
                    break;
                case IssueNewSuicaCardMode.ImportCard:
                    this.Transition<RegisterNameNewIssueImportCardViewModel>();
                    break;
            }
        }
    }
}
