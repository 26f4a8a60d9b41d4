/*
 * Classifies the banners returned with the Suica card info for display. BannerInfo pairs one
 * server banner with a button type and derives from them a background colour and a priority group.
 * BannerExtensions holds fixed arrays of notice contents per group, uses them to cut a banner list
 * down when higher-priority notices are present, and supplies default titles for banners that
 * arrive without one. The switch in GetBannerGroup and the group arrays list the same notice
 * contents for Group0 through Group3.
 */
using Suica.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;

namespace Suica.ViewModel
{
    /// <summary>
    /// Read-only wrapper of a banner and its button type; both methods below read only these two
    /// properties and change nothing.
    /// </summary>
    public class BannerInfo
    {
        /// <summary>
        /// 表示タイプ
        /// </summary>
        public enum BannerDisplayType
        {
            /// <summary>
            /// 通常背景色
            /// </summary>
            NormalBannerColor,

            /// <summary>
            /// 重要背景色
            /// </summary>
            ImportantBannerColor,

        }

        /// <summary>
        /// グループ
        /// </summary>
        public enum BannerGroup
        {
            /// <summary>
            /// 重要度最高
            /// </summary>
            Group0,

            /// <summary>
            /// SF返金のご案内
            /// </summary>
            Group1,

            /// <summary>
            /// 未完了の処理・未受取のSF
            /// </summary>
            Group2,

            /// <summary>
            /// ロック解除のご案内
            /// </summary>
            Group3,

            /// <summary>
            /// 重要度低い
            /// </summary>
            Group4,
        }

        /// <summary>
        /// May be null; both methods use null-conditional access and fall back to the normal colour
        /// and the lowest group.
        /// </summary>
        public MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.Banner Banner { get; }
        public BannerButtonType BannerButtonType { get; }

        public BannerInfo(MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.Banner banner, BannerButtonType buttonType)
        {
            Banner = banner;
            BannerButtonType = buttonType;
        }
        /// <summary>
        /// The expand and collapse buttons always get the important colour; any other entry gets it
        /// only when its notice contents is one of the eighteen values listed, 0 through 17. For
        /// example, a banner with useDateRenew and another button type is important, while a null
        /// banner with ShowAllBannerButton is still important because the button test comes first.
        /// </summary>
        public BannerDisplayType GetBannerDisplayType()
        {
            if (BannerButtonType == BannerButtonType.ShowAllBannerButton || BannerButtonType == BannerButtonType.ShowLessBannerButton)
            {
                return BannerDisplayType.ImportantBannerColor;
            }
            else if (Banner?.NoticeContents!=null &&
                (
                    Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.personalNotice    //0：お客さまへのお知らせ
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.unfinished    //1：未完了の処理
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.sfDownload    //2：SF受取待ち
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.useDateRenew    //3：ロック解除
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.passRefundReservation    //4：定期券払戻予約完了）
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.greenRefundReservation   //5：Suicaグリーン券払戻予約完了
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.eventRefundReservation   //6：おトクなきっぷ払戻予約完了
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.sfRepayment    //7：SF返金
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.quitFeeSetting    //8：無手数料払いもどし設定完了
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.passReservation    //9：定期券予約完了
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.studentPassReservation    //10：通学定期券予約完了
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.passReissue   //11：定期券再交付
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.subMailAddressRegist   //12：サブメールアドレスの登録
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.mailAddressConfirm   //13：登録メールアドレスの確認
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.sfSettlement   //14：ネット決済
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.suicaPocket    //15：Suicaポケット
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.greenPresent   //16：グリーン券プレゼント
                    || Banner.NoticeContents == MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.pointExchange   //17：ポイント交換グリーン券
                ))
            {
                return BannerDisplayType.ImportantBannerColor;
            }
            // Reached for a null banner, a null notice contents, or a value not in the list above.
            return BannerDisplayType.NormalBannerColor;
        }

        /// <summary>
        /// Maps the notice contents to a priority group, Group0 highest. For example, sfDownload
        /// gives Group2 and useDateRenew gives Group3.
        /// </summary>
        public BannerGroup GetBannerGroup()
        {
            // NoticeContents is nullable here, so a missing value skips the switch and lands in
            // the low group below.
            if (Banner?.NoticeContents != null)
            {
                switch (Banner.NoticeContents)
                {
                    case 
                        MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.personalNotice://0：お客さまへのお知らせがあります
                        return BannerGroup.Group0;
                    // sfRepayment goes to Group1; it also stands in ContentsGroup4, which no filter
                    // reads.
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.sfRepayment://7：SF返金のご案内
                        return BannerGroup.Group1;
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.unfinished://1：定期券取引未完了
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.sfDownload://2：SF受取待ち
                        return BannerGroup.Group2;
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.useDateRenew://3：ユーザーのロック解除が必要
                        return BannerGroup.Group3;
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.passRefundReservation://4：定期券払戻予約完了
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.greenRefundReservation://5：Suicaグリーン券払戻予約完了
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.eventRefundReservation://6：おトクなきっぷ払戻予約完了
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.quitFeeSetting://8：無手数料払いもどし設定完了
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.passReservation://9：定期券予約完了
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.studentPassReservation://10：通学定期券予約完了
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.passReissue://11：定期券再交付
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.subMailAddressRegist://12：サブメールアドレスの登録
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.mailAddressConfirm://13：登録メールアドレスの確認
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.sfSettlement://14：ネット決済
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.suicaPocket://15：Suicaポケット
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.greenPresent://16：グリーン券プレゼント
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.pointExchange://17：ポイント交換グリーン券
                        return BannerGroup.Group4;
                }
            }
            // A null notice contents or a value with no case is treated like the low-importance
            // notices.
            return BannerGroup.Group4;
        }
    }

