using System;
using MobileSuicaNGAPI.Constants;

namespace MobileSuicaNGAPI.Extensions
{
    /// <summary>
	/// 払戻種別の拡張クラス
	/// </summary>
	public static class RefundTypeExtensions
	{
        /// <summary>
        /// 名前を取得
        /// </summary>
        /// <param name="refundType">払戻種別</param>
        /// <returns>名前</returns>
        public static string GetName(this eRefundType refundType)
        {
            // Null for values not defined in the enum.
            return Enum.GetName(typeof(eRefundType), refundType);
        }
	}
}
