/*
 * Supplies the 3-D Secure step with the page URL and the transaction ID. The base reads
 * TdsrAuthURL from the environment settings once at construction. The derived class mirrors the
 * registration service's TdsrTransID stream into a property that is disposed with the view model.
 */
using System;
using System.Reactive.Disposables;
using ReactiveUI;

using Suica.Model;
using Suica.Model.Services;
using Suica.Model.ApplicationStates;
using Suica.Model.RegisterCreditCard;

namespace Suica.ViewModel;

public class CreditCard3DSecureBaseViewModel : SuicaDialogBaseViewModel
{
    protected readonly IAppProperties _appProperties;

    /// <summary>
    /// A plain field set once in the constructor, so changing it later raises no notification.
    /// </summary>
    public string ThreeDSecureURL;

    /// <summary>
    /// The base leaves this unassigned, and CreditCard3DSecureViewModel binds it in its
    /// constructor.
    /// </summary>
    protected ObservableAsPropertyHelper<string> _tdsrTransID;
    public string TdsrTransID => _tdsrTransID.Value;

    public CreditCard3DSecureBaseViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IAppProperties appProperties)
        : base(backgroundTaskService, appStateService)
    {
        _appProperties = appProperties;

        ThreeDSecureURL = _appProperties.Environment.TdsrAuthURL;
    }
}

public class CreditCard3DSecureViewModel : CreditCard3DSecureBaseViewModel
{
    private readonly IRegisterCreditCardService _registerCreditCardService;

    public CreditCard3DSecureViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IAppProperties appProperties,
        IRegisterCreditCardService registerCreditCardService
    )
    : base(backgroundTaskService, appStateService, appProperties)
    {
        _registerCreditCardService = registerCreditCardService;

        _tdsrTransID = _registerCreditCardService.TdsrTransID
            .ToProperty(this, x => x.TdsrTransID)
            .DisposeWith(_disposeBag);
    }
}
