/*
 * Holds the state of a stored-fare refund flow for the current Suica card and calls the web API
 * for it. Bank, branch, account type, account number and name inputs are pushed into one-value
 * replay subjects, and derived observables combine them into validity flags. GetSFRepayObservable
 * fetches repay info for the current card. CheckAccountInput sends the typed account for checking
 * and stores the returned account. RequestRepayRegisterObservable sends the refund, building a
 * bank account from the inputs when that method is chosen. Both repay calls need a request key
 * taken from the sfRepayment banner of the card in the app state's card list, and a successful
 * register resets every input subject to null.
 */
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.API.NASRRI;
using MobileSuicaNGAPI.Client;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.SearchBank;
using Suica.Model.Utils;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using static MobileSuicaNGAPI.API.NAKAQT.CheckAccountInputResponse;
using static MobileSuicaNGAPI.API.NASRRI.GetRepayInfoResponse;

namespace Suica.Model.SFRefund
{
  public class SFRefundManager : ISFRefundManager, IBankSearchable
  {
    MobileSuicaNGAPI.Client.IWebAPI _webApi;
    IAppStateService _appStateService;
    /// <summary>
    /// Buffer size 1 means a late subscriber receives only the latest repay info; it is set only
    /// after a fully successful fetch.
    /// </summary>
    private ReplaySubject<SfRepayInfo> _sFRepayInfo = new ReplaySubject<SfRepayInfo>(1);
    public ReplaySubject<BankInfo> DecideBankInfo { get; } = new ReplaySubject<BankInfo>(1);
    public ReplaySubject<BankInfo> DecideBranchInfo { get; } = new ReplaySubject<BankInfo>(1);
    public ReplaySubject<int?> SelectedAccountType { get; } = new ReplaySubject<int?>(1);
    public ReplaySubject<string> InputAccountNumber { get; } = new ReplaySubject<string>(1);
    public ReplaySubject<string> InputAccountLastName { get; } = new ReplaySubject<string>(1);
    public ReplaySubject<string> InputAccountFirstName { get; } = new ReplaySubject<string>(1);

    // 画面表示用：入力確認で取得した値
    // 不使用テストの都合上、_bankAccountから分離して使用 
    public ReplaySubject<BankAccount> DisplayBankAccountInfo { get; } = new ReplaySubject<BankAccount>(1);

    /// <summary>
    /// Filled with the same item as DisplayBankAccountInfo, but Initialize clears only this
    /// subject, so the displayed account survives a reset.
    /// </summary>
    private ReplaySubject<BankAccount> _bankAccount = new ReplaySubject<BankAccount>(1);

    public SFRefundManager(IAppStateService appStateService, IWebAPI webApi)
    {
      _appStateService = appStateService;
      _webApi = webApi;

      // Seeding every subject with null lets subscribers and CombineLatest get a value at once
      // instead of waiting for the first input.
      Initialize();
    }

