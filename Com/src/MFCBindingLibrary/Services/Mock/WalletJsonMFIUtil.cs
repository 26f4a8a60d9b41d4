/*
 * Simulates the card-service interface against two JSON files: a small state machine held in
 * memory, with the card data read from and written back to a JsonWallet on disk. Connection,
 * activation, opening and client start are boolean properties that the public methods set and
 * clear. Each operation checks them in a fixed order and reports a coded exception through OnError
 * when a check fails. Reads reload the wallet through LoadWalletAsync, which swaps in a fresh
 * JsonWallet and finds the selected card again by Cid. Writes edit the in-memory wallet and save
 * it through SaveWalletAsync or WriteCardAsync. Card reads need Connect, Activate, Open and Select
 * in that order, while card-list and issue calls need Connect, Activate and SilentStart instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using Android.Content;
using Com.Torvaria.Mfc;
using Com.Torvaria.Mfc.Mfi;
using MFCBindingLibrary.Interfaces;
using MFCBindingLibrary.Utilities;
using MFCCommonLibrary.Exceptions;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Mfc = Com.Torvaria.Mfc;
using MfiException = MFCCommonLibrary.Exceptions.MfiException;

#pragma warning disable CS1998
#pragma warning restore CS1591

namespace MFCBindingLibrary.Services.Mock
{
    /// <summary>
    /// WalletJsonMFIUtil
    /// </summary>
    public class WalletJsonMFIUtil : IMFIUtil
    {
        /// <summary>
        /// Tag sent with every debug message from this class. The nested _Card declares its own
        /// constant with the same value.
        /// </summary>
        private const string TAG                = "MFIUtil";
        /// <summary>
        /// Seconds that a successful SilentStart stays valid. CheckMfiClientStarted compares the
        /// time elapsed since MFIClientSilentStartDateTime against this value.
        /// </summary>
        private const int    TIMEOUT_SECONDS    = 30;

        /// <summary>
        /// Supplies both file paths. They are read through PropertyJsonFilePath and
        /// WalletJsonFilePath on every load and are not cached here, so the next LoadWalletAsync
        /// uses whatever the resolver returns at that moment.
        /// </summary>
        private IMFIPropertyFilePathResolver MFIPropertyFilePathResolver { get; }

        /// <summary>
        /// Passed to every JsonWallet that LoadWalletAsync builds and to each _Card, so wallet and
        /// card messages share one sink.
        /// </summary>
        private IMFILogger MfiLogger { get; }
        
        /// <summary>
        /// Session flags, each changed only by its paired public methods: Connect and Disconnect,
        /// Activate and Inactivate, Open and Close, SilentStart and Stop. They are private and
        /// never handed to the wallet, so they live only as long as this instance.
        /// </summary>
        private bool IsConnected                    { get; set; }
        private bool IsActivated                    { get; set; }
        private bool IsOpened                       { get; set; }
        private bool IsMfiClientStarted             { get; set; }
        /// <summary>
        /// Stamped with local time by each successful SilentStart and read only by
        /// CheckMfiClientStarted. Until the first start it holds the default DateTime, but
        /// IsMfiClientStarted is false then, so the expiry test is never reached.
        /// </summary>
        private DateTime MFIClientSilentStartDateTime { get; set; }
        /// <summary>
        /// Null until the first load that succeeds. A successful Connect always leaves it set,
        /// which is why the operations behind the state checks can null-forgive it. Disconnect does
        /// not clear it.
        /// </summary>
        private JsonWallet? Wallet                  { get; set; }
        /// <summary>
        /// The card that the read operations use. Either Select overload sets it, and
        /// LoadWalletAsync binds it again to the reloaded wallet. Close, Disconnect and Stop leave
        /// it unchanged.
        /// </summary>
        private JsonWallet.Card? CurrentCard        { get; set; }

        /// <summary>
        /// Evaluated on each access, so the wallet location follows the resolver rather than a
        /// value captured in the constructor.
        /// </summary>
        private string PropertyJsonFilePath { get => MFIPropertyFilePathResolver.PropertyJsonFilePath; }
        private string WalletJsonFilePath   { get => MFIPropertyFilePathResolver.WalletJsonFilePath;   }

        
        /// <summary>
        /// When true, the next SilentStart that passes its state checks launches SilentStartIntent
        /// once and sets this back to false.
        /// </summary>
        public bool ShowIntent { get; set; }
        /// <summary>
        /// Handed to the startActivity callback of SilentStart. When it is null, SilentStart still
        /// succeeds and launches nothing, even if ShowIntent was true.
        /// </summary>
        public Intent? SilentStartIntent { get; set; }

        /// <summary>
        /// Only stores the collaborators. No file is touched until the first call that loads the
        /// wallet.
        /// </summary>
        public WalletJsonMFIUtil(IMFIPropertyFilePathResolver propertyFilePathResolver, IMFILogger logger)
        {
            MFIPropertyFilePathResolver = propertyFilePathResolver;
            MfiLogger = logger;
        }

        #region IMFIUtil interface

        /// <summary>
        /// Needs no connection because it loads the wallet itself. If a load returns false, the
        /// result is discarded and Wallet keeps its previous value. On a first call that leaves
        /// Wallet null, so the null-forgiven read throws into the catch and reaches OnError.
        /// </summary>
        public IObservable<bool> IsFelicaSupported()
        {
            // The async-lambda overload of Observable.Create runs this body once per subscription,
            // so each subscriber causes a separate reload from disk.
            return System.Reactive.Linq.Observable.Create<bool>(async observer =>
            {
                try
                {
                    _ = await LoadWalletAsync();

                    bool isFelicaSupported = Wallet!.IsFelicaSupported;

                    OutputLog($"IsFelicaSupported - Succeeded. (isFelicaSupported:{isFelicaSupported})");
                    observer.OnNext(isFelicaSupported);
                    observer.OnCompleted();
                }
                catch (Exception ex)
                {
                    var errormsg = ex.ErrorMessage();
                    OutputLog("IsFelicaSupported - Failed. (error:" + errormsg + ")");
                    observer.OnError(ex);
                }

                // Nothing needs releasing on unsubscribe, so an empty disposable is returned. The
                // same pattern ends every Create body in this class.
                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// Follows the same load-then-read pattern as IsFelicaSupported, and the context argument
        /// is not used. A null MfcVersion in the file reaches subscribers as null, because the !
        /// operator performs no check at run time.
        /// </summary>
        public IObservable<string> GetMFCVersion(Context context)
        {
            return System.Reactive.Linq.Observable.Create<string>(async observer =>
            {
                try
                {
                    _ = await LoadWalletAsync();

                    string mfcVersion = Wallet!.MfcVersion!;

                    OutputLog("GetMFCVersion - Succeeded. (mfcVersion:" + mfcVersion + ")");
                    observer.OnNext(mfcVersion);
                    observer.OnCompleted();
                }
                catch (Exception ex)
                {
                    var errormsg = ex.ErrorMessage();
                    OutputLog("GetMFCVersion - Failed. (error:" + errormsg + ")");
                    observer.OnError(ex);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }
        
        /// <summary>
        /// Same load-then-read pattern again, with an unused context. As with the other version
        /// read, a null value in the file is passed on through OnNext rather than raised as an
        /// error.
        /// </summary>
        public IObservable<string> GetMfiClientVersion(Context context)
        {
            return System.Reactive.Linq.Observable.Create<string>(async observer =>
            {
                try
                {
                    _ = await LoadWalletAsync();

                    string mfiClientVersion = Wallet!.MfiClientVersion!;

                    OutputLog("GetMfiClientVersion - Succeeded. (mfiClientVersion:" + mfiClientVersion + ")");
                    observer.OnNext(mfiClientVersion);
                    observer.OnCompleted();
                }
                catch (Exception ex)
                {
                    var errormsg = ex.ErrorMessage();
                    OutputLog("GetMfiClientVersion - Failed. (error:" + errormsg + ")");
                    observer.OnError(ex);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// The wallet is loaded only on the first connect. A repeated connect succeeds without
        /// reloading.
        /// </summary>
        public IObservable<System.Reactive.Unit> Connect(Context context)
        {
            return System.Reactive.Linq.Observable.Create<System.Reactive.Unit>(async observer =>
            {
                try
                {
                    // Starts true so that an already connected session skips the load and falls
                    // straight into the success branch.
                    var isWalletLoaded = true;

                    if (!IsConnected)
                    {
                        // A false result means the JsonWallet could not load. It becomes an
                        // MfiException below, and IsConnected stays false, so the next Connect
                        // tries the load again.
                        isWalletLoaded = await LoadWalletAsync();
                    }

                    if (isWalletLoaded)
                    {
                        OutputLog("Connect - Succeeded.");
                        IsConnected = true;

                        observer.OnNext(System.Reactive.Unit.Default);
                        observer.OnCompleted();
                    }
                    else
                    {
                        var targetException = new MfiException("JsonWallet#LoadWalletAsync() failed.");
                        var errormsg = targetException.ErrorMessage();
                        OutputLog("Connect - Failed. (error:" + errormsg + ")");
                        observer.OnError(targetException);
                    }
                }
                catch (Exception ex)
                {
                    var errormsg = ex.ErrorMessage();
                    OutputLog("Connect - Failed. (error:" + errormsg + ")");
                    observer.OnError(ex);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// Disconnect saves the wallet but does not clear the activated, opened or started flags.
        /// Those flags carry over to the next Connect.
        /// </summary>
        public IObservable<System.Reactive.Unit> Disconnect(Context context)
        {
            // There is no connection check. Calling Disconnect while not connected still saves the
            // wallet when one is loaded, and it reports success.
            return System.Reactive.Linq.Observable.Create<System.Reactive.Unit>(async observer =>
            {
                try
                {
                    // When the save fails, SaveWalletAsync has already called OnError. The else
                    // branch then calls OnError a second time with a new exception.
                    var isWalletSaved = await SaveWalletAsync(observer);

                    if (isWalletSaved)
                    {
                        OutputLog("Disconnect - Succeeded.");
                        // Only the connected flag is cleared. Wallet and CurrentCard stay in
                        // memory, so a later Connect that skips the load still sees the same
                        // selection.
                        IsConnected = false;

                        observer.OnNext(System.Reactive.Unit.Default);
                        observer.OnCompleted();
                    }
                    else
                    {
                        var targetException = new MfiException("JsonWallet#SaveWalletAsync() failed.");
                        var errormsg = targetException.ErrorMessage();
                        OutputLog("Disconnect - Failed. (error:" + errormsg + ")");
                        observer.OnError(targetException);
                    }
                }
                catch (Exception ex)
                {
                    var errormsg = ex.ErrorMessage();
                    OutputLog("Disconnect - Failed. (error:" + errormsg + ")");
                    observer.OnError(ex);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// Activation needs a connection and fails with 2/42 if already active. Load failure is
        /// ignored here, but a thrown load error is not caught and does not reach OnError.
        /// </summary>
        public IObservable<System.Reactive.Unit> Activate()
        {
            return System.Reactive.Linq.Observable.Create<System.Reactive.Unit>(async observer =>
            {
                // The first failing test decides the error. Not connected comes first, then
                // already activated.
                Exception? targetException = null;

                if (!IsConnected)
                {
                    targetException = new MfiException("Not connected.");
                }
                else if (IsActivated)
                {
                    targetException = new FelicaException(2, 42);
                }
                else
                {
                    // Reloading here means Activate picks up changes made to the files since
                    // Connect, and it moves CurrentCard to the reloaded card with the same Cid.
                    _ = await LoadWalletAsync();
                }

                if (targetException == null)
                {
                    OutputLog("Activate - Succeeded.");
                    IsActivated = true;

                    observer.OnNext(System.Reactive.Unit.Default);
                    observer.OnCompleted();
                }
                else
                {
                    var errormsg = targetException.ErrorMessage();
                    OutputLog("Activate - Failed. (error:" + errormsg + ")");
                    observer.OnError(targetException);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// Inactivate is refused while opened (2/37) or while the client is started (153).
        /// Inactivating an inactive wallet still succeeds.
        /// </summary>
        public IObservable<System.Reactive.Unit> Inactivate()
        {
            // No await is used, so the checks and the flag change run synchronously inside
            // Subscribe, and the outcome is known as soon as Subscribe returns. Open, Close,
            // ProvisionServerOperation and Stop follow the same shape.
            return System.Reactive.Linq.Observable.Create<System.Reactive.Unit>(observer =>
            {
                // Tests run in order: not connected, then opened, then client started. Open and
                // SilentStart each refuse while the other state holds, so at most one of the last
                // two can be set.
                Exception? targetException = null;

                if (!IsConnected)
                {
                    targetException = new MfiException("Not connected.");
                }
                else if (IsOpened)
                {
                    targetException = new FelicaException(2, 37);
                }
                else if (IsMfiClientStarted)
                {
                    targetException = new MfiClientException(2, 153, "");
                }

                if (targetException == null)
                {
                    OutputLog("Inactivate - Succeeded.");
                    IsActivated = false;

                    observer.OnNext(System.Reactive.Unit.Default);
                    observer.OnCompleted();
                }
                else
                {
                    var errormsg = targetException.ErrorMessage();
                    OutputLog("Inactivate - Failed. (error:" + errormsg + ")");
                    observer.OnError(targetException);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// Open and a started client are mutually exclusive. Opening twice gives 1/8.
        /// </summary>
        public IObservable<System.Reactive.Unit> Open()
        {
            // Success needs connected, activated, not yet opened and no started client. Each
            // failure has its own code, and earlier tests take precedence.
            return System.Reactive.Linq.Observable.Create<System.Reactive.Unit>(observer =>
            {
                Exception? targetException = null;

                if (!IsConnected)
                {
                    targetException = new MfiException("Not connected.");
                }
                else if (!IsActivated)
                {
                    targetException = new FelicaException(2, 5);
                }
                else if (IsOpened)
                {
                    targetException = new FelicaException(1, 8);
                }
                else if (IsMfiClientStarted)
                {
                    targetException = new MfiClientException(2, 153, "");
                }

                if (targetException == null)
                {
                    OutputLog("Open - Succeeded.");
                    IsOpened = true;

                    observer.OnNext(System.Reactive.Unit.Default);
                    observer.OnCompleted();
                }
                else
                {
                    var errormsg = targetException.ErrorMessage();
                    OutputLog("Open - Failed. (error:" + errormsg + ")");
                    observer.OnError(targetException);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// Close succeeds even when not opened, so calling it twice is allowed.
        /// </summary>
        public IObservable<System.Reactive.Unit> Close()
        {
            // Unlike Open, there is no opened test. The only rejections are for the connection,
            // the activation and a started client, and the flag is cleared unconditionally on
            // success.
            return System.Reactive.Linq.Observable.Create<System.Reactive.Unit>(observer =>
            {
                Exception? targetException = null;

                if (!IsConnected)
                {
                    targetException = new MfiException("Not connected.");
                }
                else if (!IsActivated)
                {
                    targetException = new FelicaException(2, 5);
                }
                else if (IsMfiClientStarted)
                {
                    targetException = new MfiClientException(2, 153, "");
                }

                if (targetException == null)
                {
                    OutputLog("Close - Succeeded.");
                    IsOpened = false;

                    observer.OnNext(System.Reactive.Unit.Default);
                    observer.OnCompleted();
                }
                else
                {
                    var errormsg = targetException.ErrorMessage();
                    OutputLog("Close - Failed. (error:" + errormsg + ")");
                    observer.OnError(targetException);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// The systemCode value is only logged. This selects the first card that is neither deleted
        /// nor lost, or null when none qualifies, and still reports success.
        /// </summary>
        public IObservable<System.Reactive.Unit> Select(int systemCode)
        {
            // The overload name is passed to CheckOpened explicitly. When that check fails, it has
            // already reported through OnError, and this lambda only returns the empty disposable.
            return System.Reactive.Linq.Observable.Create<System.Reactive.Unit>(async observer =>
            {
                if (CheckOpened(observer, nameof(Select)))
                {
                    try
                    {
                        // Reloads before picking, so the choice reflects the file on disk. The
                        // CurrentCard that the reload matched again by Cid is then overwritten by
                        // the pick below.
                        _ = await LoadWalletAsync();

                        // An absent CardList throws inside the null-forgiven call and is reported
                        // as an error through the catch.
                        CurrentCard = Wallet?.CardList!.FirstOrDefault(card => card.CardStatus != JsonWallet.eCardStatus.statusDeleted && card.CardStatus != JsonWallet.eCardStatus.statusLost);

                        // Cards are scanned in list order. For statuses deleted, lost, active and
                        // in-process in that order, the third card is chosen. With only deleted
                        // and lost cards, CurrentCard becomes null and later reads fail in
                        // CheckSelected.
                        OutputLog($"Select - Succeeded. (systemCode:{systemCode})");
                        observer.OnNext(System.Reactive.Unit.Default);
                        observer.OnCompleted();
                    }
                    catch (Exception ex)
                    {
                        var errormsg = ex.ErrorMessage();
                        OutputLog($"Select - Failed. (systemCode:{systemCode}, error:{errormsg})");
                        observer.OnError(ex);
                    }
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// An exact, case-sensitive Cid match. Unlike Select(int), deleted or lost cards can be
        /// selected, and no match gives error 1/9.
        /// </summary>
        public IObservable<System.Reactive.Unit> Select(string? cid)
        {
            return System.Reactive.Linq.Observable.Create<System.Reactive.Unit>(async observer =>
            {
                if (CheckOpened(observer, nameof(Select)))
                {
                    try
                    {
                        _ = await LoadWalletAsync();

                        // A null cid matches the first card whose Cid is also null, because
                        // string.Compare treats two nulls as equal.
                        var targetCard = Wallet?.CardList!.FirstOrDefault(c => string.Compare(c.Cid, cid) == 0);
                        if (targetCard != null)
                        {
                            OutputLog($"Select - Succeeded. (cid:{cid})");
                            CurrentCard = targetCard;
                            observer.OnNext(System.Reactive.Unit.Default);
                            observer.OnCompleted();
                        }
                        else
                        {
                            // On no match, CurrentCard keeps whatever was selected before, so
                            // earlier reads continue to use that card.
                            var targetException = new FelicaException(1, 9);
                            var errormsg = targetException.ErrorMessage();
                            OutputLog($"Select - Failed. (cid:{cid}, error:{errormsg})");
                            observer.OnError(targetException);
                        }
                    }
                    catch (Exception ex)
                    {
                        var errormsg = ex.ErrorMessage();
                        OutputLog($"Select - Failed. (cid:{cid}, error:{errormsg})");
                        observer.OnError(ex);
                    }
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        public IObservable<string> GetSelectedIDm()
        {
            return System.Reactive.Linq.Observable.Create<string>(observer =>
            {
                // Called without a name, so CallerMemberName fills in GetSelectedIDm for the
                // failure lines that CheckOpened logs itself.
                if (CheckOpened(observer))
                {
                    // With no card selected, this falls back to the wallet DefaultIDm, so it
                    // succeeds right after Open without any Select.
                    string idm = (CurrentCard != null) ? CreateIDm(CurrentCard) : Wallet!.DefaultIDm!;
                    OutputLog($"GetSelectedIDm - Succeeded. (idm:{idm})");
                    observer.OnNext(idm);
                    observer.OnCompleted();
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        public IObservable<string> GetSelectedICCode()
        {
            return System.Reactive.Linq.Observable.Create<string>(observer =>
            {
                // Reports the card Cid as the IC code, as CreateICCode does.
                if (CheckSelected(observer))
                {
                    string icCode = CreateICCode(CurrentCard!);
                    OutputLog($"GetSelectedICCode - Succeeded. (icCode:{icCode})");
                    observer.OnNext(icCode);
                    observer.OnCompleted();
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// Only the two service codes below are supported. Any other code gives error 5/12.
        /// </summary>
        public IObservable<byte[]> ReadCyclicData(int serviceCode, int blockNo)
        {
            return System.Reactive.Linq.Observable.Create<byte[]>(observer =>
            {
                // Used only in log lines, as four upper-case hex digits. For example, 2319 is
                // written as 090F.
                var serviceCodeHex = serviceCode.ToString("X4");

                if (CheckSelected(observer))
                {
                    byte[]? readBytes = null;

                    // The block number is range-checked inside CreateSfLogInfo. Out-of-range
                    // values throw from inside the Create lambda instead of reaching OnError here.
                    if (serviceCode == 2319)          // 0x90F
                    {
                        // For blockNo 3 with five stored history strings, the fourth string is
                        // hex-decoded. With only two stored strings, a zeroed 16-byte block is
                        // returned instead.
                        readBytes = CreateSfLogInfo(CurrentCard!, blockNo);
                    }

                    // blockNo is not used for this service. Every block returns the same gate-log
                    // record.
                    if (serviceCode == 4239) // 0x108F
                    {
                        readBytes = CreateTicketGateLogInfo(CurrentCard!, blockNo);
                    }

                    // readBytes is null when neither service branch ran, and any null result here
                    // is reported as 5/12 instead of being emitted.
                    if (readBytes != null)
                    {
                        OutputLog($"ReadCyclicData - Succeeded. (" +
                                        $"serviceCode:{serviceCodeHex}, " +
                                        $"blockNo:{blockNo}, " +
                                        $"readBytes:{FormatByteArray(readBytes)})");
                        observer.OnNext(readBytes);
                        observer.OnCompleted();
                    }
                    else
                    {
                        var targetException = new FelicaException(5, 12);
                        string errormsg = targetException.ErrorMessage();
                        OutputLog($"ReadCyclicData - Failed. (" +
                                        $"serviceCode:{serviceCodeHex}, " +
                                        $"blockNo:{blockNo}, " +
                                        $"error:{errormsg})");
                        observer.OnError(targetException);
                    }
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// blockNo is only logged here. Each supported service returns a single record whatever the
        /// block.
        /// </summary>
        public IObservable<byte[]> ReadRandomData(int serviceCode, int blockNo)
        {
            return System.Reactive.Linq.Observable.Create<byte[]>(observer =>
            {
                // Formatted once, before the state check, so both the success and failure log
                // lines show the same code.
                var serviceCodeHex = serviceCode.ToString("X4");

                if (CheckSelected(observer))
                {
                    byte[]? readBytes = null;

                    if (serviceCode == 139)    // 0x8B
                    {
                        // A card without Property still produces a block, with all flags false and
                        // a zero amount.
                        readBytes = CreateAccessCheckInfo(CurrentCard!);
                    }

                    if (serviceCode == 6219)     // 0x184B
                    {
                        // Throws for a card without Property, as CreateExpressTicketInfo explains.
                        // This lambda has no try block, so the exception escapes the Create body
                        // rather than going through the 5/12 path.
                        readBytes = CreateExpressTicketInfo(CurrentCard!);
                    }

                    if (serviceCode == 6283) // 0x188B
                    {
                        // This service always returns a 16-byte all-zero block.
                        readBytes = new byte[16];
                    }

                    // The three service codes are distinct, so at most one branch sets readBytes.
                    // Any other code leaves it null and leads to 5/12.
                    if (readBytes != null)
                    {
                        OutputLog($"ReadRandomData - Succeeded. (" +
                                        $"serviceCode:{serviceCodeHex}, " +
                                        $"blockNo:{blockNo}, " +
                                        $"readBytes:{FormatByteArray(readBytes)})");
                        observer.OnNext(readBytes);
                        observer.OnCompleted();
                    }
                    else
                    {
                        var targetException = new FelicaException(5, 12);
                        string errormsg = targetException.ErrorMessage();
                        OutputLog($"ReadRandomData - Failed. (" +
                                        $"serviceCode:{serviceCodeHex}, " +
                                        $"blockNo:{blockNo}, " +
                                        $"error:{errormsg})");
                        observer.OnError(targetException);
                    }
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// This is evaluated when the method is called, not on subscription, and it needs a wallet
        /// that is already loaded.
        /// </summary>
        public IObservable<int> IdentifyService()
        {
            // The wallet is null-forgiven. If this is called before any successful load, it throws
            // at the call site itself rather than through the returned observable.
            var identifyService = Wallet!.IdentifyService;

            OutputLog($"IdentifyService - Succeeded. (identifyService:{identifyService})");

            return System.Reactive.Linq.Observable.Return(identifyService);
        }

        public IObservable<string> GetCurrentAccountHash()
        {
            // A fixed literal that depends on neither the wallet nor the session flags. It is
            // logged and returned at call time.
            string accountHash = "CurrentAccountHash";

            OutputLog("GetCurrentAccountHash - Succeeded. (accountHash:" + accountHash + ")");

            return System.Reactive.Linq.Observable.Return(accountHash);
        }

        /// <summary>
        /// Needs a connection and an activation only. Whether the wallet is opened, or the client
        /// started, does not matter here.
        /// </summary>
        public IObservable<ISeInfo> GetSeInformation()
        {
            return System.Reactive.Linq.Observable.Create<ISeInfo>(observer =>
            {
                if (CheckActivated(observer))
                {
                    // Read from the wallet as last loaded, since this method does not reload. A
                    // null in the file passes through the ! operators unchanged.
                    var platformType  = Wallet!.PlatformType!;
                    var sepId         = Wallet!.SepId!;
                    var seType        = Wallet!.SeType!;
                    var seId          = Wallet!.SeId!;
                    // The constructor takes seId before sepId, which is the reverse of the order
                    // the locals were read in above, so the arguments are deliberately not in
                    // reading order.
                    var seInfo        = new _SeInfo(platformType, seId, sepId, seType);

                    OutputLog($"GetSeInformation - Succeeded. (" +
                                                    $"platformType:{seInfo.PlatformType}, " +
                                                    $"seId:{seInfo.SeId}, " +
                                                    $"sepId:{seInfo.SepId}, " +
                                                    $"seType:{seInfo.SeType})");
                    observer.OnNext(seInfo);
                    observer.OnCompleted();
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// Checks only the state, with no effect. The error codes here differ from those in Open
        /// for the same conditions.
        /// </summary>
        public IObservable<System.Reactive.Unit> ProvisionServerOperation()
        {
            return System.Reactive.Linq.Observable.Create<System.Reactive.Unit>(observer =>
            {
                Exception? targetException = null;

                // A started client is not tested, so this succeeds both before and after
                // SilentStart, as long as the wallet is activated and not opened.
                if (!IsConnected)
                {
                    targetException = new MfiException("Not connected.");
                }
                else if (!IsActivated)
                {
                    targetException = new MfiClientException(2, 152, "");
                }
                else if (IsOpened)
                {
                    targetException = new MfiClientException(2, 37, "");
                }

                if (targetException == null)
                {
                    OutputLog("ProvisionServerOperation - Succeeded.");

                    observer.OnNext(System.Reactive.Unit.Default);
                    observer.OnCompleted();
                }
                else
                {
                    var errormsg = targetException.ErrorMessage();
                    OutputLog("ProvisionServerOperation - Failed. (error:" + errormsg + ")");
                    observer.OnError(targetException);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// The client can only be started while activated and not opened. Starting it twice gives
        /// 160.
        /// </summary>
        public IObservable<System.Reactive.Unit> SilentStart(int code, Func<Intent, IObservable<int>> startActivity)
        {
            return System.Reactive.Linq.Observable.Create<System.Reactive.Unit>(async observer =>
            {
                // Stays null unless a state test fails or startActivity throws. Null is the only
                // path to the started state.
                Exception? error = null;

                // Tests run in order: not connected, not activated, opened, already started. Only
                // when all pass is the intent considered.
                if (!IsConnected)
                {
                    error = new MfiException("Not connected.");
                }
                else if (!IsActivated)
                {
                    error = new FelicaException(2, 5);
                }
                else if (IsOpened)
                {
                    error = new MfiClientException(2, 37, "");
                }
                else if (IsMfiClientStarted)
                {
                    error = new MfiClientException(2, 160, "");
                }
                else
                {
                    // The intent is launched at most once, because ShowIntent is cleared before
                    // use. Later calls skip straight to success.
                    if (ShowIntent)
                    {
                        ShowIntent = false;

                        try
                        {
                            if (SilentStartIntent != null)
                            {
                                // resultCode is only logged. Any result counts as success, and
                                // only an exception from startActivity fails the start.
                                int resultCode = await startActivity(SilentStartIntent);

                                OutputLog($"SilentStart - Succeeded. (code:{code}, resultCode:{resultCode})");
                            }
                        }
                        catch (Exception ex)
                        {
                            // ShowIntent was cleared before the try, so after a failure here a
                            // retry skips the intent entirely and succeeds.
                            error = ex;
                        }
                    }
                }

                if (error == null)
                {
                    // On the intent path this is the second success line, logged after the one
                    // that carries resultCode.
                    OutputLog($"SilentStart - Succeeded. (code:{code})");
                    // Setting the flag and the time together restarts the expiry window on every
                    // successful start, including one that follows Stop.
                    IsMfiClientStarted = true;
                    // This time starts the TIMEOUT_SECONDS window that CheckMfiClientStarted
                    // enforces.
                    MFIClientSilentStartDateTime = DateTime.Now;

                    observer.OnNext(System.Reactive.Unit.Default);
                    observer.OnCompleted();
                }
                else
                {
                    var errormsg = error.ErrorMessage();
                    OutputLog($"SilentStart - Failed. (code:{code}, error:{errormsg})");
                    observer.OnError(error);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// Stop does not check the opened state. It only clears the started flag and leaves the
        /// expiry time as it is.
        /// </summary>
        public IObservable<System.Reactive.Unit> Stop(bool autoMfiServerLogout)
        {
            return System.Reactive.Linq.Observable.Create<System.Reactive.Unit>(observer =>
            {
                Exception? targetException = null;

                if (!IsConnected)
                {
                    targetException = new MfiException("Not connected.");
                }
                else if (!IsActivated)
                {
                    targetException = new FelicaException(2, 5);
                }
                else if (!IsMfiClientStarted)
                {
                    // Stopping a client that is not started gives 154, the same code
                    // CheckMfiClientStarted raises when a started client is needed.
                    targetException = new MfiClientException(2, 154, "");
                }
                
                if (targetException == null)
                {
                    // autoMfiServerLogout appears only in the log lines and changes nothing else.
                    OutputLog($"Stop - Succeeded. (autoMfiServerLogout:{autoMfiServerLogout})");
                    IsMfiClientStarted = false;

                    observer.OnNext(System.Reactive.Unit.Default);
                    observer.OnCompleted();
                }
                else
                {
                    string errormsg = targetException.ErrorMessage();
                    OutputLog($"Stop - Failed. (autoMfiServerLogout:{autoMfiServerLogout}, error:{errormsg})");
                    observer.OnError(targetException);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        public IObservable<ICard> IssueCard(string? linkageData, string? otp)
        {
            return System.Reactive.Linq.Observable.Create<ICard>(async observer =>
            {
                try
                {
                    // The try wraps the check so that JSON parse errors and failures from the
                    // inner IssueNewCard reach OnError. A failed check has already reported its
                    // own error and emits nothing more.
                    if (CheckMfiClientStarted(observer))
                    {
                        // The issuer's server names the new card in the linkage data: its IDm, Cid
                        // and first balance, and any other values the card holds from the start,
                        // written as CardAccess writes them (the format is in the README). Data
                        // that is not a JSON object fails the issue.
                        var linkage = JObject.Parse(linkageData!);

                        // This awaits the first value of the IssueNewCard observable. Its state
                        // checks run again there, and a save failure there surfaces as an error
                        // from this await.
                        var targetCard = await IssueNewCard((string?)linkage["idm"], (string?)linkage["cid"], (int?)linkage["balance"] ?? 0);
                        // The same linkage data is then written to the new card, and the wallet is
                        // saved a second time. If that step throws, the card stays issued, because
                        // IssueNewCard has already saved it. For linkage data with idm and cid but
                        // no balance key, the card is issued with amount 0.
                        await WriteCardAsync(targetCard.CardInfo.Cid, linkageData, delete: false);

                        OutputLog($"IssueCard - Succeeded. (cid:{targetCard.CardInfo.Cid})");
                        observer.OnNext(targetCard);
                        observer.OnCompleted();
                    }
                }
                catch (Exception ex)
                {
                    var errormsg = ex.ErrorMessage();
                    OutputLog($"IssueCard - Failed. (error:{errormsg})");
                    observer.OnError(ex);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        public IObservable<List<ICard>> GetCardList()
        {
            return System.Reactive.Linq.Observable.Create<List<ICard>>(async observer =>
            {
                try
                {
                    if (CheckMfiClientStarted(observer))
                    {
                        // Unlike the other two list methods, this reloads first, so cards written
                        // to the file since the last load appear.
                        _ = await LoadWalletAsync();

                        // Each card becomes a _Card that holds a reference back to this instance,
                        // so its Access and Delete act through this wallet.
                        var cardList = Wallet!.CardList!.Select(CreateCard).ToList();
                        OutputLog($"GetCardList - Succeeded. (cardList:{cardList.Count})");
                        
                        observer.OnNext(cardList);
                        observer.OnCompleted();
                    }
                }
                catch (Exception ex)
                {
                    var errormsg = ex.ErrorMessage();
                    OutputLog($"GetCardList - Failed. (error:{errormsg})");
                    observer.OnError(ex);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        public IObservable<List<ICardInfoWithSpStatus>> GetCardInfoListWithSpStatus(string serviceId)
        {
            return System.Reactive.Linq.Observable.Create<List<ICardInfoWithSpStatus>>(observer =>
            {
                try
                {
                    if (CheckMfiClientStarted(observer))
                    {
                        // Unlike GetCardList, this does not reload, so it reflects the wallet as
                        // last loaded or edited.
                        var cardInfoListWithSpStatus = Wallet!.CardList!
                                                              .Select((JsonWallet.Card card) => CreateCardInfoWithSpStatus(card))
                                                              .OfType<ICardInfoWithSpStatus>()
                                                              .ToList();
                        // One entry per wallet card, with deleted and lost cards included.
                        // serviceId does not filter the list and appears only in the log.
                        OutputLog($"GetCardInfoListWithSpStatus - Succeeded. (serviceId:{serviceId})");

                        observer.OnNext(cardInfoListWithSpStatus);
                        observer.OnCompleted();
                    }
                }
                catch (Exception ex)
                {
                    var errormsg = ex.ErrorMessage();
                    OutputLog($"GetCardInfoListWithSpStatus - Failed. (serviceId:{serviceId}, error:{errormsg})");
                    observer.OnError(ex);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        public IObservable<List<ILocalPartialCardInfo>> GetLocalPartialCardInfoList(string serviceId)
        {
            return System.Reactive.Linq.Observable.Create<List<ILocalPartialCardInfo>>(observer =>
            {
                try
                {
                    if (CheckMfiClientStarted(observer))
                    {
                        // Also skips reloading. A missing LocalPartialCardInfoList throws and is
                        // reported through OnError.
                        var localPartialCardInfoList = Wallet!.LocalPartialCardInfoList!
                                                              .Select(CreateLocalPartialCardInfo)
                                                              .ToList();
                        // serviceId is again only logged. Each entry keeps its position as an
                        // integer code, from the same table that the full card info uses.
                        OutputLog($"GetLocalPartialCardInfoList - Succeeded. (serviceId:{serviceId}, localPartialCardInfoList:{localPartialCardInfoList.Count})");

                        observer.OnNext(localPartialCardInfoList);
                        observer.OnCompleted();
                    }
                }
                catch (Exception ex)
                {
                    var errormsg = ex.ErrorMessage();
                    OutputLog($"GetLocalPartialCardInfoList - Failed. (serviceId:{serviceId}, error:{errormsg})");
                    observer.OnError(ex);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }
        #endregion

        #region public IMFIUtil interface

        /// <summary>
        /// IssueCard awaits this observable, so its state checks run twice when called that way.
        /// The idm, cid and amount are passed to the wallet unchecked.
        /// </summary>
        public IObservable<ICard> IssueNewCard(string? idm, string? cid, int amount)
        {
            return System.Reactive.Linq.Observable.Create<ICard>(async observer =>
            {
                try
                {
                    if (CheckMfiClientStarted(observer))
                    {
                        // The card is added in memory first. If the save then fails,
                        // SaveWalletAsync raises OnError and nothing more is emitted, and the card
                        // stays in the in-memory wallet until the next load replaces it.
                        var newCard = await Wallet!.IssueNewCardAsync(idm, cid, amount);

                        var isWalletSaved = await SaveWalletAsync(observer);
                        if (isWalletSaved)
                        {
                            var card = CreateCard(newCard);
                            OutputLog($"IssueCard - Succeeded. (idm:{idm}, cid:{cid}, amount:{amount})");
                            observer.OnNext(card);
                            observer.OnCompleted();
                        }
                    }
                }
                catch (Exception ex)
                {
                    var errormsg = ex.ErrorMessage();
                    OutputLog($"IssueCard - Failed. (idm:{idm}, cid:{cid}, amount:{amount}, error:{errormsg})");
                    observer.OnError(ex);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// No session state is checked, so this works whenever a wallet has been loaded, even while
        /// disconnected. An unknown cid, or a card without Property, changes nothing, but the
        /// wallet is still saved and success is reported.
        /// </summary>
        public IObservable<System.Reactive.Unit> UpdateBalance(string? cid, int balance)
        {
            return System.Reactive.Linq.Observable.Create<System.Reactive.Unit>(async observer =>
            {
                try
                {
                    // Wallet is null-forgiven. Before any load this throws, and the catch reports
                    // it through OnError.
                    var targetCard = await Wallet!.FindCardAsync(cid);
                    if (targetCard?.Property is {})
                    {
                        // The balance is stored as a decimal, and CreateAccessCheckInfo reads it
                        // back with Decimal.ToInt32, so a whole-number value round-trips exactly.
                        targetCard.Property.TransitBalance = balance;
                    }

                    var isWalletSaved = await SaveWalletAsync(observer);
                    if (isWalletSaved)
                    {
                        OutputLog($"UpdateBalance - Succeeded. (cid:{cid}, balance:{balance})");
                        observer.OnNext(System.Reactive.Unit.Default);
                        observer.OnCompleted();
                    }
                }
                catch (Exception ex)
                {
                    var errormsg = ex.ErrorMessage();
                    OutputLog($"UpdateBalance - Failed. (cid:{cid}, balance:{balance}, error:{errormsg})");
                    observer.OnError(ex);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// Follows the same unchecked find, edit and save pattern as UpdateBalance. The string is
        /// stored as given and decoded only on read by ParseHexString, so "0A0B" later reads back
        /// as the bytes 0x0A and 0x0B.
        /// </summary>
        public IObservable<System.Reactive.Unit> UpdateGreenSaleInfo(string? cid, string? greenSaleInfo)
        {
            return System.Reactive.Linq.Observable.Create<System.Reactive.Unit>(async observer =>
            {
                try
                {
                    var targetCard = await Wallet!.FindCardAsync(cid);
                    if (targetCard?.Property is {})
                    {
                        targetCard.Property.GreenSaleInfo = greenSaleInfo;
                    }

                    var isWalletSaved = await SaveWalletAsync(observer);
                    if (isWalletSaved)
                    {
                        OutputLog($"UpdateGreenSaleInfo - Succeeded. (cid:{cid}, greenSaleInfo:{greenSaleInfo})");
                        observer.OnNext(System.Reactive.Unit.Default);
                        observer.OnCompleted();
                    }
                }
                catch (Exception ex)
                {
                    var errormsg = ex.ErrorMessage();
                    OutputLog($"UpdateGreenSaleInfo - Failed. (cid:{cid}, greenSaleInfo:{greenSaleInfo}, error:{errormsg})");
                    observer.OnError(ex);
                }

                return System.Reactive.Disposables.Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// Reports a save failure to the observer itself and returns false, so callers must only
        /// emit OnNext/OnCompleted on true and must not call OnError again. A null Wallet counts as
        /// saved.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> SaveWalletAsync<TResult>(IObserver<TResult> observer)
        {
            var walletSaved = true;
            if (Wallet != null)
            {
                walletSaved = await Wallet.SaveAsync();
                if (!walletSaved)
                {
                    // The IOException carries an empty message, so the text that subscribers and
                    // the callers' failure logs receive says nothing about the cause.
                    observer.OnError(new IOException(""));
                }
            }
            return walletSaved;
        }

        /// <summary>
        /// The result is always true, delivered after a 5-second delay to simulate a server round
        /// trip.
        /// </summary>
        public IObservable<bool> DeleteUnsupportMfiService1Card(string? linkageData)
        {
            // Logs success at call time, before anyone subscribes. linkageData is used only in
            // that line, and the wallet is not changed.
            OutputLog($"DeleteUnsupportMfiService1Card - Succeeded (linkageData:{linkageData})");
            var result = true;
            // Delay runs on Rx's default scheduler, so the value and completion arrive on a thread
            // other than the subscriber's.
            return System.Reactive.Linq.Observable.Return(result).Delay(TimeSpan.FromSeconds(5));
        }

        #endregion
        
        #region private method

        /// <summary>
        /// Each Check* helper reports its own failure through OnError and returns false. Callers
        /// must emit nothing more when false is returned.
        /// </summary>
        private bool CheckConnected<TResult>(
            IObserver<TResult> observer,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMemberName = "")
        {
            // The base of the check chain. CheckActivated, CheckOpened, CheckSelected and
            // CheckMfiClientStarted all start from it.
            if (!IsConnected)
            {
                var targetException = new MfiException("Not connected.");
                var errormsg = targetException.ErrorMessage();
                OutputLog(callerMemberName + " - Failed. (error:" + errormsg + ")");
                observer.OnError(targetException);
                return false;
            }
        
            return true;
        }

        private bool CheckActivated<TResult>(
            IObserver<TResult> observer,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMemberName = "")
        {
            // As in CheckOpened, failures logged by the inner check name this helper, not the
            // original caller.
            if (!CheckConnected(observer, nameof(CheckActivated)))
            {
                return false;
            }

            // Reached only after the connection passed. Here, callerMemberName is the name that
            // the outer check or method passed in.
            if (!IsActivated)
            {
                var targetException = new FelicaException(2, 5);
                var errormsg = targetException.ErrorMessage();
                OutputLog(callerMemberName + " - Failed. (error:" + errormsg + ")");
                observer.OnError(targetException);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The started check comes before the opened check. While the client is started, callers
        /// get 153 even if the wallet is opened.
        /// </summary>
        private bool CheckOpened<TResult>(
            IObserver<TResult> observer,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMemberName = "")
        {
            // The name of this helper, not the public caller, is passed down. Logs from the inner
            // checks therefore name CheckOpened.
            if (!CheckActivated(observer, nameof(CheckOpened)))
            {
                return false;
            }

            if (IsMfiClientStarted)
            {
                var targetException = new MfiClientException(2, 153, "");
                string errormsg = targetException.ErrorMessage();
                OutputLog(callerMemberName + " - Failed. (error:" + errormsg + ")");
                observer.OnError(targetException);
                return false;
            }

            if (!IsOpened)
            {
                // Raised for the not-opened case, which is only reached once the connection, the
                // activation and the client-started tests have passed.
                var targetException = new FelicaException(2, 1);
                string errormsg = targetException.ErrorMessage();
                OutputLog(callerMemberName + " - Failed. (error:" + errormsg + ")");
                observer.OnError(targetException);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Requires the opened state plus a selected card. A Select(int) that found no live card
        /// leaves CurrentCard null, and this check then fails.
        /// </summary>
        private bool CheckSelected<TResult>(
            IObserver<TResult> observer, 
            [System.Runtime.CompilerServices.CallerMemberName] string callerMemberName = "")
        {
            if (!CheckOpened(observer, nameof(CheckSelected)))
            {
                return false;
            }

            // Reached only when the wallet is opened and the client is not started. A null card at
            // this point means no successful Select since the last load.
            if (CurrentCard == null)
            {
                var targetException = new FelicaException(2, 3);
                string errormsg = targetException.ErrorMessage();
                OutputLog(callerMemberName + " - Failed. (error:" + errormsg + ")");
                observer.OnError(targetException);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Requires activation and a started client that has not expired. Connection is checked
        /// through CheckActivated.
        /// </summary>
        private bool CheckMfiClientStarted<TResult>(
            IObserver<TResult> observer, 
            [System.Runtime.CompilerServices.CallerMemberName] string callerMemberName = "")
        {
            if (!CheckActivated(observer, nameof(CheckMfiClientStarted)))
            {
                return false;
            }

            if (!IsMfiClientStarted)
            {
                // Stop and this check share code 154 for a client that is not started.
                var targetException = new MfiClientException(2, 154, "");
                string errormsg = targetException.ErrorMessage();
                OutputLog(callerMemberName + " - Failed. (error:" + errormsg + ")");
                observer.OnError(targetException);
                return false;
            }

            // The silent-start session expires TIMEOUT_SECONDS after SilentStart succeeded. For
            // example, a call 31 seconds later fails with event code 207, and IsMfiClientStarted
            // stays true, so the caller must Stop and SilentStart again.
            var diff = DateTime.Now - MFIClientSilentStartDateTime;
            // The test is strictly greater than, so a call exactly 30.0 seconds after the start
            // still passes. DateTime.Now is local time, so both sides are measured on the same
            // clock.
            if (diff.TotalSeconds > TIMEOUT_SECONDS)
            {
                var targetException = new MfiBaseMfiEventException(207, "Expired MFI.");
                string errormsg = targetException.ErrorMessage();
                OutputLog(callerMemberName + " - Failed. (error:" + errormsg + ")");
                observer.OnError(targetException);
                return false;
            }
            
            return true;
        }
        
        /// <summary>
        /// Returns the IDm exactly as stored in the wallet, with no formatting applied.
        /// </summary>
        private static string CreateIDm(JsonWallet.Card card)
        {
            return card.IDm!;
        }

        private static string CreateICCode(JsonWallet.Card card)
        {
            return card.Cid!;
        }

        private static byte[]? CreateAccessCheckInfo(JsonWallet.Card card)
        {
            // A missing Property yields all flags false and a zero amount, not an error.
            CardProperty? property = card?.Property;
            // IsBlacklisted is filled from NegaState. Decimal.ToInt32 truncates toward zero, so a
            // balance of 123.9 gives 123, and a balance beyond the int range throws
            // OverflowException.
            var accessCheckInfo = new SFAccessCheckInfo
            {
                IsInStation =                   property?.IsInStation                    ?? false,
                IsBalanceAllowedForCommute =    property?.IsBalanceAllowedForCommute     ?? false,
                IsLowBalanceGateNotificationEnabled = property?.IsLowBalanceGateNotificationEnabled ?? false,
                IsTouchDeGoShinkansenEnabled =  property?.IsTouchDeGoShinkansenEnabled   ?? false,
                IsBlacklisted =                 property?.NegaState                      ?? false,
                Amount =                        Decimal.ToInt32(property?.TransitBalance ?? Decimal.Zero)
            };
            // Store turns the filled struct into the byte block that ReadRandomData returns for
            // service 139.
            return accessCheckInfo.Store();
        }

        /// <summary>
        /// Returns 0 instead of throwing, so malformed history hex still yields a block of the
        /// expected length.
        /// </summary>
        private static byte ParseHex(string text)
        {
            try
            {
                // Base 16 accepts either case, so "ff" and "FF" both give 255. A pair such as "G1"
                // throws, and the catch turns it into 0.
                return Convert.ToByte(text, 16);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Each pair of characters becomes one byte. An odd trailing character is dropped, and a
        /// bad pair becomes 0. For example, "0A1" gives one byte, 0x0A.
        /// </summary>
        private static byte[] ParseHexString(string? text)
        {
            // Null and empty both give a zero-length array, so a card with no green-sale info
            // yields an empty GreenSaleInfo field rather than an error.
            if (String.IsNullOrEmpty(text))
            {
                return new byte[] {};
            }
            
            // Integer division is what drops an odd final character. For example, "0AZZ1" has
            // length 5, which gives two pairs, and produces 0x0A followed by 0 for the bad pair.
            return Enumerable.Range(0, text.Length / 2)
                             .Select(index => ParseHex(text.Substring(index * 2, 2))).ToArray();
        }
        
        /// <summary>
        /// Valid blocks are 0 through 19. A valid block beyond the stored history returns a zeroed
        /// 16-byte block, and a stored block is hex-decoded.
        /// </summary>
        private static byte[] CreateSfLogInfo(JsonWallet.Card card, int blockNo)
        {
            // Checked before the card is touched, so an out-of-range block throws even for a card
            // that has no history.
            if (blockNo < 0 || blockNo >= 20)
            {
                throw new ArgumentException($"CreateSfLogInfo - invalid parameter. (blockNo:{blockNo})");
            }
            
            var historyDataList = card?.History?.HistoryDataList;
            // A stored entry is decoded as it stands. A string shorter than 32 hex characters
            // gives a block shorter than 16 bytes, with no padding.
            if (historyDataList == null || blockNo >= historyDataList.Count)
            {
                return new byte[16];
            }
            
            return ParseHexString(historyDataList[blockNo]);
        }

        private static byte[] CreateTicketGateLogInfo(JsonWallet.Card card, int blockNo)
        {
            CardProperty? property = card?.Property;
            // A card without Property yields both flags false and a null DateTime, and still
            // produces a block.
            var ticketGateLogInfo = new TicketGateLogInfo
            {
                IsEnter =      property?.IsInStation           ?? false,
                IsBulletTrain = property?.IsInBulletTrainStation ?? false,
                DateTime =     property?.LastUseDateTime
            };
            return ticketGateLogInfo.Store();
        }

        private static byte[] CreateExpressTicketInfo(JsonWallet.Card card)
        {
            CardProperty? property = card?.Property;
            // Property is null-forgiven on the GreenSaleInfo line, so a card without Property
            // throws here even though IsGreen tolerates null.
            var expressTicketInfo = new ExpressTicketInfo
            {
                IsGreen = property?.IsGreenCarTicketUsed ?? false,
                GreenSaleInfo = ParseHexString(property!.GreenSaleInfo)
            };
            return expressTicketInfo.Store();
        }

        /// <summary>
        /// Maps the JSON position enum to the integer the interface expects. A value missing from
        /// the table throws KeyNotFoundException.
        /// </summary>
        private static int CreateCardPosition(JsonWallet.Card card)
        {
            // The table is rebuilt on every call. positionForeground through positionNotExist map
            // to 0 through 4, in the order listed.
            var dic =
                new Dictionary<JsonWallet.eCardPosition, int>
                {
                    { JsonWallet.eCardPosition.positionForeground, 0 },
                    { JsonWallet.eCardPosition.positionBackground, 1 },
                    { JsonWallet.eCardPosition.positionPending, 2 },
                    { JsonWallet.eCardPosition.positionNotApplicable, 3 },
                    { JsonWallet.eCardPosition.positionNotExist, 4 }
                };
            return dic[card.CardPosition];
        }

        /// <summary>
        /// Same table as the card overload, applied to the partial entries of
        /// LocalPartialCardInfoList.
        /// </summary>
        private static int CreateCardPosition(JsonWallet.LocalPartialCardInfo cardInfo)
        {
            var dic =
                new Dictionary<JsonWallet.eCardPosition, int>
                {
                    { JsonWallet.eCardPosition.positionForeground, 0 },
                    { JsonWallet.eCardPosition.positionBackground, 1 },
                    { JsonWallet.eCardPosition.positionPending, 2 },
                    { JsonWallet.eCardPosition.positionNotApplicable, 3 },
                    { JsonWallet.eCardPosition.positionNotExist, 4 }
                };
            return dic[cardInfo.CardPosition];
        }

        /// <summary>
        /// Deleted maps to 3 and lost maps to 2. These are the two statuses that Select(int) skips.
        /// </summary>
        private static int CreateCardStatus(JsonWallet.Card card)
        {
            var dic =
                new Dictionary<JsonWallet.eCardStatus, int>
                {
                    { JsonWallet.eCardStatus.statusInProcess, 0 },
                    { JsonWallet.eCardStatus.statusActive, 1 },
                    { JsonWallet.eCardStatus.statusLost, 2 },
                    { JsonWallet.eCardStatus.statusDeleted, 3 }
                };
            return dic[card.CardStatus];
        }

        /// <summary>
        /// taskNone maps to -1, so -1 means no pending task.
        /// </summary>
        private static int CreateTask(JsonWallet.Card card)
        {
            // Every other task maps to 0 through 5 in the order listed. An enum value missing from
            // the table throws KeyNotFoundException, as in the other maps.
            var dic =
                new Dictionary<JsonWallet.eCardTask, int>
                {
                    { JsonWallet.eCardTask.taskNone,  -1 },
                    { JsonWallet.eCardTask.taskIssue, 0 },
                    { JsonWallet.eCardTask.taskEnable, 1 },
                    { JsonWallet.eCardTask.taskDisable, 2 },
                    { JsonWallet.eCardTask.taskPermanentDelete, 3 },
                    { JsonWallet.eCardTask.taskDelete, 4 },
                    { JsonWallet.eCardTask.taskSeAccess, 5 }
                };
            return dic[card.Task];
        }

        /// <summary>
        /// Numbering starts at 1. No status maps to 0.
        /// </summary>
        private static int CreateSpStatus(JsonWallet.Card card)
        {
            var dic =
                new Dictionary<JsonWallet.eCardSpStatus, int>
                {
                    { JsonWallet.eCardSpStatus.spStatusReissuable, 1 },
                    { JsonWallet.eCardSpStatus.spStatusUnreissuable, 2 },
                    { JsonWallet.eCardSpStatus.spStatusPending, 3 },
                    { JsonWallet.eCardSpStatus.spStatusUnknown, 4 },
                    { JsonWallet.eCardSpStatus.spStatusNotApplicable, 5 },
                };
            return dic[card.SpStatus];
        }
        
        /// <summary>
        /// Immutable snapshot of the SE identifiers, read from the wallet when GetSeInformation
        /// succeeds.
        /// </summary>
        private class _SeInfo : ISeInfo
        {
            /// <summary>
            /// Set once in the constructor and read-only afterwards. Later reloads of the wallet do
            /// not change an instance that was already emitted.
            /// </summary>
            public string PlatformType  { get; }
            public string SeId   { get; }
            public string SepId  { get; }
            public string SeType { get; }

            public _SeInfo(string platformType, string seId, string sepId, string seType)
            {
                PlatformType = platformType;
                SeId         = seId;
                SepId        = sepId;
                SeType       = seType;
            }
        }
        
        /// <summary>
        /// Passes this instance so that the card's Access and Delete can reach WriteCardAsync and
        /// the current Wallet.
        /// </summary>
        private ICard CreateCard(JsonWallet.Card card)
        {
            return new _Card(card, logger: MfiLogger, this);
        }

        /// <summary>
        /// Writes the card as the issuer's server asks: the values its linkage data gives, or the
        /// card's removal; then saves the wallet. A card no longer in the wallet gives 1/9, as
        /// Select(string) does.
        /// </summary>
        private async System.Threading.Tasks.Task WriteCardAsync(string cid, string? linkageData, bool delete)
        {
            // linkageData is parsed only on the write path, so Delete accepts any linkage data,
            // even null. The change is made in memory first. If SaveAsync then fails, the change
            // stays in Wallet until the next load, and the IOException reaches the caller.
            var card = delete ? await Wallet!.RemoveCardAsync(cid) : await Wallet!.WriteCardAsync(cid, JObject.Parse(linkageData!));
            if (card == null)
            {
                throw new FelicaException(1, 9);
            }
            if (!await Wallet.SaveAsync())
            {
                throw new IOException("JsonWallet#SaveAsync() failed.");
            }
        }

        private ICardInfo CreateCardInfo(JsonWallet.Card card)
        {
            return new _CardInfo(card);
        }

        /// <summary>
        /// Each call builds a new snapshot. GetCardInfoListWithSpStatus calls it once per wallet
        /// card.
        /// </summary>
        private ICardInfoWithSpStatus CreateCardInfoWithSpStatus(JsonWallet.Card card)
        {
            return new _CardInfoWithSpStatus(card);
        }

        private ILocalPartialCardInfo CreateLocalPartialCardInfo(JsonWallet.LocalPartialCardInfo cardInfo)
        {
            return new _LocalPartialCardInfo(cardInfo);
        }
        
        /// <summary>
        /// Every load builds a fresh JsonWallet from disk and replaces Wallet, so edits made in
        /// memory and not yet saved are lost on the next load. On failure, Wallet and CurrentCard
        /// are left as they were.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> LoadWalletAsync()
        {
            // The new wallet is built and loaded before anything is replaced, using the paths the
            // resolver gives at this moment.
            var wallet = new JsonWallet(PropertyJsonFilePath, WalletJsonFilePath, MfiLogger);
            var loaded = await wallet.LoadAsync();
            if (loaded)
            {
                // CurrentCard is matched again by Cid against the reloaded list, because the old
                // instance belongs to the discarded wallet. If no card has that Cid, CurrentCard
                // becomes null and CheckSelected will then fail.
                var currentCard = wallet.CardList?.FirstOrDefault(c => string.Compare(CurrentCard?.Cid, c.Cid) == 0);
                // With no card selected before, CurrentCard?.Cid is null. string.Compare(null,
                // c.Cid) is 0 only for a card whose Cid is null, so in that case CurrentCard
                // normally stays null.
                Wallet      = wallet;
                CurrentCard = currentCard;
            }

            return loaded;
        }

        /// <summary>
        /// Null gives an empty string, and the bytes 0x0A and 0xFF give "0AFF", with two upper-case
        /// digits per byte and no separator.
        /// </summary>
        private static string FormatByteArray(byte[]? array)
        {
            if (array != null)
            {
                return string.Concat(array.Select(x => x.ToString("X2")));
            }

            return "";
        }

        /// <summary>
        /// The logger is null-checked, so a missing logger silently drops messages.
        /// </summary>
        private void OutputLog(string message)
        {
            MfiLogger?.MFIDebug(TAG, message);
        }
        
        #endregion

        #region private class
        
        /// <summary>
        /// Holds a converted snapshot of one card and a back-reference to the owning util. Access
        /// and Delete go through that util by Cid, so they act on its current Wallet and not on the
        /// wallet the card came from.
        /// </summary>
        private class _Card : ICard
        {
            private const string TAG = "MFIUtil";
            private IMFILogger? _logger;
            private WalletJsonMFIUtil _util;
            
            public _Card(JsonWallet.Card card, IMFILogger? logger, WalletJsonMFIUtil util)
            {
                CardInfo = new _CardInfo(card);
                _logger = logger;
                _util = util;
            }

            #region interface ICard

            public ICardInfo CardInfo { get; }

            /// <summary>
            /// Card operations write what the issuer's server asks in the linkage data (Access) or
            /// remove the card (Delete), save the wallet, and complete after 5 seconds.
            /// </summary>
            public IObservable<System.Reactive.Unit> Access(string? linkageData)
            {
                // The Cid is captured when Access is called. The write runs inside FromAsync on
                // subscription, and each new subscription writes and saves again.
                var cid = CardInfo.Cid;
                return System.Reactive.Linq.Observable.FromAsync(async () =>
                {
                    await _util.WriteCardAsync(cid, linkageData, delete: false);
                    OutputLog($"CardAccess - Succeeded (cid:{cid}, linkageData:{linkageData})");
                    return System.Reactive.Unit.Default;
                }).Delay(TimeSpan.FromSeconds(5));
            }

            public IObservable<System.Reactive.Unit> Delete(string? linkageData)
            {
                // Differs from Access only in the delete flag passed to WriteCardAsync and in the
                // log text. A card already removed gives 1/9 on a second subscription.
                var cid = CardInfo.Cid;
                return System.Reactive.Linq.Observable.FromAsync(async () =>
                {
                    await _util.WriteCardAsync(cid, linkageData, delete: true);
                    OutputLog($"CardDelete - Succeeded (cid:{cid}, linkageData:{linkageData})");
                    return System.Reactive.Unit.Default;
                }).Delay(TimeSpan.FromSeconds(5));
            }

            #endregion

            private void OutputLog(string message)
            {
                // Writes to the logger handed over by CreateCard and skips the message when that
                // logger is null.
                _logger?.MFIDebug(TAG, message);
            }
        }

        /// <summary>
        /// Converts the JSON enums once, in the constructor. Later wallet edits are not reflected
        /// in an existing instance.
        /// </summary>
        private class _CardInfo : ICardInfo
        {
            public string Cid               { get; }
            public string ServiceId         { get; }
            public int    CardPosition      { get; }
            public int    CardStatus        { get; }
            public int    Task              { get; }
            public bool   ReissuePossibility{ get; }
            public string WalletAppId       { get; }

            /// <summary>
            /// Each Create* call throws KeyNotFoundException for an enum value outside its table.
            /// One bad card therefore fails the whole list being built, and the caller's catch
            /// reports it.
            /// </summary>
            public _CardInfo(JsonWallet.Card card)
            {
                Cid                = card.Cid!;
                ServiceId          = card.ServiceId!;
                CardPosition       = CreateCardPosition(card);
                CardStatus         = CreateCardStatus(card);
                Task               = CreateTask(card);
                ReissuePossibility = card.ReissuePossibility;
                WalletAppId        = card.WalletAppId!;
            }
        }

        private class _CardInfoWithSpStatus : ICardInfoWithSpStatus
        {
            public string Cid                { get; }
            public string ServiceId          { get; }
            public int    CardPosition       { get; }
            public int    CardStatus         { get; }
            public int    Task               { get; }
            public bool   ReissuePossibility { get; }
            public string WalletAppId        { get; }
            public int    SpStatus           { get; }

            /// <summary>
            /// The same conversion as _CardInfo plus the SpStatus code, which is one of 1 through 5
            /// as mapped by CreateSpStatus.
            /// </summary>
            public _CardInfoWithSpStatus(JsonWallet.Card card)
            {
                Cid                = card.Cid!;
                ServiceId          = card.ServiceId!;
                CardPosition       = CreateCardPosition(card);
                CardStatus         = CreateCardStatus(card);
                Task               = CreateTask(card);
                ReissuePossibility = card.ReissuePossibility;
                WalletAppId        = card.WalletAppId!;
                SpStatus           = CreateSpStatus(card);
            }
        }

        /// <summary>
        /// A mutable copy of the wallet entry with the position converted to its integer code.
        /// </summary>
        private class _LocalPartialCardInfo : ILocalPartialCardInfo
        {
            public int CardPosition { get; set; }
            public string? Cid { get; set; }
            public string? IDm { get; set; }
            public string? ServiceId { get; set; }

            /// <summary>
            /// Only the position is converted. The strings are copied as they are, nulls included,
            /// and callers can later change any property.
            /// </summary>
            public _LocalPartialCardInfo(JsonWallet.LocalPartialCardInfo cardInfo)
            {
                CardPosition = CreateCardPosition(cardInfo);
                Cid = cardInfo.Cid;
                IDm = cardInfo.IDm;
                ServiceId = cardInfo.ServiceId;
            }
        }
        #endregion
    }
}
