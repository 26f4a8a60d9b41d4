using System;
using System.Collections.Generic;

namespace MobileSuicaNGAPI.Util
{
    /// <summary>
    /// テキストユーティリティ
    /// </summary>
    public static class TextUtil
    {
        /// <summary>
        /// URL Encode
        /// </summary>
        /// <param name="name">機種名</param>
        /// <returns>エスケープされた機種名</returns>
        /// <remarks>
        /// 英数字・！＃＄％＆’＊＋‐．＾＿｀｜～はそのまま
        /// 空白文字は"+"に変換
        /// 上記以外の文字は文字コード16進数のエスケープ文字列("%XX"形式)に変換
        /// </remarks>
        public static string EscapeModelName(string name)
        {
            var ret = "";
            // Builds by repeated string concatenation, so cost grows with the square of the
            // length; a null name throws.
            foreach(var c in name.ToCharArray())
            {
                ret += EscapeChar(c);
            }

            return ret;
        }

        /// <summary>
        /// 文字をエスケープに変換
        /// </summary>
        /// <param name="ch">文字</param>
        /// <returns>文字列</returns>
        static string EscapeChar(char ch)
        {
            var symbols = new List<char>() 
            { 
                '!', 
                '#', 
                '$', 
                '%',
                '&',
                '\'',
                '*', 
                '+', 
                '-', 
                '.',
                '^',
                '_',
                '`', 
                '|', 
                '~'
            };

            // 空白文字のとき
            if(char.IsWhiteSpace(ch))        
            {
                // Any Unicode whitespace, including tabs and newlines, becomes "+".
                return "+";
            }
            // 英大文字・小文字・数字・記号のとき
            else if(char.IsLetterOrDigit(ch) || symbols.Contains(ch))  
            {
                return ch.ToString();
            }
            // 上記以外のとき
            else
            {
                // Escapes the UTF-16 code unit, not UTF-8 bytes: "/" gives "%2F", but a character
                // above 0xFF gives four hex digits.
                return "%" + string.Format("{0:X2}", (int)ch);
            }
        }
    }
}
