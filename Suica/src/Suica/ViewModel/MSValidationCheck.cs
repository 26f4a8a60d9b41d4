/*
 * Validates user-entered strings for form fields (mail addresses, IDs, passwords, PINs, kana
 * names, phone and postal numbers, dates and free text) and reports each outcome as an
 * MSValidationCheckResult. Each public check is a static method that tests in a fixed order: empty
 * input first, then length, then characters or value. It returns at the first failure, so one
 * string gets exactly one result. The mail checks share precompiled static regexes, while most
 * other checks build their Regex on every call. Free-text rules delegate either to
 * StringUtil.HasJeisProhibitedString or to the private canConvertToSJIS, which round-trips each
 * character through Shift-JIS and looks it up in StringUtil.maptable.
 * ValidationResultToBoolConvertor then folds any result into pass or fail.
 */
using System;
using System.Linq;
using System.Text;
using Xamarin.Essentials;
using System.Text.RegularExpressions;
using System.Web;
using System.Net.Mail;
using System.Text.Json.Serialization;
using Suica.ViewModel.Utility;

namespace Suica.ViewModel
{
    /// <summary>
    /// Holds no mutable state: the only fields are readonly pattern strings and the regexes built
    /// from them. Results therefore depend only on the argument and, for the date rules, on the
    /// local clock.
    /// </summary>
    public static class MSValidationCheck
    {
        #region Regex
        // RFC 5322
        private static readonly string REGEX_RFC5322_MAIL_ADDRESS = @"^(" + atom + @"+(\x2E" + atom + @"+)*)@(" + atom + @"+(\x2E" + atom + @"+)+)$";
        /// <summary>
        /// Static readonly initializers run in textual order, so this field must stay after the
        /// pattern string it compiles. Moved above it, the field would receive null, and the Regex
        /// constructor would make the type initializer throw.
        /// </summary>
        private static readonly Regex _regexRFC5322MailAddress = new Regex(REGEX_RFC5322_MAIL_ADDRESS);
        // 拡張メールアドレス
        private static readonly string REGEX_RFC5322_EXPANDED_MAIL_ADDRESS = @"^[0-9a-zA-Z\x21\x23-\x27\x2A\x2B\x2D\x2F\x3D\x3F\x5E-\x60\x7B-\x7E\x28\x29\x2C\x2E\x3A\x3B\x3C\x3E\x40\x5B\x5D\xA5]+$";
        private static readonly Regex _regexRFC5322ExpandedMailAddress = new Regex(REGEX_RFC5322_EXPANDED_MAIL_ADDRESS);
        /// <summary>
        /// Matches one atom character: an ASCII letter or digit, or one of the listed symbol code
        /// points. Dot and '@' are left out, so the outer pattern can use them as separators.
        /// </summary>
        private const string atom = @"[0-9a-zA-Z\x21\x23-\x27\x2A\x2B\x2D\x2F\x3D\x3F\x5E-\x60\x7B-\x7E]";
        #endregion

        #region メールアドレス
        /// <summary>
        /// AtomTokenで扱えるメールアドレスに限定
        /// </summary>
        /// <param name="mailAddress"></param>
        /// <returns></returns>
        public static MSValidationCheckResult IsRfc5322MailAddress( string mailAddress )
        {
            // null and "" both yield NoRequiredError rather than a length error, and
            // ValidationResultToBoolConvertor counts that as passing.
            if (string.IsNullOrEmpty(mailAddress))
            {
                return MSValidationCheckResult.NoRequiredError;
            }
            // Caps the whole address at 100 characters; anything longer yields LengthError even if
            // every character is valid.
            if (mailAddress.Length < 1 || mailAddress.Length > 100)
            {
                return MSValidationCheckResult.LengthError;
            }

            // Splitting on '@' must give exactly two pieces, so zero '@' signs or several of them
            // give CharTypeError before the regex runs; for example, "a@b@c" splits into three.
            string[] splitMailAddress = mailAddress.Split('@');
            if (splitMailAddress.Length != 2)
            {
                return MSValidationCheckResult.CharTypeError;
            }
            // The local part is capped at 64 characters and checked before the regex, so a
            // 65-character local part reports LengthError even when it also contains disallowed
            // characters.
            if (splitMailAddress[0].Length > 64) 
            {
                return MSValidationCheckResult.LengthError;
            }

            // Only the precompiled structural pattern decides success here; the earlier checks can
            // only reject.
            if(_regexRFC5322MailAddress.IsMatch(mailAddress))
            {
                return MSValidationCheckResult.Success;
            }

            return MSValidationCheckResult.CharTypeError;
        }

