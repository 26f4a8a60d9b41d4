/*
 * Present is 0 and PointExchange is 1, the reverse of PresentType, so never cast between the two
 * by value.
 */
namespace Suica.Model.GreenTicketPresentReceive
{
    public enum GreenTicketPresentType
    {
        Present,
        PointExchange,
    }
}
