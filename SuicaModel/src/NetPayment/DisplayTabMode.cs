/*
 * Names the three net payment tabs: unpaid, paid and expired.
 */
namespace Suica.Model.NetPayment
{
    public enum DisplayTabMode
    {
        Unpaid,
        Paid,
        Expired,
    }
}
