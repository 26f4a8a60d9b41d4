/*
 * Holds one green ticket history row: departure station, arrival station and purchase time, each
 * of which may be null.
 */
namespace Suica.Model.GreenTicket
{
    public class GreenTicketHitoryEntity
    {
        /// <summary>出発駅</summary>
        public string? DepartureStation { get; set; }
        /// <summary>到着駅</summary>
        public string? ArrivalStation { get; set; }
        /// <summary>購入日時</summary>
        public DateTime? PurchasedDateTime { get; set; }
    }
}
