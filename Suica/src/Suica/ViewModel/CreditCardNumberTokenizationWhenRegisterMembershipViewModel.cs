/*
 * Supplies the shared card tokenization screen with the entered card number and one-time password
 * from the membership-registration service. The tokenized result is written back into that same
 * service. Inputs arrive through helper-backed properties, and output leaves through
 * SetTokenedResult, which pushes onto the service's streams.
 */
using Suica.Model.RegisterMembership;
using Suica.Model.Services;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using System.Reactive.Disposables;

namespace Suica.ViewModel;

public class CreditCardNumberTokenizationWhenRegisterMembershipViewModel : CreditCardNumberTokenizationBaseViewModel
{
    IRegisterCreditCardWhenRegisterMembershipService _registerCreditCardService;

    public CreditCardNumberTokenizationWhenRegisterMembershipViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IAppProperties appProperties,
        IRegisterCreditCardWhenRegisterMembershipService registerCreditCardService)
        : base(backgroundTaskService, appStateService, appProperties)
    {
        _registerCreditCardService = registerCreditCardService;
        _inputCreditCardNumber = _registerCreditCardService.InputCreditCardNumber
            .ToProperty(this, x => x.InputCreditCardNumber)
            .DisposeWith(_disposeBag);
        _oneTimePassword = _registerCreditCardService.TokenizationOneTimePassword
            .ToProperty(this, x => x.OneTimePassword)
            .DisposeWith(_disposeBag);
    }

    public override void SetTokenedResult(string data)
    {
        // The raw data is parsed by the base class, and three fields of that result are used here.
        var res = ParseTokenedResult(data);

        // Brand, token version and tokenized number go out as three separate emissions in this
        // order, so a subscriber to one stream may run before the others are updated.
        _registerCreditCardService.CardBrandType.OnNext(res.Result_1);
        _registerCreditCardService.TokenVersion.OnNext(res.TokenVersion);
        _registerCreditCardService.TokenedCreditCardNumber.OnNext(res.TokenMemberNum);
    }
}
