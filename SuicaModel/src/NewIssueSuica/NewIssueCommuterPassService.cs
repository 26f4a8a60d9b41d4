/*
 * Runs the server and chip steps that issue a new Suica together with a commuter pass. PurchaseNew
 * runs them in order: a temporary user registration, whose user number is kept in _userNumberTemp,
 * then a secure element lookup, then a card request, which stores its issue data in _issueData,
 * and last the write to the chip. Each later step reads a field the earlier step set, so the steps
 * only make sense in this order. Inputs such as the Suica name, settlement choice, pass details
 * and card data are read from replay subjects that other code fills.
 */
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAKAEN;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.API.NATEST;
using MobileSuicaNGAPI.API.NAVASP;
using MobileSuicaNGAPI.Client;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Extensions;
using Suica.Model.SettlementThreeDSecure;
using Suica.Model.Utils;
using System.Reactive.Subjects;
using System.Reactive.Linq;

namespace Suica.Model.NewIssueSuica;

public class NewIssueCommuterPassService : INewIssueCommuterPassService
{
    /// <summary>
    /// Read from the app state's default card on each access; the registration request sends these
    /// values.
    /// </summary>
    public string? IDm => _appStateService.DefaultSuicaCardIdm;
    public string? Cid => _appStateService.DefaultSuicaCardCid;

    public ReplaySubject<RegistUserInfoTempProcessRequest.eSettlementMode> SelectSettlementSubject { get; } = new(1);
    public ReplaySubject<string?> SuicaName { get; } = new(1);
    /// <summary>
    /// Gets a value only after a card has been written to the chip and the app state has been
    /// refreshed.
    /// </summary>
    public ReplaySubject<string?> IssuedSuicaCardCid { get; } = new(1);
    public ReplaySubject<string?> IssuedSuicaCardIdm { get; } = new(1);

    /// <summary>
    /// Supplies the token only when Google Pay is selected and the app properties don't supply a
    /// fixed payment token.
    /// </summary>
    public ReplaySubject<string?> GooglePayTokenSubject { get; } = new(1);

    private readonly IWebAPI _webApi;
    private readonly IAppStateService _appStateService;
    private readonly ICommuterPassPurchaseWhenIssueNewSuicaService _commuterPassPurchaseService;
    private readonly INewCreditCardInfoContainer _newCreditCardInfoContainer;
    private readonly IFelicaProvider _felicaProvider;
    private readonly ISettlementThreeDSecureService _settlementThreeDSecureService;
    private readonly IAppProperties _appProperties;
    /// <summary>
    /// Set by a successful temporary registration and sent with the card request; until then it
    /// holds the int default of 0.
    /// </summary>
    private int _userNumberTemp;
    /// <summary>
    /// Set only when GetCardObservable succeeds, which is why PurchaseNew can dereference it with !
    /// afterwards.
    /// </summary>
    private GetCardResponse._IssueData? _issueData;

    public NewIssueCommuterPassService(IWebAPI webApi, IAppStateService appStateService, IAppProperties appProperties,
        ICommuterPassPurchaseWhenIssueNewSuicaService commuterPassPurchaseService,
        INewCreditCardInfoContainer newCreditCardInfoContainer,
        IFelicaProvider felicaProvider,
        ISettlementThreeDSecureService settlementThreeDSecureService)
    {
        _webApi = webApi;
        _appStateService = appStateService;
        _appProperties = appProperties;
        _commuterPassPurchaseService = commuterPassPurchaseService;
        _newCreditCardInfoContainer = newCreditCardInfoContainer;
        _felicaProvider = felicaProvider;
        _settlementThreeDSecureService = settlementThreeDSecureService;
    }

