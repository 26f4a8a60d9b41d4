using System;

namespace MobileSuicaNGAPI.Extensions
{
	/// <summary>
	/// Parses by exact, case-sensitive member name; numeric strings are never accepted.
	/// </summary>
	public static class StringExtensions
	{
        /// <summary>
        /// 名前から列挙型へのパースを行う。
        /// </summary>
        /// <typeparam name="TEnum">列挙型</typeparam>
        /// <param name="name">名称</param>
        /// <returns>指定の名称の値を持つ列挙定数に変換した値</returns>
        public static TEnum? ParseEnum <TEnum>(this string name) where TEnum: struct
        {
            foreach(var value in Enum.GetValues(typeof(TEnum)))
            {
                // With aliased members sharing a value, GetName returns one name only, so the
                // other alias never matches.
                if(string.Compare(Enum.GetName(typeof(TEnum), value), name) == 0)
                {
                    return (TEnum)value;
                }
            }

            return null;
        }
	}
}
