/*
 * Backs a bank-account entry screen where the bank and branch come from a shared bank-search
 * object and the account type, number and holder names are typed in. The constructor turns the
 * search object's chosen bank and branch streams into code and name properties. Derived flags
 * track whether a bank code exists and whether every required field is filled; the second flag
 * enables CheckAccount, which runs the subclass's CheckAccountImpl. ValidationCheck and
 * CheckAccountInputAsync are helpers for that implementation: the first reports the first invalid
 * field through an interaction, and the second sends the account and publishes the reply back into
 * the shared search object.
 */
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MobileSuicaNGAPI.Client;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Constants;
using Suica.Model.Extensions;
using Suica.Model.SearchBank;
using Suica.Model.Services;

namespace Suica.ViewModel.ADSC_10;

/// <summary>
/// 入力用銀行口座画面のベースクラス（処理内容をまとめたもの）
/// </summary>
public abstract class InputBankAccountInfoViewModelBase : SuicaBaseViewModel
{
    /// <summary>
    /// Shared with the bank and branch search screens: this view model both reads the chosen bank
    /// and branch from it and writes the checked account back into it.
    /// </summary>
    protected readonly IBankSearchable _bankSearchable;
    private readonly IWebAPI _webAPI;

    public ReactiveCommand<Unit, Unit> CheckAccount { get; private set; }

    public ReactiveCommand<Unit, Unit> BankNameEditText_Click { get; private set; }

    public ReactiveCommand<Unit, Unit> BranchNameEditText_Click { get; private set; }

    /// <summary>
    /// The view handles these three interactions to show a validation result; ValidationCheck
    /// awaits them before returning false.
    /// </summary>
    public Interaction<MSValidationCheckResult, Unit> AccountNumberValidationInteraction { get; } = new();

    public Interaction<MSValidationCheckResult, Unit> LastNameValidationInteraction { get; } = new();

    public Interaction<MSValidationCheckResult, Unit> FirstNameValidationInteraction { get; } = new();

    /// <summary>
    /// The view answers this with true to continue or false to abandon; it receives the server
    /// message when the check returns result code "1300".
    /// </summary>
    public Interaction<string, bool> BankNameConfirm { get; } = new();

    private ObservableAsPropertyHelper<string> _bankCode;
    public string BankCode => _bankCode.Value;

    private ObservableAsPropertyHelper<string> _bankName;
    public string BankName => _bankName.Value;

    private ObservableAsPropertyHelper<string> _branchCode;
    public string BranchCode => _branchCode.Value;

    private ObservableAsPropertyHelper<string> _branchName;
    public string BranchName => _branchName.Value;

    private readonly ObservableAsPropertyHelper<BankAccountType?> _selectedAccountType;
    /// <summary>
    /// A value below zero means no account type is chosen, which makes SelectedAccountType null.
    /// </summary>
    private int _selectedItemIndex;

    /// <summary>
    /// 入力口座種類
    /// </summary>
    public BankAccountType? SelectedAccountType => _selectedAccountType.Value;

    /// <summary>
    /// 口座種類用の選択した要素のインデックス
    /// </summary>
    public int SelectedAccountTypeIndex
    {
        get => _selectedItemIndex;
        set => this.RaiseAndSetIfChanged(ref _selectedItemIndex, value);
    }

    private string _accountNumber;

    /// <summary>
    /// 口座番号
    /// </summary>
    public string AccountNumber
    {
        get => _accountNumber;
        set => this.RaiseAndSetIfChanged(ref _accountNumber, value);
    }

    private string _accountFirstName = "";

    /// <summary>
    /// 口座名義（名）
    /// </summary>
    public string AccountFirstName
    {
        get => _accountFirstName;
        set => this.RaiseAndSetIfChanged(ref _accountFirstName, value);
    }

    private string _accountlastName = "";

    /// <summary>
    /// 口座名義（姓）
    /// </summary>
    public string AccountLastName
    {
        get => _accountlastName;
        set => this.RaiseAndSetIfChanged(ref _accountlastName, value);
    }

