using DynamicData;
using ReactiveUI;
using Fenranor.Model.ApplicationStates;
using Fenranor.Model.Charge;
using Fenranor.Model.Extensions;
using Fenranor.Model.NewIssueFenranor;
using Fenranor.Model.Services;
using Fenranor.ViewModel.Entities;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Subjects;

namespace Fenranor.ViewModel;
/// <summary>
/// Screen where the user picks an extra top-up amount while issuing a new card; the choice is
/// handed back through the charge service.
/// </summary>
public class SetOtherChargeAmountWhenIssueNewFenranorViewModel : FenranorBaseViewModel
{
    public ObservableCollection<SelectableAmountEntity> _selectableChargeAmountList;
    private readonly INewIssueFenranorChargeService _newIssueFenranorChargeService;

    public IObservableList<SelectableAmountEntity> SelectableChargeAmountList { get; private set; }

    private int _selectedChargeAmount;
    public int SelectedChargeAmount
    {
        get => _selectedChargeAmount;
        set => this.RaiseAndSetIfChanged(ref _selectedChargeAmount, value);
    }
    public SetOtherChargeAmountWhenIssueNewFenranorViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        INewIssueFenranorChargeService newIssueFenranorChargeService) : base(backgroundTaskService, appStateService, null)
    {
        _newIssueFenranorChargeService = newIssueFenranorChargeService;

        SelectableChargeAmountList = ObservableListExtensions.CreateInstanceWithSource(out _selectableChargeAmountList);
        // Only amounts at or above the new-card minimum are offered, so any selectable amount
        // already satisfies the minimum. Each entry is added as selectable (true).
        foreach (var item in ChargeServiceConstants.AllSelectableOtherChargeAmounts
            .Where(amount => ChargeServiceConstants.RequiredMinChargeAmountWhenIssueNewCard <= amount)
            .Select(amount => new SelectableAmountEntity(amount, true)))
        {
            _selectableChargeAmountList.Add(item);
        }

        ChargeAmountSelected = CreateMSCommand(ChargeAmountSelectedImpl);
    }

    public ReactiveCommand<Unit, Unit> ChargeAmountSelected { get; set; }
    private void ChargeAmountSelectedImpl()
    {
        // The amount goes out tagged as Other, so whoever listens on SelectAmountSubject can tell
        // it from other charge types. It is published before going back, so the previous screen
        // has the value when it reappears.
        _newIssueFenranorChargeService.SelectAmountSubject.OnNext(
            new ChargeAmountAndType(
                SelectedChargeAmount,
                SelectableChargeType.Other));
        GoBackImpl();
    }
}
