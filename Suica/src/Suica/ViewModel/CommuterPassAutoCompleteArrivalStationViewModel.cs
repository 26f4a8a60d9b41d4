/*
 * Declares three arrival-station auto-complete view models that add no members of their own, so
 * all of their behavior comes from CommuterPassAutoCompleteArrivalStationViewModelBase. Each
 * constructor forwards its five dependencies to the base unchanged and in the order received. The
 * three types differ only in the declared type of the third dependency.
 */
using Suica.Model.ApplicationStates;
using Suica.Model.CommuterPassPurchase;
using Suica.Model.NewIssueSuica;
using Suica.Model.SearchStation;
using Suica.Model.Services;
using Suica.Model.TextResourceProvider;
using Suica.ViewModel.Base;

namespace Suica.ViewModel;

/// <summary>
/// Variant built on ICommuterPassPurchaseService. It has no overrides and no state, so it behaves
/// exactly like the base given that service.
/// </summary>
public class CommuterPassAutoCompleteArrivalStationViewModel
    : CommuterPassAutoCompleteArrivalStationViewModelBase
{
    /// <summary>
    /// Passes every argument straight through. No null check is made at this level.
    /// </summary>
    public CommuterPassAutoCompleteArrivalStationViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        ICommuterPassPurchaseService commuterPassSearchable,
        ICommuterPassStationSearchService commuterPassStationSearchService,
        ITextResourceProvider textResourceProvider
    )
        : base(
            backgroundTaskService,
            appStateService,
            commuterPassSearchable,
            commuterPassStationSearchService,
            textResourceProvider
        ) { }
}

/// <summary>
/// Variant whose third dependency is IChangePassSectionService. The base constructor accepts that
/// type in the same position as the purchase service.
/// </summary>
public class CommuterPassAutoCompleteArrivalStationWhenChangeSectionViewModel
    : CommuterPassAutoCompleteArrivalStationViewModelBase
{
    /// <summary>
    /// Whatever creates this type must supply an IChangePassSectionService. A plain purchase
    /// service does not match this signature.
    /// </summary>
    public CommuterPassAutoCompleteArrivalStationWhenChangeSectionViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IChangePassSectionService changePassSectionService,
        ICommuterPassStationSearchService commuterPassStationSearchService,
        ITextResourceProvider textResourceProvider
    )
        : base(
            backgroundTaskService,
            appStateService,
            changePassSectionService,
            commuterPassStationSearchService,
            textResourceProvider
        ) { }
}

/// <summary>
/// Variant whose third dependency is ICommuterPassPurchaseWhenIssueNewSuicaService. It is otherwise
/// identical to its two siblings.
/// </summary>
public class CommuterPassAutoCompleteArrivalStationWhenIssueNewSuicaViewModel
    : CommuterPassAutoCompleteArrivalStationViewModelBase
{
    /// <summary>
    /// Forwards issueNewSuicaService into the base's third parameter slot, the same slot the other
    /// variants fill with their own service.
    /// </summary>
    public CommuterPassAutoCompleteArrivalStationWhenIssueNewSuicaViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        ICommuterPassPurchaseWhenIssueNewSuicaService issueNewSuicaService,
        ICommuterPassStationSearchService commuterPassStationSearchService,
        ITextResourceProvider textResourceProvider
    )
        : base(
            backgroundTaskService,
            appStateService,
            issueNewSuicaService,
            commuterPassStationSearchService,
            textResourceProvider
        ) { }
}
