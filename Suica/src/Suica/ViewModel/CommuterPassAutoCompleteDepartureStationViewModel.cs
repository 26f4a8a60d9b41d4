/*
 * Declares three departure-station auto-complete view models that add nothing of their own to
 * CommuterPassAutoCompleteDepartureStationViewModelBase. Each constructor hands its five
 * dependencies to the base unchanged and in the same order. The variants differ only in which
 * service type fills the third position: ICommuterPassPurchaseService, IChangePassSectionService
 * or ICommuterPassPurchaseWhenIssueNewSuicaService.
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
/// Departure variant over ICommuterPassPurchaseService. With no overrides, its behavior is entirely
/// that of the base given this service.
/// </summary>
public class CommuterPassAutoCompleteDepartureStationViewModel
    : CommuterPassAutoCompleteDepartureStationViewModelBase
{
    /// <summary>
    /// A pure pass-through. Changing the order of the arguments here would have to match the base
    /// constructor's parameter order.
    /// </summary>
    public CommuterPassAutoCompleteDepartureStationViewModel(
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
/// Departure variant over IChangePassSectionService. Because the type differs, this variant and the
/// plain one are not interchangeable where a specific class is requested.
/// </summary>
public class CommuterPassAutoCompleteDepartureStationWhenChangeSectionViewModel
    : CommuterPassAutoCompleteDepartureStationViewModelBase
{
    /// <summary>
    /// Requires an IChangePassSectionService and forwards it to the base's third parameter. The
    /// other arguments are forwarded exactly as given.
    /// </summary>
    public CommuterPassAutoCompleteDepartureStationWhenChangeSectionViewModel(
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
/// Departure variant over ICommuterPassPurchaseWhenIssueNewSuicaService. It adds no members.
/// </summary>
public class CommuterPassAutoCompleteDepartureStationWhenIssueNewSuicaViewModel
    : CommuterPassAutoCompleteDepartureStationViewModelBase
{
    /// <summary>
    /// Forwards issueNewSuicaService into the base's third position. The base must accept this
    /// interface there, just as it accepts the other two.
    /// </summary>
    public CommuterPassAutoCompleteDepartureStationWhenIssueNewSuicaViewModel(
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
