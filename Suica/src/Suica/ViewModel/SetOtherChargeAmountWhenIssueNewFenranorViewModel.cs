/*
 * Offers a list of "other" charge amounts when issuing a new card, keeping only amounts at or
 * above the required minimum, and reports the amount the user picked back to the charge service.
 * The constructor fills the backing collection once. The view writes SelectedChargeAmount, and the
 * command reads it when it runs, so the value sent is whatever is selected at that moment.
 */
using DynamicData;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Charge;
using Suica.Model.Extensions;
using Suica.Model.NewIssueSuica;
using Suica.Model.Services;
using Suica.ViewModel.Entities;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Subjects;

namespace Suica.ViewModel;
public class SetOtherChargeAmountWhenIssueNewSuicaViewModel : SuicaBaseViewModel
{
    public ObservableCollection<SelectableAmountEntity> _selectableChargeAmountList;
    private readonly INewIssueSuicaChargeService _newIssueSuicaChargeService;

    public IObservableList<SelectableAmountEntity> SelectableChargeAmountList { get; private set; }

    private int _selectedChargeAmount;
    public int SelectedChargeAmount
    {
        get => _selectedChargeAmount;
        set => this.RaiseAndSetIfChanged(ref _selectedChargeAmount, value);
    }
    public SetOtherChargeAmountWhenIssueNewSuicaViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        INewIssueSuicaChargeService newIssueSuicaChargeService) : base(backgroundTaskService, appStateService, null)
    {
        _newIssueSuicaChargeService = newIssueSuicaChargeService;

        // The out parameter hands over the collection that the loop below fills; the returned list
        // is what the view binds to.
        SelectableChargeAmountList = ObservableListExtensions.CreateInstanceWithSource(out _selectableChargeAmountList);
        // An amount below RequiredMinChargeAmountWhenIssueNewCard is dropped, and every kept
        // amount becomes an entity created with true.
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
        // The amount is tagged as Other and pushed to the subject before GoBackImpl, so
        // subscribers get it before the page is left.
        _newIssueSuicaChargeService.SelectAmountSubject.OnNext(
            new ChargeAmountAndType(
                SelectedChargeAmount,
                SelectableChargeType.Other));
        GoBackImpl();
    }
}