    private IObservable<string> _currentSuicaCardIdm => _appStateService.CurrentSuicaCardIdmSubject.AsObservable();
    private IObservable<string> _currentSuicaCardCid => _appStateService.CurrentSuicaCardCidSubject.AsObservable();
    /// <summary>
    /// Publish().RefCount() shares one subscription to the subject among the subscribers of the
    /// returned observable, connecting on the first and dropping it when the last leaves.
    /// </summary>
    public IObservable<SfRepayInfo> SfRepayInfo => _sFRepayInfo.AsObservable().Publish().RefCount();
    public IObservable<BankAccount> BankAccount => _bankAccount.AsObservable().Publish().RefCount();
    /// <summary>
    /// The null seed maps to a null code here, which the validity checks treat as not chosen.
    /// </summary>
    private IObservable<string> _bankCode =>
      DecideBankInfo.Select(bankInfo => bankInfo?.Code);
    private IObservable<string> _branchCode =>
      DecideBranchInfo.Select(branchInfo => branchInfo?.Code);
    public IObservable<bool> IsValidBankCode =>
    _bankCode.Select(code => !string.IsNullOrEmpty(code)).Publish().RefCount();
    /// <summary>
    /// CombineLatest emits only after all five sources have emitted, which the null seeds
    /// guarantee; the first name is not part of the check, so it is optional. For example, with
    /// every field filled but type still null, type.HasValue fails and false is emitted.
    /// </summary>
    public IObservable<bool> IsValidInputs => Observable.CombineLatest(
      _bankCode,
      _branchCode,
      SelectedAccountType,
      InputAccountNumber,
      InputAccountLastName,
      (bank, branch, type, number, lastName) =>
        !string.IsNullOrEmpty(bank) &&
        !string.IsNullOrEmpty(branch) &&
        type.HasValue &&
        !string.IsNullOrEmpty(number) &&
        !string.IsNullOrEmpty(lastName)
    );
    private void Initialize()
    {
      _sFRepayInfo.OnNext(null);
      _bankAccount.OnNext(null);
      InputAccountFirstName.OnNext(null);
      InputAccountLastName.OnNext(null);
      InputAccountNumber.OnNext(null);
      SelectedAccountType.OnNext(null);
      DecideBankInfo.OnNext(null);
      DecideBranchInfo.OnNext(null);
    }

    /// <summary>
    /// 立替金情報取得
    /// </summary>
    /// <returns>成否</returns>
    public async Task<bool> GetSFRepayObservable()
    {
      var resp = await GetSFRepayImpl();
      // A null response, as returned when no request key is found, also fails here because null
      // never equals "0000".
      if (resp?.Header?.ResultCode != "0000")
      {
        return false;
      }

      var currentCid = await _currentSuicaCardCid.GetValueOrDefault();
      // The card is matched by Cid alone here, while the request used both IDm and Cid.
      var item = resp?.CardList.FirstOrDefault(c => c.Cid == currentCid);
      if (item == null)
      {
        Logger.Debug("Can't find card which has current Suica Cid from NASRRI01 response.");
        return false;
      }
      if (item.SfRepayInfo == null)
      {
        Logger.Debug("Required value SfReplayInfo is null.");
        return false;
      }
      _sFRepayInfo.OnNext(item.SfRepayInfo);

      return true;
    }

    /// <summary>
    /// 立替金情報
    /// </summary>
    /// <returns>GetRepayInfoResponse</returns>
    private async Task<GetRepayInfoResponse> GetSFRepayImpl()
    {
      var currentIdm = await _currentSuicaCardIdm.GetValueOrDefault();
      var currentCid = await _currentSuicaCardCid.GetValueOrDefault();
      var request = new GetRepayInfoRequest();
      request.Header.ApiID = "NASRRI01";
      request.Header.BusinessType = "00"; // 携帯アプリ

      // The key is taken from the card matching both IDm and Cid, then from its first banner whose
      // content is sfRepayment; any missing step in the chain yields null.
      var requestKey = _appStateService.CardList?.FirstOrDefault(
        ts => ts.IDm == currentIdm && ts.Cid == currentCid
        )?.BannerList?.FirstOrDefault(
          b => b.NoticeContents == GetSuicaCardInfoResponse.eNoticeContents.sfRepayment)?.RequestKey;
      if (string.IsNullOrEmpty(requestKey))
      {
        Logger.Debug("need setting in NAIQCI01:{requestKey}");
        return null;
      }
      request.AddCard(currentIdm, currentCid, requestKey);

      return await _webApi.GetRepayInfoAsync(request);
    }

