/*
 * Turns typed bank and branch names into search results. Text pushed into InputtingBankName or
 * InputtingBranchName is debounced for half a second, converted to full width, sent to the web API
 * and mapped to BankInfo code/name pairs. Branch searches first read the code of the bank already
 * chosen through DecideBankInfo. Failures are either rethrown into the stream, or emitted as null
 * with the exception kept in OutputException, or emitted as null after logging.
 */
using MobileSuicaNGAPI.API.NAKAQT;
using MobileSuicaNGAPI.Client;
using Suica.Debug.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using Suica.Model.Utils;
using MobileSuicaNGAPI.Exceptions;

namespace Suica.Model.SearchBank
{
    public class BankInfo
    {
        public string? Code { get; set; }
        public string? Name { get; set; }
    }

    public class SearchBankService : ISearchBankService
    {
        public ReplaySubject<string> InputtingBankName { get; } = new(1);
        public ReplaySubject<string> InputtingBranchName { get; } = new(1);

        private IBankSearchable? _bankSearchable;
        /// <summary>
        /// Warning result codes that are tolerated: the exception is logged, response stays null,
        /// and the search emits null instead of failing the stream; any other warning code is
        /// rethrown.
        /// </summary>
        private readonly List<string> _warnList = new() { "2100", "2200", "2300" };
        /// <summary>
        /// Shared by the bank and branch pipelines: each search stores its own source here and each
        /// new throttled input cancels the current one, so input in either field marks a pending
        /// search in the other as stale.
        /// </summary>
        private CancellationTokenSource _tokenSource = new();
        private IWebAPI? _webAPI;
        private IJapaneseCharacterConverter? _japaneseCharacterConverter;

        public SearchBankService(
            IBankSearchable bankSearchable,
            IWebAPI webAPI,
            IJapaneseCharacterConverter japaneseCharacterConverter
            )
        {
            _bankSearchable = bankSearchable;
            _webAPI = webAPI;
            _japaneseCharacterConverter = japaneseCharacterConverter;
        }

        public ReplaySubject<BankInfo?> DecideBankInfo => _bankSearchable.DecideBankInfo;
        public ReplaySubject<BankInfo?> DecideBranchInfo => _bankSearchable.DecideBranchInfo;

        public Exception? OutputException { get; set; }
        /// <summary>
        /// Nothing in this class clears OutputException, so this stays true until a caller resets
        /// it.
        /// </summary>
        public bool HasException => OutputException != null;

        /// <summary>
        /// 銀行名検索用
        /// </summary>
        public IObservable<IEnumerable<BankInfo>> SearchBankObservable => InputtingBankName
            .Throttle(TimeSpan.FromMilliseconds(500)) // 0.5秒間入力がなかったら・・・
            .Select(s =>
            {
                // Cancels the previous search before the new one starts; the token is not passed
                // to the API call, only checked after it returns.
                _tokenSource?.Cancel();
                return s;
            })
            .SelectMany(async bankName =>
            {
                // 空文字だった場合は、検索結果0件リストを返す
                if (bankName == null || bankName.Length < 2)
                {
                    // Names shorter than two characters, e.g. "a", give an empty list without
                    // calling the API.
                    return Enumerable.Empty<BankInfo>();
                }

                var tokenSource = new CancellationTokenSource();
                // Stored in the shared field so the next input can cancel this search; the local
                // copy lets this search check its own token after the field has been replaced.
                _tokenSource = tokenSource;

                var request = new GetBankListRequest();
                request.SetBankName(_japaneseCharacterConverter.ToFullWidth(bankName));
                GetBankListResponse? response = null;
                try
                {
                    response = await _webAPI.GetBankListAsync(request);
                }
                catch (WebApiWarningException wraEx)
                {
                    Logger.Debug($"[{wraEx.ResultCode}] [{wraEx.MessageID}] [{wraEx.ResultMessage}] {wraEx.Message}");
                    // A bare throw inside SelectMany surfaces as OnError and ends the
                    // subscription.
                    if (!_warnList.Contains(wraEx.ResultCode)) { throw; }
                }
                catch (Exception ex)
                {
                    OutputException = ex;
                    return null; // NULLが帰ると無視するようにしているので、例外はOutputExceptionに保持する
                }

                // Also reached when a tolerated warning left response null, since the
                // null-conditional chain yields null, which is not "0000".
                if (response?.Header?.ResultCode != "0000")
                {
                    Logger.Debug("APIID response header is invalid.");
                    return null;
                }
                if (response.BankList is null)
                {
                    Logger.Debug($"Required value BankList is null.");
                    return null;
                }

                var result = response.BankList.Select(bank =>
                {
                    return new BankInfo { 
                        Code = bank.BankCode, Name = bank.BankName };
                });
                // A newer input arrived while awaiting the API, so this stale list is dropped as
                // null.
                if (tokenSource.IsCancellationRequested) { return null; }

                // Publish and RefCount share one upstream among this instance's subscribers, but
                // the property body runs on every read, so each read of SearchBankObservable
                // builds a separate throttled pipeline.
                return result;
            })
            .Publish()
            .RefCount();

