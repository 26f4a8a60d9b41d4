namespace Suica.Model.GreenTicket
{
    /// <summary>
    /// お気に入り区間
    /// One registered favourite section, as GetGreenTicketInfo returns it.
    /// </summary>
    public class Section
    {
        public string DepartureStation { get; set; }
        public string ArrivalStation { get; set; }
        public DateTime? RegisteredDateTime { get; set; }
    }
}
