/*
 * Holds the card details, masked card number, card type and issue mode for issuing a new Suica.
 * Each subject replays only its latest value to new subscribers.
 */
using System.Reactive.Subjects;
using MobileSuicaNGAPI.API.NAKAEN;
using MobileSuicaNGAPI.Constants;

namespace Suica.Model.NewIssueSuica;

public class NewCreditCardInfoContainer : INewCreditCardInfoContainer
{
    public ReplaySubject<RegistUserInfoTempProcessRequest.CreditCard?> CreditCardInfoSubject { get; } = new(1);
    public ReplaySubject<string?> MaskedCreditCardNumberSubject { get; } = new(1);
    public ReplaySubject<eCreditCardType?> CreditCardCardTypeSubject { get; } = new(1);

    public IssueNewSuicaCardMode IssueNewSuicaCardMode { get; set; }

    /// <summary>
    /// Sets the mode back to MySuica and pushes null into all three subjects, so later readers see
    /// empty card data.
    /// </summary>
    public void Initialize()
    {
        IssueNewSuicaCardMode = IssueNewSuicaCardMode.MySuica;
        CreditCardInfoSubject.OnNext(null);
        MaskedCreditCardNumberSubject.OnNext(null);
        CreditCardCardTypeSubject.OnNext(null);
    }
}
