/*
 * Drives the screen where the user picks one of two pass kinds, `CommuterPass` or `GreenPass`,
 * while buying a pass with a new card. When the view runs `View_Created`, a caution can be shown
 * through `ShowCautionInteraction`, and the stored preference is cleared when the handler answers
 * true. Each pass button sets its own check flag and clears the other, re-initializes the purchase
 * service and stores the chosen type. Storing a type enables `GoNext`. `GoNext` pushes the choice
 * into the service's `CommuterPassType` observable and then moves on to station input.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using ReactiveUI;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using Suica.Model.ApplicationPreferences;
using System;
using Suica.Model.NewIssueSuica;
using Suica.Model.CommuterPassPurchase;

namespace Suica.ViewModel
{
    public class SelectCommuterPassTypeViewModel
        : SuicaBaseViewModel
    {
        private readonly IPreferencesManager _preferencesManager = default!;
        private readonly ICommuterPassPurchaseWhenIssueNewSuicaService _commuterPassPurchaseService = default!;
        public ReactiveCommand<Unit, Unit> HeaderLinkText_Click = default!;
        public ReactiveCommand<Unit, Unit> CommuterPassButton_Click = default!;
        public ReactiveCommand<Unit, Unit> GreenPassButton_Click = default!;
        private PassType? _commuterPassType;
        private bool _commuterPassButton_Check = false;
        private bool _greenPassButton_Check = false;
        /// <summary>
        /// The input is true when the caution opens automatically at view creation and false when
        /// it opens from the header link; the returned bool is only read in the automatic case.
        /// </summary>
        public Interaction<bool, bool> ShowCautionInteraction = new Interaction<bool, bool>();

        public SelectCommuterPassTypeViewModel(
            IBackgroundTaskService backgroundTaskService
            , IAppStateService appStateService
            , IPreferencesManager preferencesManager
            , ICommuterPassPurchaseWhenIssueNewSuicaService commuterPassPurchaseService)
            : base(backgroundTaskService, appStateService)
        {
            _preferencesManager = preferencesManager;
            _commuterPassPurchaseService = commuterPassPurchaseService;
            HeaderLinkText_Click = CreateMSAsyncCommand(HeaderLinkText_ClickImpl);
            CommuterPassButton_Click = CreateMSCommand(CommuterPassButton_ClickImpl);
            GreenPassButton_Click = CreateMSCommand(GreenPassButton_ClickImpl);
			View_Created = CreateMSAsyncCommand(View_CreatedImpl);
            // `GoNext` can execute only once `CommuterPassType` has a value, which first happens
            // when either pass button is clicked; nothing in this class sets it back to null.
            GoNext = CreateMSCommand(GoNextImpl
                , this.WhenAnyValue(vm => vm.CommuterPassType, type => type.HasValue));
        }

        public ReactiveCommand<Unit, Unit> View_Created { get; }
        public ReactiveCommand<Unit, Unit> GoNext { get; }
        public PassType? CommuterPassType
        {
            get => _commuterPassType;
            set => this.RaiseAndSetIfChanged(ref _commuterPassType, value);
        }

        /// <summary>
        /// The two click handlers keep this flag and `GreenPassButton_Check` opposite, so at most
        /// one button shows as selected.
        /// </summary>
        public bool CommuterPassButton_Check
        {
            get => _commuterPassButton_Check;
            set => this.RaiseAndSetIfChanged(ref _commuterPassButton_Check, value);
        }

        public bool GreenPassButton_Check
        {
            get => _greenPassButton_Check;
            set => this.RaiseAndSetIfChanged(ref _greenPassButton_Check, value);
        }

        private async Task<Unit> HeaderLinkText_ClickImpl()
        {
            await ShowCautionInteraction.Handle(false);
            return Unit.Default;
        }

        private void CommuterPassButton_ClickImpl()
        {
            CommuterPassButton_Check = true;
            GreenPassButton_Check = false;
            // `Initialize(true)` runs on every click, even a repeated click on the same button,
            // and always before the new type is stored.
            _commuterPassPurchaseService.Initialize(true);
            CommuterPassType = PassType.CommuterPass;
        }

        private void GreenPassButton_ClickImpl()
        {
            CommuterPassButton_Check = false;
            GreenPassButton_Check = true;
            _commuterPassPurchaseService.Initialize(true);
            CommuterPassType = PassType.GreenPass;
        }

		private async Task<Unit> View_CreatedImpl()
        {
            // For example, with the flag true the caution is shown; if the handler returns true
            // the flag becomes false and the next creation skips the caution, while false leaves
            // it showing next time.
            if (_preferencesManager.WillShowingCommuterPassCaution)
            {
                var isChecked = await ShowCautionInteraction.Handle(true);
                if (isChecked)
                {
                    _preferencesManager.WillShowingCommuterPassCaution = false;
                }
            }
            return Unit.Default;
        }

        private void GoNextImpl()
        {
            // This pushes the raw field value, which the `canExecute` guard keeps non-null. The
            // push happens before the transition so the value is in the service when the next
            // screen starts.
            _commuterPassPurchaseService.CommuterPassType.OnNext(_commuterPassType);
            this.Transition<CommuterPassInputStation_WhenIssueNewSuicaViewModel>();
        }
    }
}
