/*
 * Exposes a mobile FeliCa SDK to callers as observables and keeps secure-element info, the card
 * list and per-key card data cached between calls. Public methods wrap async work in
 * Observable.FromAsync and pass it to a wrapper that chooses the session handling: Connect
 * brackets one operation with connect and disconnect, Activate connects, activates and then
 * inactivates, and OnlineOperation and OfflineOperation are used for the card operations.
 * GetSeInfo fills SeInfo once, and GetCardListCacheAsync refills CardListCache, which GetCardList
 * and GetAllCardList serve directly when useCache is set. ClearCache resets only the account hash
 * and the card list. The static helpers parse version strings and turn numeric card fields into
 * text for the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MFCCommonLibrary.Exceptions;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using static MFCCommonLibrary.Helpers.PrintoutHelper;

namespace MFCBindingLibrary.Services
{
    public partial class FelicaProvider: IFelicaProvider
    {
        public const string TAG = "FelicaProvider";
        /// <summary>
        /// Each service code below is the decimal form of the hex code in its name, for example
        /// 0x008B = 139 and 0x090F = 2319.
        /// </summary>
        public const int SYSTEM_CODE_0003 = 3;
        public const int SERVICE_CODE_R_008B = 139; // 交通系(繰り返し回数分のアクセス権)
        public const int SERVICE_CODE_C_090F = 2319; // ID(繰り返し回数分のアクセス権)
        public const int SERVICE_CODE_C_108F = 4239; // リザーブドエリア(繰り返し回数分のアクセス権)
        public const int SERVICE_CODE_R_184B = 6219;
        public const int SERVICE_CODE_R_188B = 6283;

        /// <summary>
        /// Three dot-separated numbers, the only form ParseVersionString accepts.
        /// </summary>
        public const string MFI_LOWEST_VERSION_DEFAULT = "3.5.0";

        private Interfaces.IMFIUtil MfiUtil { get; }
        private Interfaces.IMFIDelegate MfiDelegate { get; }
        private IMFILogger MfiLogger { get; }
        /// <summary>
        /// Set only by GetSeInfo after a non-empty SeId is read; while set, GetSeInfo returns it
        /// without touching the SDK. ClearCache does not reset it.
        /// </summary>
        private ISeInfo SeInfo { get; set; }
        private bool IsConnected { get; set; }
        /// <summary>
        /// Starts empty, and ClearCache sets it back to empty.
        /// </summary>
        private string CurrentAccountHash { get; set; }
        /// <summary>
        /// Stays null until a card list is fetched; while null, GetCardList and GetAllCardList
        /// ignore useCache and go to the SDK. ClearCache sets it back to null.
        /// </summary>
        private List<ICard> CardListCache { get; set; }
        /// <summary>
        /// The three string-keyed dictionaries are created empty by the constructor and are not
        /// emptied by ClearCache.
        /// </summary>
        private Dictionary<string, CardProperty> CardPropertiesCache { get; set; }
        private Dictionary<string, CardHistory> CardHistoriesCache { get; set; }
        private Dictionary<string, AccessCheckInfo> AccessCheckInfoCache { get; set; }
        private string[] IDms { get; set; }
        private string ServiceId { get; set; }


        /// <summary>
        /// SeInfo and CardListCache are left null here, so the first GetSeInfo call and the first
        /// card-list call always reach the SDK.
        /// </summary>
        public FelicaProvider(Interfaces.IMFIUtil mfiUtil, Interfaces.IMFIDelegate mfiDelegate, IMFILogger logger)
        {
            MfiUtil = mfiUtil;
            MfiDelegate = mfiDelegate;
            MfiLogger = logger;
            CurrentAccountHash = string.Empty;
            CardPropertiesCache = new Dictionary<string, CardProperty>();
            AccessCheckInfoCache = new Dictionary<string, AccessCheckInfo>();
            CardHistoriesCache = new Dictionary<string, CardHistory>();
        }

        public IObservable<FelicaVersionCheckResult> CheckFelicaVersion(string mfiLowestVersion)
        {
            // Because this runs inside the Connect wrapper, an exception from
            // GetFelicaVersionCheckResult is logged under the method code and reaches the
            // subscriber through OnError after the disconnect.
            return Connect(Observable.FromAsync(async () =>
            {
                // エラーハンドリングを行うため例外をスローします。
                return await GetFelicaVersionCheckResult(mfiLowestVersion);
            }), METHOD_CMN_CHECKFELICAVERSION);
        }

        public IObservable<ISeInfo> GetSeInfo()
        {
            // A cache hit returns at once through Observable.Return, without a connection or
            // activation.
            if (SeInfo != null)
            {
                OutputLog($"GetSeInfo - Cache found. " +
                    $"(" +
                    $"platformType:{SeInfo.PlatformType}, " +
                    $"seId:{SeInfo.SeId}, " +
                    $"sepId:{SeInfo.SepId}, " +
                    $"seType:{SeInfo.SeType})");
                return Observable.Return(SeInfo);
            }
            return Activate(Observable.FromAsync(async () =>
            {
                ISeInfo seInfo = await MfiUtil.GetSeInformation();

                // A null seInfo and an empty SeId fail in the same way. The throw reaches
                // Activate's catch, which inactivates the chip and emits OnError. SeInfo stays
                // null, so the next call tries again.
                if (string.IsNullOrEmpty(seInfo?.SeId))
                {
                    // FelicaError SeInfoの場合にもログにエラーコードを出力する
                    throw new MfiException($"Invalid SeId:{seInfo?.SeId}",
                        new MfiError(MobileFelicaCardEnums.ErrorCategory.ERROR_CATEGORY_INTERNAL,
                                MobileFelicaCardEnums.InternalReasonCode.SEU_GET_SEINFO_ERROR));
                }

                // The value is cached only after it passes the check above, so an invalid result
                // is never served from the cache.
                SeInfo = seInfo;

                return seInfo;
            }), METHOD_CMN_GETSEINFO);
        }

        /// <summary>
        /// Same as GetIDm except that its error is never thrown. A failure here only surfaces as
        /// an exception if it also leaves the IDm null or empty.
        /// </summary>
        public IObservable<string> GetIDmIgnoreTimeoutException()
        {
            // Uses the offline wrapper, unlike GetSeInfo, which activates the chip.
            return OfflineOperation(Observable.FromAsync(async () =>
            {
                string IDm = null;
                // The catch takes any exception type, not only timeouts, and only its message
                // reaches the log.
                try
                {
                    IDm = await GetIDm();
                }
                catch (Exception ex)
                {
                    OutputLog($"GetIDmIgnoreTimeoutException - Ignored. (error:{ex.Message})");
                }

                // After a swallowed failure IDm is still null, so the caller gets this
                // MfiException with SEU_GET_IDM_ERROR instead of the first error.
                if (string.IsNullOrEmpty(IDm))
                {
                    // FelicaError IDmの場合にもログにエラーコードを出力する
                    throw new MfiException($"Invalid idm value:{IDm}",
                        new MfiError(MobileFelicaCardEnums.ErrorCategory.ERROR_CATEGORY_INTERNAL,
                                    MobileFelicaCardEnums.InternalReasonCode.SEU_GET_IDM_ERROR));
                }

                return IDm;
            }), METHOD_CMN_GETIDM);
        }

        /// <summary>
        /// Reads through the cache-aware GetCardProperties(bool, List): a card whose read fails is
        /// left out of the list.
        /// </summary>
        public IObservable<List<CardProperty>> GetCardProperties(List<string> cidList, bool useCache = false)
        {
            // The swapped argument order selects the private (bool, List) overload. FromAsync
            // starts a new read on each subscription, and no connection wrapper is added at this
            // level.
            return Observable.FromAsync(() => GetCardProperties(useCache, cidList));
        }

        public IObservable<List<AccessCheckInfo>> GetAccessCheckInfo(List<string> cidList, bool useCache = false)
        {
            // Same shape as GetCardProperties: the (bool, List) overload is called again on each
            // subscription.
            return Observable.FromAsync(() => GetAccessCheckInfo(useCache, cidList));
        }

        public IObservable<List<CardHistory>> GetCardHistories(List<string> cidList, bool useCache = false)
        {
            // Same shape again, for card histories.
            return Observable.FromAsync(() => GetCardHistories(useCache, cidList));
        }

        public IObservable<ICard> IssueNewCard(string linkageData, string otp)
        {
            return OnlineOperation(Observable.FromAsync(async () =>
            {
                // The returned card comes from IssueCard, not from the refreshed list.
                ICard card = await IssueCard(linkageData, otp);

                // Passing false forces a fresh fetch so that CardListCache includes the new card.
                // If this refresh throws, the subscriber gets the error instead of the issued
                // card.
                await GetCardListCacheAsync(false);

                OutputCardListLog(CardListCache);

                return card;
            }), METHOD_MFI_ISSUENEWCARD);
        }

        /// <summary>
        /// Runs DeleteCard inside an online operation.
        /// </summary>
        public IObservable<Unit> CardDelete(string cid, string linkageData)
        {
            // DeleteCard is called at once to build the observable, while OnlineOperation decides
            // when it runs.
            return OnlineOperation(DeleteCard(cid, linkageData), METHOD_MFI_CARDDELETE);
        }

        public IObservable<Unit> DeleteUnsupportMfiService1Card(string linkageData)
        {
            // No session wrapper is added here, and the work is left entirely to
            // DeleteUnsupportMfiService1CardCache.
            return DeleteUnsupportMfiService1CardCache(linkageData);
        }

        public IObservable<List<ICard>> GetCardList(bool useCache)
        {
            // This path never touches the SDK or opens a connection. It returns active and lost
            // cards from the cache, so the result can be older than the device state.
            if (useCache && CardListCache != null)
            {
                // The null check above happens at call time, but the lambda reads the cache when
                // subscribed. If ClearCache runs in between, the null-conditional yields null and
                // null is emitted.
                return Observable.Create<List<ICard>>(
                observer =>
                {
                    // エラーになった際に備えて、キャッシュを返す。
                    OutputLog("Return Cached CardList.");

                    // For example, a cache holding one active, one lost and one deleted card gives
                    // a list of the first two. FindAll returns a new list, so the cache itself is
                    // not changed.
                    var cardList = CardListCache?.FindAll(card =>
                    card.CardInfo.CardStatus == MfCardStatus.STATUS_ACTIVE ||
                    card.CardInfo.CardStatus == MfCardStatus.STATUS_LOST);

                    observer.OnNext(cardList);
                    observer.OnCompleted();

                    return Disposable.Empty;
                });
            }

            // Reached when useCache is false or no cache exists yet. useCache is passed through
            // unchanged to GetCardListCacheAsync.
            return OnlineOperation(Observable.FromAsync(async () =>
            {
                List<ICard> cardList = await GetCardListCacheAsync(useCache);
                // A null result from the fetch is passed on as null rather than as an empty list.
                if (cardList != null)
                {
                    return cardList.FindAll(card =>
                        card.CardInfo.CardStatus == MfCardStatus.STATUS_ACTIVE ||
                        card.CardInfo.CardStatus == MfCardStatus.STATUS_LOST);
                }
                return null;
            }), METHOD_MFI_GETCARDLIST);
        }

        public IObservable<List<ICard>> GetAllCardList(bool useCache)
        {
            // Unlike GetCardList, no status filter is applied, so deleted and in-process cards are
            // returned as well.
            if (useCache && CardListCache != null)
            {
                return Observable.Create<List<ICard>>(observer =>
                {
                    // エラーになった際に備えて、キャッシュを返す。
                    OutputLog("Return Cached CardList.");
                    // This emits the cached List instance itself, so a subscriber that changes it
                    // also changes CardListCache.
                    observer.OnNext(CardListCache);
                    observer.OnCompleted();
                    return Disposable.Empty;
                });

            }
            // Logs under the same method code as GetCardList, so the two cannot be told apart in
            // the log.
            return OnlineOperation(Observable.FromAsync(async () =>
            {
                return await GetCardListCacheAsync(useCache);
            }), METHOD_MFI_GETCARDLIST);
        }

        #region private method
        /// <summary>
        /// Wraps one SDK operation in a Connect/Disconnect pair. Disconnect runs in the finally
        /// block, so the connection is closed whether the operation succeeds or throws, and before
        /// the subscriber sees the result. An error is logged with the method code and then passed
        /// on to the subscriber through OnError instead of being swallowed.
        /// </summary>
        private IObservable<TResult> Connect<TResult>(IObservable<TResult> funcObservable, string errorMethodNum)
        {
            return Observable.Create<TResult>(async observer =>
            {
                TResult result = default;
                Exception error = null;
                try
                {
                    OutputLog("Connect - Start (1)");
                    await Connect();
                    OutputLog("Connect - Start (2)");

                    OutputLog(FormatLogMessage(errorMethodNum, $"Start", string.Empty));
                    // FirstAsync takes only the first value. A sequence that completes empty
                    // throws InvalidOperationException, which the catch below turns into OnError.
                    result = await funcObservable.FirstAsync();
                    OutputLog(FormatLogMessage(errorMethodNum, $"End", string.Empty));
                }
                catch (Exception ex)
                {
                    OutputLog(FormatLogMessage(errorMethodNum, "Error", $"Error - {ex.GetType().Name} - {ex.Message}"));
                    error = ex;
                }
                finally
                {
                    await Disconnect();
                    OutputLog("Connect - End");
                }

                // The outcome is held in result and error so that it is delivered only after the
                // finally block has disconnected.
                if (error != null)
                {
                    observer.OnError(error);
                }
                else
                {
                    observer.OnNext(result);
                    observer.OnCompleted();
                }
                // Disposing the subscription does not cancel the operation once it has started.
                return Disposable.Empty;
            });

        }

        /// <summary>
        /// Connects (a no-op when already connected), activates the SDK and then runs the
        /// operation. The chip is inactivated again before the result or error is delivered, so
        /// the callers (GetSeInfo, IdentifyService, ProvisionServerOperation) leave it free for the
        /// next Activate; nothing is disconnected afterwards.
        /// </summary>
        private IObservable<TResult> Activate<TResult>(IObservable<TResult> funcObservable, string errorMethodNum)
        {
            return Observable.Create<TResult>(async observer =>
            {
                try
                {
                    OutputLog(FormatLogMessage(errorMethodNum, $"Start", string.Empty));
                    await Connect();
                    // This calls the parameterless Activate, not the generic wrapper.
                    await Activate();
                    TResult result = await funcObservable.FirstAsync();
                    // The chip is inactivated on the success path before OnNext, and also in the
                    // catch below, so neither outcome leaves it active.
                    await SafeInactivate();
                    OutputLog(FormatLogMessage(errorMethodNum, $"End", string.Empty));

                    observer.OnNext(result);
                    observer.OnCompleted();
                }
                catch (Exception ex)
                {
                    await SafeInactivate();
                    OutputLog(FormatLogMessage(errorMethodNum, "Error", $"Error - {ex.GetType().Name} - {ex.Message}"));
                    observer.OnError(ex);
                }
                return Disposable.Empty;
            });

        }

        #endregion

        /// <summary>
        /// The property, access-check and history dictionaries are kept, and so is SeInfo.
        /// </summary>
        private void ClearCache()
        {
            CurrentAccountHash = string.Empty;
            CardListCache = null;
        }

        private static string FormatByteArray(byte[] data)
        {
            // Each byte becomes two uppercase hex digits, so {0x01, 0xAB} gives "01AB". Null gives
            // an empty string.
            return data != null ? string.Concat(data.Select(x => x.ToString("X2"))) : "";
        }

        /// <summary>
        /// MFIサーバのバージョン文字列をパースして、メジャーバージョン、マイナーバージョン、ビルド番号に分解する
        /// </summary>
        /// <param name="version">Versionを表す文字列</param>
        /// <param name="majorVersion">メジャーバージョン</param>
        /// <param name="minorVersion">マイナーバージョン</param>
        /// <param name="buildNumber">ビルド番号</param>
        /// <returns>true:パースできた / false:パースできなかった</returns>
        private static bool ParseVersionString(string version, out int majorVersion, out int minorVersion, out int buildNumber)
        {
            majorVersion = 0;
            minorVersion = 0;
            buildNumber = 0;

            // The pattern is anchored and needs exactly three numeric parts: "3.5.0" gives 3, 5
            // and 0, while "3.5" or "v3.5.0" fail and leave all outputs at 0. A null version makes
            // Match throw ArgumentNullException, and a part too large for int makes int.Parse
            // throw OverflowException.
            var regex = new System.Text.RegularExpressions.Regex(@"^(\d+)\.(\d+)\.(\d+)$");
            var m = regex.Match(version);
            if (m.Success)
            {
                majorVersion = int.Parse(m.Groups[1].Value);
                minorVersion = int.Parse(m.Groups[2].Value);
                buildNumber = int.Parse(m.Groups[3].Value);
                return true;
            }
            return false;
        }

        private static string CardPositionText(int cardPosition)
        {
            // The lookup table is rebuilt on every call. For example, 2 gives "Pending" and 7
            // falls through to "Unknown".
            var hash = new Dictionary<int, string>
            {
                { 0, "Foreground" },
                { 1, "Background" },
                { 2, "Pending" },
                { 3, "NotApplicable" },
                { 4, "NotExist" }
            };
            if (hash.ContainsKey(cardPosition))
            {
                return hash[cardPosition];
            }
            return "Unknown";
        }

        private static string CardStatusText(int cardStatus)
        {
            // Codes outside 0 to 3 give "Unknown".
            var hash = new Dictionary<int, string>
            {
                { 0, "InProcess" },
                { 1, "Active" },
                { 2, "Lost" },
                { 3, "Deleted" }
            };
            if (hash.ContainsKey(cardStatus))
            {
                return hash[cardStatus];
            }
            return "Unknown";
        }

        private static string CardTaskText(int cardTask)
        {
            // -1 is a valid key meaning no task, so only values outside -1 to 5 give "Unknown".
            var hash = new Dictionary<int, string>
            {
                { -1, "None" },             //none
                { 0, "Issue" },             //ISSUE
                { 1, "Enable" },            //ENABLE
                { 2, "Disable" },           //DISABLE
                { 3, "PermanentDelete" },   //PERMANENT_DELETE
                { 4, "Delete" },            //DELETE
                { 5, "SeAccess" },          //SE_ACCESS
            };
            if (hash.ContainsKey(cardTask))
            {
                return hash[cardTask];
            }
            return "Unknown";
        }

        private static string CardSpStatusText(int cardSpStatus)
        {
            var hash = new Dictionary<int, string>
            {
                { 1, "Reissuable" },
                { 2, "Unreissuable" },
                { 3, "Pending" },
                { 4, "Unknown" },
                { 5, "NotApplicable" }
            };

            if (hash.ContainsKey(cardSpStatus))
            {
                return hash[cardSpStatus];
            }
            // A separate fallback is used because code 4 already maps to "Unknown", so an unlisted
            // code can still be told apart in the log.
            return "UnknownSpStatus";
        }

        /// <summary>
        /// Cardの文字列表現
        /// </summary>
        private static string CardToString(ICard card)
        {
            ICardInfo cardInfo = card.CardInfo;

            var cid = cardInfo.Cid;
            var position = CardPositionText(cardInfo.CardPosition);
            var status = CardStatusText(cardInfo.CardStatus);
            var task = CardTaskText(cardInfo.Task);
            // reissuePossibility is printed as its raw value and is not passed through
            // CardSpStatusText.
            var reissuePossibility = cardInfo.ReissuePossibility;
            var serviceId = cardInfo.ServiceId;

            return $"cid:{cid}, " +
                $"position:{position}, " +
                $"status:{status}, " +
                $"task:{task}, " +
                $"reissuePossibility:{reissuePossibility}, " +
                $"serviceId:{serviceId}";
        }

        /// <summary>
        /// デバッグ用 カードリストのログ出力
        /// </summary>
        /// <param name="cardList"></param>
        private void OutputCardListLog(List<ICard> cardList)
        {
            // Numbering starts at 1, and the captured index is incremented once per card inside
            // the lambda. A null list logs nothing.
            var index = 1;
            cardList?.ForEach(card =>
            {
                OutputLog($"\t#{index++} - ({CardToString(card)})");
            });
        }
    }
}
