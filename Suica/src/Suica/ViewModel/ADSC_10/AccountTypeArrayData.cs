/*
 * Pairs a display label with a nullable bank account type, and offers a fixed list of two choices:
 * savings, then checking.
 */
using Suica.Model.Constants;
using Suica.Model.Extensions;

namespace Suica.ViewModel.ADSC_10
{
    public class AccountTypeArrayData
    {
        public AccountTypeArrayData(string displayName, BankAccountType? accountType)
        {
            DisplayName = displayName;
            AccountType = accountType;
        }


        public string DisplayName
        {
            get;
            set;
        }

        public BankAccountType? AccountType
        {
            get;
            set;
        }



        /// <summary>
        /// The list is built once for the type. Each label comes from its enum value's
        /// GetDisplayName, so the text and the type of an entry always match.
        /// </summary>
        public static AccountTypeArrayData[] AccountTypeArrayDatas { get; } = new[]
        {
            new AccountTypeArrayData(BankAccountType.SavingAccount.GetDisplayName(), BankAccountType.SavingAccount),
            new AccountTypeArrayData(BankAccountType.CheckingAccount.GetDisplayName(), BankAccountType.CheckingAccount)
        };
    }
}
