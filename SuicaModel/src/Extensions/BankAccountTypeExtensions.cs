/*
 * Turns a BankAccountType into its Japanese display label or its underlying integer.
 */
using Suica.Model.Constants;
using System;

namespace Suica.Model.Extensions
{
    public static class BankAccountTypeExtensions
    {
        public static String GetDisplayName(this BankAccountType type)
        {
            switch (type)
            {
                case BankAccountType.SavingAccount: return "普通";
                case BankAccountType.CheckingAccount: return "当座";
                // Any other value, such as an integer cast to the enum, throws ArgumentException
                // naming the value.
                default: throw new System.ArgumentException("Invalid BankAccountType:" + type.ToString());
            }
        }

        public static Int32 ParseInt(this BankAccountType type) => (Int32)type;
    }
}
