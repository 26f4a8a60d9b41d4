/*
 * Declares three via-station auto-complete view models that add no members to
 * CommuterPassAutoCompleteViaStationViewModelBase. Each one only chooses which service the base
 * receives as its third constructor argument. The other four dependencies are the same for all
 * three and are forwarded in order.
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
/// Via-station variant over ICommuterPassPurchaseService. It has no overrides or fields, so all of
/// its behavior lives in the base.
/// </summary>
public class CommuterPassAutoCompleteViaStationViewModel
    : CommuterPassAutoCompleteViaStationViewModelBase
{
    /// <summary>
    /// Forwards each argument unchanged. No null check is made here.
    /// </summary>
    public CommuterPassAutoCompleteViaStationViewModel(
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
/// Via-station variant over IChangePassSectionService. It differs from its siblings only in this
/// parameter type.
/// </summary>
public class CommuterPassAutoCompleteViaStationWhenChangeSectionViewModel
    : CommuterPassAutoCompleteViaStationViewModelBase
{
    /// <summary>
    /// Whatever creates this type must pass an IChangePassSectionService. The base receives it in
    /// the third position.
    /// </summary>
    public CommuterPassAutoCompleteViaStationWhenChangeSectionViewModel(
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
/// Via-station variant whose third dependency is ICommuterPassPurchaseWhenIssueNewSuicaService. It
/// adds no members.
/// </summary>
public class CommuterPassAutoCompleteViaStationWhenIssueNewSuicaViewModel
    : CommuterPassAutoCompleteViaStationViewModelBase
{
    /// <summary>
    /// The parameter is named changePassSectionService but is typed
    /// ICommuterPassPurchaseWhenIssueNewSuicaService. The type decides what gets passed, and the
    /// base receives it in the third position.
    /// </summary>
    public CommuterPassAutoCompleteViaStationWhenIssueNewSuicaViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        ICommuterPassPurchaseWhenIssueNewSuicaService changePassSectionService,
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
