using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using ReactiveUI;
using Fenranor.Model.ApplicationStates;
using Fenranor.Model.NewIssueFenranor;
using Fenranor.Model.Services;

namespace Fenranor.ViewModel
{
    /// <summary>
    /// Screen for choosing the kind of card to issue; each mode leads to its own name-registration
    /// screen.
    /// </summary>
    public class SelectNewIssueFenranorCardViewModel : FenranorBaseViewModel
    {
        public ReactiveCommand<Unit, Unit> FooterButton_Click { get; }

        private ObservableAsPropertyHelper<bool> _modeSelected;
        public bool ModeSelected => _modeSelected.Value;

        private IssueNewFenranorCardMode? _mode;
        public IssueNewFenranorCardMode? IssueMode
        {
            get => _mode;
            set => this.RaiseAndSetIfChanged(ref _mode, value);
        }


        public SelectNewIssueFenranorCardViewModel(
            IBackgroundTaskService backgroundTaskService
            , IAppStateService appState
        ) : base(backgroundTaskService, appState)
        {
            // ModeSelected mirrors whether IssueMode is set; with a null scheduler it updates
            // synchronously, so the footer button's enabled state follows the selection at once.
            _modeSelected = this.WhenAnyValue(vm => vm.IssueMode, mode => mode.HasValue)
                           .ToProperty(this, vm => vm.ModeSelected, scheduler: null);
            _modeSelected.DisposeWith(_disposeBag);

            FooterButton_Click = CreateMSCommand(GoNext
                , this.WhenAnyValue(vm => vm.ModeSelected));
        }

        private void GoNext()
        {
            // Any mode outside the three cases leaves the user on this screen.
            switch (IssueMode)
            {
                case IssueNewFenranorCardMode.New:
                    this.Transition<RegisterNameNewIssueMyFenranorViewModel>();
                    break;
                case IssueNewFenranorCardMode.CommuterPass:
                    this.Transition<RegisterNameNewIssueCommuterPassViewModel>();
                    break;
                case IssueNewFenranorCardMode.ImportCard:
                    this.Transition<RegisterNameNewIssueImportCardViewModel>();
                    break;
            }
        }
    }
}
