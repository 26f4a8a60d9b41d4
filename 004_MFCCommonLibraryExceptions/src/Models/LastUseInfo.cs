using System;

namespace MFCCommonLibrary.Models
{
    public enum eLastUseKind
    {
        Empty,
        TicketGate,
        StoredFare,
    }

    /// <summary>
    /// The card's last use, taken from whichever of the gate record and the fare history is newer.
    /// </summary>
    public class LastUseInfo
    {
        public eLastUseKind Kind { get; }
        public bool IsEnter { get; }
        public bool IsBulletTrain { get; }
        public DateTime? Datetime { get; }

        public LastUseInfo(eLastUseKind kind)
        {
            Kind = kind;
        }

        public LastUseInfo(TicketGateLogInfo ticketGateLogInfo)
        {
            Kind = eLastUseKind.TicketGate;
            IsEnter = ticketGateLogInfo.IsEnter;
            IsBulletTrain = ticketGateLogInfo.IsBulletTrain;
            Datetime = ticketGateLogInfo.DateTime;
        }

        public LastUseInfo(SFLogInfo sfLogInfo)
        {
            Kind = eLastUseKind.StoredFare;
            Datetime = sfLogInfo.ProcessDate;
        }
    }
}
