/*
 * Exposes a bound chip service and its client session as Rx observables. Each public method wraps
 * one call in Observable.Create, logs success or failure through the optional IMFILogger, and ends
 * the stream with OnNext plus OnCompleted, or with OnError. Connect binds the service and stores
 * the Felica instance that every chip and client call reads. SilentStart stores the User that the
 * card calls read; Stop clears User and Disconnect clears Felica. Calls that finish through a
 * callback hand the observer to a small Java.Lang.Object adapter that forwards to delegates, and
 * issued or listed cards come back wrapped in _Card, which logs its own Access and Delete the same
 * way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Content;
using Android.OS;
using Com.Torvaria.Mfc;
using MFCBindingLibrary.Interfaces;
using _CardIssueEventCallback = Com.Torvaria.Mfc.Mfi._CardIssueEventCallback;
using _CardListEventCallback = Com.Torvaria.Mfc.Mfi._CardListEventCallback;
using _CardAccessEventCallback = Com.Torvaria.Mfc.Mfi._CardAccessEventCallback;
using _CardReissuableDeleteEventCallback = Com.Torvaria.Mfc.Mfi._CardReissuableDeleteEventCallback;
using _SilentStartEventCallback = Com.Torvaria.Mfc.Mfi._SilentStartEventCallback;
using _ServerOperationEventCallback = Com.Torvaria.Mfc.Mfi._ServerOperationEventCallback;
using MFCBindingLibrary.Utilities;
using System.Threading.Tasks;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Exceptions;

namespace MFCBindingLibrary.Services
{
    /// <summary>
    /// Wraps the chip service and its card service as cold observables; each result is logged
    /// through the debug logger before it is emitted.
    /// </summary>
    public class MFIUtil : IMFIUtil
    {
        /// <summary>
        /// Tag passed with every log message from this class. _Card declares its own copy with the
        /// same value.
        /// </summary>
        const string TAG = nameof(MFIUtil);
        /// <summary>
        /// Used only by Select(string). The int overload of Select takes its system code from the
        /// caller instead.
        /// </summary>
        const int SYSTEM_CODE_0003 = 3;

        /// <summary>
        /// May be null. OutputLog and _Card both call it through a null-conditional, so a missing
        /// logger only drops messages. It is also passed to every _Card, so card logs reach the
        /// same sink.
        /// </summary>
        IMFILogger MfiLogger { get; }
        /// <summary>
        /// Null until Connect's connected callback runs, and null again after Disconnect or a
        /// service drop. Every chip and client method reads it inside its try block.
        /// </summary>
        Com.Torvaria.Mfc.Felica Felica { get; set; }
        /// <summary>
        /// Session object from SilentStart. IssueCard, GetCardList and GetCardInfoListWithSpStatus
        /// call it directly.
        /// </summary>
        Com.Torvaria.Mfc.Mfi.User User { get; set; }

        /// <summary>
        /// Instance field holding a one-entry array. Activate is its only reader, and nothing here
        /// changes it.
        /// </summary>
        string[] PERMITS = new string[] { "Y29tLmZlbGljYW5ldHdvcmtzLm1mYy5tZmkuTWZpQ2xpZW50" };
        /// <summary>
        /// Replaced on each Connect subscription, so Disconnect unbinds whichever connection was
        /// created last.
        /// </summary>
        IServiceConnection FelicaServiceConnection { get; set; }

        /// <summary>
        /// Stores only the logger. No service is bound, and Felica stays null, until a Connect
        /// subscription gets its connected callback.
        /// </summary>
        public MFIUtil(IMFILogger logger)
        {
            MfiLogger = logger;
        }

        /// <summary>
        /// Like every method here, the work runs on each subscription, so subscribing twice repeats
        /// the call to the chip.
        /// </summary>
        public IObservable<bool> IsFelicaSupported()
        {
            // Emits a single value and then completes. An exception from reading the property,
            // including one caused by a null Felica, is logged and sent as OnError instead of
            // being thrown to the subscriber.
            return Observable.Create<bool>(observer =>
            {
                try
                {
                    var isFelicaSupported = Felica.IsFelicaSupported;
                    OutputLog($"IsFelicaSupported - Succeeded. (isFelicaSupported:{isFelicaSupported})");
                    observer.OnNext(isFelicaSupported);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"IsFelicaSupported - Failed. (error:{error})");
                    observer.OnError(e);
                }
                // All the work has finished by the time this lambda returns, so there is nothing
                // to cancel and an empty disposable is enough.
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Passes the caller's context straight to the chip service and emits the returned string
        /// unchanged. A null result would be emitted as a value, not treated as an error.
        /// </summary>
        public IObservable<string> GetMFCVersion(Context context)
        {
            return Observable.Create<string>(observer =>
            {
                try
                {
                    var mfcVersion = Felica.GetMFCVersion(context);
                    OutputLog($"GetMFCVersion - Succeeded. (mfcVersion:{mfcVersion})");
                    observer.OnNext(mfcVersion);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"GetMFCVersion - Failed. (error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Same shape as GetMFCVersion, reading the client version instead. The context is
        /// forwarded as given.
        /// </summary>
        public IObservable<string> GetMfiClientVersion(Context context)
        {
            return Observable.Create<string>(observer =>
            {
                try
                {
                    var mfiClientVersion = Felica.GetMfiClientVersion(context);
                    OutputLog($"GetMfiClientVersion - Succeeded. (mfiClientVersion:{mfiClientVersion})");
                    observer.OnNext(mfiClientVersion);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"GetMfiClientVersion - Failed. (error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Completes only once the system calls OnServiceConnected, not when BindService returns,
        /// so subscribers wait for the actual binding.
        /// </summary>
        public IObservable<Unit> Connect(Context context)
        {
            return Observable.Create<Unit>(observer =>
            {
                try
                {
                    // SetClass pairs the context's package with the Felica class, so the intent
                    // names one service component explicitly.
                    var intent = new Intent();
                    intent.SetClass(context, Java.Lang.Class.FromType(typeof(Com.Torvaria.Mfc.Felica)));
                    // The connection is stored before BindService runs, so it already exists for
                    // Disconnect even though the connected callback arrives later.
                    FelicaServiceConnection = new ServiceConnectionImpl(
                        onServiceConnectedAction: (name, service) =>
                        {
                            // Felica is set only here; every other chip and service method
                            // dereferences it, so calling them before Connect has emitted surfaces
                            // a null reference through OnError.
                            Felica = ((Com.Torvaria.Mfc.Felica.LocalBinder)service).Instance;
                            OutputLog("Connect - Succeeded.");
                            // These calls run on the thread that delivers OnServiceConnected, not
                            // on the thread that subscribed.
                            observer.OnNext(Unit.Default);
                            observer.OnCompleted();
                        },
                        onServiceDisconnectedAction: name =>
                        {
                            // A service drop only clears Felica and logs; the Connect stream has
                            // already completed, so subscribers are not told.
                            Felica = null;
                            OutputLog("Connect - Disconnected.");
                        }
                    );

                    // BindService returning false means the system will never call back, so the
                    // stream is failed here instead of hanging.
                    var ret = context.BindService(intent, FelicaServiceConnection, Bind.AutoCreate);
                    if (!ret)
                    {
                        // Built here rather than thrown, so the error reaches the subscriber
                        // through OnError with the same logging as the catch block below.
                        var e = new MfiException("Context#bindService() failed.");
                        var error = MessageUtil.ErrorMessage(e);
                        OutputLog($"Connect - Failed. (error:{error})");
                        observer.OnError(e);
                    }
                }
                catch (Exception e)
                {
                    // Catches only exceptions thrown synchronously while building the intent or
                    // calling BindService. Exceptions raised later in the connection callbacks are
                    // outside this try.
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"Connect - Failed. (error:{error})");
                    observer.OnError(e);
                }
                // Returning an empty disposable means unsubscribing does not unbind; Disconnect
                // must be called for that.
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Uses the connection saved by Connect; without a prior Connect the connection is null and
        /// UnbindService throws, reported through OnError.
        /// </summary>
        public IObservable<Unit> Disconnect(Context context)
        {
            return Observable.Create<Unit>(observer =>
            {
                try
                {
                    context.UnbindService(FelicaServiceConnection);
                    // Both fields are cleared after unbinding so a later Connect starts from a
                    // fresh connection.
                    Felica = null;
                    FelicaServiceConnection = null;
                    // If UnbindService throws, both fields keep their values, because they are
                    // cleared only after it returns.
                    OutputLog("Disconnect - Succeeded.");
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"Disconnect - Failed. (error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Completes asynchronously when the listener reports Finished, not when ActivateFelica
        /// returns.
        /// </summary>
        public IObservable<Unit> Activate()
        {
            return Observable.Create<Unit>(observer =>
            {
                try
                {
                    // The listener captures this subscription's observer, so each subscription
                    // gets its own listener and its own completion.
                    var eventListener = new FelicaEventListenerImpl(
                        finishedAction: () =>
                        {
                            OutputLog("Activate - Succeeded.");
                            observer.OnNext(Unit.Default);
                            observer.OnCompleted();
                        },
                        errorOccurredAction: (id, message, appInfo) =>
                        {
                            // appInfo may be null, so only its Pid is passed, and as null in that
                            // case.
                            var e = new MfiActivateFelicaException(id, message, appInfo?.Pid);
                            // The message text comes from MessageUtil and is used only for the
                            // log. The exception object itself goes to OnError.
                            var error = MessageUtil.ErrorMessage(e);

                            OutputLog($"Activate - Failed. (error:{error})");
                            observer.OnError(e);
                        }
                    );
                    // PERMITS is handed to the chip as is; the string is not interpreted in this
                    // class.
                    Felica.ActivateFelica(PERMITS, eventListener);
                }
                catch (Exception e)
                {
                    // Reached for a null Felica or an exception from ActivateFelica itself.
                    // Failures reported after the call returns arrive through errorOccurredAction
                    // instead.
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"Activate - Failed. (error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Synchronous, unlike Activate: the stream completes as soon as InactivateFelica returns.
        /// SilentStart awaits it before it hands control to a requested activity.
        /// </summary>
        public IObservable<Unit> Inactivate()
        {
            return Observable.Create<Unit>(observer =>
            {
                try
                {
                    Felica.InactivateFelica();
                    OutputLog("Inactivate - Succeeded.");
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"Inactivate - Failed. (error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Tracks only calls made through this class. Open sets it and Close clears it. Disconnect
        /// and service drops leave it unchanged, and no other member here reads it.
        /// </summary>
        public bool IsFelicaOpened { get; private set; } = false;

        public IObservable<Unit> Open()
        {
            return Observable.Create<Unit>(observer =>
            {
                try
                {
                    Felica.Open();
                    // Set only after Felica.Open returns, so an exception leaves the flag as it
                    // was.
                    IsFelicaOpened = true;
                    OutputLog("Open - Succeeded.");
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"Open - Failed. (error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        public IObservable<Unit> Close()
        {
            return Observable.Create<Unit>(observer =>
            {
                try
                {
                    Felica.Close();
                    // Cleared only after Felica.Close returns, so a throwing Close leaves the flag
                    // as it was.
                    IsFelicaOpened = false;
                    OutputLog("Close - Succeeded.");
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"Close - Failed. (error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// The code appears in both log lines in decimal, unlike the four-digit hex service code
        /// used by the read methods.
        /// </summary>
        public IObservable<Unit> Select(int systemCode)
        {
            return Observable.Create<Unit>(observer =>
            {
                try
                {
                    Felica.Select(systemCode);
                    OutputLog($"Select - Succeeded. (systemCode:{systemCode})");
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"Select - Failed. (systemCode:{systemCode}, error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Selects by card id within the fixed system code SYSTEM_CODE_0003 rather than a
        /// caller-supplied one.
        /// </summary>
        public IObservable<Unit> Select(string cid)
        {
            return Observable.Create<Unit>(observer =>
            {
                try
                {
                    // The card id is passed through without checks. Any exception the chip call
                    // raises for it is logged with the cid and sent through OnError.
                    Felica.Select(SYSTEM_CODE_0003, cid);
                    OutputLog($"Select - Succeeded. (cid:{cid})");
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"Select - Failed. (cid:{cid}, error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Converts the returned bytes with FormatByteArray, so a null array emits an empty string
        /// rather than an error.
        /// </summary>
        public IObservable<string> GetSelectedICCode()
        {
            return Observable.Create<string>(observer =>
            {
                try
                {
                    var icCode = FormatByteArray(Felica.GetICCode());
                    OutputLog($"GetSelectedICCode - Succeeded. (icCode:{icCode})");
                    observer.OnNext(icCode);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"GetSelectedICCode - Failed. (error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Uses the same conversion as GetSelectedICCode. For example, an eight-byte IDm becomes a
        /// 16-character uppercase hex string.
        /// </summary>
        public IObservable<string> GetSelectedIDm()
        {
            return Observable.Create<string>(observer =>
            {
                try
                {
                    var idm = FormatByteArray(Felica.GetIDm());
                    OutputLog($"GetSelectedIDm - Succeeded. (idm:{idm})");
                    observer.OnNext(idm);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"GetSelectedIDm - Failed. (error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Reads one block and emits the bytes of the first CyclicData entry returned; if none is
        /// returned, First throws and the stream errors.
        /// </summary>
        public virtual IObservable<byte[]> ReadCyclicData(int serviceCode, int blockNo)
        {
            return Observable.Create<byte[]>(observer =>
            {
                // Formatted before the try so both success and failure logs can show it, e.g.
                // 0x090F gives "090F".
                var serviceCodeString = serviceCode.ToString("X4");
                try
                {
                    // A BlockList holding exactly one Block, so each call reads a single pairing
                    // of service code and block number.
                    var blockList = new BlockList();
                    var block = new Block(serviceCode, blockNo);
                    blockList.Add(block);
                    // OfType skips entries of any other type, so a mixed result still succeeds as
                    // long as it holds one CyclicData. Only the first one is used.
                    var cyclicData = Felica.Read(blockList)
                        .ToList()
                        .OfType<CyclicData>()
                        .First();
                    // The array from GetBytes is emitted as returned. A formatted copy goes only
                    // into the log.
                    var readBytes = cyclicData.GetBytes();

                    OutputLog($"ReadCyclicData - Succeeded. (" +
                        $"serviceCode:{serviceCodeString}, " +
                        $"blockNo:{blockNo}, " +
                        $"readBytes:{FormatByteArray(readBytes)})"
                    );
                    observer.OnNext(readBytes);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"ReadCyclicData - Failed. (" +
                        $"serviceCode:{serviceCodeString}, " +
                        $"blockNo:{blockNo}, " +
                        $"error:{error})"
                    );
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Same as ReadCyclicData but keeps the first RandomData entry; an empty or differently
        /// typed result errors via First.
        /// </summary>
        public virtual IObservable<byte[]> ReadRandomData(int serviceCode, int blockNo)
        {
            return Observable.Create<byte[]>(observer =>
            {
                // Uses the same hex formatting as ReadCyclicData. For example, 0x1A gives "001A".
                var serviceCodeString = serviceCode.ToString("X4");
                try
                {
                    var blockList = new BlockList();
                    var block = new Block(serviceCode, blockNo);
                    blockList.Add(block);
                    // Only the type filter differs from ReadCyclicData. CyclicData entries in the
                    // result are skipped here.
                    var randomData = Felica.Read(blockList)
                        .ToList()
                        .OfType<RandomData>()
                        .First();
                    var readBytes = randomData.GetBytes();

                    OutputLog($"ReadRandomData - Succeeded. (" +
                        $"serviceCode:{serviceCodeString}, " +
                        $"blockNo:{blockNo}, " +
                        $"readBytes:{FormatByteArray(readBytes)})"
                    );
                    observer.OnNext(readBytes);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"ReadRandomData - Failed. (" +
                        $"serviceCode:{serviceCodeString}, " +
                        $"blockNo:{blockNo}, " +
                        $"error:{error})"
                    );
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Settable plain holder filled in GetLocalPartialCardInfoList. It keeps no reference to
        /// the binding entry it was copied from.
        /// </summary>
        class _LocalPartialCardInfo : ILocalPartialCardInfo
        {
            public int CardPosition { get; set; }
            public string Cid { get; set; }
            public string IDm { get; set; }
            public string ServiceId { get; set; }
        }

        /// <summary>
        /// Copies each entry into a plain object so callers do not hold the binding types; a null
        /// list makes the foreach throw and the stream error.
        /// </summary>
        public IObservable<List<ILocalPartialCardInfo>> GetLocalPartialCardInfoList(string serviceId)
        {
            return Observable.Create<List<ILocalPartialCardInfo>>(observer =>
            {
                try
                {
                    // serviceId is forwarded unchanged and also appears in both log lines.
                    var localPartialCardInfoList = Felica.MfiClient.GetLocalPartialCardInfoList(serviceId);
                    var result = new List<ILocalPartialCardInfo>();
                    // Entries are copied in order, so result[i] matches the i-th entry the client
                    // returned.
                    foreach (var x in localPartialCardInfoList)
                    {
                        result.Add(new _LocalPartialCardInfo
                        {
                            CardPosition = x.CardPosition,
                            Cid = x.Cid,
                            IDm = x.IDm,
                            ServiceId = x.ServiceId
                        });
                    }
                    // Logs only the number of entries, not their contents.
                    OutputLog($"GetLocalPartialCardInfoList - Succeeded. (serviceId:{serviceId}, localPartialCardInfoList:{localPartialCardInfoList.Length})");
                    observer.OnNext(result);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"GetLocalPartialCardInfoList - Failed. (serviceId:{serviceId}, error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Emits the int the client returns. No value is treated as an error here; what the number
        /// means is left to the caller.
        /// </summary>
        public IObservable<int> IdentifyService()
        {
            return Observable.Create<int>(observer =>
            {
                try
                {
                    var identifyService = Felica.MfiClient.IdentifyService();
                    OutputLog($"IdentifyService - Succeeded. (identifyService:{identifyService})");
                    observer.OnNext(identifyService);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"IdentifyService - Failed. (error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Reads a property, so this completes synchronously. The hash is written to the debug log
        /// in full.
        /// </summary>
        public IObservable<string> GetCurrentAccountHash()
        {
            return Observable.Create<string>(observer =>
            {
                try
                {
                    var accountHash = Felica.MfiClient.CurrentAccountHash;
                    OutputLog($"GetCurrentAccountHash - Succeeded. (accountHash:{accountHash})");
                    observer.OnNext(accountHash);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"GetCurrentAccountHash - Failed. (error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Settable plain holder, so callers receive the interface rather than the binding's type.
        /// </summary>
        class _SeInfo : ISeInfo
        {
            public string PlatformType { get; set; }
            public string SeId { get; set; }
            public string SepId { get; set; }
            public string SeType { get; set; }
        }

        /// <summary>
        /// A null SeInformation is not an error; it yields an object whose four fields are all
        /// null.
        /// </summary>
        public IObservable<ISeInfo> GetSeInformation()
        {
            return Observable.Create<ISeInfo>(observer =>
            {
                try
                {
                    var seInfo = Felica.MfiClient.SeInformation;
                    // Copied into a plain snapshot, so later changes on the service side are not
                    // reflected.
                    var seInfoResult = new _SeInfo
                    {
                        PlatformType = seInfo?.PlatformType,
                        SeId = seInfo?.SeId,
                        SepId = seInfo?.SepId,
                        SeType = seInfo?.SeType,
                    };
                    // Null fields print as empty text in the interpolated log line.
                    OutputLog($"GetSeInformation - Succeeded. (" +
                        $"platformType:{seInfoResult.PlatformType}, " +
                        $"seId:{seInfoResult.SeId}, " +
                        $"sepId:{seInfoResult.SepId}, " +
                        $"seType:{seInfoResult.SeType})"
                    );
                    observer.OnNext(seInfoResult);
                    observer.OnCompleted();
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"GetSeInformation - Failed. (error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Completes when the client's callback reports success, not when ProvisionServerOperation
        /// returns. An error callback becomes an MfiBaseMfiEventException carrying the reported id
        /// and message.
        /// </summary>
        public IObservable<Unit> ProvisionServerOperation()
        {
            return Observable.Create<Unit>(observer =>
            {
                try
                {
                    var eventCallback = new ServerOperationEventCallbackImpl(
                        onSuccessAction: () =>
                        {
                            OutputLog("ProvisionServerOperation - Succeeded.");
                            observer.OnNext(Unit.Default);
                            observer.OnCompleted();
                        },
                        onErrorAction: (id, message) =>
                        {
                            var e = new MfiBaseMfiEventException(id, message);
                            var error = MessageUtil.ErrorMessage(e);

                            OutputLog($"ProvisionServerOperation - Failed. (error:{error})");
                            observer.OnError(e);
                        }
                    );
                    Felica.MfiClient.ProvisionServerOperation(eventCallback);
                }
                catch (Exception e)
                {
                    // Handles synchronous failures such as a null Felica. Failures reported later
                    // arrive through onErrorAction.
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"ProvisionServerOperation - Failed. (error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Starts the service session and keeps the resulting User for the card methods; code is
        /// forwarded unchanged to the first call and replaced by the activity's result code on any
        /// retry.
        /// </summary>
        public IObservable<Unit> SilentStart(int code, Func<Intent, IObservable<int>> startActivity)
        {
            return Observable.Create<Unit>(observer =>
            {
                try
                {
                    // Logged before the client call, so a run that goes through an activity
                    // request shows where the sequence began.
                    OutputLog("SilentStart - Start");

                    var eventCallback = new SilentStartCallbackImpl(
                        onSuccessAction: user =>
                        {
                            // User is set only here and cleared only by Stop, so IssueCard,
                            // GetCardList and GetCardInfoListWithSpStatus need a successful
                            // SilentStart first, or they fail with a null reference reported
                            // through OnError.
                            User = user;
                            OutputLog($"SilentStart - Succeeded. (code:{code})");
                            observer.OnNext(Unit.Default);
                            observer.OnCompleted();
                        },
                        onRequestActivityAction: async intent =>
                        {
                            // The adapter takes an Action<Intent>, so this lambda is async void:
                            // the callback returns at the first await and the rest runs later.
                            // This try is therefore the place where failures of that later part
                            // are turned into OnError.
                            try
                            {
                                OutputLog($"SilentStart - OnRequestActivity:{intent}");

                                // Order matters here: the chip is inactivated before handing
                                // control to the requested activity, reactivated after it returns,
                                // and only then is SilentStart retried with the activity's result
                                // code.
                                await Inactivate();

                                // Awaiting an observable takes its last value and throws if the
                                // stream completes with no value, which ends up in the catch
                                // below.
                                var resultCode = await startActivity(intent);

                                // Activate completes only on the chip's Finished callback, so the
                                // retry below starts after activation is confirmed.
                                await Activate();
                                // The nested SilentStart sets User through its own success
                                // callback, so User is in place before this outer stream
                                // completes; if the nested call asks for another activity, the
                                // same sequence repeats.
                                await SilentStart(resultCode, startActivity);

                                // For example, SilentStart(0, f) gets a request: Inactivate runs,
                                // f emits 5, Activate runs, and SilentStart(5, f) then succeeds
                                // and sets User. The outer stream logs code 0 and resultCode 5 and
                                // emits one Unit, so the subscriber sees one value even across
                                // several activity rounds.
                                OutputLog($"SilentStart - Succeeded. (code:{code}, resultCode:{resultCode})");
                                observer.OnNext(Unit.Default);
                                observer.OnCompleted();
                            }
                            catch (Exception e)
                            {
                                var error = MessageUtil.ErrorMessage(e);
                                OutputLog($"SilentStart - Failed. (code:{code}, error:{error})");
                                observer.OnError(e);
                            }
                        },
                        onErrorAction: (id, message) =>
                        {
                            // The id and message from the client are kept in the exception, so
                            // subscribers can tell error kinds apart.
                            var e = new MfiBaseMfiEventException(id, message);
                            var error = MessageUtil.ErrorMessage(e);

                            OutputLog($"SilentStart - Failed. (code:{code}, error:{error})");
                            observer.OnError(e);
                        }
                    );
                    // Both leading arguments are passed as null on purpose; only the code and the
                    // callback carry data here.
                    Felica.MfiClient.SilentStart(null, null, code, eventCallback);
                }
                catch (Exception e)
                {
                    // Catches synchronous failures of the client call, such as a null Felica.
                    // Failures during the activity round trip are handled by the inner catch.
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"SilentStart - Failed. (code:{code}, error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// On success User is cleared, so card methods fail until SilentStart succeeds again.
        /// </summary>
        public IObservable<Unit> Stop(bool autoMfiServerLogout)
        {
            return Observable.Create<Unit>(observer =>
            {
                try
                {
                    // autoMfiServerLogout is forwarded unchanged and echoed in every log line of
                    // this method.
                    var eventCallback = new StopEventCallbackImpl(
                        onSuccessAction: () =>
                        {
                            // Cleared only in the success callback. An error leaves the previous
                            // User in place, so the card methods keep using it.
                            User = null;
                            OutputLog($"Stop - Succeeded. (autoMfiServerLogout:{autoMfiServerLogout})");
                            observer.OnNext(Unit.Default);
                            observer.OnCompleted();
                        },
                        onErrorAction: (id, message) =>
                        {
                            var e = new MfiBaseMfiEventException(id, message);
                            var error = MessageUtil.ErrorMessage(e);

                            OutputLog($"Stop - Failed. (autoMfiServerLogout:{autoMfiServerLogout}, error:{error})");
                            observer.OnError(e);
                        }
                    );
                    Felica.MfiClient.Stop(autoMfiServerLogout, eventCallback);
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"Stop - Failed. (autoMfiServerLogout:{autoMfiServerLogout}, error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Needs User from SilentStart; the issued card is wrapped so its own Access and Delete log
        /// through the same logger.
        /// </summary>
        public IObservable<ICard> IssueCard(string linkageData, string otp)
        {
            return Observable.Create<ICard>(observer =>
            {
                try
                {
                    var eventCallback = new CardIssueEventCallbackImpl(
                        onSuccessAction: card =>
                        {
                            // The log line reads c.CardInfo, which copies the card's info once
                            // just for that line.
                            var c = new _Card(card, MfiLogger);
                            OutputLog($"IssueCard - Succeeded. (cid:{c.CardInfo.Cid})");
                            observer.OnNext(c);
                            observer.OnCompleted();
                        },
                        onErrorAction: (id, message) =>
                        {
                            var e = new MfiBaseMfiEventException(id, message);
                            var error = MessageUtil.ErrorMessage(e);

                            OutputLog($"IssueCard - Failed. (error:{error})");
                            observer.OnError(e);
                        }
                    );
                    // linkageData and otp go to the User unchanged. Neither value is written to
                    // the log.
                    User.IssueCard(linkageData, otp, eventCallback);
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"IssueCard - Failed. (error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Each binding card is wrapped; an empty array gives an empty list, not an error.
        /// </summary>
        public IObservable<List<ICard>> GetCardList()
        {
            return Observable.Create<List<ICard>>(observer =>
            {
                try
                {
                    var eventCallback = new CardListEventCallbackImpl(
                        onSuccessAction: cardList =>
                        {
                            // Each card is wrapped with the shared logger, and the order of
                            // cardList is kept. OfType only upcasts here, since every _Card is an
                            // ICard.
                            var result = cardList
                                .Select(card => new _Card(card, MfiLogger))
                                .OfType<ICard>()
                                .ToList();

                            // Logs only the count; for example, three cards give "cardList:3".
                            OutputLog($"GetCardList - Succeeded. (cardList:{cardList.Length})");
                            observer.OnNext(result);
                            observer.OnCompleted();
                        },
                        onErrorAction: (id, message) =>
                        {
                            var e = new MfiBaseMfiEventException(id, message);
                            var error = MessageUtil.ErrorMessage(e);

                            OutputLog($"GetCardList - Failed. (error:{error})");
                            observer.OnError(e);
                        }
                    );
                    User.GetCardList(eventCallback);
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"GetCardList - Failed. (error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Unlike _CardInfo this wraps the binding object and reads it on every property access
        /// instead of copying values once.
        /// </summary>
        class _CardInfoWithSpStatus : ICardInfoWithSpStatus
        {
            public int CardPosition => cardInfoWithSpStatus.CardPosition;
            public int CardStatus => cardInfoWithSpStatus.CardStatus;
            public string Cid => cardInfoWithSpStatus.Cid;
            public bool ReissuePossibility => cardInfoWithSpStatus.ReissuePossibility;
            public string ServiceId => cardInfoWithSpStatus.ServiceId;
            public int Task => cardInfoWithSpStatus.Task;
            public string WalletAppId => cardInfoWithSpStatus.WalletAppId;
            /// <summary>
            /// The wrapped binding object. Every property of this class reads through it.
            /// </summary>
            Com.Torvaria.Mfc.Mfi.CardInfoWithSpStatus cardInfoWithSpStatus;
            public int SpStatus => cardInfoWithSpStatus.SpStatus;
            /// <summary>
            /// Stores the reference as given. Values are read from it only when a property is
            /// accessed.
            /// </summary>
            public _CardInfoWithSpStatus(Com.Torvaria.Mfc.Mfi.CardInfoWithSpStatus cardInfoWithSpStatus)
            {
                this.cardInfoWithSpStatus = cardInfoWithSpStatus;
            }
        }

        /// <summary>
        /// Needs User from SilentStart; an empty result array gives an empty list.
        /// </summary>
        public IObservable<List<ICardInfoWithSpStatus>> GetCardInfoListWithSpStatus(string serviceId)
        {
            return Observable.Create<List<ICardInfoWithSpStatus>>(observer =>
            {
                try
                {
                    var eventCallback = new CardInfoListWithSpStatusEventCallback(
                        onSuccessAction: cardInfoListWithSpStatus =>
                        {
                            // Each binding entry gets its own live wrapper, and the order of
                            // entries is kept.
                            var result = cardInfoListWithSpStatus
                                .Select(spStatus => new _CardInfoWithSpStatus(spStatus))
                                .OfType<ICardInfoWithSpStatus>()
                                .ToList();

                            // Unlike GetCardList, the success log shows the service id, not the
                            // number of entries.
                            OutputLog($"GetCardInfoListWithSpStatus - Succeeded. (serviceId:{serviceId})");
                            observer.OnNext(result);
                            observer.OnCompleted();
                        },
                        onErrorAction: (id, message) =>
                        {
                            var e = new MfiBaseMfiEventException(id, message);
                            var error = MessageUtil.ErrorMessage(e);

                            OutputLog($"GetCardInfoListWithSpStatus - Failed. (serviceId:{serviceId}, error:{error})");
                            observer.OnError(e);
                        }
                    );
                    User.GetCardInfoListWithSpStatus(serviceId, eventCallback);
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"GetCardInfoListWithSpStatus - Failed. (serviceId:{serviceId}, error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Emits only true; failure is reported through OnError, never as false.
        /// </summary>
        public IObservable<bool> DeleteUnsupportMfiService1Card(string linkageData)
        {
            return Observable.Create<bool>(observer =>
            {
                try
                {
                    var eventCallback = new UnsupportMfiService1CardDeleteEventCallback(
                        onSuccessAction: () =>
                        {
                            OutputLog("DeleteUnsupportMfiService1Card - Succeeded.");
                            observer.OnNext(true);
                            observer.OnCompleted();
                        },
                        onErrorAction: (id, message) =>
                        {
                            var e = new MfiBaseMfiEventException(id, message);
                            var error = MessageUtil.ErrorMessage(e);

                            OutputLog($"DeleteUnsupportMfiService1Card - Failed. (error:{error})");
                            observer.OnError(e);
                        }
                    );
                    // Goes through the client rather than User, so this needs Connect but not
                    // SilentStart.
                    Felica.MfiClient.DeleteUnsupportMfiService1Card(linkageData, eventCallback);
                }
                catch (Exception e)
                {
                    var error = MessageUtil.ErrorMessage(e);
                    OutputLog($"DeleteUnsupportMfiService1Card - Failed. (error:{error})");
                    observer.OnError(e);
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Joins bytes as uppercase two-digit hex with no separator, e.g. {0x01, 0xAB} gives
        /// "01AB"; a null array gives an empty string.
        /// </summary>
        static string FormatByteArray(byte[] array)
        {
            // Builds the string by repeated concatenation, one step per byte. An empty array
            // returns the "" seed unchanged.
            return array?.Select(x => x.ToString("X2")).Aggregate("", (t, s) => t + s) ?? "";
        }

        /// <summary>
        /// With no logger, logging is silently skipped.
        /// </summary>
        void OutputLog(string message)
        {
            // Every message goes through MFIDebug under TAG.
            MfiLogger?.MFIDebug(TAG, message);
        }


        /// <summary>
        /// Derives from Java.Lang.Object so Android can hold and call it; it only forwards both
        /// events to the given delegates.
        /// </summary>
        class ServiceConnectionImpl : Java.Lang.Object, IServiceConnection
        {
            /// <summary>
            /// Both delegates are called without null checks, so callers must supply both.
            /// </summary>
            Action<ComponentName, IBinder> OnServiceConnectedAction { get; }
            Action<ComponentName> OnServiceDisconnectedAction { get; }

            public ServiceConnectionImpl(Action<ComponentName, IBinder> onServiceConnectedAction, Action<ComponentName> onServiceDisconnectedAction)
            {
                OnServiceConnectedAction = onServiceConnectedAction;
                OnServiceDisconnectedAction = onServiceDisconnectedAction;
            }

            public void OnServiceConnected(ComponentName name, IBinder service)
            {
                OnServiceConnectedAction(name, service);
            }

            public void OnServiceDisconnected(ComponentName name)
            {
                OnServiceDisconnectedAction(name);
            }
        }

        /// <summary>
        /// Forwards chip activation results to the delegates supplied by Activate.
        /// </summary>
        class FelicaEventListenerImpl : Java.Lang.Object, Com.Torvaria.Mfc._FelicaEventListener
        {
            Action FinishedAction { get; }
            Action<int, string, AppInfo> ErrorOccurredAction { get; }

            public FelicaEventListenerImpl(Action finishedAction, Action<int, string, AppInfo> errorOccurredAction)
            {
                FinishedAction = finishedAction;
                ErrorOccurredAction = errorOccurredAction;
            }

            /// <summary>
            /// Called when activation completes. Activate turns it into OnNext and OnCompleted.
            /// </summary>
            public void Finished()
            {
                FinishedAction();
            }

            /// <summary>
            /// The error id, message and AppInfo are forwarded unchanged. Activate builds the
            /// exception from them.
            /// </summary>
            public void ErrorOccurred(int id, string message, AppInfo appInfo)
            {
                ErrorOccurredAction(id, message, appInfo);
            }
        }

        /// <summary>
        /// Adapter for ProvisionServerOperation. Success and error are forwarded to the delegates,
        /// with the error id and message passed unchanged.
        /// </summary>
        class ServerOperationEventCallbackImpl : Java.Lang.Object, _ServerOperationEventCallback
        {
            Action OnSuccessAction { get; }
            Action<int, string> OnErrorAction { get; }

            public ServerOperationEventCallbackImpl(Action onSuccessAction, Action<int, string> onErrorAction)
            {
                OnSuccessAction = onSuccessAction;
                OnErrorAction = onErrorAction;
            }

            public void OnSuccess()
            {
                OnSuccessAction();
            }

            public void OnError(int id, string message)
            {
                OnErrorAction(id, message);
            }
        }

        /// <summary>
        /// Forwards all three SilentStart outcomes; OnRequestActivity may arrive instead of
        /// OnSuccess and is handled by retrying in SilentStart.
        /// </summary>
        class SilentStartCallbackImpl : Java.Lang.Object, _SilentStartEventCallback
        {
            Action<Com.Torvaria.Mfc.Mfi.User> OnSuccessAction { get; }
            Action<Intent> OnRequestActivityAction { get; }
            Action<int, string> OnErrorAction { get; }

            public SilentStartCallbackImpl(Action<Com.Torvaria.Mfc.Mfi.User> onSuccessAction, Action<Intent> onRequestActivityAction, Action<int, string> onErrorAction)
            {
                OnSuccessAction = onSuccessAction;
                OnRequestActivityAction = onRequestActivityAction;
                OnErrorAction = onErrorAction;
            }

            public void OnSuccess(Com.Torvaria.Mfc.Mfi.User user)
            {
                OnSuccessAction(user);
            }

            /// <summary>
            /// Arrives in place of OnSuccess when the client needs an activity first. The delegate
            /// is async, so this returns before the retry finishes.
            /// </summary>
            public void OnRequestActivity(Intent intent)
            {
                OnRequestActivityAction(intent);
            }

            public void OnError(int id, string message)
            {
                OnErrorAction(id, message);
            }
        }

        /// <summary>
        /// Adapter used only by Stop. Success carries no data, so Stop supplies the Unit itself.
        /// </summary>
        class StopEventCallbackImpl : Java.Lang.Object, Com.Torvaria.Mfc.Mfi.IStopEventCallback
        {
            Action OnSuccessAction { get; }
            Action<int, string> OnErrorAction { get; }

            public StopEventCallbackImpl(Action onSuccessAction, Action<int, string> onErrorAction)
            {
                OnSuccessAction = onSuccessAction;
                OnErrorAction = onErrorAction;
            }

            public void OnSuccess()
            {
                OnSuccessAction();
            }

            public void OnError(int id, string message)
            {
                OnErrorAction(id, message);
            }
        }

        /// <summary>
        /// Hands the newly issued binding card to IssueCard's delegate, which wraps it in _Card
        /// before emitting.
        /// </summary>
        class CardIssueEventCallbackImpl : Java.Lang.Object, _CardIssueEventCallback
        {
            Action<Com.Torvaria.Mfc.Mfi.Card> OnSuccessAction { get; }
            Action<int, string> OnErrorAction { get; }

            public CardIssueEventCallbackImpl(Action<Com.Torvaria.Mfc.Mfi.Card> onSuccessAction, Action<int, string> onErrorAction)
            {
                OnSuccessAction = onSuccessAction;
                OnErrorAction = onErrorAction;
            }

            public void OnSuccess(Com.Torvaria.Mfc.Mfi.Card card)
            {
                OnSuccessAction(card);
            }

            public void OnError(int id, string message)
            {
                OnErrorAction(id, message);
            }
        }

        /// <summary>
        /// Delivers the whole card array in one call. GetCardList maps it to a list of wrappers.
        /// </summary>
        class CardListEventCallbackImpl : Java.Lang.Object, _CardListEventCallback
        {
            Action<Com.Torvaria.Mfc.Mfi.Card[]> OnSuccessAction { get; }
            Action<int, string> OnErrorAction { get; }

            public CardListEventCallbackImpl(Action<Com.Torvaria.Mfc.Mfi.Card[]> onSuccessAction, Action<int, string> onErrorAction)
            {
                OnSuccessAction = onSuccessAction;
                OnErrorAction = onErrorAction;
            }

            public void OnSuccess(Com.Torvaria.Mfc.Mfi.Card[] cardList)
            {
                OnSuccessAction(cardList);
            }

            public void OnError(int id, string message)
            {
                OnErrorAction(id, message);
            }
        }

        /// <summary>
        /// Adapter for GetCardInfoListWithSpStatus. The array is passed through and wrapped entry
        /// by entry by the caller.
        /// </summary>
        class CardInfoListWithSpStatusEventCallback : Java.Lang.Object, Com.Torvaria.Mfc.Mfi.ICardInfoListWithSpStatusEventCallback
        {
            Action<Com.Torvaria.Mfc.Mfi.CardInfoWithSpStatus[]> OnSuccessAction { get; }
            Action<int, string> OnErrorAction { get; }

            public CardInfoListWithSpStatusEventCallback(Action<Com.Torvaria.Mfc.Mfi.CardInfoWithSpStatus[]> onSuccessAction, Action<int, string> onErrorAction)
            {
                OnSuccessAction = onSuccessAction;
                OnErrorAction = onErrorAction;
            }

            public void OnSuccess(Com.Torvaria.Mfc.Mfi.CardInfoWithSpStatus[] cardInfoWithSpStatus)
            {
                OnSuccessAction(cardInfoWithSpStatus);
            }

            public void OnError(int id, string message)
            {
                OnErrorAction(id, message);
            }
        }

        /// <summary>
        /// Used by _Card.Access. Success carries no data, so Access emits Unit.
        /// </summary>
        class CardAccessEventCallbackImpl : Java.Lang.Object, _CardAccessEventCallback
        {
            Action OnSuccessAction { get; }
            Action<int, string> OnErrorAction { get; }

            public CardAccessEventCallbackImpl(Action onSuccessAction, Action<int, string> onErrorAction)
            {
                OnSuccessAction = onSuccessAction;
                OnErrorAction = onErrorAction;
            }

            public void OnSuccess()
            {
                OnSuccessAction();
            }

            public void OnError(int id, string message)
            {
                OnErrorAction(id, message);
            }
        }

        /// <summary>
        /// Used by _Card.Delete. The card passed to OnSuccess is not used there, since the cid was
        /// read before the delete started.
        /// </summary>
        class CardDeleteEventCallbackImpl : Java.Lang.Object, _CardReissuableDeleteEventCallback
        {
            Action<Com.Torvaria.Mfc.Mfi.Card> OnSuccessAction { get; }
            Action<int, string> OnErrorAction { get; }

            public CardDeleteEventCallbackImpl(Action<Com.Torvaria.Mfc.Mfi.Card> onSuccessAction, Action<int, string> onErrorAction)
            {
                OnSuccessAction = onSuccessAction;
                OnErrorAction = onErrorAction;
            }

            public void OnSuccess(Com.Torvaria.Mfc.Mfi.Card card)
            {
                OnSuccessAction(card);
            }

            public void OnError(int id, string message)
            {
                OnErrorAction(id, message);
            }
        }

        /// <summary>
        /// Used only by DeleteUnsupportMfiService1Card. Success carries no data, so that method
        /// emits true itself.
        /// </summary>
        class UnsupportMfiService1CardDeleteEventCallback : Java.Lang.Object, Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallback
        {
            Action OnSuccessAction { get; }
            Action<int, string> OnErrorAction { get; }

            public UnsupportMfiService1CardDeleteEventCallback(Action onSuccessAction, Action<int, string> onErrorAction)
            {
                OnSuccessAction = onSuccessAction;
                OnErrorAction = onErrorAction;
            }

            public void OnSuccess()
            {
                OnSuccessAction();
            }

            public void OnError(int id, string message)
            {
                OnErrorAction(id, message);
            }
        }

        /// <summary>
        /// Plain value copy of a card's info, taken at the moment CardInfo is read.
        /// </summary>
        class _CardInfo : ICardInfo
        {
            public int CardPosition { get; set; }
            public int CardStatus { get; set; }
            public string Cid { get; set; }
            public bool ReissuePossibility { get; set; }
            public string ServiceId { get; set; }
            public int Task { get; set; }
            public string WalletAppId { get; set; }
        }

        /// <summary>
        /// Wraps a binding card; it uses the same TAG as the outer class so its log lines group
        /// with the rest.
        /// </summary>
        class _Card : ICard
        {
            const string TAG = nameof(MFIUtil);

            /// <summary>
            /// _card is the binding card every member reads. _logger may be null, like the outer
            /// logger.
            /// </summary>
            Com.Torvaria.Mfc.Mfi.Card _card;
            IMFILogger _logger;
            public _Card(Com.Torvaria.Mfc.Mfi.Card card, IMFILogger logger)
            {
                _card = card;
                _logger = logger;
            }

            /// <summary>
            /// Builds a new snapshot on every read, so each access reflects the card's current
            /// state.
            /// </summary>
            public ICardInfo CardInfo
            {
                get
                {
                    // Each get calls the binding once and copies all seven fields. For example,
                    // Access and Delete each read it once up front just to get the cid.
                    var cardInfo = _card.CardInfo;
                    return new _CardInfo
                    {
                        CardPosition = cardInfo.CardPosition,
                        CardStatus = cardInfo.CardStatus,
                        Cid = cardInfo.Cid,
                        ReissuePossibility = cardInfo.ReissuePossibility,
                        ServiceId = cardInfo.ServiceId,
                        Task = cardInfo.Task,
                        WalletAppId = cardInfo.WalletAppId
                    };
                }
            }

            /// <summary>
            /// Completes when the card's access callback reports success. linkageData is forwarded
            /// unchanged and appears in every log line.
            /// </summary>
            public IObservable<Unit> Access(string linkageData)
            {
                return Observable.Create<Unit>(observer =>
                {
                    // Read before the try so the card id is available to both the success and
                    // failure logs.
                    var cid = CardInfo.Cid;
                    try
                    {
                        var eventCallback = new CardAccessEventCallbackImpl(
                            onSuccessAction: () =>
                            {
                                OutputLog($"CardAccess - Succeeded (cid:{cid}, linkageData:{linkageData})");
                                observer.OnNext(Unit.Default);
                                observer.OnCompleted();
                            },
                            onErrorAction: (id, message) =>
                            {
                                var e = new MfiBaseMfiEventException(id, message);
                                var error = MessageUtil.ErrorMessage(e);

                                OutputLog($"CardAccess - Failed. (cid:{cid}, linkageData:{linkageData}, error:{error})");
                                observer.OnError(e);
                            }
                        );
                        // The stream ends in the callback above, not when this call returns.
                        _card.Access(linkageData, eventCallback);
                    }
                    catch (Exception e)
                    {
                        var error = MessageUtil.ErrorMessage(e);
                        OutputLog($"CardAccess - Failed. (cid:{cid}, linkageData:{linkageData}, error:{error})");
                        observer.OnError(e);
                    }
                    return Disposable.Empty;
                });
            }

            /// <summary>
            /// Completes when the delete callback reports success. The cid shown in the logs is the
            /// one read before the call.
            /// </summary>
            public IObservable<Unit> Delete(string linkageData)
            {
                return Observable.Create<Unit>(observer =>
                {
                    // Read before deleting so the id can still be logged after the card is gone.
                    var cid = CardInfo.Cid;
                    try
                    {
                        var eventCallback = new CardDeleteEventCallbackImpl(
                            onSuccessAction: card =>
                            {
                                OutputLog($"CardDelete - Succeeded (cid:{cid}, linkageData:{linkageData})");
                                observer.OnNext(Unit.Default);
                                observer.OnCompleted();
                            },
                            onErrorAction: (id, message) =>
                            {
                                var e = new MfiBaseMfiEventException(id, message);
                                var error = MessageUtil.ErrorMessage(e);

                                OutputLog($"CardDelete - Failed. (cid:{cid}, linkageData:{linkageData}, error:{error})");
                                observer.OnError(e);
                            }
                        );
                        // The stream ends in the delete callback. A synchronous throw here goes to
                        // the catch below with the same log format.
                        _card.Delete(linkageData, eventCallback);
                    }
                    catch (Exception e)
                    {
                        var error = MessageUtil.ErrorMessage(e);
                        OutputLog($"CardDelete - Failed. (cid:{cid}, linkageData:{linkageData}, error:{error})");
                        observer.OnError(e);
                    }
                    return Disposable.Empty;
                });
            }

            /// <summary>
            /// Behaves like the outer OutputLog, but writes to the logger handed to this card.
            /// </summary>
            void OutputLog(string message)
            {
                _logger?.MFIDebug(TAG, message);
            }
        }
    }
}
