using System;
using MobileSuicaNGAPI.API.NASRRI;

namespace MobileSuicaNGAPI.Extensions
{
	/// <summary>
	/// 返金先種類の拡張クラス
	/// </summary>
	public static class RepaymentTypeExtensions
	{
        /// <summary>
        /// 名前を取得
        /// </summary>
        /// <param name="mode">返金先種類</param>
        /// <returns>名前</returns>
        public static string GetName(this RequestRepayRegistRequest.eRepaymentType mode)
        {
            // Null for values not defined in the enum.
            return Enum.GetName(typeof(RequestRepayRegistRequest.eRepaymentType), mode);
        }
	}
}
