/*
 * Carries one Suica card's display data: name, balance, identifiers, ticket faces, status codes
 * and linked credit card details. Values are fixed at construction, except the charged balance,
 * which can be updated in place. Equality rests on Cid and IDm alone.
 */
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.Constants;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Suica.Model.BusinessEntity.Tickets
{
    public class SuicaCardFaceInfo : IEquatable<SuicaCardFaceInfo>
    {
        /// <summary>
        /// カード表示名
        /// </summary>
        public string CardName { get; }

        /// <summary>
        /// チャージ残額
        /// </summary>
        public int ChargedBalance { get; set; }

        /// <summary>
        /// IDm（物理的なカードID情報）
        /// </summary>
        public string IDm { get; }

        /// <summary>
        /// Cid（中央サーバから与えられる固有値）
        /// </summary>
        public string Cid { get; }

        /// <summary>
        /// 票面情報リスト
        /// </summary>
        public IList<TicketFace> Tickets { get; }

        /// <summary>
        /// 未完了回復状態
        /// </summary>
        public GetSuicaCardInfoResponse.eUnfinishedState Unfinished { get; }

        /// <summary>
        /// Suicaネットワーク状態
        /// </summary>
        public GetSuicaCardInfoResponse.eCardCondition CardCondition { get; }

        /// <summary>
        /// クレジットカードの種類(null：無し、企業カード：1、フレンド：2)
        /// </summary>
        public eCreditCardType? CreditCardType { get; }

        /// <summary>
        /// 状態
        /// </summary>
        public int CardStatus { get; }

        /// <summary>
        /// ネガ状態かどうか
        /// </summary>
        public bool IsNegaState { get; }

        /// <summary>
        /// マスキングされたクレジットカード番号(SUICAカードとの紐づけがある場合のみ値が格納)
        /// </summary>
        public string MaskedCreditCardNumber { get; }

        /// <summary>
        /// 本人かどうか
        /// </summary>
        public bool IsMainCard { get; }

        /// <summary>
        /// 表示キャンペーンコード(値がない場合はデフォルト値:NORMAL)
        /// </summary>
        public string DisplayCampaignCode { get; }

        /// <summary>
        /// Optional parameters default to no masked card number, not the main card, and the
        /// campaign code NORMAL.
        /// </summary>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        // 上のアトリビュートを付けないと、以下の条件で ReSharper warning が発生する。
        //  1. デフォルト引数を利用している
        //  2. デフォルト引数でプロパティを参照している
        public SuicaCardFaceInfo(
            string cardName,
            int chargedBalance,
            string idm,
            string cid,
            IList<TicketFace> tickets,
            GetSuicaCardInfoResponse.eUnfinishedState unfinished,
            GetSuicaCardInfoResponse.eCardCondition cardCondition,
            eCreditCardType? creditCardType,
            int cardStatus,
            bool isNegaState,
            string maskedCardNumber = null,
            bool isMainCard = false,
            string displayCampaignCode = "NORMAL")
        {
            CardName = cardName;
            // ChargedBalance is the only property with a setter; every other value stays as
            // constructed.
            ChargedBalance = chargedBalance;
            IDm = idm;
            Cid = cid;
            // The list reference is kept as passed, so later changes made to that list show
            // through Tickets.
            Tickets = tickets;
            Unfinished = unfinished;
            CardCondition = cardCondition;
            CreditCardType = creditCardType;
            CardStatus = cardStatus;
            IsNegaState = isNegaState;
            MaskedCreditCardNumber = maskedCardNumber;
            IsMainCard = isMainCard;
            DisplayCampaignCode = displayCampaignCode;
        }

        /// <summary>
        /// Two instances for the same card compare equal even when their balance, tickets or status
        /// differ.
        /// </summary>
        public bool Equals(SuicaCardFaceInfo other)
        {
            // A null other is never equal. String == compares by value and treats two nulls as
            // equal, so two cards that both lack Cid and IDm also compare equal.
            return other != null && Cid == other.Cid && IDm == other.IDm;
        }
    }
}
