/*
 * Gives the provider its card operations: GetLastUseInfo selects the card by CID, reads record 0
 * of two cyclic services, parses them as SFLogInfo and TicketGateLogInfo, and returns whichever is
 * dated later. IssueCard and GetCardInfoListWithSpStatus pass through to MfiUtil; the list is
 * logged before being returned. CardAccess looks the card up by CID in the cached card list and
 * runs its Access inside OnlineOperation.
 */
using MFCCommonLibrary.Exceptions;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace MFCBindingLibrary.Services
{
    /// <summary>
    /// Felica操作サービスクラス
    /// </summary>
    public partial class FelicaProvider : IFelicaProvider
    {
        /// <summary>
        /// 指定したCIDのカードに対する最終利用情報を取得する
        /// </summary>
        /// <param name="cid">CID</param>
        /// <returns>最終利用情報</returns>
        public async Task<LastUseInfo> GetLastUseInfo(string cid)
        {
            // Stays Empty when neither record has a usable date.
            var lastUseInfo = new LastUseInfo(eLastUseKind.Empty); ;

            // カードへのアクセス
            await SelectCard(cid);

            // 交通機関利用情報付加情報の読み取り・解析
            SFLogInfo sfLogInfo;
            // Both reads come after SelectCard has completed, and only record 0 of each service is
            // parsed.
            var buff = await MfiUtil.ReadCyclicData(SERVICE_CODE_C_090F, 0);
            sfLogInfo = SFLogInfo.Parse(buff);

            // 入出場記録の読み取り・解析
            TicketGateLogInfo tkLogInfo;
            buff = await MfiUtil.ReadCyclicData(SERVICE_CODE_C_108F, 0);
            tkLogInfo = TicketGateLogInfo.Parse(buff);

            // A null date becomes DateTime.MinValue, so it loses every comparison and also marks
            // that record as having no date.
            var sfDateTime = (sfLogInfo.ProcessDate ?? DateTime.MinValue);
            var tkDateTime = (tkLogInfo.DateTime ?? DateTime.MinValue);

            //　どちらの日付が新しいか：入出場記録の方が新しい＋入出場記録の日付がnullでない
            if (DateTime.Compare(tkDateTime.Date, sfDateTime.Date) >= 0)
            {
                // Only the calendar dates are compared, so ties go to the gate record: a gate
                // entry at 08:00 and an SF entry at 18:00 on the same day pick the gate record.
                // When both dates are null, the dates are equal, this check fails and the result
                // stays Empty.
                if (tkDateTime.CompareTo(DateTime.MinValue) != 0)
                {
                    lastUseInfo = new LastUseInfo(tkLogInfo);
                }
            } else if (sfDateTime.CompareTo(DateTime.MinValue) != 0)
            {
                // Reached only when the SF record's date is a later day than the gate record's
                // date.
                lastUseInfo = new LastUseInfo(sfLogInfo);
            }

            OutputLog("GetLastUseInfo - succeeded." +
                $" (Kind:{lastUseInfo.Kind}, DateTime:{lastUseInfo.Datetime}," +
                $" IsEnter:{lastUseInfo.IsEnter}, IsBulletTrain:{lastUseInfo.IsBulletTrain})");

            return lastUseInfo;
        }


        /// <summary>
        /// 指定連結データ、ワンタイムパスでカードを発行する。
        /// </summary>
        /// <param name="linkageData">連結データ</param>
        /// <param name="otp">ワンタイムパス</param>
        /// <returns>発行したカード</returns>
        public async Task<ICard> IssueCard(string linkageData, string otp)
        {
            return await MfiUtil.IssueCard(linkageData, otp);
        }

        /// <summary>
        /// カード基本情報リスト取得
        /// </summary>
        public async Task<List<ICardInfoWithSpStatus>> GetCardInfoListWithSpStatus(string serviceId)
        {
            var resultList = await MfiUtil.GetCardInfoListWithSpStatus(serviceId);
            // 情報をLOGして返却
            OutputCardStatusListLog(resultList);
            return resultList;
        }

        /// <summary>
        /// カードアクセスを行う。
        /// </summary>
        /// <param name="cid">操作対象カードのCID</param>
        /// <param name="linkageData">連結データ</param>
        /// <returns></returns>
        public IObservable<Unit> CardAccess(string cid, string linkageData) => OnlineOperation(Observable.FromAsync(async () =>
        {
            // カード操作最新化のために、オフラインで再取得
            var cardList = await GetCardListCacheAsync(true);
            // Cid is matched with string.Compare, which is case-sensitive and culture-sensitive.
            // When the card is missing from the list fetched with true, the list is fetched again
            // with false before the lookup gives up.
            var card = cardList.FirstOrDefault(c => string.Compare(c.CardInfo.Cid, cid) == 0);
            if (card == null)
            {
                cardList = await GetCardListCacheAsync(false);
                card = cardList.FirstOrDefault(c => string.Compare(c.CardInfo.Cid, cid) == 0);
            }

            if (card == null)
            {
                var resultLog = $"CardAccess - card not found. (cid:{cid})";
                OutputLog(resultLog);
                // The exception is thrown inside FromAsync, so subscribers see it as OnError.
                throw new MfiCardNotFoundException(cid, resultLog);
            }

            await card.Access(linkageData);
            // FromAsync runs this body only when the observable is subscribed.
            return Unit.Default;
        }), METHOD_MFI_CARDACCESS);

    }
}
