/*
 * Maps a nullable refund type to its camel-case request string; null or any other value yields
 * null, not an empty string.
 */
using MobileSuicaNGAPI.Constants;


namespace Suica.Model
{
    public static class RefundTypeExtensions
    {
        public static string ToTypeString(this eRefundType? type)
        {
            switch (type)
            {
                case eRefundType.BankAccount:
                    return "bankAccount";
                case eRefundType.CreditCard:
                    return "creditCard";
                default:
                    return null;
            }
        }
    }
}
