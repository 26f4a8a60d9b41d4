using System.Text;
using Suica.Model.Entities.RealmObjects;

namespace Suica.Model.Utils
{
    /// <summary>
    /// Width and kana conversions for names typed by the member: half-width to full-width for the
    /// server and station search, full-width kana to half-width kana for card-face names.
    /// </summary>
    public class JapaneseCharacterConverter : IJapaneseCharacterConverter
    {
        private const char HalfWidthVoicedMark = '\uFF9E';
        private const char HalfWidthSemiVoicedMark = '\uFF9F';

        /// <summary>Full-width katakana (voiced ones too) to their half-width spelling.</summary>
        private static readonly Dictionary<char, string> HalfWidthKana = BuildHalfWidthKana();

        private static Dictionary<char, string> BuildHalfWidthKana()
        {
            var map = new Dictionary<char, string>();
            for (char half = '\uFF61'; half <= '\uFF9F'; half++)
            {
                Add(half.ToString());
                Add(half.ToString() + HalfWidthVoicedMark);
                Add(half.ToString() + HalfWidthSemiVoicedMark);
            }
            return map;

            void Add(string halfWidth)
            {
                var full = halfWidth.Normalize(NormalizationForm.FormKC);
                if (full.Length == 1 && !map.ContainsKey(full[0]))
                {
                    map[full[0]] = halfWidth;
                }
            }
        }

        /// <summary>Puts a station's search reading in the form searches compare: full-width katakana.</summary>
        public void Normalize(ref SearchStationInfo searchStationInfo)
        {
            if (searchStationInfo?.KensakuKana == null) return;
            var katakana = new string(searchStationInfo.KensakuKana.Select(c => c >= '\u3041' && c <= '\u3096' ? (char)(c + 0x60) : c).ToArray());
            searchStationInfo.KensakuKana = ToFullWidth(katakana);
        }

        /// <summary>ASCII, spaces and half-width katakana to full width.</summary>
        public string ToFullWidth(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            var builder = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c >= '\uFF61' && c <= '\uFF9F')
                {
                    // A half-width kana and a following voiced mark make one full-width letter.
                    var kana = (i + 1 < s.Length && (s[i + 1] == HalfWidthVoicedMark || s[i + 1] == HalfWidthSemiVoicedMark))
                        ? s.Substring(i++, 2)
                        : c.ToString();
                    builder.Append(kana.Normalize(NormalizationForm.FormKC));
                }
                else if (c >= '!' && c <= '~')
                {
                    builder.Append((char)(c + 0xFEE0));
                }
                else if (c == ' ')
                {
                    builder.Append('\u3000');
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }

        /// <summary>Hiragana and full-width katakana to half-width katakana; other letters stay.</summary>
        public string FullWidthKanaToHalfWidthKana(string fullKana)
        {
            if (string.IsNullOrEmpty(fullKana)) return fullKana;
            var builder = new StringBuilder(fullKana.Length);
            foreach (var c in fullKana)
            {
                // Hiragana sits 0x60 below its katakana.
                var katakana = c >= '\u3041' && c <= '\u3096' ? (char)(c + 0x60) : c;
                builder.Append(HalfWidthKana.TryGetValue(katakana, out var half) ? half : c.ToString());
            }
            return builder.ToString();
        }

        /// <summary>True when every letter is hiragana or katakana (full or half width).</summary>
        public bool IsHiraganaOrKatakana(string str)
        {
            return !string.IsNullOrEmpty(str) && str.All(c =>
                (c >= '\u3041' && c <= '\u309F') || (c >= '\u30A0' && c <= '\u30FF') || (c >= '\uFF65' && c <= '\uFF9F'));
        }
    }
}
