// Members of FelicaProvider from another version: the callback-style chip SDK generation (an
// IMFIUtil with callback members such as GetSeInfo(callback), and an IMFIDelegate with
// ResetMfiSdkFwTransState/WaitMfiSdkFwTransStateAvailable), and three members of the
// reactive generation that reach classes no file declares (PluginModule, CheckServiceStartup,
// CardHistoryRepository). Nothing in the project declares what they call, so this file is left
// out of the build; FelicaProvider.cs and its other partial files hold the copy that is built.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MFCBindingLibrary.Modules;
using MFCCommonLibrary.Exceptions;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using static MFCCommonLibrary.StaticValues.Constant;
using static MFCCommonLibrary.Helpers.PrintoutHelper;
using static MFCCommonLibrary.Helpers.FelicaUtility;

namespace MFCBindingLibrary.Services
{
    public partial class FelicaProvider : IFelicaProvider
    {
        public IObservable<ISeInfo> GetSeInfo()
        {
            // Once set, SeInfo is served from memory for the lifetime of this provider. ClearCache
            // does not reset it, so the SE is queried at most once per successful call.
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
                ISeInfo seInfo = new SeInfo();

                await Task.Run(() =>
                {
                    var seInfoCallback = new SeInfoCallback();
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.GetSeInfo(seInfoCallback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                    seInfoCallback.ThrowErrorException();

                    // An empty or null SeId is treated as a failure, so SeInfo is never cached
                    // without an SE identifier.
                    if (string.IsNullOrEmpty(seInfoCallback.SeId))
                    {
                        // FelicaError SeInfoの場合にもログにエラーコードを出力する
                        throw new MfiException($"Invalid SeId:{seInfoCallback.SeId}",
                            new MfiError(MobileFelicaCardEnums.ErrorCategory.ERROR_CATEGORY_INTERNAL,
                                    MobileFelicaCardEnums.InternalReasonCode.SEU_GET_SEINFO_ERROR));
                    }

                    seInfo = new SeInfo(seInfoCallback.PlatformType, seInfoCallback.SeId, seInfoCallback.SepId, seInfoCallback.SeType);
                });

                SeInfo = seInfo;

                return seInfo;
            }), METHOD_CMN_GETSEINFO);
        }

        public IObservable<eIdentifyServiceResult> IdentifyService()
        {
            return Activate(Observable.FromAsync(async () =>
            {
                eIdentifyServiceResult eIdentifyServiceResult = eIdentifyServiceResult.NONE;

                await Task.Run(() =>
                {
                    var callback = new IdentifyServiceCallback();
                    // The state is reset before the call and awaited after it. The callback's
                    // fields are only read once the wait returns, so this order must not change.
                    // The same Reset, call, Wait sequence precedes every SDK call in this class.
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.IdentifyService(callback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                    callback.ThrowErrorException();

                    // A missing MfServiceStatus is reported as an internal error, not as
                    // eIdentifyServiceResult.NONE. NONE is only returned if the lambda never
                    // assigns a value.
                    if (callback.MfServiceStatus == null)
                    {
                        // FelicaError IdentifyServiceの場合にもログにエラーコードを出力する
                        throw new MfiException($"Invalid MfServiceStatus",
                            new MfiError(MobileFelicaCardEnums.ErrorCategory.ERROR_CATEGORY_INTERNAL,
                                    MobileFelicaCardEnums.InternalReasonCode.SEU_INDENTIFY_SERVICE_ERROR));
                    }
                    eIdentifyServiceResult = callback.MfServiceStatus.Result;
                });

                return eIdentifyServiceResult;
            }), METHOD_CMN_IDENTIFYSERVICE);
        }

        public IObservable<string> GetIDm()
        {
            return OfflineOperation(Observable.FromAsync(async () =>
            {
                var getIdmCallback = new GetIdmCallback();

                await Task.Run(() =>
                {
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.GetIdm(getIdmCallback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                    getIdmCallback.ThrowErrorException();
                });

                var IDm = getIdmCallback.Idm;
                // The same empty-IDm check protects the five-byte Take and the formatting below
                // from a null array.
                if (IDm == null || IDm.Length == 0)
                {
                    // FelicaError IDmの場合にもログにエラーコードを出力する
                    throw new MfiException($"Invalid idm value:{IDm}",
                        new MfiError(MobileFelicaCardEnums.ErrorCategory.ERROR_CATEGORY_INTERNAL,
                                    MobileFelicaCardEnums.InternalReasonCode.SEU_GET_IDM_ERROR));
                }

                // The identifier is the hex of at most the first five IDm bytes, followed by
                // FwVersion and ApiLevel, each left-padded with zeros to three digits. For
                // example, bytes 01 2E 4C 7F 00, FwVersion 12 and ApiLevel 5 give "012E4C7F00" +
                // "012" + "005". PadLeft never truncates, so a value of 1000 or more adds four or
                // more digits. An IDm shorter than five bytes contributes all of its bytes.
                return new object[] { getIdmCallback.FwVersion, getIdmCallback.ApiLevel }.Aggregate(
                                            FormatByteArray(IDm.Take(5).ToArray()),     // 識別コードの桁数の制限する
                                            (a, b) => a + b.ToString().PadLeft(3, '0'));// バージョン、APIレベルはそれぞれ3桁の文字列にする
            }), METHOD_CMN_GETIDM);
        }

        /// <summary>
        /// Identical to GetIDm except that the callback's error is never thrown. An SDK failure
        /// here only surfaces as an exception if it also leaves the IDm null or empty.
        /// </summary>
        public IObservable<string> GetIDmIgnoreTimeoutException()
        {
            return OfflineOperation(Observable.FromAsync(async () =>
            {
                var getIdmCallback = new GetIdmCallback();

                await Task.Run(() =>
                {
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.GetIdm(getIdmCallback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();
                });

                var IDm = getIdmCallback.Idm;
                if (IDm == null || IDm.Length == 0)
                {
                    // FelicaError IDmの場合にもログにエラーコードを出力する
                    throw new MfiException($"Invalid idm value:{IDm}",
                        new MfiError(MobileFelicaCardEnums.ErrorCategory.ERROR_CATEGORY_INTERNAL,
                                    MobileFelicaCardEnums.InternalReasonCode.SEU_GET_IDM_ERROR));
                }

                return new object[] { getIdmCallback.FwVersion, getIdmCallback.ApiLevel }.Aggregate(
                                            FormatByteArray(IDm.Take(5).ToArray()),     // 識別コードの桁数の制限する
                                            (a, b) => a + b.ToString().PadLeft(3, '0'));// バージョン、APIレベルはそれぞれ3桁の文字列にする
            }), METHOD_CMN_GETIDM);
        }

        /// <summary>
        /// Each cid is queried in turn. The first failure ends the whole sequence and no partial
        /// list is emitted. An empty cidList returns an empty list without any SDK call.
        /// </summary>
        public IObservable<List<CardProperty>> GetCardProperties(List<string> cidList, bool useCache = false)
        {
            return Observable.FromAsync(async () =>
            {
                List<CardProperty> cardProperties = new List<CardProperty>();

                foreach (string cid in cidList)
                {
                    CardProperty cardProperty = await GetCardProperty(cid).FirstAsync();
                    cardProperties.Add(cardProperty);
                }
                return cardProperties;
            });
        }

        /// <summary>
        /// Queries each cid one after another. The first exception stops the loop and the caller
        /// receives only the error.
        /// </summary>
        public IObservable<List<AccessCheckInfo>> GetAccessCheckInfo(List<string> cidList, bool useCache = false)
        {
            return Observable.FromAsync(async () =>
            {
                List<AccessCheckInfo> accessCheckInfoList = new List<AccessCheckInfo>();

                foreach (string cid in cidList)
                {
                    AccessCheckInfo accessCheckInfo = await GetAccessCheckInfo(cid).FirstAsync();
                    accessCheckInfoList.Add(accessCheckInfo);
                }
                return accessCheckInfoList;
            });
        }

        /// <summary>
        /// Histories are fetched one cid at a time in list order. An empty list returns an empty
        /// result.
        /// </summary>
        public IObservable<List<CardHistory>> GetCardHistories(List<string> cidList, bool useCache = false)
        {
            return Observable.FromAsync(async () =>
            {
                List<CardHistory> cardHistoryList = new List<CardHistory>();

                foreach (string cid in cidList)
                {
                    CardHistory cardHistory = await GetCardHistory(cid).FirstAsync();
                    cardHistoryList.Add(cardHistory);
                }
                return cardHistoryList;
            });
        }

        public IObservable<LastUseInfo> GetLastUseInfo(string cid)
        {
            return OfflineOperation(Observable.FromAsync(async ()=>
            {
                UtilGetLastUseInfoCallback callback = new UtilGetLastUseInfoCallback();
                await Task.Run(() =>
                {
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.GetLastUseInfo(cid, callback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                    callback.ThrowErrorException();
                });

                return new LastUseInfo
                {
                    LastReadDate = callback.LastReadDate,
                    LastAccessExecDate = callback.LastAccessExecDate,
                    LastAccessDate = callback.LastAccessDate
                };
            }), METHOD_CMN_GETLASTUSEINFO);
        }

        public IObservable<ICard> IssueNewCard(string linkageData, string otp)
        {
            return OnlineOperation(Observable.FromAsync(async () =>
            {
                ICard card = null;
                await Task.Run(async () =>
                {
                    MfiIssueNewCardCallback callback = new MfiIssueNewCardCallback();
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.IssueNewCard(linkageData, otp, callback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                    callback.ThrowErrorException();

                    card = callback.NewCard;

                    // The card list is refreshed with useCache false after a successful issue, so
                    // CardListCache reflects the new card before it is logged below. If issuing
                    // throws, this refresh is skipped.
                    await GetAllCardList(false).FirstAsync();
                });

                OutputCardListLog(CardListCache);

                return card;
            }), METHOD_MFI_ISSUENEWCARD);
        }

        public IObservable<List<ICardInfoWithSpStatus>> GetSpStatus(string serviceId)
        {
            return OnlineOperation(Observable.FromAsync(async () =>
            {
                List<ICardInfoWithSpStatus> cardList = new List<ICardInfoWithSpStatus>();
                var callback = new UtilGetSpStatusCallback();
                MfiDelegate.ResetMfiSdkFwTransState();
                MfiUtil.GetSpStatus(serviceId, callback);
                MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                callback.ThrowErrorException();

                foreach (var data in callback.Cardlist)
                {
                    cardList.Add(new CardInfoWithSpStatus(data.Cid, data.ServiceId, data.DeviceCardState, data.SpStatus));
                }
                return cardList;
            }), METHOD_MFI_GETSPSTATUS);
        }

        public IObservable<Unit> CardAccess(string cid, string linkageData)
        {
            return OnlineOperation(Observable.FromAsync(async () =>
            {
                MFIUtilAccessCardCallback callback = new MFIUtilAccessCardCallback();
                await Task.Run(async () =>
                {
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.AccessCard(cid, linkageData, callback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                    callback.ThrowErrorException();

                    // The card list is refreshed only after the access call succeeds. A failed
                    // access leaves the cache as it was.
                    await GetAllCardList(false).FirstAsync();
                });

                OutputCardListLog(CardListCache);

                return Unit.Default;
            }), METHOD_MFI_CARDACCESS);
        }

        public IObservable<Unit> CardDelete(string cid, string linkageData)
        {
            return Observable.FromAsync(async () =>
            {
                MFIUtilDeleteCardCallback callback = new MFIUtilDeleteCardCallback();
                await Task.Run(async () =>
                {
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.DeleteCard(cid, linkageData, callback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                    callback.ThrowErrorException();

                    // After deletion the cache is rebuilt from the SDK, so the deleted card's
                    // status comes from the device and is not edited locally.
                    await GetAllCardList(false).FirstAsync();
                });

                OutputCardListLog(CardListCache);

                return Unit.Default;
            });
        }

        /// <summary>
        /// Calls the SDK directly, with no Connect, Select or Disconnect around it. A callback
        /// error surfaces as an exception on the returned observable.
        /// </summary>
        public IObservable<Unit> DeleteUnsupportMfiService1Card(string linkageData)
        {
            return Observable.FromAsync(async () =>
            {
                UtilDeleteUnsupportMfiService1CardCallback callback = new UtilDeleteUnsupportMfiService1CardCallback();
                MfiDelegate.ResetMfiSdkFwTransState();
                MfiUtil.DeleteUnsupportMfiService1Card(linkageData, callback);
                MfiDelegate.WaitMfiSdkFwTransStateAvailable();
                callback.ThrowErrorException();
            });
        }

        public IObservable<List<ILocalPartialCardInfo>> GetLocalPartialCardInfoList(string serviceId)
        {
            return OnlineOperation(Observable.FromAsync(async () =>
            {
                var localPartialCardInfoList = new List<ILocalPartialCardInfo>();
                UtilGetLocalPartialCardInfoListCallback callback = new UtilGetLocalPartialCardInfoListCallback();
                MfiDelegate.ResetMfiSdkFwTransState();
                MfiUtil.GetLocalPartialCardInfoList(serviceId, callback);
                MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                callback.ThrowErrorException();

                foreach (GetLocalPartialCardInfoListResponseLocalPartialCardInfo resLocalPartialCardInfo in callback.LocalPartialCardInfoList)
                {
                    var deviceCardInfo = new DeviceCardInfo(resLocalPartialCardInfo.DeviceCardInfo.ServiceId, resLocalPartialCardInfo.DeviceCardInfo.Cid, resLocalPartialCardInfo.DeviceCardInfo.State);
                    LocalPartialCardInfo localPartialCardInfo = new LocalPartialCardInfo(deviceCardInfo, resLocalPartialCardInfo.Iduid);
                    localPartialCardInfoList.Add(localPartialCardInfo);
                }

                return localPartialCardInfoList;
            }), METHOD_MFI_GETLOCALPARTIALCARDINFOLIST);
        }

        /// <summary>
        /// Runs under Activate only, so no card is selected and no disconnect follows.
        /// </summary>
        public IObservable<Unit> ProvisionServerOperation()
        {
            return Activate(Observable.FromAsync(async () =>
            {
                UtilProvisionServerCallback callback = new UtilProvisionServerCallback();
                MfiDelegate.ResetMfiSdkFwTransState();
                MfiUtil.ProvisionServer(callback);
                MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                callback.ThrowErrorException();

                return Unit.Default;
            }), METHOD_MFI_PROVISIONSERVEROPERATION);
        }

        public IObservable<ICard> IssueNewCard(string idm, string cid, int amount)
        {
            return OnlineOperation(Observable.FromAsync(async () =>
            {
                ICard card = null;
                await Task.Run(async () =>
                {
                    var callback = new DmyIssueNewCardCallback();
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.DmyIssueNewCard(idm, cid, amount, callback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                    callback.ThrowErrorException();

                    card = callback.NewCard;

                    await GetAllCardList(false).FirstAsync();
                });

                OutputCardListLog(CardListCache);

                return card;
            }), METHOD_DMYMFI_ISSUENEWCARD);
        }

        /// <summary>
        /// The balance change is followed by a forced card-list refresh. Callers reading
        /// CardListCache afterwards see the updated list only if the update succeeded.
        /// </summary>
        public IObservable<Unit> UpdateBalance(string cid, int amount)
        {
            return OnlineOperation(Observable.FromAsync(async () =>
            {
                await Task.Run(async () =>
                {
                    var callback = new DmyUpdateBalanceCallback();
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.DmyUpdateBalance(cid, amount, callback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                    callback.ThrowErrorException();

                    await GetAllCardList(false).FirstAsync();
                });

                OutputCardListLog(CardListCache);

                return Unit.Default;
            }), METHOD_DMYMFI_UPDATEBALANCE);
        }

        public IObservable<Unit> UpdateGreenSaleInfo(string cid, string greenSaleInfo)
        {
            return OnlineOperation(Observable.FromAsync(async () =>
            {
                await Task.Run(async () =>
                {
                    var callback = new DmyUpdateGreenSaleInfoCallback();
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.DmyUpdateGreenSaleInfo(cid, greenSaleInfo, callback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                    callback.ThrowErrorException();

                    await GetAllCardList(false).FirstAsync();
                });

                OutputCardListLog(CardListCache);

                return Unit.Default;
            }), METHOD_DMYMFI_UPDATEGREENSALEINFO);
        }
        private IObservable<Unit> Connect()
        {
            return Observable.FromAsync(async () =>
            {
                await Task.Run(() =>
                {
                    var callback = new ConnectCallback();
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.Connect(callback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                    callback.ThrowErrorException();

                    // IsConnected and ServiceId are set only after the callback reports no error.
                    // A failed Connect leaves both unchanged.
                    IsConnected = true;
                    ServiceId = callback.ServiceId;
                });

                return Unit.Default;
            });
        }

        public IObservable<Unit> Disconnect()
        {
            return Observable.FromAsync(async () =>
            {
                await Task.Run(() =>
                {
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.Disconnect();
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();
                });
                // The flag is cleared only after the SDK reports it is available again. If
                // Disconnect throws, the flag stays true.
                IsConnected = false;
                return Unit.Default;
            });
        }

        private IObservable<Unit> Activate()
        {
            return Observable.FromAsync(async () =>
            {
                await Task.Run(() =>
                {
                    var callback = new ActivateCallback();
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.Activate(callback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                    callback.ThrowErrorException();
                });

                return Unit.Default;
            });
        }

        /// <summary>
        /// No callback is passed, so a selection failure cannot be detected here. Only the wait for
        /// the transaction state orders it before the operation.
        /// </summary>
        private IObservable<Unit> Select(string cid)
        {
            return Observable.FromAsync(async () =>
            {
                await Task.Run(() =>
                {
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.Select(cid);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();
                });
                return Unit.Default;
            });
        }

        /// <summary>
        /// Always ends in an MfiException carrying the server category and the given code, even
        /// when the silent intent starts normally. The SDK is closed first and given 100 ms before
        /// the intent is launched.
        /// </summary>
        private IObservable<Unit> SilentStart(int code, Func<Android.Content.Intent, IObservable<int>> startActivity)
        {
            return Observable.FromAsync(async () =>
            {
                // エラーハンドリングを行うため例外をスローします。
                await SafeClose().FirstAsync();
                await Task.Delay(100);

                Android.Content.Intent intent = MfiUtil.GetErrorSilentIntent();
                await startActivity(intent);
                throw new MfiException($"SilentStart - Occurred. code:{code}",
                    new MfiError(MobileFelicaCardEnums.ErrorCategory.ERROR_CATEGORY_SERVER, code));
            });
        }

        /// <summary>
        /// Connects, runs the operation and always disconnects in the finally block. Unlike
        /// OnlineOperation it selects no card, so it suits calls that read device-level data only.
        /// </summary>
        private IObservable<TResult> OfflineOperation<TResult>(IObservable<TResult> funcObservable, string errorMethodNum)
        {
            return Observable.Create<TResult>(async observer =>
            {
                try
                {
                    OutputLog("OfflineOperation - Start (1)");
                    await Connect().FirstAsync();
                    OutputLog("OfflineOperation - Start (2)");

                    OutputLog(FormatLogMessage(errorMethodNum, $"Start", string.Empty));
                    TResult result = await funcObservable.FirstAsync();
                    OutputLog(FormatLogMessage(errorMethodNum, $"End", string.Empty));

                    observer.OnNext(result);
                    observer.OnCompleted();
                }
                catch (Exception ex)
                {
                    OutputLog(FormatLogMessage(errorMethodNum, "Error", $"Error - {ex.GetType().Name} - {ex.Message}"));
                    observer.OnError(ex);
                }
                finally
                {
                    await Disconnect().FirstAsync();
                    OutputLog("OfflineOperation - End");
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Same pattern as OfflineOperation, with one extra step: the MFIConstants.MFC_CID card is
        /// selected after connecting and before the operation runs. Every card-list, issue, access
        /// and sale-info call depends on that selection, so the Select must stay between Connect
        /// and the operation.
        /// </summary>
        private IObservable<TResult> OnlineOperation<TResult>(IObservable<TResult> funcObservable, string errorMethodNum)
        {
            return Observable.Create<TResult>(async observer =>
            {
                try
                {
                    OutputLog("OnlineOperation - Start (1)");
                    await Connect().FirstAsync();
                    OutputLog("OnlineOperation - Start (2)");

                    OutputLog(FormatLogMessage(errorMethodNum, $"Start", string.Empty));
                    await Select(MFIConstants.MFC_CID).FirstAsync();
                    TResult result = await funcObservable.FirstAsync();
                    OutputLog(FormatLogMessage(errorMethodNum, $"End", string.Empty));

                    observer.OnNext(result);
                    observer.OnCompleted();
                }
                catch (Exception ex)
                {
                    OutputLog(FormatLogMessage(errorMethodNum, "Error", $"Error - {ex.GetType().Name} - {ex.Message}"));
                    observer.OnError(ex);
                }
                finally
                {
                    await Disconnect().FirstAsync();
                    OutputLog("OnlineOperation - End");
                }
                return Disposable.Empty;
            });
        }

        /// <summary>
        /// Disconnect, Stop and Inactivate run in that order inside a single reset/wait window. Any
        /// exception is logged and rethrown, so SilentStart fails before it launches the intent.
        /// </summary>
        private IObservable<Unit> SafeClose()
        {
            return Observable.FromAsync(async () =>
            {
                await Task.Run(() =>
                {
                    try
                    {
                        MfiDelegate.ResetMfiSdkFwTransState();
                        MfiUtil.Disconnect();
                        MfiUtil.Stop();
                        MfiUtil.Inactivate();
                        MfiDelegate.WaitMfiSdkFwTransStateAvailable();
                    }
                    catch (Exception e)
                    {
                        OutputLog("Connect - SafeClose");
                        OutputLog(e.StackTrace);
                        throw e;
                    }
                });
                return Unit.Default;
            });
        }

        /// <summary>
        /// With autoMfiServerLogout true, the default Stop is used. Otherwise, Stop receives
        /// arguments with AutomfiServerLogout set to false.
        /// </summary>
        private IObservable<Unit> SafeStop(bool autoMfiServerLogout)
        {
            return Observable.FromAsync(async () =>
            {
                await Task.Run(() =>
                {
                    MfiDelegate.ResetMfiSdkFwTransState();
                    if (autoMfiServerLogout)
                    {
                        MfiUtil.Stop();
                    }
                    else
                    {
                        UtilStoparguments args = new UtilStoparguments();
                        args.AutomfiServerLogout = false;
                        MfiUtil.Stop(args);
                    }
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();
                });
                return Unit.Default;
            });
        }

        private IObservable<Unit> SafeInactivate()
        {
            return Observable.FromAsync(async () =>
            {
                await Task.Run(() =>
                {
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.Inactivate();
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();
                });
                return Unit.Default;
            });
        }

        /// <summary>
        /// Maps the SDK check result to the library's enum: NOT_AVAILABLE to Unavailable, WARNING
        /// to Warning, AVAILABLE to Available. Any other value emits null. A warning is still a
        /// success, and processing is expected to continue.
        /// </summary>
        private IObservable<FelicaVersionCheckResult> GetFelicaVersionCheckResult(string mfiLowestVersion)
        {
            return Observable.Create<FelicaVersionCheckResult>(
                async observer =>
                {
                    await Task.Run(() =>
                    {
                        var callback = new CheckSwVersionCallback();
                        MfiDelegate.ResetMfiSdkFwTransState();
                        MfiUtil.PerformSwCheck(mfiLowestVersion, callback);
                        MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                        // A callback error is thrown inside Task.Run, so it reaches
                        // CheckFelicaVersion's Connect wrapper as an exception and is logged
                        // there.
                        callback.ThrowErrorException();

                        FelicaVersionCheckResult checkResult = null;
                        switch (callback.CheckResult)
                        {
                            case UtilCheckResult.CHECK_RESULT_NOT_AVAILABLE:
                                // 動作不能
                                checkResult = new FelicaVersionCheckResult(MobileFelicaCardEnums.FelicaVersionCheckResult.Unavailable);
                                break;
                            case UtilCheckResult.CHECK_RESULT_WARNING:
                                // 警告 (ログ出力、メッセージ出力のみ、処理自体は継続する)
                                checkResult = new FelicaVersionCheckResult(MobileFelicaCardEnums.FelicaVersionCheckResult.Warning);
                                break;
                            case UtilCheckResult.CHECK_RESULT_AVAILABLE:
                                // 準備完了
                                checkResult = new FelicaVersionCheckResult(MobileFelicaCardEnums.FelicaVersionCheckResult.Available);
                                break;
                        }

                        observer.OnNext(checkResult);
                    });
                    observer.OnCompleted();
                    return Disposable.Empty;
                });
        }

        private IObservable<CardProperty> GetCardProperty(string cid)
        {
            return Observable.FromAsync(async () =>
            {
                CardProperty cardProperty = null;

                await Task.Run(() =>
                {
                    var callback = new UtilGetCardPropertyCallback();
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.GetCardProperty(cid, callback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                    callback.ThrowErrorException();

                    var cardPropertyResponse = callback.CardProperty;

                    cardProperty = new CardProperty();
                    cardProperty.Cid = cardPropertyResponse.Cid;
                    cardProperty.SubHeader = new SubHeader(cardPropertyResponse.SubHeader.MajorVersion, cardPropertyResponse.SubHeader.MinorVersion, cardPropertyResponse.SubHeader.Structure, cardPropertyResponse.SubHeader.CardType);
                    cardProperty.CardHeader = new CardHeader
                    {
                        Version = cardPropertyResponse.CardHeader.Version,
                        ServiceProviderId = cardPropertyResponse.CardHeader.ServiceProviderId,
                        CskVersion = cardPropertyResponse.CardHeader.CskVersion,
                        CardCode = cardPropertyResponse.CardHeader.CardCode,
                        CardIdentifierLength = cardPropertyResponse.CardHeader.CardIdentifierLength,
                        CardIdentifier = FormatByteArray(cardPropertyResponse.CardHeader.CardIdentifier)
                    };

                    List<ServiceProperty> serviceProperties = new List<ServiceProperty>();
                    // A null service property list becomes an empty list, so the logging below can
                    // iterate it without a null check.
                    cardPropertyResponse.ServicePropertyList?.ForEach(resServiceProperty =>
                        serviceProperties.Add(new ServiceProperty
                        {
                            ServiceId = resServiceProperty.ServiceId,
                            NumberApplicableVersion = resServiceProperty.NumberApplicableVersion,
                            ApplicableVersionList = resServiceProperty.ApplicableVersionList,
                            NumberResource = resServiceProperty.NumberResource
                        }));
                    cardProperty.ServicePropertyList = serviceProperties;
                });

                var str = $"GetCardProperty - End (" +
                    $"cid:{cardProperty.Cid}, " +
                    $"subHeader_majorVersion:{cardProperty.SubHeader.MajorVersion}, " +
                    $"subHeader_structure:{cardProperty.SubHeader.Structure}, " +
                    $"subHeader_cardType:{cardProperty.SubHeader.CardType}, " +
                    $"cardHeader_version:{cardProperty.CardHeader.Version}, " +
                    $"cardHeader_serviceProviderId:{cardProperty.CardHeader.ServiceProviderId}, " +
                    $"cardHeader_cskVersion:{cardProperty.CardHeader.CskVersion}, " +
                    $"cardHeader_cardCode:{cardProperty.CardHeader.CardCode}, " +
                    $"cardHeader_cardIdentifierLength:{cardProperty.CardHeader.CardIdentifierLength}, " +
                    $"cardHeader_cardIdentifier:{cardProperty.CardHeader.CardIdentifier}";
                int i = 0;
                // The log index counts from 1, e.g. the second entry is logged as
                // servicePropertyList_2_*.
                cardProperty.ServicePropertyList.ForEach(serviceProperty =>
                {
                    i++;
                    str += $", " +
                        $"servicePropertyList_{i}_serviceId:{serviceProperty.ServiceId}, " +
                        $"servicePropertyList_{i}_numberApplicableVersion:{serviceProperty.NumberApplicableVersion}, " +
                        $"servicePropertyList_{i}_applicableVersionList:{serviceProperty.ApplicableVersionList}, " +
                        $"servicePropertyList_{i}_numberResource:{serviceProperty.NumberResource}";
                });
                OutputLog(str + ")");

                return cardProperty;
            });
        }

        private IObservable<AccessCheckInfo> GetAccessCheckInfo(string cid)
        {
            return Observable.FromAsync(async () =>
            {
                AccessCheckInfo accessCheckInfo = null;

                await Task.Run(() =>
                {
                    var callback = new UtilGetAccessCheckInfoCallback();
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.GetAccessCheckInfo(cid, callback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                    callback.ThrowErrorException();

                    var accessCheckInfoResponse = callback.AccessCheckInfo;

                    accessCheckInfo = new AccessCheckInfo();
                    accessCheckInfo.Cid = accessCheckInfoResponse.Cid;

                    List<BlockStatus> blockStatusList = new List<BlockStatus>();
                    // Null block-status or access-check lists from the SDK become empty lists, so
                    // every AccessCheckInfo built here has non-null lists.
                    accessCheckInfoResponse.BlockStatusList?.ForEach(resBlockStatus =>
                        blockStatusList.Add(new BlockStatus
                        {
                            Key = resBlockStatus.Key,
                            NumberSpace = resBlockStatus.NumberSpace
                        }));
                    accessCheckInfo.BlockStatusList = blockStatusList;

                    List<AccessCheck> accessCheckList = new List<AccessCheck>();
                    accessCheckInfoResponse.AccessCheckList?.ForEach(resAccessCheck =>
                        accessCheckList.Add(new AccessCheck
                        {
                            ServiceCode = resAccessCheck.ServiceCode,
                            NumberSpace = resAccessCheck.NumberSpace
                        }));
                    accessCheckInfo.AccessCheckList = accessCheckList;
                });

                var str = $"GetAccessCheckInfo - End(" +
                    $"cid:{accessCheckInfo.Cid} !";
                int i = 0;
                accessCheckInfo.BlockStatusList.ForEach(blockStatus =>
                {
                    i++;
                    str += $", " +
                        $"blockStatusList_{i}_key:{blockStatus.Key.ToString()}, " +
                        $"blockStatusList_{i}_numberSpace:{blockStatus.NumberSpace.ToString()}";
                });
                OutputLog(str + ")");

                return accessCheckInfo;
            });
        }

        private IObservable<CardHistory> GetCardHistory(string cid)
        {
            return Observable.FromAsync(async () =>
            {
                CardHistory cardHistory = null;

                await Task.Run(() =>
                {
                    var callback = new UtilGetCardHistoryCallback();
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.GetCardHistory(cid, callback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                    callback.ThrowErrorException();

                    var cardHistoryResponse = callback.CardHistory;

                    cardHistory = new CardHistory();
                    cardHistory.Cid = cardHistoryResponse.Cid;

                    List<EsInfo> esInfoList = new List<EsInfo>();
                    // Every nested message list is normalised from null to empty. The log loop
                    // below relies on this when it iterates each list without checks.
                    cardHistoryResponse.EsInfoList?.ForEach(resEsInfo =>
                    {
                        List<InternalAuthSeMessageInfo> internalAuthSeMessageInfoList = new List<InternalAuthSeMessageInfo>();
                        resEsInfo.InternalAuthSeMessageInfoList?.ForEach(resInternalAuthSeMessageInfo =>
                        {
                            internalAuthSeMessageInfoList.Add(new InternalAuthSeMessageInfo
                            {
                                Message = resInternalAuthSeMessageInfo.Message
                            });
                        });

                        List<InternalAuthPollingMessageInfo> internalAuthPollingMessageInfoList = new List<InternalAuthPollingMessageInfo>();
                        resEsInfo.InternalAuthPollingMessageInfoList?.ForEach(resInternalAuthPollingMessageInfo =>
                        {
                            internalAuthPollingMessageInfoList.Add(new InternalAuthPollingMessageInfo
                            {
                                Message = resInternalAuthPollingMessageInfo.Message
                            });
                        });

                        List<ExternalAuthSwMessageInfo> externalAuthSwMessageInfoList = new List<ExternalAuthSwMessageInfo>();
                        resEsInfo.ExternalAuthSwMessageInfoList?.ForEach(resExternalAuthSwMessageInfo =>
                        {
                            externalAuthSwMessageInfoList.Add(new ExternalAuthSwMessageInfo
                            {
                                Message = resExternalAuthSwMessageInfo.Message
                            });
                        });

                        esInfoList.Add(new EsInfo(resEsInfo.Iduid, internalAuthSeMessageInfoList, internalAuthPollingMessageInfoList, externalAuthSwMessageInfoList));
                    });

                    cardHistory.EsInfoList = esInfoList;

                    List<ExternalAuthSeMessageInfo> externalAuthSeMessageInfoList = new List<ExternalAuthSeMessageInfo>();
                    cardHistoryResponse.ExternalAuthSeMessageInfoList?.ForEach(resExternalAuthSeMessageInfo =>
                        externalAuthSeMessageInfoList.Add(new ExternalAuthSeMessageInfo
                        {
                            Message = resExternalAuthSeMessageInfo.Message
                        }));
                    cardHistory.ExternalAuthSeMessageInfoList = externalAuthSeMessageInfoList;
                });

                var str = $"GetCardHistory - End(" +
                    $"cid:{cardHistory.Cid} !";
                int i = 0;
                // Log keys are numbered from 1 at each level, e.g.
                // esInfoList_2_internalAuthSeMessageInfoList_1_message.
                cardHistory.EsInfoList.ForEach(esInfo =>
                {
                    i++;
                    str += $", " +
                        $"esInfoList_{i}_iduid:{esInfo.Iduid.ToString()}, ";

                    int j = 0;
                    esInfo.InternalAuthSeMessageInfoList.ForEach(internalAuthSeMessageInfo =>
                    {
                        j++;
                        str += $"esInfoList_{i}_internalAuthSeMessageInfoList_{j}_message:{internalAuthSeMessageInfo.Message.ToString()}, ";
                    });

                    int k = 0;
                    esInfo.InternalAuthPollingMessageInfoList.ForEach(internalAuthPollingMessageInfo =>
                    {
                        k++;
                        str += $"esInfoList_{i}_internalAuthPollingMessageInfoList_{k}_message:{internalAuthPollingMessageInfo.Message.ToString()}, ";
                    });

                    int l = 0;
                    esInfo.ExternalAuthSwMessageInfoList.ForEach(externalAuthSwMessageInfo =>
                    {
                        l++;
                        str += $"esInfoList_{i}_externalAuthSwMessageInfoList_{l}_message:{externalAuthSwMessageInfo.Message.ToString()}, ";
                    });
                });

                int m = 0;
                cardHistory.ExternalAuthSeMessageInfoList.ForEach(externalAuthSwMessageInfo =>
                {
                    m++;
                    str += $"externalAuthSeMessageInfoList_{m}_message:{externalAuthSwMessageInfo.Message.ToString()}, ";
                });

                OutputLog(str + ")");

                return cardHistory;
            });
        }

        private IObservable<List<ICard>> GetCardListCache(bool useCache)
        {
            return Observable.FromAsync(async () =>
            {
                await CheckFelicaVersion(MFI_LOWEST_VERSION_DEFAULT).FirstAsync();

                string idm = await GetIDm().FirstAsync();
                OutputLog($"idm:{idm}");

                AccessCheckResult accessCheckResult = await AccessCheck(idm).FirstAsync();
                string afterIdm = accessCheckResult.AfterIdm;

                string accountHash = await GetAccountHash().FirstAsync();

                // The card list is rebuilt when there is no cache yet, when the account hash has
                // changed since the last build, when the IDm read above differs from the SDK's
                // after-IDm, or when the caller did not ask for the cache. In every other case the
                // previous list is returned unchanged.
                bool isCreateCache = CardListCache == null ||
                    CurrentAccountHash != accountHash ||
                    idm != MfiUtil.GetAfterIDm() ||
                    !useCache;

                if (isCreateCache)
                {
                    List<ICard> cardList = new List<ICard>();

                    GetCardListCallback callback = new GetCardListCallback();
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.GetCardList(callback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();

                    // Three reason codes are tolerated here: mission-result cleanup server error,
                    // card-count limitation, and ETag mismatch. For these the code falls through
                    // and builds the cache from whatever CardList the callback holds. Any other
                    // MfiException propagates, leaving the old cache and account hash untouched.
                    try
                    {
                        callback.ThrowErrorException();
                    }
                    catch (MfiException mfiException)
                    {
                        // (MB-KD) ミッション終了に失敗の場合の対応(カードリスト取得)
                        // ETag不整合エラー対応
                        // カード数上限エラーは、AddNewCardで対応するのでここではスルー。それ以外は例外を返す
                        int reasonCode = mfiException.MfiError.ReasonCode;
                        OutputLog($"GetCardList - Error - [{reasonCode}] ReasonCode");
                        if (reasonCode != MobileFelicaCardEnums.InternalReasonCode.TASKCLEANUP_STORE_MISSIONRESULTSTATUS_SERVERERROR &&
                            reasonCode != MobileFelicaCardEnums.InternalReasonCode.CARDLIST_RESPONSE_CARDLIST_LIMITATIONERROR &&
                            reasonCode != MobileFelicaCardEnums.InternalReasonCode.GREENSALE_MISMATCH_ETAG)
                        {
                            throw;
                        }
                    }

                    // A null CardList yields an empty list, and that empty list is still stored as
                    // the cache together with the new account hash.
                    callback.CardList?.ForEach(response =>
                    {
                        ICard card;
                        var dsc = new DeviceCardInfo(response.DeviceCardInfo.ServiceId, response.DeviceCardInfo.Cid, response.DeviceCardInfo.State);
                        // Cards in position 0 or 1 carry local details (validity and balance).
                        // Every other position carries only an optional parent device-card
                        // reference, which is null when ParentCard is absent.
                        if (response.Position == 0 || response.Position == 1)
                        {
                            var lcd = new LocalCardDetail(response.LocalCardDetail.Validity, response.LocalCardDetail.BalanceAmount);
                            card = new Card(response.CardId, response.DipCd, response.AreaClass, dsc, response.Position, response.CardStatus, response.SpStatus, response.Task, response.ReissuePossibility, lcd);
                        }
                        else
                        {
                            bool isNaChild = response.ParentCard != null;
                            var parent = isNaChild ? new DeviceCardInfo(response.ParentCard.ServiceId, response.ParentCard.Cid, response.ParentCard.State) : null;
                            card = new Card(response.CardId, response.DipCd, response.AreaClass, dsc, response.Position, response.CardStatus, response.SpStatus, response.Task, response.ReissuePossibility, parent);
                        }
                        cardList.Add(card);
                    });

                    OutputLog("GetCardList - Update CardListCache.");
                    // The cache and the account hash are updated together. The hash is what the
                    // next call compares against to decide whether to rebuild.
                    CardListCache = cardList;
                    CurrentAccountHash = accountHash;
                }

                return CardListCache;
            });
        }

        private IObservable<string> GetServiceId()
        {
            return Observable.FromAsync(async () =>
            {
                // Starts from the value stored by the last Connect. If the SDK call throws, the
                // exception propagates and that value is not returned.
                string serviceId = ServiceId;

                await Task.Run(() =>
                {
                    var serviceIdCallback = new MFIUtilGetServiceIdCallback();
                    MfiDelegate.ResetMfiSdkFwTransState();
                    MfiUtil.GetServiceId(serviceIdCallback);
                    MfiDelegate.WaitMfiSdkFwTransStateAvailable();
                    serviceIdCallback.ThrowErrorException();
                    serviceId = serviceIdCallback.ServiceId;
                });

                return serviceId;
            });
        }

        // from FelicaProvider.Operations.cs
        /// <summary>
        /// FelicaのMFIバージョンチェック（必須アップデートの必要性チェック）
        /// </summary>
        public IObservable<FelicaVersionCheckResult> MfiVersionCheck(string mfiLowestVersion)
         => Observable.Create<FelicaVersionCheckResult>(async (observer) =>
         {
             try
             {
                 // サービス開始処理
                 // 引数は、trueでBlAppProc存命チェック、falseでスキップ
                 await CheckServiceStartup(true);

                 // プラグインモジュールのバージョン取得
                 var pluginModuleVersion = PluginModule.GetPluginModuleVersion();

                 // 想定外のエラー
                 string? errorMessage = null;

                 // 必須アップデートチェック
                 var eFelicaVersionCheckResult = IsCurrentVersionAllowed(mfiLowestVersion, pluginModuleVersion, out errorMessage);

                 // チェック結果のモデル
                 var felicaVersionCheckResult = new FelicaVersionCheckResult
                 {
                     requireMfiBlaiseUpdate = eFelicaVersionCheckResult switch
                     {
                         eFelicaVersionCheckResult.Require   => true,
                         eFelicaVersionCheckResult.NotRequire=> false,
                         _ => throw new Exception(errorMessage)
                     },

                     mfiBlaiseVersion = (int)eFelicaVersionCheckResult switch
                     {
                         1 or -1 => $"{mfiLowestVersion} Or higher",
                         0 => $"{mfiLowestVersion} Or lower",
                         _ => throw new Exception(errorMessage)
                     }
                 };

                 // This is reached only for Require or NotRequire. Any other check result throws
                 // with errorMessage and is reported through OnError.
                 observer.OnNext(felicaVersionCheckResult);
                 observer.OnCompleted();
             }
             catch (Exception ex)
             {
                 OutputLog($"MfiVersionCheck - Failed. (error:{ex.Message})");

                 // The error is tagged PM01 so version check failures can be told apart from other
                 // operations.
                 observer.OnError(WrapMfiFelicaException(ex, PM01));
             }

             // The check runs to completion even if the subscriber disposes early.
             return Disposable.Empty;
         });

        // from FelicaProvider.IssueAndAccess.cs
        /// <summary>
        /// カードのオンライン操作&SP情報取得をする。
        /// </summary>
        /// <param name="cid">操作対象カードのCID</param>
        /// <param name="linkageData">連結データ</param>
        /// <returns></returns>
        public async Task<Unit> CardDeleteAndRefreshSp(string cid, string linkageData)
        {
            // オンラインのカード操作
            await OnlineOperation(Observable.FromAsync(() => CardDelete(cid, linkageData)), METHOD_MFI_CARDDELETE);

            // Runs only after the online delete completes, so the SP status fetched next reflects
            // the deletion.
            var maybeServiceId = await GetServiceId();

            // SPステータス取得まで実施
            await GetSpStatus(maybeServiceId);
            return Unit.Default;
        }
        /// <summary>
        /// 交通系ICカードの定期券部分のカード履歴を取得する
        /// </summary>
        /// <param name="noCacheCidList">カード履歴取得対象のカードのCIDリスト</param>
        /// <returns>取得できたカード履歴情報のうち交通系ICカードの定期券部分のもの</returns>
        public async Task<List<CardHistory>> GetCardHistories(List<string> noCacheCidList)
        {
            var resultList = new List<CardHistory>();
            foreach (var cid in noCacheCidList)
            {
                try
                {
                    // A failure for one CID is logged and skipped, so the result can be shorter
                    // than the input and never holds entries for failed CIDs.
                    var cardHistory = await CardHistoryRepository.GetCardHistory(cid);
                    resultList.Add(cardHistory);
                    // Only successful fetches update the cache; a failed CID keeps whatever cache
                    // entry it had before.
                    CardHistoryRepository.CardHistoriesCache[cid] = cardHistory;
                }
                catch (Exception e)
                {
                    CardHistoryRepository.OutputLog($"GetCardHistories - Failed. (cid:{cid}, error:{e.Message})");
                }
            }
            return resultList;
        }


        // from FelicaProvider.CachedReads.cs: it builds ICard values from CardProperty, which no file makes an ICard
        /// <summary>
        /// Builds ICard values from whatever access check info is cached, with no card read, so a
        /// cid that was never fetched through GetAccessCheckInfo, or whose read failed, is absent
        /// from the result.
        /// </summary>
        public async Task<List<ICard>> ConvertCardProperties()
        {
            return await Task.Run(() =>
            {
                var cardPropertiesList = new List<ICard>();
                // Order follows the cache's enumeration order, not the order in which cids were
                // requested.
                foreach (var acic in this.AccessCheckInfoCache.Values)
                {
                    ICard cp = new MFCCommonLibrary.Models.CardProperty
                    {
                        Cid = acic.Cid,
                        TransitBalance = acic.TransitBalance,
                        IsBalanceAllowedForCommute = acic.IsBalanceAllowedForCommute,
                        IsLowBalanceGateNotificationEnabled = acic.IsLowBalanceGateNotificationEnabled,
                        IsTouchDeGoShinkansenEnabled = acic.IsTouchDeGoShinkansenEnabled,
                        NegaState = acic.NegaState
                    };
                    cardPropertiesList.Add(cp);
                }                
                return cardPropertiesList;
            });
        }

    }
}
