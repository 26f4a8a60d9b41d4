/*
 * Issues a Suica card to the device's secure element, either as a new card paid for through a
 * selected settlement mode or as an imported card identified by its number and expiry. Both public
 * flows run a chain of web API calls, and each call must return the result code "0000" before the
 * next runs. A temporary user registration returns a temporary user number. GetCard combines that
 * number with the secure element info and returns linkage data and an OTP, which the Felica
 * provider uses to issue the card. On success the chip and card list are refreshed and the new
 * card's Cid and IDm are pushed to replay subjects; failures return false, except an empty card
 * list, which throws.
 */
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.API.NAKAEN;
using MobileSuicaNGAPI.API.NATEST;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Charge;
using Suica.Model.Extensions;
using Suica.Model.Utils;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.API.NAVASP;
using MobileSuicaNGAPI.API.NAVAME;

namespace Suica.Model.NewIssueSuica;

/// <summary>
/// ビンタ・新規発行乗車券機能のチャージから発行までのロジック、データモデルのクラスです
/// </summary>
public class NewIssueSuicaService : INewIssueSuicaService
{
    /// <summary>
    /// The collaborators are assigned once in the constructor and never reassigned. App state
    /// supplies the default card IDs, carries the 2xxx error flag and performs the refreshes after
    /// issuance.
    /// </summary>
    private readonly IWebAPI _webApi;
    private readonly IAppStateService _appStateService;
    private readonly IAppProperties _appProperties;
    private readonly IFelicaProvider _felicaProvider;
    private readonly INewIssueSuicaChargeService _newIssueSuicaChargeService;

    /// <summary>
    /// Keeping one replayed value lets SuicaNameObservable read a name that was pushed before
    /// anything awaited it; a newer push replaces the older one.
    /// </summary>
    public ReplaySubject<string> InputSuicaName { get; } = new ReplaySubject<string>(1);

    /// <summary>
    /// Pushed only at the end of a successful flow, so it never carries the Cid of a failed
    /// issuance. Replaying one value lets a subscriber that arrives after issuance still read it.
    /// </summary>
    public ReplaySubject<string> IssuedSuicaCardCid { get; } = new ReplaySubject<string>(1);

    /// <summary>
    /// Pushed together with IssuedSuicaCardCid, with the same replay behaviour.
    /// </summary>
    public ReplaySubject<string> IssuedSuicaCardIdm { get; } = new ReplaySubject<string>(1);

    /// <summary>
    /// InsertValue関連の依存性注入用コンストラクタ
    /// </summary>
    /// <param name="webAPI">WebAPIモジュール依存性注入用</param>
    /// <param name="appStateService">AppStateService依存性注入用</param>
    /// <param name="appProperties">AppProperty依存性注入用</param>
    /// <param name="felicaProvider">FelicaProvider依存性注入用</param>
    public NewIssueSuicaService(
        IWebAPI webAPI,
        IAppStateService appStateService,
        IAppProperties appProperties,
        IFelicaProvider felicaProvider,
        INewIssueSuicaChargeService newIssueSuicaChargeService
    )
    {
        _webApi = webAPI;
        _appStateService = appStateService;
        _appProperties = appProperties;
        _felicaProvider = felicaProvider;
        _newIssueSuicaChargeService = newIssueSuicaChargeService;
    }

    /// <summary>
    /// Reads through to app state on each access, so a registration request carries whatever
    /// default Cid is current when it is built.
    /// </summary>
    public string DefaultSuicaCardCid { get => _appStateService.DefaultSuicaCardCid; }

    public string DefaultSuicaCardIDm { get => _appStateService.DefaultSuicaCardIdm; }

    /// <summary>
    /// Take(1) completes the sequence after one value. Awaiting it therefore yields the replayed
    /// latest name at once, or waits until a name is first pushed.
    /// </summary>
    public IObservable<string> SuicaNameObservable { get => InputSuicaName.Take(1); }

