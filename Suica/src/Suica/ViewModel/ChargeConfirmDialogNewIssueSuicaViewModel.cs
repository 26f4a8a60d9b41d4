/*
 * Confirmation dialog view model that shows the charge amount chosen for a newly issued card. Both
 * properties are fed by the service's SelectAmountSubject. SelectedChargeAmount holds the whole
 * selection and AfterChargeAmount holds only its Amount. The two subscriptions are added to
 * _disposeBag, which owns their lifetime.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Charge;
using Suica.Model.NewIssueSuica;
using Suica.Model.Services;

namespace Suica.ViewModel;

public class ChargeConfirmDialogNewIssueSuicaViewModel : SuicaDialogBaseViewModel
{
    private readonly INewIssueSuicaChargeService _chargeService;
    private readonly ObservableAsPropertyHelper<ChargeAmountAndType> _selectedChargeAmount;
    private readonly ObservableAsPropertyHelper<int> _afterChargeAmount;

    public ChargeConfirmDialogNewIssueSuicaViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        INewIssueSuicaChargeService chargeService) : base(backgroundTaskService, appStateService)
    {
        _chargeService = chargeService;
        _selectedChargeAmount = _chargeService.SelectAmountSubject
                                              .ToProperty(this, vm => vm.SelectedChargeAmount)
                                              .DisposeWith(_disposeBag);

        // AfterChargeAmount is the selected amount itself: a selection with Amount 3000 shows
        // 3000, because no balance is added here.
        _afterChargeAmount = _chargeService.SelectAmountSubject
                                           .Select(x => x.Amount)
                                           .ToProperty(this, vm => vm.AfterChargeAmount)
                                           .DisposeWith(_disposeBag);
    }

    /// <summary>
    /// Until SelectAmountSubject emits, both helpers return the default of their type, and only an
    /// emission fills them.
    /// </summary>
    public ChargeAmountAndType SelectedChargeAmount => _selectedChargeAmount.Value;
    public int AfterChargeAmount => _afterChargeAmount.Value;
}
