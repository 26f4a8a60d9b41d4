/*
 * Static string checks and conversions for user input: katakana and alphabet checks, per-character
 * permitted-set tests, line-break and JavaScript escaping, hex and Base64 conversions, and a
 * restricted-character check. The permitted-set tests encode each UTF-16 code unit on its own into
 * Shift_JIS or code page 50222, turn the resulting two-byte code into a row and column, and test
 * that bit in maptable or maptableSJIS. Each table row holds three 32-bit words read from the most
 * significant bit. The check-only methods stop at the first rejected unit, while the replacing
 * HasJeisProhibitedString overload processes every unit and rebuilds the string with a substitute.
 * A private group of helpers packs a card-number string into 64 bits and computes a five-bit
 * polynomial remainder over it.
 */
using MobileSuicaNGAPI.Constants;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Suica.ViewModel.Utility
{
    /// <summary>
    /// 文字列チェッククラス
    /// </summary>
    public class StringUtil
    {
        /// <summary>
        /// IsKanaAlphaString uses this value to choose which Latin letters it accepts beside
        /// katakana. Upper allows only A–Z, Lower only a–z and Any both, each in halfwidth or
        /// fullwidth form.
        /// </summary>
        public enum WLCheckType
        {
            Upper = 0,						// 全角文字チェック(大文字)
            Lower = 1,						// 全角文字チェック(小文字)
            Any = 2,						// 全角文字チェック
        }
        // === 半角全角判定
        public enum WLMixStringType
        {
            Only = 0,						// 全半混在チェック(どちらでもいい)
            Both = 1,			// 全半混在チェック(半角のみ)
            Any = 2			// 全半混在チェック(全角のみ)
        }

        // === チェック結果
        public enum WLErrorType
        {
            /// <summary>
            /// The permitted-set checks return okCheck only when every code unit passed. They
            /// return noCheck for null or empty input instead of either verdict, so callers must
            /// handle three outcomes.
            /// </summary>
            okCheck = 0,					// 定義に沿った文字
            noCheck = -1,					// チェックしていない文字
            errCheck = 1					// 定義外の文字
        }

        #region <improve robustness of HasJeisProhibitedString>

        // === 置換用文字
        private const string WLChangeString = "＊";

        #endregion

        // === SJIS対応マップ情報
        // 端末が対応しているSHIFTJISの文字をビットで管理している
        public static uint[,] maptable = {
					 {2147483647U, 4294967295U, 4294967294U}, {2147352639U, 3225387023U, 4292886466U}, {65472U, 2147483616U, 2147483616U}, {2147483647U, 4294967295U, 4294963200U}, {2147483647U, 4294967295U, 4294966784U}, 
					 {2147483520U, 2147483520U, 0U}, {2147483647U, 3221258239U, 4294950912U}, {2147483647U, 2147483648U, 0U}, {0U, 0U, 0U}, {0U, 0U, 0U}, 
					 {0U, 0U, 0U}, {0U, 0U, 0U}, {0U, 0U, 0U}, {0U, 0U, 0U}, {0U, 0U, 0U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294963200U, 0U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2113929216U, 0U, 0U}, 
					 {0U, 0U, 0U}, {0U, 0U, 0U}, {0U, 0U, 0U}, {0U, 0U, 0U}, {0U, 0U, 0U}, 
					 {0U, 0U, 0U}, {0U, 0U, 0U}, {0U, 0U, 0U}, {0U, 0U, 0U}, {0U, 0U, 0U}
					};

        // === SJIS対応マップ情報
        // 端末が対応しているSHIFTJISの文字をビットで管理している
        public static uint[,] maptableSJIS = {
					 {2147483647U, 4294967295U, 4294967294U}, {2147352639U, 3225387023U, 4292886466U}, {65472U, 2147483616U, 2147483616U}, {2147483647U, 4294967295U, 4294963200U}, {2147483647U, 4294967295U, 4294966784U}, 
					 {2147483520U, 2147483520U, 0U}, {2147483647U, 3221258239U, 4294950912U}, {2147483647U, 2147483648U, 0U}, {0U, 0U, 0U}, {0U, 0U, 0U}, 
					 {0U, 0U, 0U}, {0U, 0U, 0U}, {2147483646U, 4294966785U, 4294967288U}, {0U, 0U, 0U}, {0U, 0U, 0U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294963200U, 0U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2113929216U, 0U, 0U}, 
					 {0U, 0U, 0U}, {0U, 0U, 0U}, {0U, 0U, 0U}, {0U, 0U, 0U}, {2147483647U, 4294967295U, 4294967294U}, 
					 {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294967294U}, {2147483647U, 4294967295U, 4294868990U}, {0U, 0U, 0U}, {0U, 0U, 0U}
					};


        // プライベートコンストラクタ
        private StringUtil() {}

        #region <半角カナ・半角アルファベット係数>
        /// ====================================================================
        /// <summary>
        /// 半角カナ且つ半角アルファベットであるかを判定する
        /// （照会ワード種別と文字コードのチェック）
        /// </summary>
        /// <param name="ckString">検索文字</param>
        /// <param name="CheckType">검색워드종별</param>
        /// <param name="okChar">OKとする文字補完</param>
        /// <returns>true: 半角カナ且つ半角アルファベットである、 false: 半角カナ且つ半角アルファベットでない</returns>
        /// ====================================================================
        public static bool IsKanaAlphaString(string ckString, WLCheckType CheckType, params char[] okChar)
        {
            // Null is handled before Trim, which would otherwise throw on it.
            if (ckString == null)
            {
                return false;
            }
            // Trimming makes whitespace-only input count as empty, which returns false. Inner
            // spaces are kept and then fail every pattern unless they are passed in okChar.
            ckString = ckString.Trim();
            if (ckString.CompareTo("") == 0)
            {
                return false;
            }
            //--- 一度、OK文字列を退避する
            for (int i = 0; i < okChar.Length; i++)
            {
                // Every occurrence of each okChar is deleted before matching, so those characters
                // are accepted anywhere in the string. For example, "ｱｲ-ｳ" with okChar '-' becomes
                // "ｱｲｳ" and then passes.
                ckString = ckString.Replace(okChar[i].ToString(), "");
            }
            // A string made only of okChar characters is accepted without a pattern check, unlike
            // empty input, which was rejected above.
            if (ckString.CompareTo("") == 0)
            {
                return true;
            }
            // Each pattern requires the whole remaining string to be katakana from U+30A0–U+30FF,
            // halfwidth katakana from U+FF65–U+FF9F, or the case-specific Latin letters, so digits
            // always fail. The switch has no default, so a CheckType outside the three defined
            // values returns true.
            switch (CheckType)
            {
                case WLCheckType.Lower: // 半角小文字チェック
                    if (!Regex.IsMatch(ckString, "^[゠-ヿ･-ﾟa-zａ-ｚ]+$"))
                    {
                        return false;
                    }
                    break;
                case WLCheckType.Upper: // 半角大文字チェック
                    if (!Regex.IsMatch(ckString, "^[゠-ヿ･-ﾟA-ZＡ-Ｚ]+$"))
                    {
                        return false;
                    }
                    break;
                case WLCheckType.Any:
                    if (!Regex.IsMatch(ckString, "^[゠-ヿ･-ﾟa-zａ-ｚA-ZＡ-Ｚ]+$"))
                    {
                        return false;
                    }
                    break;
            }
            return true;
        }
        #endregion </半角カナ・半角アルファベット係数>

        /// <summary>
        /// インナー
        /// </summary>
        /// <param name="cardno"></param>
        /// <returns></returns>
        private static UInt64 MakeUInt64(string cardno)
        {
            // 配列へ格納
            string[] strParts = SplitIntoParts(cardno);

            // ShiftValue appends fields from the most significant end, with widths
            // 16+4+4+4+4+7+4+5+16 = 64. The first field therefore ends in the top 16 bits and the
            // last in the bottom 16.
            UInt64 cardNoBin64 = new UInt64();
            UInt16 shiftV = 0;
            // The two-character prefix picks the 16-bit lead field: 0x103 for "JE", 0x105 for
            // "JW", and 0 for anything else, which is still shifted in.
            if (strParts[0] == "JE")
            {
                shiftV = 0x103;
            }
            else if (strParts[0] == "JW")
            {
                shiftV = 0x105;
            }

            cardNoBin64 = ShiftValue(cardNoBin64, shiftV, 16);
            // Parts 1 to 3 are single characters read as hex digits, each filling exactly 4 bits.
            // A non-hex character makes Convert.ToUInt16 throw FormatException.
            shiftV = Convert.ToUInt16(strParts[1], 16);
            cardNoBin64 = ShiftValue(cardNoBin64, shiftV, 4);
            shiftV = Convert.ToUInt16(strParts[2], 16);
            cardNoBin64 = ShiftValue(cardNoBin64, shiftV, 4);
            shiftV = Convert.ToUInt16(strParts[3], 16);
            cardNoBin64 = ShiftValue(cardNoBin64, shiftV, 4);
            // The position of part 4 is packed as zero, so the packed value does not depend on the
            // character that GetCheckDigit reads from the same string.
            shiftV = 0;
            cardNoBin64 = ShiftValue(cardNoBin64, shiftV, 4);

            // Parts 5 to 8 are parsed as decimal. UInt16.Parse throws OverflowException above
            // 65535, which the five-digit part 8 can exceed. A value wider than its field, such as
            // 20 in the 4-bit part 6, is ORed in unmasked and also sets bits of the previous
            // field.
            shiftV = UInt16.Parse(strParts[5]);
            cardNoBin64 = ShiftValue(cardNoBin64, shiftV, 7);
            shiftV = UInt16.Parse(strParts[6]);
            cardNoBin64 = ShiftValue(cardNoBin64, shiftV, 4);
            shiftV = UInt16.Parse(strParts[7]);
            cardNoBin64 = ShiftValue(cardNoBin64, shiftV, 5);
            shiftV = UInt16.Parse(strParts[8]);
            cardNoBin64 = ShiftValue(cardNoBin64, shiftV, 16);

            return cardNoBin64;
        }

        /// <summary>
        /// Cuts fixed positions 0–1, 2, 3, 4, 5, 6–7, 8–9, 10–11 and 12–16. The input therefore
        /// needs at least 17 characters or Substring throws ArgumentOutOfRangeException, and any
        /// characters after index 16 are ignored.
        /// </summary>
        private static string[] SplitIntoParts(String cardno)
        {
            return new string[]{
                    cardno.Substring(0, 2),
                    cardno.Substring(2, 1),
                    cardno.Substring(3, 1),
                    cardno.Substring(4, 1),
                    cardno.Substring(5, 1),
                    cardno.Substring(6, 2),
                    cardno.Substring(8, 2),
                    cardno.Substring(10, 2),
                    cardno.Substring(12, 5),
                };
        }

        /// <summary>
        /// Shifts the accumulator left by digits bits and ORs value into the freed low bits. Value
        /// is not masked to that width, and bits pushed past bit 63 are lost.
        /// </summary>
        private static UInt64 ShiftValue(UInt64 target, UInt16 value, int digits)
        {
            target = target << digits;
            return target | value;
        }

        /// <summary>
        /// Reads the single character at index 5 as a hex digit, so 'A' to 'F' give 10 to 15 and a
        /// non-hex character throws FormatException.
        /// </summary>
        private static byte GetCheckDigit(String cardno)
        {
            string[] strParts = SplitIntoParts(cardno);

            return Convert.ToByte(strParts[4], 16);
        }

        /// <summary>
        /// Bit-serial remainder of the 64-bit value by the five-bit polynomial 0x19. The register
        /// starts as the top five bits; for each later bit, it is XORed with 0x19 when bit 0x10 is
        /// set, then shifted left and the next bit is brought in.
        /// </summary>
        private static Byte Modulo2(UInt64 target)
        {
            byte polynomials = 0x19;

            int index = 5;
            Byte step = GetBitFromLeft(target, 1, 5);
            while (index < 65)
            {
                // XOR with 0x19 always clears bit 0x10; for example, 10000 becomes 01001. When the
                // bit was already clear, the register is below 0x10 anyway, so the following shift
                // keeps it within five bits.
                if ((step & 0x10) == 0x10)
                {
                    step = (byte)(step ^ polynomials);
                }
                // Writes one trace line to the console for each of the 60 steps (index 5 to 64),
                // showing the register in hex and binary.
                Console.WriteLine("the {0} time 余り is 0x{1:x},[{2,5}]", index, step, Convert.ToString(step, 2));
                index++;
                // The last pass skips the shift, because there is no 65th bit to bring in. The
                // result is the register after bit 64 has been reduced.
                if (index < 65)
                {
                    step = (byte)(step << 1);
                    step |= GetBitFromLeft(target, index);
                }

            }

            // The mask limits the result to 0–31.
            return (byte)(step & 0x1f);
        }

        private static Byte GetBitFromLeft(UInt64 target, int position)
        {
            return GetBitFromLeft(target, position, 1);
        }

        /// <summary>
        /// Positions count from 1 at the most significant bit, and the shift moves the requested
        /// bits to the bottom. Position 1 with length 5 shifts by 59 and keeps the top five bits;
        /// position 64 with length 1 shifts by 0. Only length 5 gets a five-bit mask, and any other
        /// length is masked to one bit.
        /// </summary>
        private static Byte GetBitFromLeft(UInt64 target, int position, int length)
        {
            Byte ret = (Byte)(target >> (64 - position - length + 1));
            if (length == 5)
            {
                ret &= 0x1f;
            }
            else
            {
                ret &= 0x01;
            }

            return ret;
        }

        /// ====================================================================
        /// <summary>
        /// jEIS禁止文字列を排除したかを判定する
        ///（文字チェック）
        /// </summary>
        /// <param name="ckString">検索文字</param>
        /// <returns>WLErrorType</returns>
        /// ====================================================================
        public static StringUtil.WLErrorType HasJeisProhibitedString(string ckString)
        {
            // Registers the code-page provider on each call so that GetEncoding("Shift-JIS") on
            // the next line can resolve on runtimes without built-in code pages.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

            // Encoding.Unicode is little-endian UTF-16, so each code unit is two bytes with the
            // low byte first. The loop below relies on that order when it reads byte index+1 as
            // the high byte.
            System.Text.Encoding utf16 = System.Text.Encoding.Unicode;
            System.Text.Encoding jisx0213 = System.Text.Encoding.GetEncoding("Shift-JIS");

            if (ckString == null)
            {
                return WLErrorType.noCheck;
            }

            // 円マークはここで弾く。
            ckString = ckString.Replace("¥", ""); 
            // Yen signs were removed just before this snapshot, so they are accepted silently and
            // never reach the checks. This copy keeps every other character in its original form
            // for the round-trip comparison below.
            byte[] byteArrutf16Bk = utf16.GetBytes(ckString);

            // The fullwidth cent, pound and not signs are swapped one for one with their Latin-1
            // forms. Both byte arrays therefore keep the same length, and an index addresses the
            // same character in each.
            ckString = ckString.Replace("￠", "¢");
            ckString = ckString.Replace("￡", "£");
            ckString = ckString.Replace("￢", "¬");
            byte[] byteArrutf16 = utf16.GetBytes(ckString);
            
            // Empty input, including a string that held only yen signs, gives noCheck rather than
            // okCheck.
            if (byteArrutf16.Length < 2)
            {
                return StringUtil.WLErrorType.noCheck;
            }

            // Steps one UTF-16 code unit (two bytes) at a time, so a character outside the BMP is
            // handled as two separate surrogate units.
            for (int index = 0; index < byteArrutf16.Length; index += 2)
            {
                // A zero high byte means a code unit below U+0100. Among those, backslash, caret,
                // grave accent, braces, vertical bar and tilde are rejected before any conversion.
                if ((byteArrutf16[index + 1] == 0))
                {
                    if (byteArrutf16[index] == 0x5C || // '\'
                        byteArrutf16[index] == 0x5E || // '^'
                        byteArrutf16[index] == 0x60 || // '`'
                        byteArrutf16[index] == 0x7B || // '{'
                        byteArrutf16[index] == 0x7C || // '|'
                        byteArrutf16[index] == 0x7D || // '}'
                        byteArrutf16[index] == 0x7E)   // '~'
                    {
                        return StringUtil.WLErrorType.errCheck;
                    }
                }

                int[] iMapss = new int[2];
                //--- まずはUTF16文字をShiftJisに変換する。
                try
                {
                    // Each unit is converted alone, in both its substituted and its original form.
                    byte[] byteArrutf16_ii = new byte[2] { byteArrutf16[index], byteArrutf16[index + 1] };
                    byte[] byteArrutf16Bk_ii = new byte[2] { byteArrutf16Bk[index], byteArrutf16Bk[index + 1] };
                    byte[] byteArrShiftJis = System.Text.Encoding.Convert(utf16, jisx0213, byteArrutf16_ii);
                    byte[] byteArrShiftJis_Decode = System.Text.Encoding.Convert(jisx0213, utf16, byteArrShiftJis);

                    // A unit is rejected only when its Shift_JIS round trip matches neither form.
                    // The signs substituted above therefore pass if either their fullwidth or
                    // their Latin-1 form survives the round trip.
                    if (!utf16.GetString(byteArrutf16_ii).Equals(utf16.GetString(byteArrShiftJis_Decode))
                        && !utf16.GetString(byteArrutf16Bk_ii).Equals(utf16.GetString(byteArrShiftJis_Decode)))
                    {
                        return StringUtil.WLErrorType.errCheck;
                    }

                    // ２バイト文字の場合
                    if (byteArrShiftJis.Length == 2)
                    {
                        // For a two-byte code, iMapss[1] takes the lead byte and iMapss[0] the
                        // trail byte.
                        iMapss[1] = byteArrShiftJis[0];
                        iMapss[0] = byteArrShiftJis[1];
                    }
                    else if (byteArrShiftJis.Length == 1)
                    {
                        // One-byte codes 0xA1–0xDF, the range Shift_JIS uses for halfwidth
                        // katakana, are rejected. Other one-byte codes are accepted without a
                        // table lookup.
                        if (byteArrShiftJis[0] >= 161 && byteArrShiftJis[0] <= 223)
                        {
                            return StringUtil.WLErrorType.errCheck;
                        }

                        // ShiftJisの１バイド文字の場合は許可情報DBを確認する必要がない。
                        iMapss[0] = byteArrShiftJis[0];
                        iMapss[1] = 0;
                        continue;
                    }
                    else
                    {
                        //--- ここには到達しない認識である。
                        return StringUtil.WLErrorType.errCheck;

                    }
                }
                catch
                {
                    // Any exception from the conversions or the comparison counts as a rejection.
                    return StringUtil.WLErrorType.errCheck;
                }

                //--- 許可リスト判定
                if (iMapss[1] <= 0x9F)
                {
                    // Lead bytes 0x81–0x9F map to 0–30, and lead bytes from 0xE0 subtract 0xC1 to
                    // continue at 31. Doubling gives an even row, so each lead byte covers two
                    // rows, with the odd one chosen by the trail byte below.
                    iMapss[1] -= 0x81;      // SJISエンコードxをオフセットする。
                }
                else if (iMapss[1] >= 0xE0)
                {
                    iMapss[1] -= 0xC1;      // SJISエンコードxをオフセットする。
                }
                iMapss[1] *= 2;

                // Trail bytes below 0x7F subtract 0x3F and 0x80–0x9E subtract 0x40, skipping 0x7F,
                // so together they give columns 1–94 on the even row. Trail bytes from 0x9F
                // subtract 0x9E and move to the odd row. For example, lead 0x88 with trail 0x9F
                // gives row (0x88-0x81)*2+1 = 15 and column 1.
                if (iMapss[0] < 0x7F)       // 先頭バイトをオフセットする。
                {
                    iMapss[0] -= 0x3F;
                }
                else if ((iMapss[0] > 0x7F) && (iMapss[0] <= 0x9E))
                {
                    iMapss[0] -= 0x40;
                }
                else if (iMapss[0] >= 0x9F)
                {
                    iMapss[0] -= 0x9E;
                    iMapss[1] += 1;
                }

                try
                {
                    // Column c is bit c % 32 of word c / 32 in maptable, counted from the most
                    // significant bit, so column 1 is mask 0x40000000 in word 0. A clear bit
                    // rejects the character, and a row or word index outside the table throws and
                    // is caught as a rejection.
                    if ((maptable[iMapss[1], iMapss[0] / 32] & (0x80000000 >> (iMapss[0] % 32))) == 0)
                    {
                        return StringUtil.WLErrorType.errCheck;
                    }
                }
                catch
                {
                    return StringUtil.WLErrorType.errCheck;
                }
            }

            // Reached only when every code unit passed the filter, the round trip and, for
            // two-byte codes, the table.
            return StringUtil.WLErrorType.okCheck;
        }

        /// ====================================================================
        /// <summary>
        /// jEIS禁止文字列を排除したかを判定する
        ///（文字チェック、禁止文字は置換文字（"＊"）にする）
        /// </summary>
        /// <param name="ckString">検索文字</param>
        /// <param name="resString">置換済み文字列</param>
        /// <returns>WLErrorType</returns>
        /// ====================================================================
        public static StringUtil.WLErrorType HasJeisProhibitedString(string ckString, ref string resString)
        {
            // Uses WLChangeString as the replacement for each rejected code unit.
            return HasJeisProhibitedString(ckString, WLChangeString, ref resString);
        }
        /// ====================================================================
        /// <summary>
        /// jEIS禁止文字列を排除したかを判定する
        ///（文字チェック、禁止文字は引数に渡された置換文字にする）
        /// </summary>
        /// <param name="ckString">検索文字</param>
        /// <param name="repString">置換文字</param>
        /// <param name="resString">置換済み文字列</param>
        /// <returns>WLErrorType</returns>
        /// ====================================================================
        public static StringUtil.WLErrorType HasJeisProhibitedString(string ckString, string repString, ref string resString)
        {
            // Code page 50222 is an ISO-2022-JP encoding. Unlike the one-argument overload, this
            // method does not register CodePagesEncodingProvider before asking for it.
            System.Text.Encoding utf16 = System.Text.Encoding.Unicode;
            System.Text.Encoding jisx0213 = System.Text.Encoding.GetEncoding(50222);
            // ret starts as okCheck and can only change to errCheck. The whole string is always
            // processed, and the result reports whether any unit was replaced.
            StringUtil.WLErrorType ret = StringUtil.WLErrorType.okCheck;
            System.Text.StringBuilder resStringBuild = new System.Text.StringBuilder("");

            // Null and empty input both set resString to an empty string and return noCheck; this
            // method does not remove yen signs.
            if (ckString == null)
            {
                resString = resStringBuild.ToString();
                return WLErrorType.noCheck;
            }

            // ここでは円記号を除去しない。
            byte[] byteArrutf16 = utf16.GetBytes(ckString);

            if (byteArrutf16.Length < 2)
            {
                resString = resStringBuild.ToString();
                return StringUtil.WLErrorType.noCheck;
            }

            for (int index = 0; index < byteArrutf16.Length; index += 2)
            {
                // The same low-range filter as the one-argument overload, except that backslash is
                // not listed and goes on to conversion. A rejected unit appends repString once,
                // and the loop continues with the next unit.
                if ((byteArrutf16[index + 1] == 0))
                {
                    if (byteArrutf16[index] == 0x5E || // '^'
                        byteArrutf16[index] == 0x60 || // '`'
                        byteArrutf16[index] == 0x7B || // '{'
                        byteArrutf16[index] == 0x7C || // '|'
                        byteArrutf16[index] == 0x7D || // '}'
                        byteArrutf16[index] == 0x7E)   // '~'
                    {
                        resStringBuild.Append(repString);
                        ret = StringUtil.WLErrorType.errCheck;
                        continue;
                    }
                }
                int[] iMapss = new int[2];
                //--- まずはUTF16文字をJisX0213に変換する。
                try
                {
                    byte[] byte2 = new byte[2] { byteArrutf16[index], byteArrutf16[index + 1] };
                    // In ISO-2022-JP, one double-byte character encodes to eight bytes: a
                    // three-byte escape into JIS, the two JIS bytes, and a three-byte escape back.
                    // Bytes 3 and 4 are therefore the JIS pair. A one-byte result is copied
                    // through unchanged, and any other length is replaced.
                    byte[] byte2_ii = System.Text.Encoding.Convert(utf16, jisx0213, byte2);
                    if (byte2_ii.Length == 8)
                    {
                        iMapss[1] = byte2_ii[3];
                        iMapss[0] = byte2_ii[4];
                    }
                    else if (byte2_ii.Length == 1)
                    {
                        iMapss[0] = byte2_ii[0];
                        iMapss[1] = 0;
                        // Substring(index / 2, 1) turns the byte offset back into a code-unit
                        // index, so the input's own character is kept.
                        resStringBuild.Append(ckString.Substring(index/2, 1));
                        continue;
                    }
                    else
                    {
                        resStringBuild.Append(repString);
                        ret = StringUtil.WLErrorType.errCheck;
                        continue;
                    }
                }
                catch
                {
                    resStringBuild.Append(repString);
                    ret = StringUtil.WLErrorType.errCheck;
                    continue;
                }

                //--- 許可リスト判定
                iMapss[0] -= 0x20;
                // JIS bytes run from 0x21 to 0x7E, so the first byte becomes row 0–93 and the
                // second becomes column 1–94. For example, bytes 0x30 0x21 give row 15, column 1.
                iMapss[1] -= 0x21;
                try
                {
                    // Looks up maptable, the same table the one-argument overload uses. A clear
                    // bit or an out-of-range index appends repString instead of the character.
                    if ((maptable[iMapss[1], iMapss[0] / 32] & (0x80000000 >> (iMapss[0] % 32))) == 0)
                    {
                        resStringBuild.Append(repString);
                        ret = StringUtil.WLErrorType.errCheck;
                        continue;
                    }
                }
                catch
                {
                    resStringBuild.Append(repString);
                    ret = StringUtil.WLErrorType.errCheck;
                    continue;
                }

                // 置換文字でなければ、そのまま出力
                resStringBuild.Append(ckString.Substring(index/2, 1));
            }

            // resString is set on every path, so callers get the rebuilt string even with
            // errCheck. It holds one entry per code unit, either the original unit or repString;
            // for example, "a^b" becomes "a＊b" with errCheck.
            resString = resStringBuild.ToString();

            return ret;
        }

        /// ====================================================================
        /// <summary>
        /// SJIS禁止文字列を排除したかを判定する
        ///（文字チェック）
        /// </summary>
        /// <param name="ckString">検索文字</param>
        /// <returns>WLErrorType</returns>
        /// ====================================================================
        public static StringUtil.WLErrorType HasSJISProhibitedString(string ckString)
        {
            // Uses code page 50222 and the same byte handling as the replacing
            // HasJeisProhibitedString overload. It stops at the first rejected unit, and it looks
            // up maptableSJIS instead of maptable.
            System.Text.Encoding utf16 = System.Text.Encoding.Unicode;
            System.Text.Encoding jisx0213 = System.Text.Encoding.GetEncoding(50222);

            if (ckString == null)
            {
                return WLErrorType.noCheck;
            }
            byte[] byteArrutf16 = utf16.GetBytes(ckString);
            
            if (byteArrutf16.Length < 2)
            {
                return StringUtil.WLErrorType.noCheck;
            }

            for (int index = 0; index < byteArrutf16.Length; index += 2)
            {
                // Backslash is not in this list, so it goes on to conversion and the table check.
                if ((byteArrutf16[index + 1] == 0))
                {
                    if (byteArrutf16[index] == 0x5E || // '^'
                        byteArrutf16[index] == 0x60 || // '`'
                        byteArrutf16[index] == 0x7B || // '{'
                        byteArrutf16[index] == 0x7C || // '|'
                        byteArrutf16[index] == 0x7D || // '}'
                        byteArrutf16[index] == 0x7E)   // '~'
                    {
                        return StringUtil.WLErrorType.errCheck;
                    }
                }

                int[] iMapss = new int[2];
                //--- まずはUTF16文字をJisX0213に変換する。
                try
                {
                    byte[] byte2 = new byte[2] { byteArrutf16[index], byteArrutf16[index + 1] };
                    byte[] byte2_ii = System.Text.Encoding.Convert(utf16, jisx0213, byte2);
                    if (byte2_ii.Length == 8)
                    {
                        iMapss[1] = byte2_ii[3];
                        iMapss[0] = byte2_ii[4];
                    }
                    else if (byte2_ii.Length == 1)
                    {
                        // Single-byte results are accepted without a table lookup.
                        iMapss[0] = byte2_ii[0];
                        iMapss[1] = 0;
                        continue;
                    }
                    else
                    {
                        return StringUtil.WLErrorType.errCheck;
                    }
                }
                catch
                {
                    return StringUtil.WLErrorType.errCheck;
                }

                //--- 許可リスト判定
                iMapss[0] -= 0x20;
                iMapss[1] -= 0x21;
                try
                {
                    // maptableSJIS is not identical to maptable, so this method and the replacing
                    // overload give different verdicts wherever the two tables' bits differ.
                    if ((maptableSJIS[iMapss[1], iMapss[0] / 32] & (0x80000000 >> (iMapss[0] % 32))) == 0)
                    {
                        return StringUtil.WLErrorType.errCheck;
                    }
                }
                catch
                {
                    return StringUtil.WLErrorType.errCheck;
                }
            }

            return StringUtil.WLErrorType.okCheck;
        }

        /// ====================================================================
        /// <summary>
        /// URLであるかを判定する
        ///（解析ワードとうかのチェック）
        /// </summary>
        /// <param name="ckString">検索文字</param>
        /// <returns>true: URLである、 false: URLでない</returns>
        /// ====================================================================
        public static bool IsUrlString(string ckString)
        {
            if (ckString == null)
            {
                return false;
            }
            if (ckString.CompareTo("") == 0)
            {
                return false;
            }
            if (ckString.StartsWith("http://") || ckString.StartsWith("https://"))
            {
                return true;
            }
            return false;
        }

        /// ====================================================================
        /// <summary>
        /// タブを含んでいるかを判定する
        ///（解析ワードとうかのチェック）
        /// </summary>
        /// <param name="ckString">検索文字</param>
        /// <returns>true: タブを含む、 false: タブを含まない</returns>
        /// ====================================================================
        public static bool HasTabString(string ckString)
        {
            if (ckString == null)
            {
                return false;
            }
            if (ckString.CompareTo("") == 0)
            {
                return false;
            }
            // A tab anywhere gives true; null and empty strings give false.
            if (ckString.IndexOf("\t") >= 0)
            {
                return true;
            }
            return false;
        }

        /// ====================================================================
        /// <summary>
        /// 文字列に存在する改行コードを置換する
        /// （{br}に置換するだけ）
        /// </summary>
        /// <param name="ckString">検索文字</param>
        /// <returns>置換番値した文字列</returns>
        /// ====================================================================
        public static string ReplaceReturnCode(string ckString, string resString)
        {
            // Null and empty input are returned unchanged, so null stays null.
            if ((ckString == null) || (ckString == ""))
            {
                return ckString;
            }
            if ((resString == null) || (resString == ""))
            {
                resString = "{br}";
            }
            // When the string holds any CRLF, only CRLF pairs are replaced before returning, so
            // "a\r\nb\nc" becomes "a{br}b\nc". A lone CR is never replaced.
            if (ckString.IndexOf("\r\n") >= 0)
            {
                ckString = ckString.Replace("\r\n", resString);
                return ckString;
            }
            if (ckString.IndexOf("\n") >= 0)
            {
                ckString = ckString.Replace("\n", resString);
                return ckString;
            }
            return ckString;
        }

        /// ====================================================================
        /// <summary>
        /// 文字列に存在する反映先値を保存先に置換する
        /// </summary>
        /// <param name="ckString">検索文字</param>
        /// <returns>置換番値した文字列</returns>
        /// ====================================================================
        public static string ReplaceReturnString(string ckString, string resString, WLModeType wlmodetype)
        {
            if ((ckString == null) || (ckString == ""))
            {
                return ckString;
            }
            if ((resString == null) || (resString == ""))
            {
                resString = "{br}";
            }

            // Reverses ReplaceReturnCode: every occurrence of resString (default "{br}") becomes
            // "<br>" for HTML and CRLF for CRLF. MESIA and any undefined value take the default
            // branch and get "<br/>".
            switch (wlmodetype)
            {
                case WLModeType.HTML:
                    ckString = ckString.Replace(resString, "<br>");
                    break;
                case WLModeType.CRLF:
                    ckString = ckString.Replace(resString, "\r\n");
                    break;
                case WLModeType.MESIA:
                default:
                    ckString = ckString.Replace(resString, "<br/>");
                    break;
            }
            return ckString;
        }

        public enum WLModeType
        {
            HTML = 0,
            MESIA = 1,
            CRLF = 2,
        }

        /// ====================================================================
        /// <summary>
        /// 改行コードを含んでいるかを判定する
        ///（解析ワードとうかのチェック）
        /// </summary>
        /// <param name="ckString">検索文字</param>
        /// <returns>true: 改行コードを含む、 false: 改行コードを含まない</returns>
        /// ====================================================================
        public static bool HasReturnCode(string ckString)
        {
            if (ckString == null)
            {
                return false;
            }
            // Every string containing CRLF also contains LF, so the result depends only on LF, and
            // a string with only lone CR characters returns false.
            if ((ckString.IndexOf("\n") >= 0) || (ckString.IndexOf("\r\n") >= 0))
            {
                return true;
            }
            return false;
        }

        /// ====================================================================
        /// <summary>
        /// JavaScriptに引き渡すパラメータをエスケープする（JISF仕種）
        /// </summary>
        /// <param name="para">パラメータ文字</param>
        /// <returns>文字列に対して記号を付加した文字列</returns>
        /// ====================================================================
        public static string EscapeJavaScriptParam(string para)
        {
            // Puts a backslash before each backslash, double quote and single quote and copies
            // every other character unchanged, so it's becomes it\'s. Null and empty input are
            // returned as they are, and line breaks are not escaped.
            char[] arEscape = { '\\', '\"', '\'' };
            if ((para == null) || (para == ""))
            {
                return para;
            }

            string strSaveString = string.Empty;
            char[] para_c = para.ToCharArray();
            System.Text.StringBuilder sb = new System.Text.StringBuilder(""); 
            for (int i = 0; i < para_c.Length; i++)
            {
                strSaveString = string.Empty;
                foreach (char c in arEscape)
                {
                    if (para_c[i] == c)
                    {
                        strSaveString = "\\";
                        break;
                    }
                }
                sb.Append(strSaveString);
                sb.Append(para_c[i]);
            }
            return sb.ToString();
        }

        /// ====================================================================
        /// <summary>
        /// JavaScriptに引き渡すパラメータ配列をエスケープする
        /// </summary>
        /// <param name="paras">パラメータ文字配列</param>
        /// <returns>文字列に対して記号を付加した文字列配列</returns>
        /// ====================================================================
        public static string[] EscapeJavaScriptParams( string[] paras )
        {
            if ( paras == null ) return null;
            // Escapes the elements in place and returns the same array instance, so the caller's
            // array is changed. Null and empty elements stay as they are.
            for ( int i = 0; i < paras.Length; i++ )
            {
                paras[ i ] = EscapeJavaScriptParam( paras[ i ] );
            }
            return paras;
        }

        /// <summary>
        /// バイト新値の16進数表現に変換する
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string BytesToHexString(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // Writes two uppercase hex digits per byte with no separator, so {0x0A, 0xFF}
                // gives "0AFF" and an empty array gives an empty string.
                sb.Append(bytes[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// バイト新値の16進数表現をバイト新値に変換する。
        /// </summary>
        /// <param name="byteString"></param>
        /// <returns></returns>
        public static byte[] HexStringToBytes(string byteString)
        {
            // Null throws at Length, and an empty string gives an empty array. Odd-length input
            // gets a leading zero, so "ABC" is read as "0ABC" and gives {0x0A, 0xBC}.
            int len = byteString.Length;
            if (len % 2 == 1)
            {
                // 偶数調整
                byteString = "0" + byteString;
                len++;
            }

            List<byte> byteBuf = new List<byte>();
            for (int i = 0; i < len - 1; i += 2)
            {
                string hexStr = byteString.Substring(i, 2);
                // Each pair is checked on its own, and an invalid pair becomes 0x00 instead of
                // throwing, so "ZZ1F" gives {0x00, 0x1F}.
                if (Regex.IsMatch(hexStr, "^[0-9a-fA-F]{2}$"))
                {
                    byteBuf.Add(Convert.ToByte(hexStr, 16));
                }
                else
                {
                    byteBuf.Add(Convert.ToByte("00", 16));
                }
            }


            return byteBuf.ToArray();
        }

        /// <summary>
        /// 基数文字列のbase64エンコーディング
        /// </summary>
        /// <param name="targetString"></param>
        /// <returns></returns>
        public static string GetBASE64Encode(string targetString)
        {
            // The text is encoded as Shift_JIS before Base64, so it round-trips only through a
            // Shift_JIS decoder such as GetBASE64Decode. Characters Shift_JIS cannot represent are
            // replaced by the encoding's fallback.
            return Convert.ToBase64String(Encoding.GetEncoding("shift_jis").GetBytes(targetString));
        }

        /// <summary>
        /// 文字列のbase64デコーディング
        /// </summary>
        /// <param name="targetString"></param>
        /// <returns></returns>
        public static string GetBASE64Decode(string targetString)
        {
            // Invalid Base64 makes Convert.FromBase64String throw FormatException.
            return Encoding.GetEncoding("shift_jis").GetString(Convert.FromBase64String(targetString));
        }


        #region <株洲チェック>

            /// <summary>
            /// KICT特殊文字での入力チェックを行う。
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public static bool IsKictCharacters(string value)
            {
                // Calls the two-argument overload with no extra allowed characters.
                return IsKictCharacters(value, null);
            }

            /// <summary>
            /// KICT特殊文字での入力チェックを行う。
            /// </summary>
            /// <param name="value"></param>
            /// <param name="includeCharacters"></param>
            /// <returns></returns>
            public static bool IsKictCharacters(string value, string[] includeCharacters)
            {
                // Null or empty input is reported as valid, so this check alone does not make a
                // value required.
                if (string.IsNullOrEmpty(value)) return true;

                StringBuilder unicodeIncludeCharacters = new StringBuilder();
                if (includeCharacters != null)
                {
                    foreach (string includeCharacter in includeCharacters)
                    {
                        byte[] bytes = Encoding.BigEndianUnicode.GetBytes(includeCharacter);
                        unicodeIncludeCharacters.AppendFormat("\\u{0}", BitConverter.ToString(bytes).Replace("-", string.Empty));
                    }
                }

                // All allowed characters form one class anchored at both ends, so every character
                // must be in it. "AB-12" matches, while "ab" fails because lowercase letters are
                // not included.
                string pattern = string.Format("^[{0}{1}{2}]+$", REGEX_KCIT_SINGLE, REGEX_KCIT_MULTI, unicodeIncludeCharacters.ToString());
                return Regex.IsMatch(value, pattern);

            }

            /// <summary>
            /// Spaces, lowercase letters and all other ASCII symbols are outside this set.
            /// </summary>
            private const string REGEX_KCIT_SINGLE = @"\u002d-\u002e\u0030-\u0039\u0041-\u005a";  // 半角 -、.、0～9、A～Z
            /// <summary>
            /// Besides the fullwidth forms of the halfwidth set, it allows katakana from U+30A1 to
            /// U+30ED, U+30EF, U+30F2 to U+30F4, and the long-vowel mark U+30FC, so U+30EE, U+30F5
            /// and U+30F6 are rejected.
            /// </summary>
            private const string REGEX_KCIT_MULTI = @"\uff0d-\uff0e\uff10-\uff19\uff21-\uff3a\u30a1-\u30ed\u30ef\u30f2-\u30f4\u30fc";// 全角 -、.、0～9（全角数字）、A～Z、ァ～ロ、ワ～ン、ー

        #endregion </株洲チェック>
    }
}
