/*
 * Bank account kinds with explicit values 1 and 2, so a default value of 0 matches no named
 * member.
 */
namespace Suica.Model.Constants
{
	public enum BankAccountType
	{
		SavingAccount = 1,
		CheckingAccount = 2
	}
}