        /// <summary>
        /// 支店名検索用
        /// </summary>
        public IObservable<IEnumerable<BankInfo>> SearchBranchObservable => InputtingBranchName
            .Throttle(TimeSpan.FromMilliseconds(500)) // 0.5秒間入力がなかったら・・・
            .Select(s =>
            {
                _tokenSource?.Cancel();
                return s;
            })
            .SelectMany(async branchName =>
            {
                // nullだった場合は、検索結果0件リストを返す
                if (branchName == null)
                {
                    // Only null is short-circuited here; an empty string still goes on to the
                    // bank-code lookup and the API.
                    return Enumerable.Empty<BankInfo>();
                }

                var tokenSource = new CancellationTokenSource();
                _tokenSource = tokenSource;

                var request = new GetBranchListRequest();

                // 支店検索時は銀行コード必須なので、決定済みの銀行情報から取得する
                var bankCode = await DecideBankInfo
                    .Select(bankInfo => bankInfo?.Code)
                    .GetValueOrDefault(1500);
                // Null when no bank has been decided, when the decided BankInfo has no code, or
                // when GetValueOrDefault yields its default; no request is sent.
                if (bankCode == null)
                {
                    Logger.Debug($"Required value bankCode is null.");
                    return null;
                }

                request.SetBranchName(bankCode, _japaneseCharacterConverter.ToFullWidth(branchName));
                GetBranchListResponse? response = null;
                try
                {
                    response = await _webAPI.GetBranchListAsync(request);
                }
                catch (WebApiWarningException wraEx)
                {
                    Logger.Debug($"[{wraEx.ResultCode}] [{wraEx.MessageID}] [{wraEx.ResultMessage}] {wraEx.Message}");
                    if (!_warnList.Contains(wraEx.ResultCode)) { throw; }
                }
                catch (Exception ex)
                {
                    OutputException = ex;
                    return null; // NULLが帰ると無視するようにしているので、例外はOutputExceptionに保持する
                }

                if (response?.Header?.ResultCode != "0000")
                {
                    Logger.Debug("APIID response header is invalid.");
                    return null;
                }
                if (response.BankList is null)
                {
                    Logger.Debug($"Required value BankList is null.");
                    return null;
                }

                var result = response.BankList.Select(bank =>
                {
                    return new BankInfo
                    {
                        Code = bank.BranchCode,
                        Name = bank.BranchName
                    };
                });
                // Same stale check as the bank search; a bank-name input arriving meanwhile also
                // cancels this token.
                if (tokenSource.IsCancellationRequested) { return null; }

                return result;
            })
            .Publish()
            .RefCount();

    }

}
