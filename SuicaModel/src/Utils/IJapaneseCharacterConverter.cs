/*
 * Converts Japanese text between forms: full width, half-width kana, a hiragana-or-katakana check,
 * and normalization of a SearchStationInfo.
 */
using Suica.Model.Entities.RealmObjects;

namespace Suica.Model.Utils
{
    public interface IJapaneseCharacterConverter
    {
        /// <summary>
        /// The ref parameter lets the implementation replace the caller's SearchStationInfo
        /// reference as well as change its fields.
        /// </summary>
        void Normalize(ref SearchStationInfo searchStationInfo);
        string ToFullWidth(string s);
        string FullWidthKanaToHalfWidthKana(string fullKana);
        bool IsHiraganaOrKatakana(string str);
    }
}
