/*
 * Extension and helper methods that turn card-related strings into display text: a six-digit
 * period becomes two slash-separated digit pairs, a card number becomes a brand label plus a
 * masked number, and the pay button gets its label. Input that fails validation is shown as one
 * asterisk per character.
 */
using Suica.Debug.Utility;
using Suica.Model.Constants;


using System;
using System.Collections.Generic;
using System.Linq;

namespace Suica.ViewModel.Parsers
{



    public static class StringFormatter
    {
        public static IEnumerable<IEnumerable<T>> Chunks<T>(
            this IEnumerable<T> enumerable,
            int size)
        {
            // Each chunk is a deferred Take over a growing Skip chain, so the source is enumerated
            // again for every chunk. Size must be positive: with zero or less, Skip never advances
            // and the loop does not end.
            while (enumerable.Any())
            {
                yield return enumerable.Take(size);
                enumerable = enumerable.Skip(size);
            }
        }
        public static string CreditCardPeriodWithThrashFormatter(this string periodByYYYYMM, bool monthFirst = false)
        {
            // The input must be exactly six characters and parse as an int. Otherwise one '*' is
            // returned per character, and null throws at Length.
            if (periodByYYYYMM.Length != 6 ||
                !(int.TryParse(periodByYYYYMM, out int value)))
            {
                Logger.Debug("Invalid argument.");
                return string.Join("", periodByYYYYMM.Select(s => "*"));
            }

            // The first two digits are dropped and the rest is split into pairs, so "123456" gives
            // "34/56", or "56/34" with monthFirst.
            var formattedByTwoChar = periodByYYYYMM.Skip(2)
                                                   .Chunks(2)
                                                   .Select(c => new string(c.ToArray()));

            if (monthFirst)
            {
                formattedByTwoChar = formattedByTwoChar.Reverse();
            }
            return string.Join("/", formattedByTwoChar);
        }

        public static string MaskedCreditCardWithBrandFormatter(this string creditCardNumber)
        {
            var creditCardBrand = CreditCardTypeExtensions.ParseCreditCardType(creditCardNumber);
            var requiredCardNumber = CreditCardTypeExtensions.NumberOfDigits(creditCardBrand);

            // When the length differs from what the detected brand requires, every character is
            // masked and no brand name is shown.
            if (creditCardNumber.Length != requiredCardNumber)
            {
                Logger.Debug("unknown CreditCardBrand!");
                return string.Join("", creditCardNumber.Select(s => "*"));
            }
            return creditCardBrand.ToString() + " " + CreditCardTypeExtensions.MaskedSeparatedCardNumbers(creditCardBrand, creditCardNumber);
        }

        public static string GetPayByCreditCardButtonText(bool isCreditCardRegistered, string creditCardNumber)
        {
            // An unregistered card gives the registration label and a registered card without a
            // number gives an empty string. Any other case returns the number as formatted by
            // AddAsteriskToShortCardNumber.
            if (!isCreditCardRegistered)
            {
                return "クレジットカード登録";
            }

            if (string.IsNullOrEmpty(creditCardNumber))
            {
                return "";
            }

            return CreditCardTypeExtensions.AddAsteriskToShortCardNumber(creditCardNumber, true);
        }
    }
}
