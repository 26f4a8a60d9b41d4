/*
 * Manages the connection to the Mfi service, reads and logs card lists, and turns Felica errors
 * into view-level exceptions. Connect and Disconnect check IsConnected, so a repeated call only
 * logs and returns Unit.Default. Disconnect also clears the cache. Both card-list methods read
 * through GetCardListCacheAsync(false) and log each card, and SelectCardList also sets ServiceId.
 * Activate and WrapMfiFelicaException pick their outcome from the ID, Type or Code of a Felica
 * exception: whether to keep the cache, or whether to raise an info, go-to-main or go-to-store
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Android.Content;
using Com.Torvaria.Mfc;
using MFCBindingLibrary.Utilities;
using MFCCommonLibrary.Exceptions;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;

namespace MFCBindingLibrary.Services
{
    public partial class FelicaProvider : IFelicaProvider
    {
        /// <summary>
        ///     受信メソッドリスト
        /// </summary>
        public static string METHOD_CMN_CHECKFELICAVERSION = "001";
        /// <summary>
        /// The codes are zero-padded three-digit strings, numbered in order from "001" to "019",
        /// one per named operation.
        /// </summary>
        public static string METHOD_CMN_GETSEINFO = "002";
        public static string METHOD_CMN_IDENTIFYSERVICE = "003";
        public static string METHOD_CMN_GETIDM = "004";
        public static string METHOD_CMN_GETCARDPROPERTIES = "005";
        public static string METHOD_CMN_GETACCESSCHECKINFO = "006";
        public static string METHOD_CMN_GETCARDHISTORIES = "007";
        public static string METHOD_CMN_GETLASTUSEINFO = "008";
        public static string METHOD_MFI_ISSUENEWCARD = "009";
        public static string METHOD_MFI_GETCARDLIST = "010";
        public static string METHOD_MFI_GETSPSTATUS = "011";
        public static string METHOD_MFI_CARDACCESS = "012";
        public static string METHOD_MFI_CARDDELETE = "013";
        public static string METHOD_MFI_GETLOCALPARTIALCARDINFOLIST = "014";
        public static string METHOD_DMYMFI_ISSUENEWCARD = "015";
        public static string METHOD_DMYMFI_UPDATEBALANCE = "016";
        public static string METHOD_DMYMFI_UPDATEGREENSALEINFO = "017";
        public static string METHOD_MFI_PROVISIONSERVEROPERATION = "018";
        public static string METHOD_MFI_DELETEUNSUPPORTMFISERVICE1CARD = "019";

        // おサイフケータイGooglePlayURL
        public static string STORE_URL_OSAIFU = "market://details?id=com.torvaria.mfm.main";

        // デビットICのGooglePlayURL
        public static string STORE_URL_FELICACLIENT = "market://details?id=com.torvaria.mfc";

        /// <summary>
        ///     Felica(Mfc)接続
        /// </summary>
        /// <returns>なし</returns>
        public async Task<Unit> Connect()
        {
            var result = Unit.Default;
            // When already connected, MfiUtil.Connect is not called and the result stays
            // Unit.Default.
            if (IsConnected)
            {
                OutputLog("Connect - Succeeded. (Already connected)");
            }
            else
            {
                result = await MfiUtil.Connect(MfiDelegate.GetContext());
                // The flag is set only after MfiUtil.Connect completes, so if Connect throws,
                // IsConnected stays false and a later call tries again.
                IsConnected = true;
            }

            // Awaiting Task.FromResult just hands back the result already held.
            return await Task.FromResult(result);
        }

        /// <summary>
        ///     Felica(Mfc)切断
        /// </summary>
        /// <returns>なし</returns>
        public async Task<Unit> Disconnect()
        {
            var result = Unit.Default;
            if (!IsConnected)
            {
                OutputLog("Disconnect - Succeeded. (Already disconnected)");
                return await Task.FromResult(result);
            }

            // If MfiUtil.Disconnect throws, the two steps below do not run, so the cache stays and
            // IsConnected stays true.
            result = await MfiUtil.Disconnect(MfiDelegate.GetContext());
            // Cached card data is dropped before the flag is cleared, so the next session does not
            // read cards from this one.
            ClearCache();
            IsConnected = false;
            return await Task.FromResult(result);
        }

        /// <summary>
        ///     Felica(Mfi)アクティベート
        /// </summary>
        /// <returns>なし</returns>
        public async Task<Unit> Activate()
        {
            var result = Unit.Default;
            try
            {
                result = await MfiUtil.Activate();
            }
            catch (FelicaException ex)
            {
                // The cache is cleared and the exception rethrown by default; exceptions that are
                // not FelicaException pass up without clearing the cache.
                var isNeedClearCache = true;

                // Only the pair ID 2 with Type 42 is absorbed. The cache is kept, nothing is
                // thrown, and the method returns Unit.Default.
                if (ex.ID == 2 && ex.Type == 42) isNeedClearCache = false;

                if (isNeedClearCache)
                {
                    ClearCache();
                    // A bare throw rethrows the caught exception with its original stack trace,
                    // after the cache has been cleared.
                    throw;
                }
            }

            return await Task.FromResult(result);
        }

        /// <summary>
        ///     Felica(Mfi)カードリスト取得
        /// </summary>
        /// <returns>カードリスト</returns>
        public async Task<List<ICard>> GetCardList()
        {
            // Uses the same false argument as SelectCardList, but returns every card without
            // filtering.
            var cardList = await GetCardListCacheAsync(false);
            OutputCardListLog(cardList);

            return cardList;
        }

        /// <summary>
        ///     Felica(Mfi)カードリスト取得
        /// </summary>
        /// <returns>カードリスト</returns>
        public async Task<List<ICard>> SelectCardList()
        {
            var cardList    = await GetCardListCacheAsync(false);
            // Keeps only cards whose status is active or in process; a null list stays null
            // through the ?. operators.
            var cancelCards = cardList?.FindAll(card => card.CardInfo.CardStatus == MfCardStatus.STATUS_ACTIVE || card.CardInfo.CardStatus == MfCardStatus.STATUS_IN_PROCESS);
            OutputCardListLog(cancelCards);
            // As a side effect, ServiceId becomes the first kept card's service id, or null when
            // the list is null or nothing matches.
            ServiceId = cancelCards?.FirstOrDefault()?.CardInfo?.ServiceId;
            return cancelCards;
        }

        /// <summary>
        ///     Felica(Mfi)選択中IDm取得
        /// </summary>
        /// <returns>IDm</returns>
        public async Task<string> GetIDm()
        {
            // The selection must come first, because GetSelectedIDm reads the IDm of whatever is
            // currently selected.
            await MfiUtil.Select(3);
            return await MfiUtil.GetSelectedIDm();
        }

        /// <summary>
        ///     Felica(Mfi)DebitCardのStatus取得
        /// </summary>
        /// <returns>ステータス</returns>
        public async Task<string> GetSpStatus()
        {
            try
            {
                // Makes the same select-then-read calls as GetIDm; what differs is the error
                // handling below.
                await MfiUtil.Select(3);
                return await MfiUtil.GetSelectedIDm();
            }
            catch (FelicaException ex)
            {
                // Type 7 is reported as an empty string rather than an error; every other
                // FelicaException is thrown again.
                if (ex.Type == 7) return "";

                throw ex;
            }
        }

        /// <summary>
        ///     CardStatusを文字列に変換
        /// </summary>
        /// <returns>文字列</returns>
        private static string CardStatusToString(ICardInfoWithSpStatus cardStatus)
        {
            // Builds one log line from seven fields, each run through its own text helper where
            // one is used, for example "cid:..., position:..., status:..., task:...,
            // reissuePossibility:..., serviceId:..., spStatus:...".
            var cid          = cardStatus.Cid;
            var position     = CardPositionText(cardStatus.CardPosition);
            var status       = CardStatusText(cardStatus.CardStatus);
            var task         = CardTaskText(cardStatus.Task);
            var reissue      = cardStatus.ReissuePossibility;
            var serviceId    = cardStatus.ServiceId;
            var spStatus     = CardSpStatusText(cardStatus.SpStatus);

            return $"cid:{cid}, "                +
                   $"position:{position}, "      +
                   $"status:{status}, "          +
                   $"task:{task}, "              +
                   $"reissuePossibility:{reissue}, "  +
                   $"serviceId:{serviceId}, "    +
                   $"spStatus:{spStatus}";
        }

        /// <summary>
        ///     CardStatusListログ
        /// </summary>
        /// <returns>文字列</returns>
        private void OutputCardStatusListLog(List<ICardInfoWithSpStatus> cardStatusList)
        {
            // The lambda captures index and increments it for each entry, so lines are numbered
            // #1, #2, #3 in list order; a null list logs nothing.
            var index = 1;
            cardStatusList?.ForEach(cardStatus => { OutputLog($"\t#{index++} - ({CardStatusToString(cardStatus)})"); });
        }

        /// <summary>
        ///     LocalPartialCardInfoを文字列に変換
        /// </summary>
        /// <returns>文字列</returns>
        private static string LocalPartialCardInfoToString(ILocalPartialCardInfo cardInfo)
        {
            // Takes the raw CardPosition with no text conversion, unlike CardStatusToString.
            var position  = cardInfo.CardPosition;
            var cid       = cardInfo.Cid;
            var idm       = cardInfo.IDm;
            var serviceId = cardInfo.ServiceId;

            return $"cid:{cid}, "          +
                   $"idm:{idm}, "          +
                   $"position:{position}, " +
                   $"serviceId:{serviceId}";
        }

        /// <summary>
        ///     LocalPartialCardInfoListログ
        /// </summary>
        /// <returns>文字列</returns>
        private void OutputLocalPartialCardInfoListLog(List<ILocalPartialCardInfo> cardInfoList)
        {
            // Numbers the entries from #1 in the same way as OutputCardStatusListLog; a null list
            // produces no output.
            var index = 1;
            cardInfoList?.ForEach(cardInfo =>
                                  {
                                      OutputLog($"\t#{index++} - ({LocalPartialCardInfoToString(cardInfo)})");
                                  });
        }

        /// <summary>
        ///     Logの出力
        /// </summary>
        /// <returns>なし</returns>
        private void OutputLog(string message)
        {
            // Loggerに出力を依頼
            if (MfiLogger != null) MfiLogger.MFIDebug(TAG, message);
        }

        /// <summary>
        ///     FelicaExceptionを変換
        /// </summary>
        /// <returns>発生させるException</returns>
        private Exception WrapMfiFelicaException(Exception ex, string errorMethodNum)
        {
            // Exceptions that are not FelicaException or MfiException fall through and are
            // returned as given.
            var retException = ex;

            // Exceptions already in view form are returned unchanged, so passing one through again
            // does not wrap it twice.
            if (ex is MfiViewInfoException || ex is MfiViewGoMainException || ex is MfiViewGoStoreException)
            {
                return ex;
            }

            // FelicaExceptionの場合、MfiFelicaExceptionに変換する
            if (ex is FelicaException felicaException) retException = new MfiFelicaException(felicaException.ID, felicaException.Type, felicaException.Message);

            // MfiExceptionの場合、対応するメッセージをセットする
            if (retException is MfiException mfiException)
            {
                // ErrorMethodNum is set before the exception is handed to getMessage, so the
                // lookup receives it filled in.
                mfiException.ErrorMethodNum = errorMethodNum;
                var message = FelicaDisplayMessageUtil.getInstance().getMessage(mfiException);
                // With no display message, the original exception is replaced by an
                // ArgumentException and none of the view mappings below apply.
                if (string.IsNullOrEmpty(message)) return new ArgumentException("message not found");
                if (retException is MfiActivateFelicaException activateException)
                {
                    // For an activation failure, only Code 100 leads to the store page for
                    // STORE_URL_OSAIFU; other codes fall through to the info exception.
                    if (activateException.Code == 100)
                    {
                        OutputLog($"WrapMfiFelicaException - MfiViewGoStoreException - message:{message}");
                        return new MfiViewGoStoreException(message, STORE_URL_OSAIFU, activateException, errorMethodNum);
                    }
                }
                else if (retException is MfiFelicaException felicaExceptionType)
                {
                    // The Type value chooses the view. 157 goes to the main screen, 151 goes to
                    // the store for STORE_URL_OSAIFU, and 60 goes to the store for
                    // STORE_URL_FELICACLIENT.
                    if (felicaExceptionType.Type == 157)
                    {
                        OutputLog($"WrapMfiFelicaException - MfiViewGoMainException - message:{message}");
                        return new MfiViewGoMainException(message, felicaExceptionType, errorMethodNum);
                    }

                    if (felicaExceptionType.Type == 151)
                    {
                        OutputLog($"WrapMfiFelicaException - MfiViewGoStoreException - message:{message}");
                        return new MfiViewGoStoreException(message, STORE_URL_OSAIFU, felicaExceptionType, errorMethodNum);
                    }

                    // Worked case: a FelicaException with Type 60 first becomes an
                    // MfiFelicaException with Type 60 and gets a message, then arrives here and is
                    // returned as a go-to-store exception for STORE_URL_FELICACLIENT.
                    if (felicaExceptionType.Type == 60)
                    {
                        OutputLog($"WrapMfiFelicaException - MfiViewGoStoreException - message:{message}");
                        return new MfiViewGoStoreException(message, STORE_URL_FELICACLIENT, felicaExceptionType, errorMethodNum);
                    }
                }

                OutputLog($"WrapMfiFelicaException - MfiException - message:{message}");
                // Fallback for any MfiException with a message that matched no case above; it
                // shows the message as information and keeps the original as the inner exception.
                return new MfiViewInfoException(message, mfiException, errorMethodNum);
            }

            // Reached only when the exception is neither a FelicaException nor an MfiException, so
            // it is returned unchanged.
            return retException;
        }
    }
}