    /// <summary>
    /// Returns false as soon as any step fails, and true only when the chip holds the new card. The
    /// 2xxx flag is true only while the temporary registration runs, and it is cleared before every
    /// later return.
    /// </summary>
    public async Task<bool> PurchaseNew(string? idm, string? cid, List<string> passRouteInfo, bool isOffPeak)
    {
        // 2xxx
        _appStateService.ResultCode2xxxErrorFromLinkageDataApi = true;

        if (!await RegisterUserInfoTempProcessObservable(isOffPeak))
        {
            // 2xxx
            _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
            return false;
        }

        // The secure element info is fetched between registration and the card request, because
        // the card request sends its SeId, SepId and SeType.
        var seInfo = await _felicaProvider.GetSeInfo();
        if (seInfo == null)
        {
            //SePlatformErrorダイアログ発火用に2xxx以外で返す
            _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
            return false;
        }

        // 2xxx
        _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;

        if (!await GetCardObservable(seInfo))
        {
            return false;
        }

        // The card number, linkage data, OTP and SE type all come from the issue data that the
        // card request returned.
        return await IssueNewCardObservable(_issueData!.CardNumber!, _issueData.LinkageData!, _issueData.Otp!,
            seInfo.SeType!);
    }

    private async Task<bool> RegisterUserInfoTempProcessObservable(bool isOffPeak)
    {
        var response = await RequestRegisterUserInfoTempProcessAsync(isOffPeak);
        // A null response also fails here: the null-conditional makes the result code compare as
        // null, which is not equal to "0000".
        if (response?.Header.ResultCode != "0000" || response is not { UserNumberTemp: not null })
        {
            return false;
        }

        _userNumberTemp = response.UserNumberTemp.Value;

        return true;
    }

    /// <summary>
    /// Public, so it can also be called alone; passing checkMode true marks the request with
    /// SetCheckMode before it is sent.
    /// </summary>
    public async Task<RegistUserInfoTempProcessResponse?> RequestRegisterUserInfoTempProcessAsync(bool isOffPeak, bool? checkMode = null)
    {
        var request = new RegistUserInfoTempProcessRequest
        {
            Header = { BusinessType = "12" }
        };
        RegistUserInfoTempProcessRequest.Group group = new();
        {
            var suicaCardName = await SuicaName.GetValueOrDefault();
            group.SuicaCardName = suicaCardName.ReplaceYenToBackSlash();
        }

        var creditCard = await _newCreditCardInfoContainer.CreditCardInfoSubject.GetValueOrDefault();
        // 定期券券面情報
        var inputTicketFace = await _commuterPassPurchaseService.PurchaseTicketFaceRequest.GetValueOrDefault();
        var ticketFace = await _commuterPassPurchaseService.PurchaseTicketFace.GetValueOrDefault();

        // 平休日判定用に普通定期or特急定期を固定値で入れる
        int? passType;

        // For off-peak, the pass type is fixed to 15 instead of being taken from ticketFace. Every
        // other field comes from inputTicketFace, so the request mixes the two sources.
        if (isOffPeak)
        {
            // 平日判定お休みは「15」
            passType = 15;
        }
        else
        {
            passType = ticketFace.PassType;
        }
        var convertedTicketFace = new RegistUserInfoTempProcessRequest.TicketFace
        {
            DepartureStationName1 = inputTicketFace.DepartureStationName1,
            ArrivalStationName1 = inputTicketFace.ArrivalStationName1,
            PassType = passType,
            TermOfValidity = inputTicketFace.TermOfValidity,
            StartDate = inputTicketFace.StartDate,
            Fare = inputTicketFace.Fare,
            TransitionTreatFlag = false,
        };
        var seletedRouteList = await _commuterPassPurchaseService.SelectedRouteList.GetValueOrDefault();
        // Only the selected route's PassRouteInfo is sent, wrapped in a one-element list.
        var routeList = new List<string> { seletedRouteList.PassRouteInfo! };

        var settlementMode = await SelectSettlementSubject.GetValueOrDefault();
        string? token = null;
        // The token is set only for Google Pay. If UsePaymentToken is true, PaymentToken from the
        // app properties is used; otherwise the token comes from GooglePayTokenSubject. For any
        // other mode the token stays null.
        if (settlementMode == RegistUserInfoTempProcessRequest.eSettlementMode.googlePay)
        {
            if(_appProperties.UsePaymentToken)
            {
                token = _appProperties.PaymentToken;
            }
            else
            {
                token = await GooglePayTokenSubject.GetValueOrDefault();
            }
            
        }

        RegistUserInfoTempProcessRequest.CreditCard? card = null;
        // The settlement card is built only in credit card mode. It combines the stored card's
        // brand, token version, number and period with the 3-D Secure transaction ID and
        // cardholder name. The stored creditCard is still passed to AddCard_12 in every mode.
        if (settlementMode == RegistUserInfoTempProcessRequest.eSettlementMode.creditCard)
        {
            card = new RegistUserInfoTempProcessRequest.CreditCard
            {
                BrandType = creditCard.BrandType,
                TokenVersion = creditCard.TokenVersion,
                CardNumber = creditCard.CardNumber,
                CardPeriod = creditCard.CardPeriod,
                TdsrTransID = _settlementThreeDSecureService.TdsrTransID.Value,
                CardholderName = _settlementThreeDSecureService.CardholderName.Value,
            };
        }

        if (checkMode is true)
        {
            request.SetCheckMode();
        }

        var settlementInfo = new RegistUserInfoTempProcessRequest.SettlementInfo
        {
            Mode = settlementMode,
            Token = token,
            CreditCard = card
        };

        request.AddCard_12(
            IDm,
            Cid,
            group,
            creditCard,
            convertedTicketFace,
            routeList,
            settlementInfo);

        return await _webApi.RegistUserInfoTempProcessAsync(request);
    }