        /// <summary>
        /// 拡張メールアドレス
        /// </summary>
        /// <param name="mailAddress"></param>
        /// <returns></returns>
        public static MSValidationCheckResult IsRfc5322ExpandedMailAddress(string mailAddress)
        {
            if (string.IsNullOrEmpty(mailAddress))
            {
                return MSValidationCheckResult.NoRequiredError;
            }
            if (mailAddress.Length < 1 || mailAddress.Length > 100)
            {
                return MSValidationCheckResult.LengthError;
            }

            // Unlike IsRfc5322MailAddress, there is no local-part length limit. The split only
            // requires exactly one '@', and the character-class regex then ignores dot placement,
            // so "..@.." passes.
            string[] splitMailAddress = mailAddress.Split('@');
            if (splitMailAddress.Length != 2)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            if (_regexRFC5322ExpandedMailAddress.IsMatch(mailAddress))
            {
                return MSValidationCheckResult.Success;
            }
            return MSValidationCheckResult.CharTypeError;
        }


        /// <summary>
        /// AtomTokenで扱えるメールアドレス
        /// </summary>
        /// <param name="mailAddress"></param>
        /// <returns></returns>
        public static MSValidationCheckResult IsRfc5322MailAddress3(string mailAddress)
        {
            // Runs the same steps and the same regex as IsRfc5322MailAddress; only the overall
            // ceiling differs, 254 characters instead of 100. A 150-character address with a valid
            // local part passes here but gets LengthError there.
            if (string.IsNullOrEmpty(mailAddress))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // 254文字制限に変更
            if (mailAddress.Length < 1 || mailAddress.Length > 254)
            {
                return MSValidationCheckResult.LengthError;
            }

            string[] splitMailAddress = mailAddress.Split('@');
            if (splitMailAddress.Length != 2)
            {
                return MSValidationCheckResult.CharTypeError;
            }
            // The 64-character local-part cap still applies under the larger overall limit.
            if (splitMailAddress[0].Length > 64)
            {
                return MSValidationCheckResult.LengthError;
            }

            if (_regexRFC5322MailAddress.IsMatch(mailAddress))
            {
                return MSValidationCheckResult.Success;
            }

            return MSValidationCheckResult.CharTypeError;
        }

        /// <summary>
        /// ECマイページ：メールアドレスチェック
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeEmail( string target )
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // Ceiling of 100 characters, checked before any character test.
            if (target.Length < 1 || target.Length > 100)
            {
                return MSValidationCheckResult.LengthError;
            }

            //正規表現を書く
            Regex reg = new Regex( @"^[0-9a-zA-Z\.,\-_\^'`+*%=#&\\\$/\(\)\[\]<>\{\}\|@:;]+$" );

            //Emailの形式で指定した文字列があっているかどうか調べる
            bool _resultEmail = reg.IsMatch( target );

