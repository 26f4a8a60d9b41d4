/*
 * Backs the commuter purchase tutorial dialog and holds only the index of the page being shown.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;

namespace Suica.ViewModel
{
    public class CommuterPurchaseTutorialDialogViewModel : SuicaDialogBaseViewModel
    {
        public CommuterPurchaseTutorialDialogViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService
            )
            : base(backgroundTaskService, appStateService)
        {
        }

        private int _selectPage;
        /// <summary>
        /// No range check: any int is stored, and change notification fires only when the new value
        /// differs.
        /// </summary>
        public int PageIndex
        {
            get => _selectPage;
            set => this.RaiseAndSetIfChanged(ref _selectPage, value);
        }
    }
}
