/*
 * Declares bank and branch search. Typed names go into the Inputting subjects, the two search
 * observables expose lists of BankInfo, and the chosen bank and branch go into the Decide
 * subjects.
 */
using System.Reactive.Subjects;

namespace Suica.Model.SearchBank
{
    /// <summary>
    /// 銀行検索サービス
    /// </summary>
    public interface ISearchBankService
    {
        ReplaySubject<string> InputtingBankName { get; }
        ReplaySubject<string> InputtingBranchName { get; }

        /// <summary>
        /// 口座の検索
        /// </summary>
        IObservable<IEnumerable<BankInfo>> SearchBankObservable { get; }

        /// <summary>
        /// 支店の検索
        /// </summary>
        IObservable<IEnumerable<BankInfo>> SearchBranchObservable { get; }
        ReplaySubject<BankInfo> DecideBankInfo { get; }
        ReplaySubject<BankInfo> DecideBranchInfo { get; }
        /// <summary>
        /// Send時のエラーが発生しうるのでその代わり
        /// </summary>
        Exception OutputException { get; set; }
        /// <summary>
        /// A read-only companion to the settable OutputException, for checking whether an error was
        /// stored.
        /// </summary>
        bool HasException { get; }

    }
}
