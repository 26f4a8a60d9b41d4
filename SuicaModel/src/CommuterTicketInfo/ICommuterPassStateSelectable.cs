/*
 * Synchronous snapshot of two eligibility flags, new purchase and continuation.
 */
namespace Suica.Model.CommuterTicketInfo
{
	public interface ICommuterPassStateSelectable
	{
		// 新規購入可能
		bool CanPurchaseNew { get; }

		// 継続購入可能
		bool CanContinue { get; }
	}
}
