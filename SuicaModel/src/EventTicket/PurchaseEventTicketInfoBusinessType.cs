/*
 * Tells GetEventPurchaseInfo whether the purchase is new or from history.
 */
namespace Suica.Model.EventTicket
{
    public enum PurchaseEventTicketInfoBusinessType
    {
        New,
        History,
    }
}
