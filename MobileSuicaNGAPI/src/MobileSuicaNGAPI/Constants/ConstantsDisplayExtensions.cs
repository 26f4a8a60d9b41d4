namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// 定数の表示名の拡張クラス
    /// </summary>
    public static class ConstantsDisplayExtensions
    {
        /// <summary>
        /// 払戻先の表示名を取得
        /// </summary>
        /// <param name="refundName">払戻先名称</param>
        /// <returns>表示名 (null は空文字)</returns>
        public static string GetRefundDisplayName(this eRefundName? refundName)
        {
            switch (refundName)
            {
                case eRefundName.CreditCard:
                    return "クレジットカード";
                // Null and any other value, including undefined numbers, give an empty string,
                // never null.
                default:
                    return "";
            }
        }

        /// <summary>
        /// 払戻先の表示名を取得
        /// </summary>
        /// <param name="refundName">払戻先名称</param>
        /// <returns>表示名</returns>
        public static string GetRefundDisplayName(this eRefundName refundName)
        {
            // The cast sends the call to the nullable overload so both share one switch; without
            // it the call would bind to this method and recurse forever.
            return ((eRefundName?)refundName).GetRefundDisplayName();
        }

        /// <summary>
        /// クレジットカード種別の略称を取得
        /// </summary>
        /// <param name="cardType">クレジットカード種別</param>
        /// <returns>略称 (null・不明は空文字)</returns>
        public static string GetShortName(this eCreditCardType? cardType)
        {
            switch (cardType)
            {
                case eCreditCardType.VISA:
                    return "VISA";
                case eCreditCardType.MASTER:
                    return "Mastercard";
                case eCreditCardType.JCB:
                    return "JCB";
                // Several labels differ from member names, so ToString() cannot replace this
                // switch.
                case eCreditCardType.AX:
                    return "AMEX";
                case eCreditCardType.DINERS:
                    return "Diners";
                case eCreditCardType.UC:
                    return "UC";
                case eCreditCardType.VIEW:
                    return "VIEW";
                case eCreditCardType.OTHER:
                    return "その他";
                default:
                    return "";
            }
        }
    }
}