    private async Task<bool> GetCardObservable(ISeInfo seInfo)
    {
        var response = await RequestGetCardAsync(seInfo);
        // Fails on a null response, a result code other than "0000", or missing issue data; only a
        // full success updates _issueData.
        if (response?.Header.ResultCode != "0000" || response.IssueData == null)
        {
            return false;
        }

        _issueData = response.IssueData;

        return true;
    }

    private async Task<GetCardResponse?> RequestGetCardAsync(ISeInfo seInfo)
    {
        var request = new GetCardRequest();
        // Depends on _userNumberTemp, so this must run after a successful temporary registration.
        request.SetUserInfoTemp(_userNumberTemp);
        request.SetIssueData(seInfo.SeId!, seInfo.SepId!, seInfo.SeType!);

        return await _webApi.GetCardAsync(request);
    }

    private async Task<bool> IssueNewCardObservable(
        string cardNumber,
        string linkageData,
        string otp,
        string seType)
    {
        ICard? card;
        {
            // Writes the card to the chip using the linkage data and OTP; a null result means the
            // write failed.
            var result = await _felicaProvider.IssueNewCard(linkageData, otp);
            card = result;
        }

        // The chip state is refreshed before the null check, so it runs whether or not issuance
        // produced a card.
        await _appStateService.RefleshChip();

        if (card == null)
        {
            Logger.Debug("failed to issue SuicaCard to chip.");
            return false;
        }

        // If the app state still has no card info after the refresh, an InvalidRequestException is
        // thrown instead of returning false, so callers must handle both outcomes.
        if (_appStateService.SuicaCardInfoList == null || !_appStateService.SuicaCardInfoList.Any())
        {
            throw new InvalidRequestException(0);
        }

        // ICard取得
        await _appStateService.GetSuicaCardInfoAsync();

        IssuedSuicaCardCid.OnNext(card.GetCid());
        IssuedSuicaCardIdm.OnNext(card.GetIDm());

        return true;
    }

    private async Task<IssueNewCardResponse?> RequestIssueNewCardAsync(string cardNumber, string otp, string seType)
    {
        var request = new IssueNewCardRequest
        {
            Header = { ApiID = "NATEST01", BusinessType = "00" }
        };
        if (_appStateService.HasGroupUserNumber)
        {
            request.SetPayload(cardNumber, otp, seType, _appStateService.GroupUserNumber!.ToString()!);
        }
        else
        {
            request.SetPayload(cardNumber, otp, seType);
        }

        return await _webApi.IssueNewCardAsync(request);
    }

    private static RegistUserInfoTempProcessRequest.TicketFace ConvertTicketFace(GetPurchaseRefundPassInfoResponse.TicketFace ticketFace)
    {
        var convertedTicketFace = new RegistUserInfoTempProcessRequest.TicketFace
        {
            DepartureStationName1 = ticketFace.DepartureStationName1,
            ArrivalStationName1 = ticketFace.ArrivalStationName1,
            PassType = ticketFace.PassType,
            TermOfValidity = ticketFace.TermOfValidity,
            StartDate = ticketFace.StartDate,
            Fare = ticketFace.Fare,
            TransitionTreatFlag = false,
        };

        return convertedTicketFace;
    }
}
