/*
 * Turns a nullable fare type into a Japanese label in full-width parentheses for weekday or
 * holiday rates; null or any other value gives an empty string.
 */
using MobileSuicaNGAPI.Constants;

namespace Suica
{
    public static class EnumToStringExtensions
    {
        //チャージ時
        public static string GetPriceTypeString(this eFareType? fareType) // 料金区分
        {
            switch (fareType)
            {
                case eFareType.Weekday:
                    return "（平日料金）";
                case eFareType.Holiday:
                    return "（ホリデー料金）";
                default:
                    return "";
            }
        }
    }
}
