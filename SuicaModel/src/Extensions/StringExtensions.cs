/*
 * Provides string helpers for cutting text into fixed-size pieces and for swapping a set of
 * characters for alternative forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Suica.Model.Extensions
{
    public static class StringExtensions
    {
        public static String[] Split(this String text, Int32 count)
        {
            List<String> result = new List<String>();
            // The loop runs ceiling(length / count) times. For example, "abcdefg" with count 3
            // gives 3 iterations and "abc", "def", "g". Empty text yields an empty array.
            for (int i = 0; i < (Int32)Math.Ceiling(Convert.ToDouble(text.Length) / count); i++)
            {
                Int32 start = count * i;
                if (text.Length <= start) break;

                result.Add(text.Length < start + count ? text.Substring(start) : text.Substring(start, count));
            }

            return result.ToArray();
        }

        public static String ReplaceUnmappingChar(this String value)
        {
            var convertList = new[]
            {
                new ReplacePair<Char,Char>('〜', '～'),
                new ReplacePair<Char,Char>('−', '－'),
                new ReplacePair<Char,Char>('¢', '￠'),
                new ReplacePair<Char,Char>('£', '￡'),
                new ReplacePair<Char,Char>('¬', '￢'),
                new ReplacePair<Char,Char>('—', '―'),
                new ReplacePair<Char,Char>('‖', '∥')
            }.ToList();
            // Pairs are applied in list order, each replacing all occurrences of its Old character
            // with its New one across the whole string.
            convertList.ForEach(pair =>
            {
                value = value.Replace(pair.Old, pair.New);
            });
            return value;
        }
    }
}
