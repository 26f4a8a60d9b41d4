/*
 * Extension and static helpers that turn raw values into Japanese display text: prices, account
 * types, price categories, commuter pass types and dates. Unknown account and price types become
 * an empty string. An unknown commuter pass type throws instead.
 */
using System;
using MFCCommonLibrary;

namespace Suica.ViewModel
{
    public static class ValueConverters
    {
        public static string ToFormattedPriceString(this int price)
        {
            // The "#,0" format adds group separators and no decimals. For example, 1234567 becomes
            // "1,234,567" and 0 becomes "0". Separators follow the current culture.
            return price.ToString("#,0");
        }
        public static string BankAccountTypeConverter(this int? accountType)
        {
            // 1 maps to 普通 and 2 maps to 当座. A null value or any other number falls through to "".
            if (accountType == 1)
            {
                return "普通";
            }
            else if (accountType == 2)
            {
                return "当座";
            }
            return "";
        }

        public static string PriceTypeConverter(string priceType)
        {
            // A null or unrecognised priceType goes to default and returns "". "alldays" also
            // returns "", so no suffix is shown.
            switch (priceType)
            {
                case "all":
                    {
                        return "（全て）";
                    }
                case "weekday":
                    {
                        return "（平日料金）";
                    }
                case "holiday":
                    {
                        return "（ホリデー料金）";
                    }
                case "alldays":
                    {
                        return "";
                    }
                case "present":
                    {
                        return "（プレゼント）";
                    }
                case "exchange":
                    {
                        return "（ポイント交換）";
                    }
                case "presentExchange":
                    {
                        return "（プレゼント/ポイント交換）";
                        }
                default:
                    {
                        return "";
                    }
            }
        }

        public static string CommuterPassTypeConverter(int? passType)
        {
            // A null passType, or any code outside 10–14 and 20–25, reaches the throw below.
            // Callers must pass a listed code or handle the Exception.
            if(passType != null)
            {
                switch (passType.Value)
                {
                    case 10:
                    {
                        return "通勤定期券";
                    }
                    case 11:
                    {
                        return "グリーン定期券";
                    }
                    case 12:
                    {
                        return "新幹線定期券";
                    }
                    case 13:
                    {
                        return "通学定期券";
                    }
                    case 14:
                    {
                        return "新幹線通学定期券";
                    }
                    case 20:
                    {
                        return "二区間通勤定期券";
                    }
                    case 21:
                    {
                        return "二区間グリーン定期券";
                    }
                    case 22:
                    {
                        return "二区間新幹線定期券";
                    }
                    case 23:
                    {
                        return "二区間通学定期券";
                    }
                    case 24: 
                    {
                        return "通学通勤定期券";
                    }
                    case 25:
                    {
                        return "二区間新幹線通学定期券";
                    }
                }
            }
            throw new Exception("passType is invalid.");
        }

        public static string ToJapaneseYearMonthDateString(this DateTime dateTime)
        {
            // Year, month and day are not zero-padded, and spaces separate each number from its
            // unit. For example, month 5 and day 3 give "5 月 3 日".
            return $"{dateTime.Date.Year} 年 {dateTime.Date.Month} 月 {dateTime.Date.Day} 日";
        }

        public static string ToJapaneseYearMonthDateStringWithDayOfWeek(this DateTime dateTime)
        {
            // "ddd" gives the abbreviated day name for the current culture, so the text in
            // brackets depends on the device's culture setting.
            return $"{dateTime.Date.Year} 年 {dateTime.Date.Month} 月 {dateTime.Date.Day} 日（{dateTime.Date.ToString("ddd")}）";
        }
    }
}
