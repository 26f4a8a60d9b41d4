/*
 * Keeps the charge amount and settlement choice for issuing a new Suica in its own replay
 * subjects. The three credit card subjects are not stored here but forwarded from the injected
 * container, so any holder of that same container instance reads and writes the same card values.
 */
using MobileSuicaNGAPI.API.NAKAEN;
using Suica.Model.Charge;
using System.Reactive.Subjects;

namespace Suica.Model.NewIssueSuica;

public class NewIssueSuicaChargeService : INewIssueSuicaChargeService
{
    private INewCreditCardInfoContainer _newCreditCardInfoContainer;
    
    public ReplaySubject<ChargeAmountAndType?> SelectAmountSubject { get; } = new(1);

    public ReplaySubject<RegistUserInfoTempProcessRequest.eSettlementMode> SelectSettlementSubject { get; } = new(1);
    
    public NewIssueSuicaChargeService(INewCreditCardInfoContainer newCreditCardInfoContainer)
    {
        _newCreditCardInfoContainer = newCreditCardInfoContainer;
    }
    
    /// <summary>
    /// Each access returns the container's subject itself, so values pushed here also reach the
    /// container and are cleared by its Initialize.
    /// </summary>
    public ReplaySubject<RegistUserInfoTempProcessRequest.CreditCard?> CreditCardInfoSubject =>
        _newCreditCardInfoContainer.CreditCardInfoSubject;

    public ReplaySubject<MobileSuicaNGAPI.Constants.eCreditCardType?> CreditCardCardTypeSubject =>
        _newCreditCardInfoContainer.CreditCardCardTypeSubject;

    public ReplaySubject<string?> MaskedCreditCardNumberSubject =>
        _newCreditCardInfoContainer.MaskedCreditCardNumberSubject;
}