    readonly ObservableAsPropertyHelper<bool> _isBankCodeAlreadyInput;
    public bool IsBankCodeAlreadyInput => _isBankCodeAlreadyInput.Value;

    readonly ObservableAsPropertyHelper<bool> _isAllAcountInfoAlreadyInput;
    public bool isAllAccountInfoAlreadyInput => _isAllAcountInfoAlreadyInput.Value;
    protected abstract Task CheckAccountImpl();

    protected InputBankAccountInfoViewModelBase(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appState,
        IWebAPI webAPI,
        IBankSearchable bankSearchable
    ) : base(backgroundTaskService, appState)
    {
        _webAPI = webAPI;
        _bankSearchable = bankSearchable;
        // Clears the shared bank and branch choices before the properties below subscribe, so
        // leftover values from earlier use are overwritten.
        _bankSearchable.DecideBankInfo.OnNext(null);
        _bankSearchable.DecideBranchInfo.OnNext(null);

        // Each of these four properties follows the shared stream on the main thread, and a null
        // bank or branch gives a null code or name.
        _bankCode = _bankSearchable.DecideBankInfo
            .ObserveOn(RxApp.MainThreadScheduler)
            .Select(bankInfo => bankInfo?.Code)
            .ToProperty(this, vm => vm.BankCode)
            .DisposeWith(_disposeBag);

        _bankName = _bankSearchable.DecideBankInfo
            .ObserveOn(RxApp.MainThreadScheduler)
            .Select(bankInfo => bankInfo?.Name)
            .ToProperty(this, vm => vm.BankName)
            .DisposeWith(_disposeBag);

        _branchCode = _bankSearchable.DecideBranchInfo
            .ObserveOn(RxApp.MainThreadScheduler)
            .Select(branchInfo => branchInfo?.Code)
            .ToProperty(this, vm => vm.BranchCode)
            .DisposeWith(_disposeBag);

        _branchName = _bankSearchable.DecideBranchInfo
            .ObserveOn(RxApp.MainThreadScheduler)
            .Select(branchInfo => branchInfo?.Name)
            .ToProperty(this, vm => vm.BranchName)
            .DisposeWith(_disposeBag);

        // BankCode "0001" gives true, while null or "" gives false.
        _isBankCodeAlreadyInput = this
            .WhenAnyValue(x => x.BankCode)
            .Select(x => !string.IsNullOrEmpty(x))
            .ToProperty(this, x => x.IsBankCodeAlreadyInput)
            .DisposeWith(_disposeBag);

        // Index -1 gives null, and index 0 gives the AccountType of the first entry in
        // AccountTypeArrayDatas.
        _selectedAccountType = this
            .WhenAnyValue(x => x.SelectedAccountTypeIndex)
            .Select(x => x < 0 ? null : AccountTypeArrayData.AccountTypeArrayDatas[SelectedAccountTypeIndex]?.AccountType)
            .ToProperty(this, x => x.SelectedAccountType)
            .DisposeWith(_disposeBag);

        // The first name is left out on purpose, so the form counts as complete with an empty
        // first name, matching ValidationCheck, which accepts NoRequiredError for it.
        _isAllAcountInfoAlreadyInput = this
            .WhenAnyValue(x => x.SelectedAccountType, x => x.AccountNumber, x => x.AccountLastName, x => x.BranchCode, x => x.BankCode, (type, number, lastName, branch, bank) => type != null && !string.IsNullOrEmpty(number) && !string.IsNullOrEmpty(lastName) && !string.IsNullOrEmpty(branch) && !string.IsNullOrEmpty(bank))
            .ToProperty(this, x => x.isAllAccountInfoAlreadyInput)
            .DisposeWith(_disposeBag);

        BankNameEditText_Click = CreateMSCommand(Transition<BankSearchFinancialInstitutionNameViewModel>);
        BranchNameEditText_Click = CreateMSCommand(Transition<BankSearchBranchNameViewModel>);

        // The command can run only while every required field is filled, which also ensures
        // SelectedAccountType is non-null when CheckAccountInputAsync reads it.
        CheckAccount = CreateMSAsyncCommand(CheckAccountImpl, this.WhenAnyValue(x => x.isAllAccountInfoAlreadyInput));
    }