            // The regex result and the split are both computed before either is tested, and either
            // failure gives CharTypeError. The pattern admits '@' as an ordinary character, so
            // only the split limits it to one occurrence.
            var splitResultEmail = target.Split('@');
            if ( splitResultEmail.Length != 2 || _resultEmail == false )
            {
                return MSValidationCheckResult.CharTypeError;
            }
            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：メールアドレスチェック
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule2(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // Requires a minimum of 4 characters, unlike the 1-character minimum of the other mail
            // checks.
            if (target.Length < 4 || target.Length > 100)
            {
                return MSValidationCheckResult.LengthError;
            }

            // In .NET, a ']' placed first in a character class and a '-' placed last are literals,
            // and so is the unescaped '[' inside. This set also admits a double quote and '¥'. No
            // split follows, so any number of '@' signs passes.
            Regex regex = new Regex( "^[]0-9a-zA-Z.,|_^'`\"+@*%=#[&¥$/()<>{}-]+$" );
            //Emailの形式で指定した文字列があっているかどうか調べる
            bool isMatch = regex.IsMatch( target );
            if ( isMatch == false )
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：IDチェック
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule3( string target )
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // Only exactly 17 characters pass; 16 or 18 both give LengthError.
            if (target.Length != 17)    // 入会者IDは17字
            {
                return MSValidationCheckResult.LengthError;
            }

            // The character set is ASCII letters and digits only, so full-width or kana characters
            // give CharTypeError.
            Regex regex = new Regex("^[A-Za-z0-9]+$");
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            // string.Contains(string) is ordinal and case-sensitive, so "je" or "Je" does not
            // satisfy it; the pair may sit at any position, including the start or end.
            if (target.Contains("JE") == false) {
	            return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：パスワードチェック
        /// null可
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule4(string target)
        {
            // Empty input returns Success rather than NoRequiredError, so this field is optional;
            // JudgeRule4_2 applies the same rule but reports empty input as NoRequiredError.
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.Success;
            }

            if (target.Length < 6 || target.Length > 20)
            {
                return MSValidationCheckResult.LengthError;
            }
            // The leading '-' is literal. Unlike JudgeRule5, the set has no apostrophe. There is
            // no requirement to mix character classes, so "aaaaaa" passes; JudgeRule13 adds that
            // requirement.
            Regex regex = new Regex( "^[-0-9a-zA-Z._^`+*%=#&$/()|!~@]+$" );
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：パスワードチェック
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule4_2(string target)
        {
            // Matches JudgeRule4 apart from the empty case. Both results pass through
            // ValidationResultToBoolConvertor, so the difference shows only to callers that
            // inspect the enum.
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            if (target.Length < 6 || target.Length > 20)
            {
                return MSValidationCheckResult.LengthError;
            }
            Regex regex = new Regex( "^[-0-9a-zA-Z._^`+*%=#&$/()|!~@]+$" );
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：発行パスワードチェック
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule5(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            if (target.Length < 6 || target.Length > 20)
            {
                return MSValidationCheckResult.LengthError;
            }

            // The same length window as JudgeRule4, but this character set also accepts the
            // apostrophe.
            Regex regex = new Regex( "^[-0-9a-zA-Z._^'`+*%=#&$/()|!~@]+$" );
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：発行PIN
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule6(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // Exactly six characters; nothing is parsed as a number, so leading zeros such as
            // "012345" are kept and pass.
            if (target.Length != 6)
            {
                return MSValidationCheckResult.LengthError;
            }

            Regex regex = new Regex("^[0-9]+$");
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：姓カナ
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule7(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            if (target.Length < 1 || target.Length > 10)
            {
                return MSValidationCheckResult.LengthError;
            }
            // A verbatim string. It accepts hyphen, dot, ASCII digits and uppercase letters, their
            // full-width forms, the long vowel mark, katakana from ァ through ロ, and ワ, ヲ, ン and ヴ
            // individually. The kana between ロ and ワ, small ヵ and ヶ, lowercase ASCII, spaces and
            // hiragana all give CharTypeError.
            Regex regex = new Regex( @"^[\-.0-9A-Z－．０-９Ａ-Ｚーァ-ロワヲンヴ]+$" );
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：生年月日
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule8(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // Only the count and the digits are checked, with no date validation, so "9999999"
            // passes.
            if (target.Length != 7)
            {
                return MSValidationCheckResult.LengthError;
            }
            Regex regex = new Regex( "^[0-9]+$" );
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：携帯電話番号チェック
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule9(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // Exactly eleven ASCII digits; a number written with hyphens fails on length or
            // characters.
            if (target.Length != 11)
            {
                return MSValidationCheckResult.LengthError;
            }
            Regex regex = new Regex( "^[0-9]+$" );
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：携帯電話番号以外電話番号チェック
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule10(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // Any run of 1 to 16 ASCII digits passes; separators are not allowed.
            if (target.Length < 1 || target.Length > 16)
            {
                return MSValidationCheckResult.LengthError;
            }
            Regex regex = new Regex( "^[0-9]+$" );
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：セキュリティコード
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule11(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // 3桁もしくは4桁
            if (target.Length < 3 || target.Length > 4)
            {
                return MSValidationCheckResult.LengthError;
            }

            // A length of 3 or 4 has already been enforced, so this only rejects non-digits such
            // as "12a".
            Regex regex = new Regex("^[0-9]+$");
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：住所、番地、建物名など機種依存文字の使用可
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule12(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            if (target.Length < 1 || target.Length > 20)
            {
                return MSValidationCheckResult.LengthError;
            }
            // Only an errCheck result from StringUtil.HasJeisProhibitedString fails; any other
            // WLErrorType value passes. The 20-character limit counts UTF-16 units, so a character
            // outside the Basic Multilingual Plane uses two of them.
            if (StringUtil.HasJeisProhibitedString(target) == StringUtil.WLErrorType.errCheck)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：パスワードチェック(仕様不備対応)
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule13(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // The 8–20 window is checked here and repeated in the regex quantifier, so both must
            // change together.
            if (target.Length < 8 || target.Length > 20)
            {
                return MSValidationCheckResult.LengthError;
            }

            // The alternation of lookahead pairs requires characters from at least two of four
            // classes (digit, lowercase, uppercase, listed symbol) anywhere in the string. The
            // body then requires every character to come from those classes. "abcdefgh" fails with
            // only lowercase, while "abcdefg1" and "ABCDEFG!" pass.
            Regex regex = new Regex( @"^((?=.*[0-9])(?=.*[a-z])|(?=.*[0-9])(?=.*[A-Z])|(?=.*[0-9])(?=.*[-._^`+*%=#&$/()|!~@])|(?=.*[a-z])(?=.*[A-Z])|(?=.*[a-z])(?=.*[-._^`+*%=#&$/()|!~@])|(?=.*[A-Z])(?=.*[-._^`+*%=#&$/()|!~@]))[0-9a-zA-Z\-._^`+*%=#&$/()|!~@]{8,20}$" );
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// カード年月：YYYYMM形式が正しいかチェックを行う
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule14(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            if (target.Length != 6)
            {
                return MSValidationCheckResult.LengthError;
            }
            // Parses "YYYY/MM" with the current culture only to confirm the value is a date; the
            // parsed value is discarded.
            if (!System.DateTime.TryParse(target.Substring(0, 4) + "/" + target.Substring(4, 2), out _))
            {
                return MSValidationCheckResult.CharTypeError;
            }
            // 今日の日付「YYYYMM」との大小チェック
            int today;
            // The current local year and month as a yyyyMM integer, taken from the first six
            // characters of a yyyyMMdd string.
            today = int.Parse(DateTime.Now.ToString("yyyyMMdd").Substring(0, 6));
            int month;
            month = int.Parse(target);
            // The comparison is strict, so the current month passes and any earlier month fails.
            // Both values are yyyyMM integers with the year in the high digits, so December of one
            // year compares below January of the next.
            if (today > month)
            {
                return MSValidationCheckResult.CharTypeError;
            }
            // 月チェック
            int pMonth;
            // Characters four and five are the month; values outside 1–12 give CharTypeError.
            pMonth = int.Parse(target.Substring(4, 2));
            if (pMonth < 1 || pMonth > 12)
            {
                return MSValidationCheckResult.CharTypeError;
            }
            // 文字チェック
            Regex regex = new Regex("[0-9]$");
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：郵便番号
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule17(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // Exactly seven ASCII digits; a hyphenated form exceeds the length or fails the
            // character test.
            if (target.Length != 7)
            {
                return MSValidationCheckResult.LengthError;
            }
            Regex regex = new Regex( "^[0-9]+$" );
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：電話番号検索
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule18(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            if (target.Length < 1 || target.Length > 30)
            {
                return MSValidationCheckResult.LengthError;
            }

            Regex regex = new Regex( "^[ \\-.0-9A-Z()\u3000－．０-９Ａ-Ｚーァ-ワン-ヶ（）‐]+$" );
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// 生年月日 ++yyyyMMdd
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule19(string target)
        {
            // The lower bound is compared as an integer with <=, so this exact value is rejected
            // and the earliest accepted value is the following day.
            const string birthMinDay = "19000101";   // 最小値 1900/01/01

            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // Exactly eight characters; a separator such as "/" makes the count ten and gives
            // LengthError.
            if (target.Length != 8)
            {
                return MSValidationCheckResult.LengthError;
            }

            Regex regex = new Regex( "^[0-9]+$" );
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            // Today's local date as a yyyyMMdd integer; comparing two such integers orders them by
            // date because the year occupies the high digits.
            int today = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
            int targetDay;
            try
            {
                // The input is at most eight ASCII digits, at most 99999999, which fits in an int.
                targetDay = int.Parse(target);
            }
            catch (Exception)
            {
                return MSValidationCheckResult.CharTypeError;     // int超える
            }

            // Future dates fail, today passes, and the lower bound excludes the minimum value
            // itself; every failure here is reported as CharTypeError.
            if (today < targetDay || targetDay <= int.Parse(birthMinDay))
            {
                return MSValidationCheckResult.CharTypeError;     // 指定値内でない
            }

            // 年月日に分けて処理を行う
            if (!System.DateTime.TryParse(target.Substring(0, 4) + "/" + target.Substring(4, 2) + "/" + target.Substring(6, 2), out _))
            {
                // The parse rejects impossible dates that the integer range check lets through,
                // such as month 13 or month 02 with day 30.
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// カードお取り扱い保管庫　有効期間：YYYYMMDD形式が正しいかチェックを行う
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule21(string target)
        {
            // nullは要注意
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // 文字チェック(AnyDigit)
            Regex regex = new Regex("^[0-9]+$");
            // Digits are checked before length here, the reverse of the other rules.
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            // A short value is reported as CharTypeError, not LengthError. Longer strings are not
            // rejected, and only the first eight digits reach the date parse, so a 10-digit string
            // passes when its first eight digits form a valid date. There is no comparison with
            // today.
            if (target.Length < 8)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            // 年月日形式チェック(YYYYMMDD)
            if (!System.DateTime.TryParse(target.Substring(0, 4) + "/" + target.Substring(4, 2) + "/" + target.Substring(6, 2), out _))
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// 暗証番号（数字）
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeResult22(string target)
        {
            // There is no length limit: any non-empty run of ASCII digits succeeds, whatever its
            // length.
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            Regex regex = new Regex( "^[0-9]+$" );
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// 月：01～12
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeResult24(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            Regex regex = new Regex( "^[0-9]+$" );
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            // 01～12
            int chkNum = int.Parse(target);
            // int.Parse ignores leading zeros, so "1", "01" and "001" all pass as January.
            if (chkNum < 1 || 12 < chkNum)
            {
                return MSValidationCheckResult.CharTypeError;
            };

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// 	生年月日：01～31
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeResult25(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            Regex regex = new Regex( "^[0-9]+$" );
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            // 01～31
            int chkNum = int.Parse(target);
            // The range is 1–31 regardless of month, since no month is available to this check.
            if (chkNum < 1 || 31 < chkNum)
            {
                return MSValidationCheckResult.CharTypeError;
            };

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// 住所、番地、建物名など機種依存文字の使用可。nullはチェックしない
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule27(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                // Empty input passes as Success, so the field is optional; otherwise the check is
                // identical to JudgeRule12.
                return MSValidationCheckResult.Success;
            }

            if (target.Length < 1 || target.Length > 20)
            {
                return MSValidationCheckResult.LengthError;
            }
            if (StringUtil.HasJeisProhibitedString(target) == StringUtil.WLErrorType.errCheck)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：姓カナ
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule28(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            if (target.Length < 1 || target.Length > 10)
            {
                return MSValidationCheckResult.LengthError;
            }

            // A wider kana set than JudgeRule7: every katakana from ァ through ヶ, including ヰ, ヱ,
            // ヮ, ヵ and ヶ, plus the middle dot ・ and the iteration marks ヽ and ヾ.
            Regex regex = new Regex( @"^[\-.0-9A-Z－．０-９Ａ-Ｚーァ-ヶ・ヽヾ]+$" );
            bool isMatch = regex.IsMatch(target);
            if (isMatch == false)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：SJIS制約チェック
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule29(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // This limit of 30 characters is checked on UTF-16 units before any Shift-JIS test.
            if (target.Length < 1 || target.Length > 30)
            {
                return MSValidationCheckResult.LengthError;
            }
            // Only errCheck fails. noCheck, returned when nothing is left after removing ¥, also
            // passes, so "¥¥¥" gives Success.
            if (canConvertToSJIS(target) == StringUtil.WLErrorType.errCheck)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：SJIS制約チェック(カード名)
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule30(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // Same as JudgeRule29 but allows up to 60 characters.
            if (target.Length < 1 || target.Length > 60)
            {
                return MSValidationCheckResult.LengthError;
            }
            if (canConvertToSJIS(target) == StringUtil.WLErrorType.errCheck)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：SJIS制約チェック(任意氏名)
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule31(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            if (target.Length < 1 || target.Length > 30)
            {
                return MSValidationCheckResult.LengthError;
            }
            if (canConvertToSJIS(target) == StringUtil.WLErrorType.errCheck)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：SJIS制約チェック(通知メッセージ)
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule32(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // A 60-character ceiling, like JudgeRule30; the character rule is the same Shift-JIS
            // table test.
            if (target.Length < 1 || target.Length > 60)
            {
                return MSValidationCheckResult.LengthError;
            }
            if (canConvertToSJIS(target) == StringUtil.WLErrorType.errCheck)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：SJIS制約チェック(お名前)
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule33(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            if (target.Length < 1 || target.Length > 30)
            {
                return MSValidationCheckResult.LengthError;
            }
            if (canConvertToSJIS(target) == StringUtil.WLErrorType.errCheck)
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }

        /// <summary>
        /// ECマイページ：カード券面名
        /// 用途)カード作成依頼情報 カード券面名一致チェック用
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static MSValidationCheckResult JudgeRule34(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return MSValidationCheckResult.NoRequiredError;
            }

            // Fewer than 2 or more than 45 characters gives LengthError before the character test.
            if (target.Length < 2 || target.Length > 45)
            {
                return MSValidationCheckResult.LengthError;
            }

            // ASCII文字コードのみ許可 大文字A-Z, 空白
            Regex regex = new Regex(@"^[A-Z ]*$");
            // The * quantifier would accept an empty string, but the length check has already
            // required at least two characters; spaces may appear anywhere, including at the ends.
            if (!regex.IsMatch(target))
            {
                return MSValidationCheckResult.CharTypeError;
            }

            return MSValidationCheckResult.Success;
        }
        #endregion

        #region Private
        /// <summary>
        /// SJISに変換可能か 
        /// </summary>
        /// <param name="ckString"></param>
        /// <returns></returns>
        private static StringUtil.WLErrorType canConvertToSJIS(string ckString)
        {
            // Must run before GetEncoding, because on .NET Core the Shift-JIS code page is
            // supplied only by CodePagesEncodingProvider; it runs on every call.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // Encoding.Unicode is UTF-16 little-endian, two bytes per char, and the loop's step of
            // 2 relies on that width.
            Encoding uniCode = Encoding.Unicode;
            Encoding SJIS = Encoding.GetEncoding("Shift-JIS");


            // A null argument yields noCheck, which callers compare only against errCheck, so it
            // does not fail.
            if (ckString == null)
            {
                return StringUtil.WLErrorType.noCheck;
            }

            /// 円記号を取り除く
            ckString = ckString.Replace("¥", "");

            // befByte snapshots the text after ¥ removal but before the full-width sign
            // replacements. Each replacement swaps one UTF-16 unit for one, so befByte and ckByte
            // keep the same length and stay index-aligned.
            byte[] befByte = uniCode.GetBytes(ckString);

            /// 全角記号を変換
            ckString = ckString.Replace("￠", "¢");
            ckString = ckString.Replace("￡", "£");
            ckString = ckString.Replace("￢", "¬");

            byte[] ckByte = uniCode.GetBytes(ckString);

            // Fewer than 2 bytes means the string is empty after the ¥ removal.
            if (ckByte.Length < 2)
            {
                return StringUtil.WLErrorType.noCheck;
            }

            // Each iteration takes one UTF-16 code unit from both arrays and converts it to
            // Shift-JIS on its own.
            for (int loop_cnt = 0; loop_cnt < ckByte.Length; loop_cnt += 2)
            {
                int[] tmpCodepoint = new int[2];
                try
                {
                    byte[] tmpByte = { ckByte[loop_cnt], ckByte[loop_cnt + 1] };
                    byte[] befTmpByte = { befByte[loop_cnt], befByte[loop_cnt + 1] };

                    // Converts the replaced unit to Shift-JIS and straight back, so the result can
                    // be compared with what went in.
                    byte[] _sjisByte = Encoding.Convert(uniCode, SJIS, tmpByte);
                    byte[] _uniBytes = Encoding.Convert(SJIS, uniCode, _sjisByte);

                    // The unit passes if the round trip reproduces either the replaced unit or the
                    // original one; it fails only when both differ.
                    if (!uniCode.GetString(tmpByte).Equals(uniCode.GetString(_uniBytes))
                        && !uniCode.GetString(befTmpByte).Equals(uniCode.GetString(_uniBytes)))
                    {
                        return StringUtil.WLErrorType.errCheck;
                    }

                    // For a double-byte result, the lead byte goes into index 1 (the row) and the
                    // trail byte into index 0 (the column).
                    if (_sjisByte.Length == 2)
                    {
                        tmpCodepoint[1] = _sjisByte[0];
                        tmpCodepoint[0] = _sjisByte[1];
                    }
                    else if (_sjisByte.Length == 1)
                    {
                        // Single bytes 0xA1–0xDF are the half-width katakana range of Shift-JIS
                        // and are rejected. Any other single byte skips the table lookup through
                        // continue.
                        if (_sjisByte[0] >= 0xA1 && _sjisByte[0] <= 0xDF)
                        {
                            return StringUtil.WLErrorType.errCheck;
                        }
                        tmpCodepoint[0] = _sjisByte[0];
                        tmpCodepoint[1] = 0;
                        continue;
                    }
                    else
                    {
                        // Any other byte count, such as zero, fails.
                        return StringUtil.WLErrorType.errCheck;
                    }

                }
                catch
                {
                    // Any exception from the conversion is treated as an unconvertible character.
                    return StringUtil.WLErrorType.errCheck;
                }

                // Turns the lead byte into a zero-based even row index: lead bytes up to 0x9F
                // subtract 0x81, and those from 0xE0 subtract 0xC1. For lead 0x82, the row is
                // (0x82 - 0x81) * 2 = 2.
                if (tmpCodepoint[1] <= 0x9f ) {
                    tmpCodepoint[1] -= 0x81;
                } else if (tmpCodepoint[1] >= 0xE0 ) {
                    tmpCodepoint[1] -= 0xC1;
                }
                
                tmpCodepoint[1] *= 2;

                // Turns the trail byte into a column of 1–94. Trail bytes below 0x7F subtract 0x3F
                // and those from 0x80 to 0x9E subtract 0x40, both staying on the even row. Trail
                // bytes from 0x9F subtract 0x9E and move to the next, odd row. For lead 0x82 and
                // trail 0xA0, the column is 2 and the row is 3.
                if ( tmpCodepoint[0] < 0x7f ) {
                    tmpCodepoint[0] -= 0x3f;
                } else if ( tmpCodepoint[0] > 0x7f && tmpCodepoint[0] <= 0x9e ) {
                    tmpCodepoint[0] -= 0x40;
                } else if ( tmpCodepoint[0] >= 0x9f ) { 
                    tmpCodepoint[0] -= 0x9e;
                    ++tmpCodepoint[1];
                }

                try
                {
                    // >> binds tighter than &, so the mask is the top bit shifted right by column
                    // % 32, applied to the word at [row, column / 32]. For row 3 and column 2,
                    // that is word [3, 0] with mask 0x20000000. A zero result fails, and an index
                    // outside the table throws into the catch below.
                    Int64 tmpChar32 = (Int64)(StringUtil.maptable[tmpCodepoint[1], tmpCodepoint[0] / 32]
                        & (Int64)0x80000000 >> (tmpCodepoint[0] % 32));
                    if (tmpChar32 == 0)
                    {
                        return StringUtil.WLErrorType.errCheck;
                    }
                }
                catch
                {
                    return StringUtil.WLErrorType.errCheck;
                }
            }
            // Reached only when every code unit has passed both the round trip and, for
            // double-byte units, the table bit.
            return StringUtil.WLErrorType.okCheck;
        }
        #endregion

        #region ValidationResultToBoolConvertor
        /// <summary>
        /// MSValidationCheckResultをbool型に変換する
        /// </summary>
        /// <param name="result">MSValidationCheckResult</param>
        /// <returns>bool</returns>
        public static bool ValidationResultToBoolConvertor( MSValidationCheckResult result ) {
            // NoRequiredError counts as true, so empty input passes at the bool level; only
            // LengthError and CharTypeError give false.
            return result == MSValidationCheckResult.Success || result == MSValidationCheckResult.NoRequiredError;
        }
        #endregion
    }
}
