/*
 * Wraps three credit-card 3-D Secure web API calls: checking whether authentication is needed,
 * obtaining a method URL together with a transaction ID, and sending that ID back as the result
 * step. Each call builds its request the same way. It sets a business-type header chosen by
 * whether the pattern is AddCard, then makes one AddCard_SettlementTds call whose use-case number
 * (1 to 4) and fare slot depend on the use case. The latest transaction ID and cardholder name
 * live in BehaviorSubjects so observers always see the current value, and InitCreditCardInfo
 * resets both to null.
 */
using System.Reactive.Subjects;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.Client;

namespace Suica.Model.SettlementThreeDSecure;

public class SettlementThreeDSecureService : ISettlementThreeDSecureService
{
    private readonly IWebAPI _webAPI;

    /// <summary>
    /// Starts null and is set by GetMethodUrlAsync; a new subscriber receives the current value
    /// immediately.
    /// </summary>
    public BehaviorSubject<string> TdsrTransID { get; } = new BehaviorSubject<string>(null);
    /// <summary>
    /// Starts null; within this class it is only ever cleared, by InitCreditCardInfo.
    /// </summary>
    public BehaviorSubject<string> CardholderName { get; } = new BehaviorSubject<string>(null);

    public SettlementThreeDSecureService(IWebAPI webAPI)
    {
        _webAPI = webAPI;
    }

    /// <summary>
    /// Returns the ThreeDSecureAuthStatus of the first card entry in the response for this card,
    /// use case and amount.
    /// </summary>
    public async Task<bool> GetSettlementTdsNecessityAsync(string idm, string cid, CheckCreditCardInfoDataRequest.CreditCard creditCard, SettlementTdsUseCase useCase, int fare, BusinessTypePattern businessTypePattern)
    {
        var request = new CheckCreditCardInfoDataRequest();

        // Every pattern other than AddCard falls to the else branch, so only AddCard gets the
        // first code.
        if (businessTypePattern == BusinessTypePattern.AddCard)
        {
            // 払戻後新ご利用区分以前の場合はMy Suica2・ビューモバイルとビューネット(PC)を「37」に設定する
            request.Header.BusinessType = "37";
        }
        else
        {
            // 払戻後新ご利用区分の場合はMy Suica2・ビューモバイルとビューネット(PC)を「38」に設定する
            request.Header.BusinessType = "38";
        }

        // Stays 0 if useCase matches no case; AddCard_SettlementTds is then never called, and the
        // request is sent without the card data that call adds.
        int usecaseValue = 0;
        switch (useCase)
        {
            case SettlementTdsUseCase.SF:
                // ご利用可能SFの購入
                usecaseValue = 1;
                // SF passes fare positionally as the seventh argument. The other cases route it
                // through a named parameter (commuterPassFare, greenTicketFare, amount), so each
                // use case fills a different amount slot.
                request.AddCard_SettlementTds(
                    idm,
                    cid,
                    null,
                    true,
                    creditCard,
                    usecaseValue,
                    fare);
                break;
            case SettlementTdsUseCase.CommuterPass:
                // 通勤定期券（新規）の購入、通勤定期券（継続）の購入、通学定期券（新規）の購入、通学定期券（継続）の購入、お得意様定期券（新規）の購入、お得意様定期券（継続）の購入
                usecaseValue = 2;
                request.AddCard_SettlementTds(
                    idm,
                    cid,
                    null,
                    true,
                    creditCard,
                    usecaseValue,
                    commuterPassFare: fare);
                break;
            case SettlementTdsUseCase.GreenTicket:
                // エキねっとのチケット購入
                usecaseValue = 3;
                request.AddCard_SettlementTds(
                    idm,
                    cid,
                    null,
                    true,
                    creditCard,
                    usecaseValue,
                    greenTicketFare: fare);
                break;
            case SettlementTdsUseCase.EventTicket:
                // イベントチケット購入
                usecaseValue = 4;
                request.AddCard_SettlementTds(
                    idm,
                    cid,
                    null,
                    true,
                    creditCard,
                    usecaseValue,
                    amount: fare);
                    break;
        }

        // The caller's card object goes into the request as given, unlike
        // GetSettlementTdsResultAsync, which builds a new one.
        var response = await _webAPI.CheckCreditCardInfoDataAsync(request);
        // Only the first card entry is read; any further entries in CardList are ignored.
        return response.CardList.FirstOrDefault().ThreeDSecureAuthStatus;
    }