    /// <summary>
    /// ビンタの決済画面の表示とスイカの発行等一連の処理を行います
    /// </summary>
    /// <param name="creditCard">クレカの情報</param>
    /// <param name="token">決済用のトークン</param>
    /// <param name="tdsrTransId">3DS（3DSecure)の判定ID</param>
    public async Task<bool> ExecuteNewIssueSuicaObservable(RegistUserInfoTempProcessRequest.CreditCard creditCard, string token, string? tdsrTransId = null)
    {
        // The flag is true only while the registration calls run. Each failure exit before GetCard
        // clears it, and it is cleared before GetCard runs, so it is false from GetCard onward.
        _appStateService.ResultCode2xxxErrorFromLinkageDataApi = true;

        var _1stResponse = await IssueSuicaImpl(creditCard, token, tdsrTransId);
        // The null-conditional access counts a null response or a null header as a failure, the
        // same as any code other than "0000".
        if (_1stResponse?.Header?.ResultCode != "0000")
        {
            _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
            return false;
        }

        // This temporary user number is the only link between the registration and the GetCard
        // request that fetches the issue data.
        var _userNumberTemp = _1stResponse.UserNumberTemp;
        if (_userNumberTemp == null)
        {
            _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
            Logger.Debug($"Required response value:{nameof(_1stResponse.UserNumberTemp)} is null");
            return false;
        }

        //リクエストに必要なSeの情報を取得
        var _seInfo = await _felicaProvider.GetSeInfo();
        // Without SE info the GetCard request cannot be built, so the flow stops before calling
        // GetCard.
        if (_seInfo == null)
        {
            _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
            Logger.Debug("SeInfo not set on Property.json");
            return false;
        }

        _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
        // The request combines the temporary user number with the SE id, SEP id and SE type. On
        // success, its IssueData supplies the linkage data and OTP for the chip.
        var _3rdResponse = await RequestGetCardAsync(_userNumberTemp.Value, _seInfo);
        if (_3rdResponse?.Header?.ResultCode != "0000")
        {
            return false;
        }

        if (_3rdResponse.IssueData == null)
        {
            Logger.Debug($"Required response value:{nameof(_3rdResponse.IssueData)} is null");
            return false;
        }

        //ここからチップに紐づくあらゆるパラメータを更新していく

        var _card = await _felicaProvider.IssueNewCard(_3rdResponse.IssueData.LinkageData, _3rdResponse.IssueData.Otp);

        // The chip is refreshed before the null check, so app state is reloaded even when issuance
        // returned no card.
        await _appStateService.RefleshChip(false);

        if (_card == null)
        {
            Logger.Debug($"failed to issue SuicaCard to chip.");
            return false;
        }

        // スイカリストが空の場合は致命的なエラーとみなす。
        if (_appStateService.SuicaCardInfoList == null ||
            !_appStateService.SuicaCardInfoList.Any())
        {
            // Here a card was issued yet the refreshed list is empty. This is the only failure in
            // the flow that throws instead of returning false.
            throw new InvalidRequestException(0);
        }

        // スイカカード情報の更新
        await _appStateService.GetSuicaCardInfoAsync(true);

        //IDmとCidをリモート通信完了後に通知する
        //識別IDの保持変数にセットされたIDm,Cidを利用するとなぜかIDm,Cidのセットが遅延するため、
        //チップ情報とし直接取得するように変更
        IssuedSuicaCardCid.OnNext(_card.GetCid());
        IssuedSuicaCardIdm.OnNext(_card.GetIDm());

        // True means both IDs have been pushed and the card info was re-read with
        // GetSuicaCardInfoAsync(true).
        return true;
    }

    /// <summary>
    /// IssueSuicaImpl関連の実行本体、発行も含んだ一括実行を行う
    /// </summary>
    /// <param name="creditCard">Mobile Suica返却値クレジットカード情報</param>
    /// <returns>仮会員登録のレスポンス</returns>
    public async Task<RegistUserInfoTempProcessResponse> IssueSuicaImpl(RegistUserInfoTempProcessRequest.CreditCard creditCard, string token, string? tdsrTransId = null, bool? checkMode = null)
    {
        // The request is built fresh on each call with business type "11"; the import flow uses
        // "13" instead.
        var _registUserInfoTempProcessRequest = new RegistUserInfoTempProcessRequest();
        _registUserInfoTempProcessRequest.Header.ApiID = "NAKAEN01";
        _registUserInfoTempProcessRequest.Header.BusinessType = "11";
        var _group = new RegistUserInfoTempProcessRequest.Group();
        // Waits until InputSuicaName holds a value, so a name must be pushed before this request
        // can be sent.
        var _suicaCardName = await SuicaNameObservable;
        _group.SuicaCardName = TextUtil.ReplaceYenToBackSlash(_suicaCardName);

        // トークンは、常に引数で渡してくるものを使用
        var _token = token;
        var _settlementMode = await _newIssueSuicaChargeService.SelectSettlementSubject.GetValueOrDefault(1500);
        RegistUserInfoTempProcessRequest.CreditCard? _creditCard = null;
        // Only credit card mode builds a CreditCard, copying brand, token version, number and
        // period from the argument and adding the 3DS transaction ID. Every other mode leaves it
        // null.
        switch (_settlementMode)
        {
            case RegistUserInfoTempProcessRequest.eSettlementMode.creditCard:
                _creditCard = new RegistUserInfoTempProcessRequest.CreditCard
                {
                    BrandType = creditCard.BrandType,
                    TokenVersion = creditCard.TokenVersion,
                    CardNumber = creditCard.CardNumber,
                    CardPeriod = creditCard.CardPeriod,
                    // 3DSトランザクションID
                    TdsrTransID = tdsrTransId
                };
                break;
        }

        // The token is sent only in googlePay mode, so for credit card or any other mode the token
        // argument is dropped.
        var _settlementInfo = new RegistUserInfoTempProcessRequest.SettlementInfo
        {
            Mode = _settlementMode,
            Token = (_settlementMode == RegistUserInfoTempProcessRequest.eSettlementMode.googlePay) ? _token : null,
            CreditCard = _creditCard,
        };

        // The amount sent is the Amount of the charge selection read from the charge service.
        var _charge = await _newIssueSuicaChargeService.SelectAmountSubject.GetValueOrDefault(1500);
        // A null or false checkMode sends a normal request; only true marks the request as a
        // check.
        if (checkMode != null && checkMode.Value)
        {
            _registUserInfoTempProcessRequest.SetCheckMode();
        }
        // The unmodified creditCard argument goes in here as well as inside the settlement info
        // built above.
        _registUserInfoTempProcessRequest.AddCard_11(DefaultSuicaCardIDm, DefaultSuicaCardCid, _group, creditCard, _settlementInfo, _charge.Amount);
        return await _webApi.RegistUserInfoTempProcessAsync(_registUserInfoTempProcessRequest);
    }