    /// <summary>
    /// <para>払戻依頼を送り、成否を返す</para>
    /// </summary>
    /// <returns>成否</returns>
    /// <param name="repaymentType">払戻方法</param>
    public async Task<bool> RequestRepayRegisterObservable(RequestRepayRegistRequest.eRepaymentType repaymentType)
    {
      var currentIdm = await _currentSuicaCardIdm.GetValueOrDefault();
      var currentCid = await _currentSuicaCardCid.GetValueOrDefault();
      var request = new RequestRepayRegistRequest();

      var requestKey = _appStateService.CardList?.FirstOrDefault(
        ts => ts.IDm == currentIdm && ts.Cid == currentCid
        )?.BannerList?.FirstOrDefault(
          b => b.NoticeContents == GetSuicaCardInfoResponse.eNoticeContents.sfRepayment)?.RequestKey;
      if (string.IsNullOrEmpty(requestKey))
      {
        Logger.Debug("need setting in NAIQCI01:{requestKey}");
        return false;
      }

      // Only the bankAccount method sends account details; every other method sends null for them.
      var bankAccount = repaymentType == RequestRepayRegistRequest.eRepaymentType.bankAccount
        ? await GetBankAccount()
        : null;
      request.AddCard(currentIdm, currentCid, requestKey, repaymentType, bankAccount);

      var resp = await _webApi.RequestRepayRegistAsync(request);
      if (resp?.Header?.ResultCode != "0000")
      {
        return false;
      }

      // Clearing all inputs comes first, so the state is already reset when the card info is read
      // again.
      Initialize();
      // The card tab's banner of the answered offer comes from the card list: it is read again.
      await _appStateService.GetSuicaCardInfoAsync(false);

      return true;
    }

    public async Task<BusinessResultCode> CheckAccountInput()
    {
      var request = new CheckAccountInputRequest();
      request.Header.BusinessType = "01";

      var idm = await _appStateService.CurrentSuicaCardIdmSubject.GetValueOrDefault();
      var cid = await _appStateService.CurrentSuicaCardCidSubject.GetValueOrDefault();

      // Bank and branch codes are not sent in this check; only the name, number and type inputs
      // are.
      var b = new CheckAccountInputRequest.BankAccount()
      {
        AccountFirstName = await InputAccountFirstName.GetValueOrDefault(),
        AccountLastName = await InputAccountLastName.GetValueOrDefault(),
        AccountNumber = await InputAccountNumber.GetValueOrDefault(),
        AccountType = await SelectedAccountType.GetValueOrDefault(),
      };
      request.SetBankAccount(idm, cid, b);

      var resp = await _webApi.CheckAccountInputAsync(request);
      // The converted code decides the outcome, so a null response is judged by whatever the
      // converter returns for a null code.
      var result = BusinessResultCodeConverter.Convert(resp?.Header?.ResultCode);
      if (!BusinessResultCodeConstants.IsSuccessCode(result))
      {
        Logger.Debug("APIID header is invalid.");
        return result;
      }

      // Only the first returned account is used; a success code with an empty or missing list is
      // reported as Default and stores nothing.
      var item = resp?.BankAccountList?.FirstOrDefault();
      if (item == null)
      {
        Logger.Debug("BankAccountList is null.");
        return BusinessResultCode.Default;
      }
      _bankAccount.OnNext(item);
      DisplayBankAccountInfo.OnNext(item);

      return result;
    }
    /// <summary>
    /// Builds the account from the raw inputs, not from the account returned by CheckAccountInput.
    /// Code is read directly from the bank and branch info, so both must already be decided before
    /// a bank-account refund is requested.
    /// </summary>
    private async Task<RequestRepayRegistRequest.BankAccount> GetBankAccount()
    {
      var accountFirstName = await InputAccountFirstName.GetValueOrDefault();
      var accountLastName = await InputAccountLastName.GetValueOrDefault();
      var accountNumber = await InputAccountNumber.GetValueOrDefault();
      var accountType = await SelectedAccountType.GetValueOrDefault();
      var bankInfo = await DecideBankInfo.GetValueOrDefault();
      var branchInfo = await DecideBranchInfo.GetValueOrDefault();
      return new RequestRepayRegistRequest.BankAccount()
      {
        AccountFirstName = accountFirstName,
        AccountLastName = accountLastName,
        AccountNumber = accountNumber,
        AccountType = accountType,
        BankCode = bankInfo.Code,
        BranchCode = branchInfo.Code
      };
    }
  }
}
