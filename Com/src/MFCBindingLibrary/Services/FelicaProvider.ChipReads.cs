/*
 * Reads FeliCa chip data through MfiUtil for a card provider, and checks whether the device and
 * its installed MFI client can be used. GetFelicaVersionCheckResult runs a sequence for each
 * subscriber: a support check, then version reads, then a comparison against a lowest allowed
 * version, then an activate/inactivate round trip. It turns known chip and activation errors into
 * result codes instead of failing. Each of the three card readers first calls SelectCard, then
 * reads fixed service blocks and parses them into models. GetCardListCacheAsync shares the
 * CardListCache and CurrentAccountHash fields, and reuses the list only while the account hash is
 * unchanged.
 */
using Android.Content;
using Com.Torvaria.Mfc;
using MFCBindingLibrary;
using MFCCommonLibrary.Exceptions;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace MFCBindingLibrary.Services
{
    public partial class FelicaProvider : IFelicaProvider
    {
        /// <summary>
        /// Each subscription reruns the whole check and emits exactly one FelicaVersionCheckResult
        /// followed by completion. The exception is an error that is not mapped to a code, which
        /// goes to OnError. The ArgumentException thrown for a malformed lowest version is not
        /// caught here, so it leaves the lambda instead of producing a result.
        /// </summary>
        public IObservable<FelicaVersionCheckResult> GetFelicaVersionCheckResult(string mfiLowestVersion)
        {
            return Observable.Create<FelicaVersionCheckResult>(async observer =>
            {
                // Stays Ok only if the device is supported, both versions parse, the installed
                // version is not lower, and activation plus inactivation finish without a mapped
                // error.
                var result = eFelicaVersionCheckResult.Ok;
                var isFelicaSupported = true;
                var mfcVersion = "";
                var mfiClientVersion = "";

                // Only null is replaced by the default constant; an empty or malformed string is
                // kept and fails parsing below.
                if (mfiLowestVersion == null)
                {
                    OutputLog("MfiLowestVersion is null,use default value:3.5.0");
                    mfiLowestVersion = MFI_LOWEST_VERSION_DEFAULT;
                }

                Exception ex = null;
                try
                {
                    //* FeliCa対応端末がどうかチェック
                    //* FeliCa対応端末でない場合にはlibrary初期化で
                    //* 「Com.TorvaRia.MFC.MFException - 3 - 2」例外が発生する
                    isFelicaSupported = await MfiUtil.IsFelicaSupported();
                    // On an unsupported device no versions are read and no activation is tried, so
                    // mfcVersion and mfiClientVersion are reported as empty strings.
                    if (!isFelicaSupported)
                    {
                        result = eFelicaVersionCheckResult.NotSupported;
                        // この時点で非対応端末の判定を行っているため
                        // 端末がFelicaサポートしていませんのエラーメッセージにする
                        // なのでここで処理終了
                        // （かつ直後の初期化に行くとFelicaサポートしていませんのエラーが出る為）
                    }
                    else
                    {
                        // MFC及びMFI の Versionを取る 
                        mfcVersion = await MfiUtil.GetMFCVersion(MfiDelegate.GetContext());
                        mfiClientVersion = await MfiUtil.GetMfiClientVersion(MfiDelegate.GetContext());

                        OutputLog("MfiLowestVersion :" + mfiLowestVersion);
                        // MFIの最低バージョンを取る
                        var mfiLowestVerList = ParseVersionString(mfiLowestVersion,
                                                                   out var mLowestMajor,
                                                                   out var mLowestMinor,
                                                                   out var mLowestPatch);
                        // A bad lowest version is a caller error and is thrown, unlike a bad
                        // installed version, which becomes a result code.
                        if (!mfiLowestVerList)
                        {
                            throw new ArgumentException($"MfiLowestVersion Illegal format:{mfiLowestVersion}");
                        }
                        // 端末にインストールされているMFIのバージョン
                        var mfiPackagesList = ParseVersionString(mfiClientVersion,
                                                                 out var mLatestMajor,
                                                                 out var mLatestMinor,
                                                                 out var mLatestPatch);
                        // If the installed client version cannot be parsed, activation is skipped
                        // and the result is VersionCheckError2, the same as an outdated version.
                        if (mfiPackagesList)
                        {
                            // Compares major, then minor, then patch, and a lower field decides
                            // only when all earlier fields are equal. Example with lowest 3.5.0:
                            // installed 3.4.9 has equal major and minor 4 < 5, so it fails;
                            // installed 4.0.0 passes on major alone even though its minor 0 is
                            // below 5.
                            if (mLatestMajor < mLowestMajor
                                || (mLatestMajor == mLowestMajor && mLatestMinor < mLowestMinor)
                                || (mLatestMajor == mLowestMajor && mLatestMinor == mLowestMinor && mLatestPatch < mLowestPatch))
                            {
                                result = eFelicaVersionCheckResult.VersionCheckError2;
                            }
                            else
                            {
                                // Activation is attempted only after the version passes; errors it
                                // raises are caught below, and inactivation runs right after
                                // success so the check ends with nothing left active.
                                await MfiUtil.Activate();
                                await SafeInactivate();
                            }
                        }
                        // mfipackageがなければアクティベートに行けないので
                        else
                        {
                            result = eFelicaVersionCheckResult.VersionCheckError2;
                        }
                    }
                }
                catch (FelicaException e)
                {
                    // mfi version差し替えによって発生した場合
                    if (e.ID == 3 && e.Type == 60)
                    {
                        // Both this mapping and the one below need ID 3 together with the specific
                        // Type; any other FelicaException falls through and is stored.
                        result = eFelicaVersionCheckResult.VersionCheckError1;
                    }
                    // VENDER のエラー
                    else if (e.ID == 3 && e.Type == 151)
                    {
                        result = eFelicaVersionCheckResult.VersionCheckError3;
                    }
                    else
                    {
                        // Stored instead of rethrown so that reporting happens in one place below,
                        // via OnError, with no result emitted.
                        ex = e;
                    }
                }
                catch (MfiActivateFelicaException e)
                {
                    // アクティベート時の例外
                    if (e.Code == (int)MfiActivateFelicaException.eErrorCode.MfiVersionMismatchError)
                    {
                        // The activation-side version mismatch yields the same code as the local
                        // version comparison, so callers cannot tell the two apart.
                        result = eFelicaVersionCheckResult.VersionCheckError2;
                    }
                    else if (e.Code == (int)MfiActivateFelicaException.eErrorCode.FelicaContinuousAccessError)
                    {
                        result = eFelicaVersionCheckResult.VersionCheckError4;
                    }
                    else
                    {
                        ex = e;
                    }
                }


                // A mapped error code still counts as success here: the caller gets a normal
                // result carrying the error code, not OnError.
                if (ex == null)
                {
                    OutputLog($"GetVersionCheckResult - succeeded." +
                        $" (Result:{result}, IsFelicaSupported:{isFelicaSupported}, MFCVersion:{mfcVersion}, MfiClientVersion:{mfiClientVersion})");
                    observer.OnNext(new FelicaVersionCheckResult(result, isFelicaSupported, mfcVersion, mfiClientVersion));
                    observer.OnCompleted();
                }
                else
                {
                    observer.OnError(ex);
                }

                // The disposable does nothing, so unsubscribing does not cancel work already
                // running.
                return Disposable.Create(() => { });
            });
        }

        /// <summary>
        /// カードプロパティを取得します。
        /// </summary>
        /// <param name="cid">CID</param>
        /// <returns>MFiアロケーション開始済カードリストのカード情報</returns>
        public async Task<CardProperty> GetCardPropertyAsync(string cid)
        {
            // The reads below take no CID, so the card they address depends on this selection
            // completing first.
            await SelectCard(cid);

            var serviceCod008b = await MfiUtil.ReadRandomData(SERVICE_CODE_R_008B, 0);
            SFAccessCheckInfo accessCheckInfo = SFAccessCheckInfo.Parse(serviceCod008b);

            // Record 0 of this cyclic service supplies the gate fields: whether the card is inside
            // a station, bullet-train entry, and last use time.
            var serviceCod090f = await MfiUtil.ReadCyclicData(SERVICE_CODE_C_108F, 0);
            TicketGateLogInfo ticketGateLogInfo = TicketGateLogInfo.Parse(serviceCod090f);

            //0x184B
            var mfiUtilResult184b = await MfiUtil.ReadRandomData(SERVICE_CODE_R_184B, 0);
            ExpressTicketInfo expressTicketInfo = ExpressTicketInfo.Parse(mfiUtilResult184b);
            // 残額
            var amount = accessCheckInfo.Amount;
            // 入出場:入場＝true,出場＝false
            var isEnter = ticketGateLogInfo.IsEnter;
            // 新幹線その場系 新幹線の入場＝true,それ以外＝false
            var isBulletTrain = ticketGateLogInfo.IsBulletTrain;
            // グランクラス:使用済＝true 未使用＝false
            var isGreenCarTicketUsed = expressTicketInfo.IsGreen;
            // グランクラス販売情報
            var greenSaleInfo = FormatByteArray(expressTicketInfo.GreenSaleInfo);
            // 最終利用日時
            var datetime = ticketGateLogInfo.DateTime;
            // 定期券チャージ可能フラグ 許可がTrue
            var isBalanceAllowedForCommute = accessCheckInfo.IsBalanceAllowedForCommute;
            // 残額不足改札通知フラグ
            var isLowBalanceGateNotificationEnabled = accessCheckInfo.IsLowBalanceGateNotificationEnabled;
            // タッチdeGO新幹線 有効期限内Tｒｕｅ
            var isTouchDeGoShinkansenEnabled = accessCheckInfo.IsTouchDeGoShinkansenEnabled;
            // カード状態 広域ブラックリストの時True
            var isBlacklisted = accessCheckInfo.IsBlacklisted;


            // Merges fields parsed from three separate blocks. The balance and flags come from the
            // random block read first, the gate fields from the cyclic block, and the green-car
            // data from the express block.
            CardProperty cardProperty = new CardProperty
            {
                // CID
                Cid = cid,
                //  交通料金残額（int）
                TransitBalance = amount,
                //  駅構内に入っているか（bool）
                IsInStation = isEnter,
                //  新幹線駅に入っているか（bool）
                IsInBulletTrainStation = isBulletTrain,
                //  新幹線グランクラスを使用したか（bool）
                IsGreenCarTicketUsed = isGreenCarTicketUsed,
                //  新幹線グランクラスの販売情報（string）
                GreenSaleInfo = greenSaleInfo,
                //  最終利用日時（DateTime）
                LastUseDateTime = datetime,
                //  定期券チャージを許可するかのステータス（bool）
                IsBalanceAllowedForCommute = isBalanceAllowedForCommute,
                //  交通料金残額が不足しているときに通知するステータス（bool）
                IsLowBalanceGateNotificationEnabled = isLowBalanceGateNotificationEnabled,
                //  新幹線タッチdeGO利用可能フラグ（bool）
                IsTouchDeGoShinkansenEnabled = isTouchDeGoShinkansenEnabled,
                //  カード状態（bool）
                NegaState = isBlacklisted,
            };

            // Wrapping in Task.FromResult and awaiting it only returns cardProperty unchanged.
            return await Task.FromResult(cardProperty);
        }

        /// <summary>
        /// カードの使用履歴を取得します。
        /// </summary>
        /// <param name="cid">CID</param>
        /// <returns>MFiアロケーション開始済カードリストのカード履歴情報</returns>
        public async Task<CardHistory> GetCardHistoryAsync(string cid)
        {
            await SelectCard(cid);

            //0x090F
            List<String> functionCods = new List<String>();
            // Reads cyclic records 0 through 19 one at a time in index order, giving 20 sequential
            // reads per call.
            for (int i = 0; i < 20; i++)
            {
                byte[] getByte09f = await MfiUtil.ReadCyclicData(SERVICE_CODE_C_090F, i);

                SFLogInfo sfCardInfo09f = SFLogInfo.Parse(getByte09f);
                DateTime? procDate = sfCardInfo09f.ProcessDate;

                // Records whose parsed ProcessDate is null are skipped, so the list may hold fewer
                // than 20 entries or be empty. Kept records stay in ascending index order.
                if (procDate != null)
                {
                    // Stores the whole raw block as formatted text, not the parsed fields, so
                    // callers must decode history entries themselves.
                    functionCods.Add(FormatByteArray(getByte09f));
                }
            }


            CardHistory cardHistory = new CardHistory
            {
                // CID
                Cid = cid,
                // 15byteの履歴データ
                HistoryDataList = functionCods
            };

            return await Task.FromResult(cardHistory);
        }

        /// <summary>
        /// 在籍確認を行います。
        /// </summary>
        /// <param name="cid">CID</param>
        /// <returns>MFiアロケーション開始済カードリストのカード情報</returns>
        public async Task<AccessCheckInfo> GetAccessCheckInfoAsync(string cid)
        {
            //0x008b
            await SelectCard(cid);

            // Uses only the access-check block, the same one GetCardPropertyAsync reads first, so
            // the shared fields here match that method's values.
            var mfiUtilResult008b = await MfiUtil.ReadRandomData(SERVICE_CODE_R_008B, 0);
            SFAccessCheckInfo sfCardInfo = SFAccessCheckInfo.Parse(mfiUtilResult008b);

            // 残額
            var transitBalance = sfCardInfo.Amount;
            // 定期券チャージ
            // isBalanceAllowedForCommute:true 許可
            var isBalanceAllowedForCommute = sfCardInfo.IsBalanceAllowedForCommute;
            //  交通料金残額が不足しているときに通知するステータス（bool）
            // isLowBalanceGateNotificationEnabled:true 有効
            var isLowBalanceGateNotificationEnabled = sfCardInfo.IsLowBalanceGateNotificationEnabled;
            //  新幹線タッチdeGO利用可能フラグ（bool）
            var isTouchDeGoShinkansenEnabled = sfCardInfo.IsTouchDeGoShinkansenEnabled;
            //  カード状態（bool）
            var isBlacklisted = sfCardInfo.IsBlacklisted;

            AccessCheckInfo accessCheckInfo = new AccessCheckInfo
            {
                //  CID（string）
                Cid = cid,
                //  交通料金残額（int）
                TransitBalance = transitBalance,
                //  定期券チャージを許可するかのステータス（bool）
                IsBalanceAllowedForCommute = isBalanceAllowedForCommute,
                //  交通料金残額が不足しているときに通知するステータス（bool）
                IsLowBalanceGateNotificationEnabled = isLowBalanceGateNotificationEnabled,
                //  新幹線タッチdeGO利用可能フラグ（bool）
                IsTouchDeGoShinkansenEnabled = isTouchDeGoShinkansenEnabled,
                //  カード状態（bool）
                NegaState = isBlacklisted,
            };

            return await Task.FromResult(accessCheckInfo);
        }

        /// <summary>
        /// Passing false always fetches a fresh list and overwrites the cache.
        /// </summary>
        public async Task<List<ICard>> GetCardListCacheAsync(bool useCache)
        {
            // The current account hash is fetched even when the cache may be used, so that a
            // change of account is detected before cached data is returned.
            string currentAccountHash = await MfiUtil.GetCurrentAccountHash();
            OutputLog($@"GetCardListCache - UseCache:{useCache} IsNullCardListCache : {CardListCache == null}");

            // The cache is valid only if a list is stored and the stored hash is non-empty and
            // equal by string.Compare to the current one. A null or empty stored hash therefore
            // always forces a refetch.
            if (useCache && CardListCache != null && !string.IsNullOrEmpty(CurrentAccountHash) && string.Compare(CurrentAccountHash, currentAccountHash) == 0)
            {
                OutputLog($"Return Cached CardList.");
                // Returns the cached list instance itself, so every caller receives the same List
                // object.
                return CardListCache;
            }
            else
            {
                OutputLog($"Cleared CardListCache. Executing GetCardList.");
                var cardList = await MfiUtil.GetCardList();
                // Hash and list are updated together only after GetCardList returns; if that call
                // throws, the previous cache and hash stay as they were.
                CurrentAccountHash = currentAccountHash;
                CardListCache = cardList;
                return cardList;
            }
        }
    }
}