    /// <summary>
    /// 入力項目の妥当性チェック
    /// </summary>
    /// <returns>妥当性チェック結果</returns>
    protected async Task<bool> ValidationCheck()
    {
        // The checks run in order: number, then last name, then first name. Only the first failure
        // is reported, and the method returns false.
        var number = MSValidationCheck.JudgeRule17(AccountNumber);
        if (number != MSValidationCheckResult.Success)
        {
            await this.AccountNumberValidationInteraction.Handle(number);
            return false;
        }

        // Names are trimmed before checking, just as they are trimmed before sending, so
        // surrounding spaces never cause a failure.
        var lastName = MSValidationCheck.JudgeRule18(AccountLastName.Trim());
        if (lastName != MSValidationCheckResult.Success)
        {
            await this.LastNameValidationInteraction.Handle(lastName);
            return false;
        }

        var firstName = MSValidationCheck.JudgeRule18(AccountFirstName.Trim());
        // An empty first name (NoRequiredError) passes, while any other non-success result is
        // reported.
        if (firstName is not (MSValidationCheckResult.Success or MSValidationCheckResult.NoRequiredError))
        {
            await this.FirstNameValidationInteraction.Handle(firstName);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 口座情報付加要求電文送信
    /// </summary>
    /// <param name="idm">チャージ対象IDm</param>
    /// <param name="cid">チャージ対象ID</param>
    /// <param name="type">口座情報付加要求パターン</param>
    /// <returns></returns>
    protected async Task<MobileSuicaNGAPI.API.NAKAQT.CheckAccountInputResponse> CheckAccountInputAsync(string idm, string cid, CheckAccountInputBusinessType type)
    {
        int accountType;
        var req = new MobileSuicaNGAPI.API.NAKAQT.CheckAccountInputRequest();
        // Any type other than these two leaves the header's BusinessType unchanged.
        switch (type)
        {
            case CheckAccountInputBusinessType.BusinessType01:
                req.Header.BusinessType = "01";
                break;
            case CheckAccountInputBusinessType.BusinessType02:
                req.Header.BusinessType = "02";
                break;
        }

        // Needs a chosen account type; a null SelectedAccountType makes .Value throw.
        accountType = SelectedAccountType.Value.ParseInt();

        var bankAccount = new MobileSuicaNGAPI.API.NAKAQT.CheckAccountInputRequest.BankAccount()
        {
            AccountFirstName = AccountFirstName.Trim(),
            AccountLastName = AccountLastName.Trim(),
            AccountNumber = AccountNumber,
            AccountType = accountType
        };
        req.SetBankAccount(idm, cid, bankAccount);

        MobileSuicaNGAPI.API.NAKAQT.CheckAccountInputResponse response = null;
        response = await _webAPI.CheckAccountInputAsync(req);
        // For result code "1300" the user is asked to confirm; a refusal returns null and
        // publishes nothing to the shared search object.
        if (response?.Header.ResultCode == "1300")
        {
            if (!await BankNameConfirm.Handle(response.Header.Message))
                return null;
        }

        // Only the first account in the returned list is used. If the response or its list is
        // null or empty, the names and display info published below are null.
        var first = response?.BankAccountList?.FirstOrDefault();

        // The account type and number come from the form, while the holder names and display info
        // come from the first account in the reply.
        _bankSearchable.SelectedAccountType.OnNext(accountType);
        _bankSearchable.InputAccountNumber.OnNext(AccountNumber);
        _bankSearchable.InputAccountFirstName.OnNext(first?.AccountFirstName);
        _bankSearchable.InputAccountLastName.OnNext(first?.AccountLastName);
        _bankSearchable.DisplayBankAccountInfo.OnNext(first);

        // The full response goes back to the subclass, even in the non-confirmation cases where it
        // may be null.
        return response;
    }
}
