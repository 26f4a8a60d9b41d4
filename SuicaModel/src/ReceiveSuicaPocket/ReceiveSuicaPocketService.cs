/*
 * Runs one session of receiving pending value from a web service onto a FeliCa card, keyed by the
 * current IDm and CID. InitializeAsync clears all cached state and reads the card balance.
 * GetSuicaPocketInfoAsync then fetches and caches the item lists, and
 * SetSelectedSuicaPocketInfoIndex picks one unreceived item. RequestSuicaPocketReceiveAsync
 * re-reads the balance and sends the receive request. It then runs card access with the returned
 * linkage data, polls the result with retries, and adds the confirmed amount to the balance. The
 * list properties and CompleteInfo read from the cached responses, always filtered by
 * CurrentSuicaPocketCid, so callers should keep that call order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Suica.Debug.Utility;
using Suica.Model.ApplicationPreferences;
using Suica.Model.Constants;
using Suica.Model.Utils;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.API.NASPPR;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.Interfaces;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;

namespace Suica.Model.ReceiveSuicaPocket;

/// <summary>
/// Suicaポケットの受取りに関する情報および通信を管理するサービスクラス
/// </summary>
public class ReceiveSuicaPocketService : IReceiveSuicaPocketService
{
    private const string TAG = nameof(ReceiveSuicaPocketService);

    private readonly IWebAPI _webAPI;
    private readonly IWebAPIHelper _webAPIHelper;
    private readonly IFelicaProvider _felicaProvider;
    private readonly IPreferencesManager _preferencesManager;
    private readonly ILogger _logger;

    /// <summary>
    /// Cached web API responses. Each is replaced by its own call and cleared by InitializeAsync.
    /// The list properties and CompleteInfo read them by matching CurrentSuicaPocketCid.
    /// </summary>
    private GetSuicaPocketInfoResponse _getSuicaPocketInfoResponse;
    private RequestSuicaPocketReceiveResponse _requestSuicaPocketReceiveResponse;
    private CheckSSSResultProcessResponse _checkSSSResultProcessResponse;

    /// <summary>
    /// Seeded with Unit.Default, so a new subscriber is notified at once. After that it only emits
    /// in GetSuicaPocketInfoAsync, once the new response is stored.
    /// </summary>
    private BehaviorSubject<Unit> _propertyChangedSubject;

    /// <summary>
    /// 選択中のSuicaポケット情報のインデックス
    /// </summary>
    public int SelectedSuicaPocketInfoIndex { get; private set; } = -1;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="webAPI">Web-APIクラスのインスタンス</param>
    /// <param name="webAPIHelper">Web-APIのヘルパークラスのインスタンス</param>
    /// <param name="felicaProvider">FeliCaへアクセスするクラスのインスタンス</param>
    /// <param name="preferencesManager">ユーザー設定を管理するクラスのインスタンス</param>
    /// <param name="logger">ロガー</param>
    public ReceiveSuicaPocketService(
        IWebAPI webAPI,
        IWebAPIHelper webAPIHelper,
        IFelicaProvider felicaProvider,
        IPreferencesManager preferencesManager,
        ILogger logger)
    {
        _webAPI = webAPI;
        _webAPIHelper = webAPIHelper;
        _felicaProvider = felicaProvider;
        _preferencesManager = preferencesManager;
        _logger = logger;
        _propertyChangedSubject = new(Unit.Default);
    }

    /// <summary>
    /// 現在のSuicaポケットに紐づくSuicaのIDm
    /// </summary>
    public string CurrentSuicaPocketIDm { get; private set; }

    /// <summary>
    /// 現在のSuicaポケットのCID
    /// </summary>
    public string CurrentSuicaPocketCid { get; private set; }

    /// <summary>
    /// Suicaポケットの利用規約に同意しているか
    /// </summary>
    public bool IsAgreeTermsOfService
    {
        get
        {
            return _preferencesManager.IsAgreeTermsOfSuicaPocket;
        }
        // The value goes into preferences first, and then the save is started without being
        // awaited. Save failures are caught and logged inside SaveAgreementStateImpl, so this
        // setter never sees them.
        set
        {
            _preferencesManager.IsAgreeTermsOfSuicaPocket = value;
            SaveAgreementStateImpl();
        }
    }

    /// <summary>
    /// 未受信情報一覧
    /// </summary>
    public IReadOnlyList<GetSuicaPocketInfoResponse.UnreceivedList> UnreceivedListItems
    {
        // Takes the card entry whose Cid equals the current CID. A null anywhere in the chain
        // gives a new empty read-only list instead of null. This covers no response yet, no
        // matching card, or no list. For example, right after InitializeAsync, Count is 0.
        get => _getSuicaPocketInfoResponse?.CardList?.FirstOrDefault(c => c.Cid == CurrentSuicaPocketCid)?.SuicaPocketInfo?.UnreceivedList?.AsReadOnly()
            ?? new List<GetSuicaPocketInfoResponse.UnreceivedList>().AsReadOnly();
    }

    /// <summary>
    /// 受信済情報一覧
    /// </summary>
    public IReadOnlyList<GetSuicaPocketInfoResponse.ReceivedList> ReceivedListItems
    {
        get => _getSuicaPocketInfoResponse?.CardList?.FirstOrDefault(c => c.Cid == CurrentSuicaPocketCid)?.SuicaPocketInfo?.ReceivedList?.AsReadOnly()
            ?? new List<GetSuicaPocketInfoResponse.ReceivedList>().AsReadOnly();
    }

    /// <summary>
    /// 受取り期限切れ一覧
    /// </summary>
    public IReadOnlyList<GetSuicaPocketInfoResponse.ExpiredList> ExpiredListItems
    {
        get => _getSuicaPocketInfoResponse?.CardList?.FirstOrDefault(c => c.Cid == CurrentSuicaPocketCid)?.SuicaPocketInfo?.ExpiredList?.AsReadOnly()
            ?? new List<GetSuicaPocketInfoResponse.ExpiredList>().AsReadOnly();
    }

    /// <summary>
    /// ｼｰｹﾝｼｬﾙ処理完了情報
    /// </summary>
    public CheckSSSResultProcessResponse.SuicaPocketCompleteInfo CompleteInfo
    {
        // Null until CallCheckSSSResultProcessWithRetryAsync has stored a response with a card
        // entry for the current CID.
        get => _checkSSSResultProcessResponse?.CardList?.FirstOrDefault(c => c.Cid == CurrentSuicaPocketCid)?.SuicaPocketCompleteInfo;
    }

    /// <summary>
    /// 復活時に保持しているｼｰｹﾝｼｬﾙ処理完了情報
    /// </summary>
    public CheckSSSResultProcessResponse.SuicaPocketCompleteInfo SuicaPocketCompleteInfoWhenRecovered { get; set; }

    /// <summary>
    /// Suica残額
    /// </summary>
    public int TransitBalance { get; private set; } = 0;

    /// <summary>
    /// チャージしたSuicaポケットの金額
    /// </summary>
    public int ChargePrice { get; private set; } = 0;

    /// <summary>
    /// このサービスが管理するプロパティが変更されたときに通知を行うOservable
    /// </summary>
    public IObservable<Unit> PropertyChangedObservable => _propertyChangedSubject;

    /// <summary>
    /// 初期化処理を実行する
    /// </summary>
    /// <param name="idm">判定対象のSuicaのIDm</param>
    /// <param name="cid">対象のSuicaポケットのCID</param>
    public async Task<Unit> InitializeAsync(string idm, string cid)
    {
        OutputLog($"begin. (idm:{idm}, cid:{cid})");

        // Resets every per-session value so nothing from an earlier card carries over. An index of
        // -1 means no item is selected yet.
        CurrentSuicaPocketIDm = idm;
        CurrentSuicaPocketCid = cid;
        _getSuicaPocketInfoResponse = null;
        _requestSuicaPocketReceiveResponse = null;
        _checkSSSResultProcessResponse = null;
        TransitBalance = 0;
        ChargePrice = 0;
        SelectedSuicaPocketInfoIndex = -1;
        await ReloadTransitBalanceAsync();

        return await Task.FromResult(Unit.Default);
    }

    /// <summary>
    /// Suicaポケット情報取得処理
    /// Suicaポケットの未受信情報一覧と仮購入残額を取得して取得した情報を保持する
    /// </summary>
    public async Task<Unit> GetSuicaPocketInfoAsync()
    {
        OutputLog($"begin. (" +
            $"CurrentSuicaPocketIDm:{CurrentSuicaPocketIDm}, " +
            $"CurrentSuicaPocketCid:{CurrentSuicaPocketCid})");
        string currentSuicaPocketIDm = CurrentSuicaPocketIDm;
        string currentSuicaPocketCid = CurrentSuicaPocketCid;

        _getSuicaPocketInfoResponse =
            await CallGetSuicaPocketInfoAsync(currentSuicaPocketIDm, currentSuicaPocketCid);
        // Fires before the header check, so subscribers are told about the new response even when
        // ThrowIfErrorAsync then throws. The stored response is kept in that case as well.
        _propertyChangedSubject.OnNext(Unit.Default);
        await _webAPIHelper.ThrowIfErrorAsync(_getSuicaPocketInfoResponse?.Header);
        OutputLog($"CallGetSuicaPocketInfoAsync succeeded.");

        return await Task.FromResult(Unit.Default);
    }

    /// <summary>
    /// 選択中のSuicaポケット情報を変更する
    /// </summary>
    /// <param name="index">未受信情報一覧のインデックス</param>
    public void SetSelectedSuicaPocketInfoIndex(int index)
    {
        OutputLog($"begin. (" +
            $"CurrentSuicaPocketIDm:{CurrentSuicaPocketIDm}, " +
            $"CurrentSuicaPocketCid:{CurrentSuicaPocketCid}," +
            $"index:{index})");
        // Stored without a range check. RequestSuicaPocketReceiveAsync uses it to index
        // UnreceivedListItems. It must therefore fall inside that list at that time, or the
        // indexer throws (the initial -1 included).
        SelectedSuicaPocketInfoIndex = index;
    }

    /// <summary>
    /// Suicaポケット受取り確認処理
    /// 現在選択されているSuicaポケット情報を受け取るリクエストを発行し、レスポンスから取得した情報を保持する
    /// </summary>
    public async Task<Unit> RequestSuicaPocketReceiveAsync()
    {
        OutputLog($"begin. (" +
            $"CurrentSuicaPocketIDm:{CurrentSuicaPocketIDm}, " +
            $"CurrentSuicaPocketCid:{CurrentSuicaPocketCid}," +
            $"SelectedSuicaPocketInfo:{SelectedSuicaPocketInfoIndex})");
        // The balance is re-read from the card first, so sfBalance sent to the server is the
        // card's current value.
        await ReloadTransitBalanceAsync();

        string idm = CurrentSuicaPocketIDm;
        string cid = CurrentSuicaPocketCid;
        // A null SuicaPocketID is sent as -1.
        int suicaPocketId =
            UnreceivedListItems[SelectedSuicaPocketInfoIndex].SuicaPocketID ?? -1;
        int sfBalance = TransitBalance;
        _requestSuicaPocketReceiveResponse =
            await CallRequestSuicaPocketReceiveAsync(idm, cid, suicaPocketId, sfBalance);
        await _webAPIHelper.ThrowIfErrorAsync(_requestSuicaPocketReceiveResponse?.Header);
        OutputLog($"CallRequestSuicaPocketReceiveAsync succeeded.");

        // Linkage data and business ID both come from the receive response's entry for this CID.
        // If either is missing, RaiseError throws before any card access is attempted.
        string linkageData = _requestSuicaPocketReceiveResponse?.CardList?.FirstOrDefault(c => c.Cid == cid)?.LinkageData;
        if (string.IsNullOrEmpty(linkageData))
        {
            RaiseError("linkageData is null");
        }

        int? businessID = _requestSuicaPocketReceiveResponse?.CardList?.FirstOrDefault(c => c.Cid == cid)?.BusinessID;
        if (businessID == null)
        {
            RaiseError("businessID is null");
        }

        // Card access must happen between the receive request and the result check. The business
        // ID from the receive response is what the check uses to find this process.
        await ExecuteChargeAsync(cid, linkageData);
        OutputLog($"ExecuteChargeAsync succeeded.");

        // The check is polled with the retry count and interval taken from WebAccessConstants.
        _checkSSSResultProcessResponse =
            await CallCheckSSSResultProcessWithRetryAsync(idm, cid, businessID.Value);
        await _webAPIHelper.ThrowIfErrorAsync(_checkSSSResultProcessResponse?.Header);
        OutputLog($"CallCheckSSSResultProcessWithRetryAsync succeeded.");

        // CompleteInfo reads the response just stored for the current CID. RaiseError throws, so
        // the Value reads below only run when the values exist.
        if (CompleteInfo == null)
        {
            RaiseError("CompleteInfo is null");
        }

        var chargePrice = CompleteInfo?.Amount;
        if (chargePrice == null)
        {
            RaiseError("chargePrice is null");
        }
        ChargePrice = chargePrice.Value;

        // The new balance is computed here and not read from the card. For example, a balance of
        // 1000 plus an Amount of 500 gives 1500. ReloadTransitBalanceAsync can replace it with the
        // value actually on the card.
        TransitBalance = TransitBalance + ChargePrice;

        return await Task.FromResult(Unit.Default);
    }

    /// <summary>
    /// Suica残額再取得処理
    /// チャージ後のSuica残額を再取得し、保持しているSuica残額を再取得した値に更新する
    /// </summary>
    public async Task<Unit> ReloadTransitBalanceAsync()
    {
        OutputLog($"begin. (" +
            $"CurrentSuicaPocketIDm:{CurrentSuicaPocketIDm}, " +
            $"CurrentSuicaPocketCid:{CurrentSuicaPocketCid})");

        // Delegates to the private overload with the current CID and stores the result.
        TransitBalance = await ReloadTransitBalanceAsync(CurrentSuicaPocketCid);

        return await Task.FromResult(Unit.Default);
    }

    /// <summary>
    /// Suicaポケット受取り確認処理_受取り確認操作
    /// </summary>
    /// <param name="cid">CID</param>
    /// <param name="linkageData">サーバー申請データ引継サービス用データ</param>
    private async Task<Unit> ExecuteChargeAsync(string cid, string linkageData)
    {
        OutputLog($"begin. (" +
         $"cid:{cid}, " +
         $"linkageData:{linkageData})");

        // Passes the card-access result straight back to the caller.
        return await _felicaProvider.CardAccess(cid, linkageData);
    }

    /// <summary>
    /// 保持しているSuica残額を再取得した値に更新する
    /// </summary>
    /// <param name="cid">判定対象のCID</param>
    /// <returns>Suica残額</returns>
    private async Task<int> ReloadTransitBalanceAsync(string cid)
    {
        OutputLog($"begin. (cid:{cid})");

        // Queries properties for just this CID, with false as the second argument. If nothing
        // comes back, the balance stays 0.
        var cards = await _felicaProvider.GetCardProperties(new List<string>() { cid }, false);
        CardProperty cardProperty = cards?.FirstOrDefault();
        int transitBalance = 0;
        if (cardProperty != null)
        {
            // decimal.ToInt32 drops any fractional part toward zero and throws OverflowException
            // outside the int range.
            transitBalance = decimal.ToInt32(cardProperty.TransitBalance);
        }
        OutputLog($"succeeded. (cid:{cid}, transitBalance:{transitBalance})");

        return await Task.FromResult(transitBalance);
    }

    /// <summary>
    /// Suicaポケット利用規約の同意状態を永続化する(完了を待たない)
    /// エラー発生時はログ出力を行う
    /// </summary>
    private async Task SaveAgreementStateImpl()
    {
        // Logs through the static Logger, not the injected _logger.
        Logger.Debug("Start save preferences");
        try
        {
            await _preferencesManager.SavePreferences();
        }
        catch (Exception e)
        {
            // 本体機能の正常動作に影響するわけではないため、
            // ログ出力だけして例外は無視する
            Logger.Error(e, "Failed to save preferences");
        }
        Logger.Debug("Succeeded to save preferences");
    }

    /// <summary>
    /// Suicaポケット情報取得処理を呼び出す
    /// </summary>
    /// <param name="idm">判定対象のSuicaのIDm</param>
    /// <param name="cid">対象のSuicaポケットのCID</param>
    /// <returns>Suicaポケット情報取得処理のレスポンス</returns>
    private async Task<GetSuicaPocketInfoResponse> CallGetSuicaPocketInfoAsync(string idm, string cid)
    {
        OutputLog($"begin. (" +
            $"idm:{idm}, cid:{cid})");
        // One card is added and the target is set to all, so a single response carries the
        // unreceived, received and expired lists.
        var request = new GetSuicaPocketInfoRequest();
        request.AddCard(idm, cid);
        request.AddTarget(GetSuicaPocketInfoRequest.eTarget.all);

        return await _webAPI.GetSuicaPocketInfoAsync(request);
    }

    /// <summary>
    /// Suicaポケット受取り確認処理を呼び出す
    /// </summary>
    /// <param name="idm">判定対象のSuicaのIDm</param>
    /// <param name="cid">対象のSuicaポケットのCID</param>
    /// <param name="suicaPocketId">受け取り対象のSuicaポケットのID</param>
    /// <param name="sfBalance">Suica残額</param>
    /// <returns>Suicaポケット受取り確認処理のレスポンス</returns>
    private async Task<RequestSuicaPocketReceiveResponse> CallRequestSuicaPocketReceiveAsync(string idm, string cid, int suicaPocketId, int sfBalance)
    {
        OutputLog($"begin. (" +
            $"idm:{idm}, cid:{cid}, suicaPocketId:{suicaPocketId}, sfBalance:{sfBalance})");

        var request = new RequestSuicaPocketReceiveRequest();
        // Fixed header values for this API call, set before the card is added.
        request.Header.ApiID = "NASPPR02";
        request.Header.BusinessType = "00";

        request.AddCard(idm, cid, suicaPocketId, sfBalance);

        return await _webAPI.RequestSuicaPocketReceiveAsync(request);
    }

    /// <summary>
    /// ｼｰｹﾝｼｬﾙ処理結果確認処理(リトライ)を呼び出す
    /// </summary>
    /// <param name="idm">判定対象のSuicaのIDm</param>
    /// <param name="cid">対象のSuicaポケットのCID</param>
    /// <param name="businessID">ｼｰｹﾝｼｬﾙ受注ｲﾍﾞﾝﾄ外部ｼｽﾃﾑ開通処理要求で使用した業務ID</param>
    /// <returns>ｼｰｹﾝｼｬﾙ処理結果確認処理(リトライ)のレスポンス</returns>
    private async Task<CheckSSSResultProcessResponse> CallCheckSSSResultProcessWithRetryAsync(
        string idm, string cid, int businessID)
    {
        OutputLog($"begin. (" +
            $"idm:{idm}, cid:{cid}, businessID:{businessID})");
        var request = new CheckSSSResultProcessRequest();
        request.AddCard(idm, cid, businessID);

        // The retry count and interval are passed to the web API, which does the repeated
        // checking.
        return await _webAPI.CheckSSSResultProcessWithRetryAsync(
            request, WebAccessConstants.CheckSSSResultRetryCount, WebAccessConstants.CheckSSSResultRetryTimeSpan);
    }

    /// <summary>
    /// ログ出力を行う
    /// </summary>
    /// <param name="message">メッセージ</param>
    private void OutputLog(string message, [System.Runtime.CompilerServices.CallerMemberName] string callerMemberName = null)
    {
        // The caller's member name is filled in by CallerMemberName. When _logger is null, nothing
        // is logged.
        this._logger?.Debug(TAG, callerMemberName + " - " + message);
    }

    /// <summary>
    /// エラーログ出力を行う
    /// </summary>
    /// <param name="message">メッセージ</param>
    private void RaiseError(string message, [System.Runtime.CompilerServices.CallerMemberName] string callerMemberName = null)
    {
        // Logs at error level and then always throws an Exception with the same text. Code after a
        // RaiseError call therefore never runs on that path.
        var detailMessage = callerMemberName + " - " + message;
        this._logger?.Error(TAG, callerMemberName + " - " + message);
        throw new Exception(detailMessage);
    }
}
