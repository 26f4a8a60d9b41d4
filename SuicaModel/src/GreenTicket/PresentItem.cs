/*
 * Holds one present, built in one of two ways: by present number, with an availability window, or
 * by green exchange ID.
 */
namespace Suica.Model.GreenTicket
{
    public class PresentItem
    {
        public string? PresentNumber { get; }
        public int PresentUserNumber { get; }
        public int PresentUserNumberSeq { get; }

        public int GreenExchangeId { get; }
        public int GreenExchangeIdSeq { get; }

        public PresentType PresentType { get; }
        public string? Title { get; }
        public DateTime AvailableStartDate { get; }
        public DateTime AvailableEndDate { get; }
        public DateTime LimitDate { get; }

        /// <summary>
        /// This form leaves GreenExchangeId and GreenExchangeIdSeq at zero; the name argument
        /// becomes Title.
        /// </summary>
        public PresentItem(string? presentNumber, int presentUserNumber, int presentUserNumberSeq,
            PresentType presentType, string? name, DateTime availableStartDate, DateTime availableEndDate, DateTime limitDate)
        {
            this.PresentNumber = presentNumber;
            this.PresentUserNumber = presentUserNumber;
            this.PresentUserNumberSeq = presentUserNumberSeq;
            this.PresentType = presentType;
            this.Title = name;
            this.AvailableStartDate = availableStartDate;
            this.AvailableEndDate = availableEndDate;
            this.LimitDate = limitDate;
        }

        /// <summary>
        /// This form leaves PresentNumber null, both user numbers zero, and AvailableStartDate and
        /// AvailableEndDate at default DateTime.
        /// </summary>
        public PresentItem(int greenExchangeId, int greenExchangeIdSeq, PresentType presentType, string? name, DateTime limitDate)
        {
            this.GreenExchangeId = greenExchangeId;
            this.GreenExchangeIdSeq = greenExchangeIdSeq;
            this.PresentType = presentType;
            this.Title = name;
            this.LimitDate = limitDate;
        }
    }
}
