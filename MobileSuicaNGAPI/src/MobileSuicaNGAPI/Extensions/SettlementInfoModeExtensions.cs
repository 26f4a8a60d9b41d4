using System;
using MobileSuicaNGAPI.Constants;

namespace MobileSuicaNGAPI.Extensions
{
	/// <summary>
	/// 支払情報モードの拡張クラス
	/// </summary>
	public static class SettlementInfoModeExtensions
	{
        /// <summary>
        /// 名称を取得
        /// </summary>
        /// <param name="mode">支払情報モード</param>
        /// <returns>名称</returns>
        public static string GetName(this eSettlementInfoMode mode)
        {
            // Returns null for a value that is not a defined member, such as a cast integer.
            return Enum.GetName(typeof(eSettlementInfoMode), mode);
        }
	}
}
