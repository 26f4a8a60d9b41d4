/*
 * A shared contract for flows that collect a bank account. Every entry field is a ReplaySubject,
 * so a late subscriber can still receive values that were already pushed.
 */
using MobileSuicaNGAPI.API.NAKAQT;
using System.Reactive.Subjects;

namespace Suica.Model.SearchBank
{
    public interface IBankSearchable
    {
        ReplaySubject<BankInfo> DecideBankInfo { get; }
        ReplaySubject<BankInfo> DecideBranchInfo { get; }
        /// <summary>
        /// The element type is nullable, so null can be emitted when no account type is set.
        /// </summary>
        ReplaySubject<int?> SelectedAccountType { get; }
        ReplaySubject<string> InputAccountNumber { get; }
        ReplaySubject<string> InputAccountLastName { get; }
        ReplaySubject<string> InputAccountFirstName { get; }
        ReplaySubject<CheckAccountInputResponse.BankAccount> DisplayBankAccountInfo { get; }
    }
}
