/*
 * Collects the inputs for registering a bank account and checks them against the server. Bank,
 * branch, account type, number and holder names are each held in a one-slot replay subject, so the
 * latest value is kept for anyone reading or subscribing later. CheckAccountInput reads those
 * latest values along with the selected card's IDm and Cid, builds one request and sends it
 * through the web API. When the result code counts as success and at least one account comes back,
 * the first account is pushed to DisplayBankAccountInfo.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Enum;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.SearchBank;
using Suica.Model.Utils;
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.Client;

namespace Suica.Model.RegisterBank
{
    /// <summary>
    /// 銀行口座登録サービス（Bank - Bank Register用）
    /// </summary>
    public class RegisterBankService : IRegisterBankService, IBankSearchable
    {
        private readonly IWebAPI _webAPI;
        private readonly IAppStateService _appStateService;
        private readonly IMembershipMenuSelectedSuicaCardService _membershipMenuSelectedSuicaCardService;

        /// <summary>
        /// A buffer size of 1 keeps only the most recent value, so a new subscriber immediately
        /// receives the last value pushed.
        /// </summary>
        public ReplaySubject<BankInfo> DecideBankInfo { get; } = new(1);

        public ReplaySubject<BankInfo> DecideBranchInfo { get; } = new(1);

        public ReplaySubject<int?> SelectedAccountType { get; } = new(1);

        public ReplaySubject<string> InputAccountNumber { get; } = new(1);

        public ReplaySubject<string> InputAccountLastName { get; } = new(1);

        public ReplaySubject<string> InputAccountFirstName { get; } = new(1);

        public ReplaySubject<CheckAccountInputResponse.BankAccount> DisplayBankAccountInfo { get; } = new(1);

        public RegisterBankService(
            IWebAPI webAPI,
            IAppStateService appStateService,
            IMembershipMenuSelectedSuicaCardService membershipMenuSelectedSuicaCardService)
        {
            _webAPI = webAPI;
            _appStateService = appStateService;
            _membershipMenuSelectedSuicaCardService = membershipMenuSelectedSuicaCardService;

            // Seeding null gives the bank and branch subjects a value from the start, so
            // subscribers get an immediate emission before any bank is chosen.
            DecideBankInfo.OnNext(null);
            DecideBranchInfo.OnNext(null);
        }

        public ReplaySubject<string> CurrentSuicaBankIDm => _membershipMenuSelectedSuicaCardService.SelectedSuicaIDm;

        public ReplaySubject<string> CurrentSuicaBankCid => _membershipMenuSelectedSuicaCardService.SelectedSuicaCid;

        /// <summary>
        /// The null-conditional keeps the seeded null from throwing; it yields a null code instead.
        /// </summary>
        private IObservable<string> _bankCode => DecideBankInfo.Select(bankInfo => bankInfo?.Code);

        private IObservable<string> _branchCode => DecideBranchInfo.Select(branchInfo => branchInfo?.Code);

        /// <summary>
        /// 口座入力チェック
        /// </summary>
        /// <returns>成否</returns>
        public async Task<BusinessResultCode> CheckAccountInput()
        {
            var request = new CheckAccountInputRequest();
            request.Header.BusinessType = "01";

            // Each value is awaited in turn, with the argument 1500 passed to every read.
            string idm = await CurrentSuicaBankIDm.GetValueOrDefault(1500);
            string cid = await CurrentSuicaBankCid.GetValueOrDefault(1500);

            var bankAccount = new CheckAccountInputRequest.BankAccount();
            bankAccount.AccountFirstName = await InputAccountFirstName.GetValueOrDefault(1500);
            bankAccount.AccountLastName = await InputAccountLastName.GetValueOrDefault(1500);
            bankAccount.AccountNumber = await InputAccountNumber.GetValueOrDefault(1500);
            bankAccount.AccountType = await SelectedAccountType.GetValueOrDefault(1500);

            request.SetBankAccount(idm, cid, bankAccount);
            var response = await _webAPI.CheckAccountInputAsync(request);

            var code = BusinessResultCodeConverter.Convert(response?.Header?.ResultCode);
            // On a non-success code, the method returns that code and publishes nothing to
            // DisplayBankAccountInfo.
            if (!BusinessResultCodeConstants.IsSuccessCode(code))
            {
                Logger.Debug($"APIID header is invalid.");
                return code;
            }

            // Only the first account in the list is used; any further entries are ignored.
            var bankAccountInfo = response?.BankAccountList?.FirstOrDefault();
            if (bankAccountInfo == null)
            {
                Logger.Debug("BankAccountList is null.");
                // A success code with no account is reported as Default rather than as the
                // server's code.
                return BusinessResultCode.Default;
            }

            DisplayBankAccountInfo.OnNext(bankAccountInfo);
            return code;
        }
    }
}
