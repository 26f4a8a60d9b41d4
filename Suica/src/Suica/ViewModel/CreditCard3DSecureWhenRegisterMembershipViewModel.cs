/*
 * Plugs the membership-registration credit card service into the shared 3-D Secure screen. The
 * service's transaction id stream backs the base class's TdsrTransID property.
 */
using Suica.Model.RegisterMembership;
using Suica.Model.Services;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using System.Reactive.Disposables;

namespace Suica.ViewModel;

public class CreditCard3DSecureWhenRegisterMembershipViewModel : CreditCard3DSecureBaseViewModel
{
    private readonly IRegisterCreditCardWhenRegisterMembershipService _registerCreditCardService;

    public CreditCard3DSecureWhenRegisterMembershipViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IAppProperties appProperties,
        IRegisterCreditCardWhenRegisterMembershipService registerCreditCardService
        )
        : base(backgroundTaskService, appStateService, appProperties)
    {
        _registerCreditCardService = registerCreditCardService;
        // TdsrTransID updates on each emission, and the subscription ends with the dispose bag.
        _tdsrTransID = _registerCreditCardService.TdsrTransID.ToProperty(this, x => x.TdsrTransID).DisposeWith(_disposeBag);
    }
}
