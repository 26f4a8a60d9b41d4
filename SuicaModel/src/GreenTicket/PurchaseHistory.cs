/*
 * Holds a departure and arrival station pair with no purchase time.
 */
namespace Suica.Model.GreenTicket
{
    public class PurchaseHistory
    {
        /// <summary>出発駅</summary>
        public string? DepartureStation { get; set; }
        /// <summary>到着駅</summary>
        public string? ArrivalStation { get; set; }
    }
}