    /// <summary>
    /// ビンタの決済コード入力欄の入力とスイカの発行等一連の処理を行います
    /// </summary>
    /// <param name="suicaNumber">スイカ番号文字列</param>
    /// <param name="suicaExpiredDate">スイカの有効期限</param>
    /// <param name="creditCard">クレカの情報</param>
    public async Task<bool> ExecuteImportCardObservable(string suicaNumber, DateTime? suicaExpiredDate, RegistUserInfoTempProcessRequest.CreditCard creditCard)
    {
        _appStateService.ResultCode2xxxErrorFromLinkageDataApi = true;
        // suicaExpiredDate must not be null, because Value throws InvalidOperationException on
        // null. This check sends user number 0, since no temporary registration exists yet.
        var _checkResponse = await RequestMECheckAsync(suicaNumber, suicaExpiredDate!.Value);
        if (_checkResponse?.Header?.ResultCode != "0000")
        {
            _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
            return false;
        }

        // The registration runs only after the check passes, so a rejected card number never
        // creates a temporary user.
        var _1stResponse = await IssueSuicaImportCardImpl(creditCard);
        if (_1stResponse?.Header?.ResultCode != "0000")
        {
            _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
            return false;
        }

        var _userNumberTemp = _1stResponse.UserNumberTemp;
        if (_userNumberTemp == null)
        {
            _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
            Logger.Debug($"Required response value:{nameof(_1stResponse.UserNumberTemp)} is null");
            return false;
        }
        // The same number and expiry are sent again, now bound to the temporary user number
        // returned by the registration.
        var _2ndResponse = await RequestMEChangeAsync(suicaNumber, suicaExpiredDate!.Value, _userNumberTemp.Value);
        if (_2ndResponse?.Header?.ResultCode != "0000")
        {
            _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
            return false;
        }

        //リクエストに必要なSeの情報を取得
        var seInfo = await _felicaProvider.GetSeInfo();
        if (seInfo == null)
        {
            _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
            Logger.Debug("SeInfo not set on Property.json");
            return false;
        }

        _appStateService.ResultCode2xxxErrorFromLinkageDataApi = false;
        // From here the import flow matches the new-card flow step for step: GetCard, chip
        // issuance, refresh and pushing the IDs.
        var _3rdResponse = await RequestGetCardAsync(_userNumberTemp.Value, seInfo);
        if (_3rdResponse?.Header?.ResultCode != "0000")
        {
            return false;
        }

        if (_3rdResponse.IssueData == null)
        {
            Logger.Debug($"Required response value:{nameof(_3rdResponse.IssueData)} is null");
            return false;
        }

        // The linkage data and OTP come straight from the GetCard response.
        var _card = await _felicaProvider.IssueNewCard(_3rdResponse.IssueData.LinkageData, _3rdResponse.IssueData.Otp);

        // As in the new-card flow, the refresh runs whether or not a card came back.
        await _appStateService.RefleshChip(false);
        if (_card == null)
        {
            Logger.Debug($"failed to issue SuicaCard to chip.");
            return false;
        }

        // スイカリストが空の場合は致命的なエラーとみなす。
        if (_appStateService.SuicaCardInfoList == null ||
            !_appStateService.SuicaCardInfoList.Any())
        {
            // An empty list after a successful issuance throws rather than returning false.
            throw new InvalidRequestException(0);
        }

        // スイカカード情報の更新
        await _appStateService.GetSuicaCardInfoAsync(true);

        //IDmとCidをリモート通信完了後に通知する
        //識別IDの保持変数にセットされたIDm,Cidを利用するとなぜかIDm,Cidのセットが遅延するため、
        //チップ情報とし直接取得するように変更
        IssuedSuicaCardCid.OnNext(_card.GetCid());
        IssuedSuicaCardIdm.OnNext(_card.GetIDm());

        return true;
    }

