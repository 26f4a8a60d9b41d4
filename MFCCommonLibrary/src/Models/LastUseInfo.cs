using System;

namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// Where the card's last use was read from: nothing, the ticket-gate record or the
    /// stored-fare history.
    /// </summary>
    public enum eLastUseKind
    {
        Empty,
        TicketGate,
        StoredFare,
    }

    /// <summary>
    /// The card's last use, built from whichever of the gate record and the history is newer.
    /// </summary>
    public class LastUseInfo
    {
        public eLastUseKind Kind { get; }

        public DateTime? Datetime { get; }

        public bool IsEnter { get; }

        public bool IsBulletTrain { get; }

        public LastUseInfo(eLastUseKind kind)
        {
            Kind = kind;
        }

        public LastUseInfo(TicketGateLogInfo ticketGateLogInfo)
        {
            Kind = eLastUseKind.TicketGate;
            Datetime = ticketGateLogInfo.DateTime;
            IsEnter = ticketGateLogInfo.IsEnter;
            IsBulletTrain = ticketGateLogInfo.IsBulletTrain;
        }

        public LastUseInfo(SFLogInfo sfLogInfo)
        {
            Kind = eLastUseKind.StoredFare;
            Datetime = sfLogInfo.ProcessDate;
        }
    }
}