    /// <summary>
    /// List filtering and default titles for server banners, driven by the group arrays below.
    /// </summary>
    public static class BannerExtensions
    {
        /// <summary>
        /// The arrays split notice contents by priority; LimitBannerDisplayByGroup reads only the
        /// first four.
        /// </summary>
        static readonly MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents[] ContentsGroup0
           = {
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.personalNotice, //0
           };

        static readonly MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents[] ContentsGroup1
            = {
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.sfRepayment, //7
            };

        /// <summary>
        /// Unfinished processing and pending SF receipt; the presence of either one suppresses
        /// unlock and low-priority banners.
        /// </summary>
        static readonly MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents[] ContentsGroup2
             = {
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.unfinished, //1
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.sfDownload, //2
             };

        /// <summary>
        /// The unlock notice, which suppresses low-priority banners when no Group2 banner is
        /// present.
        /// </summary>
        static readonly MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents[] ContentsGroup3
            = {
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.useDateRenew, //3
            };
        static readonly MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents[] ContentsGroup4
            = {
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.passRefundReservation, //4
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.greenRefundReservation, //5
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.eventRefundReservation, //6
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.sfRepayment, //7
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.quitFeeSetting, //8
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.passReservation, //9
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.studentPassReservation, //10
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.passReissue, //11
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.subMailAddressRegist, //12
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.mailAddressConfirm, //13
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.sfSettlement, //14
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.suicaPocket, //15
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.greenPresent, //16
                MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.pointExchange, //17
            };
        /// <summary>
        /// Suica情報参照で取得したバナー情報のグループ制限
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        internal static IEnumerable<MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.Banner> LimitBannerDisplayByGroup(this IEnumerable<MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.Banner> source)
        {
            // 個々人向けのお知らせダイアログ表示
            if (source.Any(b => ContentsGroup2.Any(notice => notice == b.NoticeContents)))
            {
                // When any Group2 banner is present, only Group0 to Group2 banners are kept and
                // the original order is preserved. For example, [personalNotice, sfDownload,
                // useDateRenew, passReissue] becomes [personalNotice, sfDownload]. Banners whose
                // NoticeContents is null never match and are dropped. The result is a lazy Where,
                // so the source is enumerated again each time it is read.
                return source.Where(b =>
                ContentsGroup0.Concat(ContentsGroup1).Concat(ContentsGroup2).Any(n => n == b.NoticeContents));
            }
            // ロック解除リクエストバナー表示
            if (source.Any(b => ContentsGroup3.Any(notice => notice == b.NoticeContents)))
            {
                // Only reached when no Group2 banner exists, so in effect Group0, Group1 and
                // Group3 survive. For example, [useDateRenew, suicaPocket, sfRepayment] becomes
                // [useDateRenew, sfRepayment].
                return source.Where(b =>
                ContentsGroup0.Concat(ContentsGroup1).Concat(ContentsGroup2).Concat(ContentsGroup3).Any(n => n == b.NoticeContents));
            }
            // With neither Group2 nor Group3 present, the list is returned unfiltered, including
            // banners without notice contents.
            return source;
        }

        /// <summary>
        /// お知らせ区分に対応する標準バナータイトルを取得する。
        /// </summary>
        public static string GetDefaultBannerTitle(this MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents? contents)
        {
            // A null argument skips the switch and ends in the exception below.
            if (contents != null)
            {
                switch (contents)
                {
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.personalNotice:
                        return "お客さまへの大切なお知らせがあります";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.unfinished:
                        return "未完了の処理を継続してください";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.sfDownload:
                        return "未受取のSF（電子マネー）があります";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.useDateRenew:
                        return "ロック解除のご案内";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.passRefundReservation:
                        return "定期券払戻予約完了のご案内";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.greenRefundReservation:
                        return "Suicaグリーン券払戻予約完了のご案内";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.eventRefundReservation:
                        return "おトクなきっぷ払戻予約完了のご案内";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.sfRepayment:
                        return "SF返金のご案内";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.quitFeeSetting:
                        return "無手数料払いもどし設定完了のご案内";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.passReservation:
                        return "定期券予約完了のご案内";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.studentPassReservation:
                        return "通学定期券予約完了のご案内";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.passReissue:
                        return "定期券再交付のご案内";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.subMailAddressRegist:
                        return "サブメールアドレスの登録をお願いします";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.mailAddressConfirm:
                        return "登録メールアドレスの確認をお願いします";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.sfSettlement:
                        // The four count titles keep an unfilled {0} composite-format placeholder;
                        // this method returns them as they are.
                        return "ネット決済が{0}件あります";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.suicaPocket:
                        return "Suicaポケットが{0}件あります";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.greenPresent:
                        return "グリーン券プレゼントが{0}件あります";
                    case MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.eNoticeContents.pointExchange:
                        return "ポイント交換グリーン券が{0}件あります";
                }

            }
            // Thrown both for null and for any value without a case, so callers must only pass the
            // eighteen listed contents.
            throw new ArgumentException("invalid param :" + contents.ToString());
        }

        /// <summary>
        /// お知らせ区分に対応する標準バナータイトルをセットする。
        /// </summary>
        public static void SetBannerDefaultTitle(this MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.Banner banner)
        {
            // A title supplied by the server is kept; only a null or empty one is replaced. A
            // banner whose NoticeContents is null and whose title is empty makes
            // GetDefaultBannerTitle throw ArgumentException, and a null banner fails on the
            // property access.
            if (string.IsNullOrEmpty(banner.BannerTitle))
            {
                // Writes into the response banner object itself, so every holder of that banner
                // sees the new title.
                banner.BannerTitle = banner.NoticeContents.GetDefaultBannerTitle();
            }
        }
    }
}