    /// <summary>
    /// Uses the same header and use-case mapping as the necessity check, but with its own
    /// business-type codes and without the null and true arguments before the card.
    /// </summary>
    public async Task<string> GetMethodUrlAsync(string idm, string cid, GetMethodUrlRequest.CreditCard creditCard, SettlementTdsUseCase useCase, int fare, BusinessTypePattern businessTypePattern)
    {
        var request = new GetMethodUrlRequest();

        if (businessTypePattern == BusinessTypePattern.AddCard)
        {
            // 払戻後新ご利用区分以前の場合はMy Suica2・ビューモバイルとビューネット(PC)を「03」に設定する
            request.Header.BusinessType = "03";
        }
        else
        {
            // 払戻後新ご利用区分の場合はMy Suica2・ビューモバイルとビューネット(PC)を「04」に設定する
            request.Header.BusinessType = "04";
        }

        int usecaseValue = 0;
        switch (useCase)
        {
            case SettlementTdsUseCase.SF:
                // ご利用可能SFの購入
                usecaseValue = 1;
                request.AddCard_SettlementTds(
                    idm,
                    cid,
                    creditCard,
                    usecaseValue,
                    fare);
                break;
            case SettlementTdsUseCase.CommuterPass:
                // 通勤定期券（新規）の購入、通勤定期券（継続）の購入、通学定期券（新規）の購入、通学定期券（継続）の購入、お得意様定期券（新規）の購入、お得意様定期券（継続）の購入
                usecaseValue = 2;
                request.AddCard_SettlementTds(
                    idm,
                    cid,
                    creditCard,
                    usecaseValue,
                    commuterPassFare: fare);
                break;
            case SettlementTdsUseCase.GreenTicket:
                // エキねっとのチケット購入
                usecaseValue = 3;
                request.AddCard_SettlementTds(
                    idm,
                    cid,
                    creditCard,
                    usecaseValue,
                    greenTicketFare: fare);
                break;
            case SettlementTdsUseCase.EventTicket:
                // イベントチケット購入
                usecaseValue = 4;
                request.AddCard_SettlementTds(
                    idm,
                    cid,
                    creditCard,
                    usecaseValue,
                    amount: fare);
               break;
        }

        // Takes the ID from the first card entry and publishes it to TdsrTransID before returning,
        // so subscribers get it even if the caller ignores the return value.
        string tdsrTransId = (await _webAPI.GetMethodUrlAsync(request)).CardList[0].TdsrTransID;
        TdsrTransID.OnNext(tdsrTransId);
        return tdsrTransId;
    }

    /// <summary>
    /// The tdsrTransID argument is sent as given; the value held in the TdsrTransID subject is not
    /// read here.
    /// </summary>
    public async Task<bool> GetSettlementTdsResultAsync(string idm, string cid, string tdsrTransID, CheckCreditCardInfoDataRequest.CreditCard creditCard, SettlementTdsUseCase useCase, int fare, BusinessTypePattern businessTypePattern)
    {
        var request = new CheckCreditCardInfoDataRequest();
        // A new card object is built so the transaction ID can be attached without altering the
        // caller's creditCard.
        CheckCreditCardInfoDataRequest.CreditCard card = null;

        if (businessTypePattern == BusinessTypePattern.AddCard)
        {
            // 払戻後新ご利用区分以前の場合はMy Suica2・ビューモバイルとビューネット(PC)を「44」に設定する
            request.Header.BusinessType = "44";

            // For AddCard, the token version, brand, number and period are copied from creditCard
            // alongside the transaction ID.
            card = new CheckCreditCardInfoDataRequest.CreditCard
            {
                TokenVersion = creditCard.TokenVersion,
                BrandType = creditCard.BrandType,
                CardNumber = creditCard.CardNumber,
                CardPeriod = creditCard.CardPeriod,
                TdsrTransID = tdsrTransID
            };
        }
        else
        {
            // 払戻後新ご利用区分の場合はMy Suica2・ビューモバイルとビューネット(PC)を「45」に設定する
            request.Header.BusinessType = "45";

            // Otherwise only the transaction ID is sent, and no other field of creditCard is used.
            card = new CheckCreditCardInfoDataRequest.CreditCard
            {
                TdsrTransID = tdsrTransID,
            };
        }

        int usecaseValue = 0;
        // Uses the same use-case numbers and fare slots as the other two methods, but passes the
        // newly built card.
        switch (useCase)
        {
            case SettlementTdsUseCase.SF:
                // ご利用可能SFの購入
                usecaseValue = 1;
                request.AddCard_SettlementTds(
                    idm,
                    cid,
                    null,
                    true,
                    card,
                    usecaseValue,
                    fare);
                break;
            case SettlementTdsUseCase.CommuterPass:
                // 通勤定期券（新規）の購入、通勤定期券（継続）の購入、通学定期券（新規）の購入、通学定期券（継続）の購入、お得意様定期券（新規）の購入、お得意様定期券（継続）の購入
                usecaseValue = 2;
                request.AddCard_SettlementTds(
                    idm,
                    cid,
                    null,
                    true,
                    card,
                    usecaseValue,
                    commuterPassFare: fare);
                break;
            case SettlementTdsUseCase.GreenTicket:
                // エキねっとのチケット購入
                usecaseValue = 3;
                request.AddCard_SettlementTds(
                    idm,
                    cid,
                    null,
                    true,
                    card,
                    usecaseValue,
                    greenTicketFare: fare);
                break;
            case SettlementTdsUseCase.EventTicket:
                // イベントチケット購入
                usecaseValue = 4;
                request.AddCard_SettlementTds(
                    idm,
                    cid,
                    null,
                    true,
                    card,
                    usecaseValue,
                    amount: fare);
                break;
        }

        // The response is discarded, so the method returns true whenever the call completes; a
        // failure surfaces only as an exception from the call.
        await _webAPI.CheckCreditCardInfoDataAsync(request);
        return true;
    }

    /// <summary>
    /// Pushes null to both subjects, so current subscribers and any later ones see the cleared
    /// state.
    /// </summary>
    public void InitCreditCardInfo()
    {
        TdsrTransID.OnNext(null);
        CardholderName.OnNext(null);
    }
}
