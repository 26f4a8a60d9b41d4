/*
 * Reads per-card data (properties, access-check info and histories) for a list of card IDs,
 * serving what it can from in-memory caches and fetching the rest through OfflineOperation. The
 * three list methods share one shape. They split the IDs into cache hits and misses and return
 * early when nothing is missing. Otherwise they fetch each missing ID one at a time inside an
 * Observable.FromAsync and write every successful result back to the matching cache. Each public
 * method runs its body on the thread pool through Task.Run, and version checking is a pair of
 * wrappers ending in GetFelicaVersionCheckResult.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using Newtonsoft.Json;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;

namespace MFCBindingLibrary.Services
{
    public partial class FelicaProvider : IFelicaProvider
    {
        public async Task<FelicaVersionCheckResult> CheckVersion()
        {
            // Parameterless overload; passes the fixed lowest-version string "FFFF" to the
            // overload below, so both share one code path.
            return await this.CheckVersion("FFFF");
        }

        public async Task<FelicaVersionCheckResult> CheckVersion(string mfiLowestVersion)
        {
            // Task.Run moves the version check onto the thread pool, and the awaited result is
            // handed straight back to the caller.
            return await Task.Run(async () => await this.GetFelicaVersionCheckResult(mfiLowestVersion));
        }

        public async Task<List<CardProperty>> GetCardProperties(bool useCache, List<string> cidList)
        {
            return await Task.Run(async () =>
            {
                // Result order is hits first, then fetched misses in input order. For IDs [A, B,
                // C] with only B cached and both fetches succeeding, the list is [B, A, C].
                var cardPropertiesList = new List<CardProperty>();
                var noCacheCidList = new List<string>();
                if (useCache)
                {
                    foreach(var cid in cidList)
                    {
                        // A cached ID that appears twice in cidList is added twice; a missing ID
                        // that appears twice is fetched twice.
                        if (this.CardPropertiesCache.TryGetValue(cid, out var cachedCardProperty))
                        {
                            this.OutputLog($"GetCardProperties - Cache found. (" +
                                           $"Cid:{cachedCardProperty.Cid}, " +
                                           $"TransitBalance:{cachedCardProperty.TransitBalance}, " +
                                           $"IsInStation:{cachedCardProperty.IsInStation}, " +
                                           $"IsInBulletTrainStation:{cachedCardProperty.IsInBulletTrainStation}, " +
                                           $"IsGreenCarTicketUsed:{cachedCardProperty.IsGreenCarTicketUsed}, " +
                                           $"GreenSaleInfo:{cachedCardProperty.GreenSaleInfo}, " +
                                           $"LastUseDateTime:{cachedCardProperty.LastUseDateTime}, " +
                                           $"IsBalanceAllowedForCommute:{cachedCardProperty.IsBalanceAllowedForCommute}, " +
                                           $"IsLowBalanceGateNotificationEnabled:{cachedCardProperty.IsLowBalanceGateNotificationEnabled}, " +
                                           $"IsTouchDeGoShinkansenEnabled:{cachedCardProperty.IsTouchDeGoShinkansenEnabled}, " +
                                           $"NegaState:{cachedCardProperty.NegaState})");
                            cardPropertiesList.Add(cachedCardProperty);
                        }
                        else
                        {
                            noCacheCidList.Add(cid);
                        }
                    }
                    // Every ID was a hit, which includes an empty cidList, so OfflineOperation is
                    // not called at all.
                    if (noCacheCidList.Count == 0) return cardPropertiesList;
                }
                else
                {
                    // Without caching, every ID is fetched. This reuses the caller's list by
                    // reference rather than copying it, and fetched results still overwrite the
                    // cache below.
                    noCacheCidList = cidList;
                }
                // FromAsync defers the fetch loop until the observable is subscribed.
                // OfflineOperation receives it together with the method constant, and its awaited
                // result is what gets appended.
                var getCardPropertiesResult = await this.OfflineOperation(
                        Observable
                            .FromAsync(async () =>
                            {
                                var localCardPropertiesList = new List<CardProperty>();
                                foreach (var noCacheCid in noCacheCidList)
                                {
                                    // IDs are fetched in sequence, and each failure is logged and
                                    // skipped so the remaining IDs still run. The returned list
                                    // can therefore hold fewer entries than cidList, and callers
                                    // cannot assume a one-to-one match.
                                    try
                                    {
                                        var localCardProperty = await this.GetCardPropertyAsync(noCacheCid);
                                        localCardPropertiesList.Add(localCardProperty);
                                        // Only successful reads reach the cache, so a failed ID
                                        // stays uncached and is tried again on the next call.
                                        this.CardPropertiesCache[noCacheCid] = localCardProperty;
                                    }
                                    catch (Exception ex)
                                    {
                                        this.OutputLog($"GetCardProperties - Failed. (cid:{noCacheCid}, error:{ex.Message})");
                                    }
                                }
                                return localCardPropertiesList;
                            }),
                        METHOD_CMN_GETCARDPROPERTIES);
                // Fetched entries are appended after the cached ones, not placed back at their
                // input positions.
                cardPropertiesList.AddRange(getCardPropertiesResult);
                return cardPropertiesList;
            });
        }

        /// <summary>
        /// Same hit/miss flow as GetCardProperties, using AccessCheckInfoCache and
        /// GetAccessCheckInfoAsync. The cache-hit log lists only the fields this type carries.
        /// </summary>
        public async Task<List<AccessCheckInfo>> GetAccessCheckInfo(bool useCache, List<string> cidList)
        {
            return await Task.Run(async () =>
            {
                var accessCheckInfoList = new List<AccessCheckInfo>();
                var noCacheCidList = new List<string>();
                if (useCache)
                {
                    foreach(var cid in cidList)
                    {
                        if (this.AccessCheckInfoCache.TryGetValue(cid, out var cachedAccessCheckInfo))
                        {
                            this.OutputLog($"GetAccessCheckInfo - Cache found. (" +
                                           $"Cid:{cachedAccessCheckInfo.Cid}, " +
                                           $"TransitBalance:{cachedAccessCheckInfo.TransitBalance}, " +
                                           $"IsBalanceAllowedForCommute:{cachedAccessCheckInfo.IsBalanceAllowedForCommute}, " +
                                           $"IsLowBalanceGateNotificationEnabled:{cachedAccessCheckInfo.IsLowBalanceGateNotificationEnabled}, " +
                                           $"IsTouchDeGoShinkansenEnabled:{cachedAccessCheckInfo.IsTouchDeGoShinkansenEnabled}, " +
                                           $"NegaState:{cachedAccessCheckInfo.NegaState})");
                            accessCheckInfoList.Add(cachedAccessCheckInfo);
                        }
                        else
                        {
                            noCacheCidList.Add(cid);
                        }
                    }
                    // Returns without calling OfflineOperation when every requested ID was a cache
                    // hit.
                    if (noCacheCidList.Count == 0) return accessCheckInfoList;
                }
                else
                {
                    noCacheCidList = cidList;
                }
                var getAccessCheckInfoResult = await this.OfflineOperation(
                        Observable
                            .FromAsync(async () =>
                            {
                                var localAccessCheckInfoList = new List<AccessCheckInfo>();
                                foreach (var noCacheCid in noCacheCidList)
                                {
                                    try
                                    {
                                        var localAccessCheckInfo = await this.GetAccessCheckInfoAsync(noCacheCid);
                                        localAccessCheckInfoList.Add(localAccessCheckInfo);
                                        // Overwrites any older entry for this ID, so a call with
                                        // useCache false refreshes the cache for later cached
                                        // calls.
                                        this.AccessCheckInfoCache[noCacheCid] = localAccessCheckInfo;
                                    }
                                    catch (Exception ex)
                                    {
                                        this.OutputLog($"GetAccessCheckInfo - Failed. (cid:{noCacheCid}, error:{ex.Message})");
                                    }
                                }
                                return localAccessCheckInfoList;
                            }),
                        METHOD_CMN_GETACCESSCHECKINFO);
                accessCheckInfoList.AddRange(getAccessCheckInfoResult);
                return accessCheckInfoList;
            });
        }

        /// <summary>
        /// Same flow again for histories, using CardHistoriesCache and GetCardHistoryAsync. The
        /// cache-hit log prints each history entry on its own line.
        /// </summary>
        public async Task<List<CardHistory>> GetCardHistories(bool useCache, List<string> cidList)
        {
            return await Task.Run(async () =>
            {
                var cardHistoriesList = new List<CardHistory>();
                var noCacheCidList = new List<string>();
                if (useCache)
                {
                    foreach(var cid in cidList)
                    {
                        if (this.CardHistoriesCache.TryGetValue(cid, out var cachedCardHistory))
                        {
                            this.OutputLog($"GetCardHistories - Cache found. (cid:{cachedCardHistory.Cid})");
                            // Numbers the cached history entries in the log starting at 1,
                            // producing HistoryData#1, HistoryData#2 and so on.
                            var i = 1;
                            foreach (var history in cachedCardHistory.HistoryDataList)
                            {
                                this.OutputLog($"\tHistoryData#{i}:{history}");
                                i++;
                            }
                            cardHistoriesList.Add(cachedCardHistory);
                        }
                        else
                        {
                            noCacheCidList.Add(cid);
                        }
                    }
                    if (noCacheCidList.Count == 0) return cardHistoriesList;
                }
                else
                {
                    // Reuses cidList by reference, as the other two methods do.
                    noCacheCidList = cidList;
                }
                var getCardHistoriesResult = await this.OfflineOperation(
                    Observable
                        .FromAsync(async () =>
                        {
                            var localCardHistoriesList = new List<CardHistory>();
                            foreach (var noCacheCid in noCacheCidList)
                            {
                                try
                                {
                                    // A failed history read is logged and left out of the result,
                                    // as in the other two fetch loops. A success replaces the
                                    // cached entry for that ID.
                                    var localCardHistory = await this.GetCardHistoryAsync(noCacheCid);
                                    localCardHistoriesList.Add(localCardHistory);
                                    this.CardHistoriesCache[noCacheCid] = localCardHistory;
                                }
                                catch (Exception ex)
                                {
                                    this.OutputLog($"GetCardHistories - Failed. (cid:{noCacheCid}, error:{ex.Message})");
                                }
                            }
                            return localCardHistoriesList;
                        }),
                    METHOD_CMN_GETCARDHISTORIES);
                cardHistoriesList.AddRange(getCardHistoriesResult);
                return cardHistoriesList;
            });
        }
    }
}
