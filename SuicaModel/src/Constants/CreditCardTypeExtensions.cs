/*
 * Card-number helpers keyed on the nullable eCreditCardType: digit counts, group layouts, masking
 * and detecting the type from the number. ParseCreditCardType finds a type by testing each enum
 * value's IIN regex in turn. The type then picks a layout from SeparationCounts. SeparatedStrings
 * cuts the number into groups by that layout, and the callers use the groups to insert separators,
 * mask every group but the last, or take the last group. Null and any value without a case fall
 * back to 16 digits in four groups of four. All methods are static and keep no state.
 */
using Suica.Model.Extensions;
using MobileSuicaNGAPI.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Suica.Model.Constants
{
	public static class CreditCardTypeExtensions
	{
        /// <summary>
        /// 指定したカード会社のカード番号の桁数を返します。
        /// </summary>
        /// <param name="cardType"></param>
        /// <returns></returns>
        public static int NumberOfDigits(this eCreditCardType? cardType)
        {
            // Null, and any type without a case below such as VIEW, falls through to the default
            // of 16.
            if (cardType != null)
            {
                switch (cardType)
                {
                    case eCreditCardType.VISA:
                    case eCreditCardType.MASTER:
                    case eCreditCardType.JCB:
                    case eCreditCardType.UC:
                        return 16;

                    case eCreditCardType.AX:
                        return 15;

                    case eCreditCardType.DINERS:
                        return 14;

                    case eCreditCardType.OTHER:
                        return 12;
                }
            }
            return 16;
        }

        /// <summary>
        /// カード番号の下4桁以外をマスクした文字列を返します。
        /// </summary>
        /// <param name="fullLengthCardNumber"></param>
        /// <returns></returns>
        public static string GetMaskedWithAsteriskCardNumber(this String fullLengthCardNumber)
        {
            StringBuilder sb = new StringBuilder();
            // Keeps only the last four characters behind a fixed run of twelve asterisks and a
            // space, whatever the card's length; input shorter than four characters makes
            // Substring throw ArgumentOutOfRangeException.
            sb.Append("************ " + fullLengthCardNumber.Substring(fullLengthCardNumber.Length -4));
            return sb.ToString(); 
        }

        /// <summary>
        /// The prefix is always four asterisks whatever the real length, so "12345678" yields "****
        /// 5678".
        /// </summary>
        public static string AddAsteriskToShortCardNumber(string cardNumber, bool withHypen = true)
        {
            if (cardNumber.Length < 4)
            {
                throw new ArgumentException("cardNumber#Length less than 4");
            }

            var startIndex = cardNumber.Length - 4;

            var sb = new StringBuilder();

            sb.Append("****");

            sb.Append(" ");

            for (int i = startIndex; i < cardNumber.Length; i++)
            {
                sb.Append(cardNumber[i]);
            }
            return sb.ToString();
        }

        public static string GetFilledWithAsteriskCardNumber(this eCreditCardType? network, int cardNumber)
        {
            // int.ToString drops leading zeros, so a value of 0123 is shown as "123".
            return GetFilledWithAsteriskCardNumber(network, cardNumber.ToString());
        }

        public static string GetFilledWithAsteriskCardNumber(this eCreditCardType? network, String cardNumber)
        {
            // The network is ignored; cardNumber is appended as given, so "1234" gives
            // "************ 1234".
            return "************ " + cardNumber;
        }

        /// <summary>
        /// クレジットカードの会社毎にスペースで区切られたカード番号の桁数の配列を返します。
        /// </summary>
        /// <param name="cardType"></param>
        /// <returns></returns>
        public static int[] SeparationCounts(this eCreditCardType? cardType)
        {
            // Each layout sums to NumberOfDigits for the same type (16, 15, 14, 12), so a number
            // of that length splits with nothing left over.
            if (cardType != null)
            {
                switch (cardType)
                {
                    case eCreditCardType.VISA:
                    case eCreditCardType.MASTER:
                        return new[] { 4, 4, 4, 4 };

                    case eCreditCardType.JCB:
                        return new[] { 4, 4, 4, 4 };

                    case eCreditCardType.UC:
                        return new[] { 4, 4, 4, 4 };

                    case eCreditCardType.AX:
                        return new[] { 4, 6, 5 };

                    case eCreditCardType.DINERS:
                        return new[] { 4, 6, 4 };

                    case eCreditCardType.OTHER:
                        return new[] { 4, 4, 4 };
                }
            }
            return new[] { 4, 4, 4, 4 };
        }


        private static IEnumerable<String> CountableClosedRange(int min, int max, int length = default(int))
        {
            // Builds "{0:Dn}" to zero-pad each number to length digits, or "{0}" when length is 0;
            // for example (7, 9, 3) lazily yields "007", "008", "009".
            var format = "{0<format>}".Replace("<format>", length > 0 ? $":D{length}" : "");
            for (int num = min; num <= max; num++)
            {
                yield return String.Format(format, num);
            }
        }

        static string ViewIINPatterns
        {
            get
            {
                // Each range expands to every integer from min to max inclusive, so (1280701,
                // 1280800, 8) alone contributes 100 alternatives.
                var iins = new List<IEnumerable<String>>()
                {
                    CountableClosedRange(454285,454287,6),
                    CountableClosedRange(525086,525087,6),
                    CountableClosedRange(358787,358787,6),
                    CountableClosedRange(12806,12806,6),
                    CountableClosedRange(1280701,1280800,8),
                    CountableClosedRange(3584194,3584194,6),
                    CountableClosedRange(490648,490648,6),
                    CountableClosedRange(4906450,4906451,7),
                    CountableClosedRange(4205194,4205194,7),
                    CountableClosedRange(4205294,4205294,7),
                    CountableClosedRange(5312894,5312894,7),
                    CountableClosedRange(4538871,4538871,7),
                    CountableClosedRange(5214871,5214871,7),
                    CountableClosedRange(46851603,46851603,8),
                    CountableClosedRange(46851702,46851702,8),
                    CountableClosedRange(46851772,46851772,8),
                    CountableClosedRange(55785039,55785039,8),
                    CountableClosedRange(55785040,55785040,8),
                    CountableClosedRange(55785101,55785101,8),
                    CountableClosedRange(35874602,35874602,8),
                    CountableClosedRange(35874678,35874678,8),
                    CountableClosedRange(35874705,35874705,8),
                    CountableClosedRange(49800593,49800593,8),
                    CountableClosedRange(4541727,4541728,7),
                    CountableClosedRange(49800167,49800167,8),
                    CountableClosedRange(47080641,47080642,8),
                    CountableClosedRange(47080740,47080740,8),
                    CountableClosedRange(4542602,4542602,7)
                };

                var patterns = iins.SelectMany(range => range).ToArray();

                // The alternation is anchored at the start, so it matches a number that begins
                // with any listed prefix; the list and string are rebuilt on every read.
                return "^(" + String.Join("|", patterns) + ")";
            }
        }

		/// <summary>
		/// 指定したカード会社のIINパターンの正規表現を返します。
		/// </summary>
		/// <param name="cardType"></param>
		/// <returns></returns>
		static string IINPattern(this eCreditCardType? cardType)
		{
			// Null and any value without a case get ".*", which matches every string.
			if (cardType != null)
			{
				switch (cardType)
				{
					case eCreditCardType.VISA:
					case eCreditCardType.MASTER:
                        return ViewIINPatterns;

					case eCreditCardType.JCB:
						return "^4";
					case eCreditCardType.UC:
						return "^5[0-9]{12}";
					case eCreditCardType.VIEW:
						return "^35";
					case eCreditCardType.AX:
						return "^3[47]";
					case eCreditCardType.DINERS:
						return "^3[0689]";
					case eCreditCardType.OTHER:
						return "^5[0-9]{11}";
				}
			}
			return ".*";
		}

		public static eCreditCardType? ParseCreditCardType(this string cardNumber)
		{
			if (!String.IsNullOrEmpty(cardNumber))
			{
				// Enum.GetValues lists members sorted by underlying value, and the first member
				// whose pattern matches is returned, so that order decides between overlapping
				// patterns; reaching a member mapped to ".*" ends the search with that member.
				var creditCardTypes = System.Enum.GetValues(typeof(eCreditCardType)).OfType<eCreditCardType?>();
				foreach (var creditCardType in creditCardTypes)
				{
					Regex reg = new Regex(IINPattern(creditCardType));
					if (reg.IsMatch(cardNumber))
					{
						return creditCardType;
					}
				}
			}
			// Null or empty input, or no matching pattern, yields null.
			return null;
		}

		private static IEnumerable<String> SeparatedStrings(string input, int[] separationCounts)
		{
			var startIndex = 0;
			foreach (var sepCount in separationCounts)
			{
				var substring = "";
				// Clamps to the characters left, so once input runs out each remaining group is an
				// empty string, and characters beyond the sum of the counts are dropped; "1234567"
				// with {4,4,4,4} yields "1234", "567", "", "".
				var lenToRead = Math.Min(sepCount, input.Length - startIndex);

				if (lenToRead > 0)
				{
					substring = input.Substring(startIndex, lenToRead);
					startIndex += lenToRead;
				}
				yield return substring;
			}
		}

		/// <summary>
		/// カード番号に区切り文字を挿入します
		/// </summary>
		/// <param name="cardType"></param>
		/// <param name="cardNumber"></param>
		/// <param name="separator"></param>
		/// <returns></returns>
		public static string SeparatedCardNumber(this eCreditCardType? cardType, string cardNumber,string separator)
		{
			// Trim removes the separators left by trailing empty groups: with " ", "1234567" joins
			// to "1234 567  " and is returned as "1234 567".
			return String.Join(separator, SeparatedStrings(cardNumber, SeparationCounts(cardType))).Trim(separator.ToCharArray());
		}
		/// <summary>
		/// カード番号を最後の区切り以外マスキングした上でハイフンを挿入します
		/// </summary>
		/// <param name="cardType"></param>
		/// <param name="CardNumber"></param>
		/// <returns></returns>
		public static string MaskedSeparatedCardNumbers(this eCreditCardType? cardType, string CardNumber)
		{
			var separatedStrings = SeparatedStrings(CardNumber, SeparationCounts(cardType)).ToArray();
			var untilLastdigits = string.Empty;
			// Every group but the last becomes the same number of asterisks plus a hyphen and the
			// last is kept, so a 15-digit AX number ending 10005 gives "****-******-10005".
			for (var i = 0; i < separatedStrings.Length; i++)
			{
				if (i == separatedStrings.Length - 1)
				{
					untilLastdigits += separatedStrings[i];
					return untilLastdigits;
				}

				untilLastdigits += string.Join("", separatedStrings[i].Select(s => "*").ToArray()) + "-";
			}
			return "";
		}

		/// <summary>
		/// 下4桁の文字列を得る
		/// </summary>
		/// <param name="cardType"></param>
		/// <param name="CardNumber"></param>
		/// <returns></returns>
		public static string SeparatedCardNumbersLastDigits(this eCreditCardType? cardType, string CardNumber)
		{
			var separationCounts = SeparationCounts(cardType);
			if(cardType == eCreditCardType.AX)
			{
				// AX normally splits 4-6-5; regrouping as 4-7-4 makes the last group four digits
				// like the other layouts.
				separationCounts = new[] { 4, 7, 4 };
			}
			var separatedStrings = SeparatedStrings(CardNumber, separationCounts).ToArray();
			// A number no longer than the groups before the last yields an empty string, and
			// digits past the layout's total are not included.
			return separatedStrings[separatedStrings.Length - 1];
		}

		/// <summary>
		/// ハイフン区切りやスペースなしのカード番号を入力チェック用にスペース区切りのものへと変換
		/// </summary>
		/// <param name="cardType"></param>
		/// <param name="CardNumber"></param>
		/// <returns></returns>
		public static string ConvertToSpaceSeparated(this eCreditCardType? cardType, string CardNumber)
		{
			// Only an unseparated number of exactly the type's digit count is regrouped, so VISA
			// "1234567812345678" becomes "1234 5678 1234 5678", while a hyphenated or wrongly
			// sized value comes back unchanged.
			if (string.IsNullOrEmpty(CardNumber) || cardType.NumberOfDigits() != CardNumber.Length)
				return CardNumber;

			return cardType.SeparatedCardNumber(CardNumber, " ");
		}

		/// <summary>
		/// カード番号からスペースを取り除きます
		/// </summary>
		/// <param name="CardNumber"></param>
		/// <returns></returns>
		public static string ConvertToDontSpaceSeparated(this string CardNumber)
		{
			// Removes spaces only; hyphens and other separators stay.
			return CardNumber.Replace(" ", "");
		}
	}
}