    /// <summary>
    /// IssueSuicaImportCardImpl関連の実行本体、発行も含んだ一括実行を行う
    /// </summary>
    /// <param name="creditCard">Mobile Suica返却値クレジットカード情報</param>
    /// <returns>仮会員登録のレスポンス</returns>
    private async Task<RegistUserInfoTempProcessResponse> IssueSuicaImportCardImpl(RegistUserInfoTempProcessRequest.CreditCard creditCard)
    {
        var _registUserInfoTempProcessRequest = new RegistUserInfoTempProcessRequest();
        _registUserInfoTempProcessRequest.Header.ApiID = "NAKAEN01";
        // Unlike IssueSuicaImpl, no settlement mode, token or amount is read. Only the card name,
        // the default card IDs and the creditCard argument are sent.
        _registUserInfoTempProcessRequest.Header.BusinessType = "13";
        var _group = new RegistUserInfoTempProcessRequest.Group();
        var _suicaCardName = await SuicaNameObservable;

        _group.SuicaCardName = TextUtil.ReplaceYenToBackSlash(_suicaCardName);
        _registUserInfoTempProcessRequest.AddCard_13(DefaultSuicaCardIDm, DefaultSuicaCardCid, _group, creditCard);
        return await _webApi.RegistUserInfoTempProcessAsync(_registUserInfoTempProcessRequest);
    }

    /// <summary>
    /// asp.GetCardのWebAPIをリクエストします
    /// </summary>
    private async Task<GetCardResponse> RequestGetCardAsync(int userNumberTemp, ISeInfo seInfo)
    {
        // The request uses SetUserInfoTemp and SetIssueData, so it carries no card-specific data
        // beyond the temporary user number and the SE details.
        var _request = new GetCardRequest();
        _request.SetUserInfoTemp(userNumberTemp);
        _request.SetIssueData(seInfo.SeId, seInfo.SepId, seInfo.SeType);
        return await _webApi.GetCardAsync(_request);
    }

    /// <summary>
    /// ame.requestMEChangeのWebAPIをリクエストします。チャージなしフローでの認証では businessTypeの指定を"02"で指定します
    /// </summary>
    private async Task<RequestMEChangeResponse> RequestMEChangeAsync(string suicaNumber, DateTime expiredDate, int userNumberTemp)
    {
        var _request = new RequestMEChangeRequest();
        // The last payload argument is null here, as it is in RequestMECheckAsync.
        _request.SetPayload(suicaNumber, expiredDate, userNumberTemp, null);
        _request.Header.BusinessType = "02";
        return await _webApi.RequestMEChangeAsync(_request);
    }

    /// <summary>
    /// IssueNewCardのWebAPIをリクエストします
    /// </summary>
    private async Task<IssueNewCardResponse> IssueNewCardAsync(GetCardResponse._IssueData issueData, ISeInfo seInfo)
    {
        var _request = new IssueNewCardRequest();
        _request.Header.ApiID = "NATEST01";
        _request.Header.BusinessType = "00";

        // The group user number is added only when app state reports one; otherwise the
        // three-argument payload is used.
        if (_appStateService.HasGroupUserNumber)
        {
            _request.SetPayload(issueData.CardNumber, issueData.Otp, seInfo.SeType, _appStateService.GroupUserNumber.ToString());
        }
        else
        {
            _request.SetPayload(issueData.CardNumber, issueData.Otp, seInfo.SeType);
        }

        return await _webApi.IssueNewCardAsync(_request);
    }

    /// <summary>
    /// ame.requestMEChangeのWebAPIをリクエストします。businessTypeの指定状態待ちの案内件で使用します
    /// </summary>
    private async Task<RequestMEChangeResponse> RequestMECheckAsync(string suicaNumber, DateTime expiredDate)
    {
        var _request = new RequestMEChangeRequest();
        // Passing 0 as the user number lets this call run before the registration has produced a
        // temporary number.
        _request.SetPayload(suicaNumber, expiredDate, 0, null);
        _request.Header.BusinessType = "03";
        return await _webApi.RequestMEChangeAsync(_request);
    }
}
