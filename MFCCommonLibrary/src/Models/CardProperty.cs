using System;

namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// What is read from one card's blocks: balance, gate state, green car use and the card's
    /// settings flags.
    /// </summary>
    public class CardProperty
    {
        public string Cid { get; set; }
        public string IDm { get; set; }
        public decimal TransitBalance { get; set; }
        public bool IsInStation { get; set; }
        public bool IsInBulletTrainStation { get; set; }
        public bool IsGreenCarTicketUsed { get; set; }
        /// <summary>
        /// Hex text of the green sale block.
        /// </summary>
        public string GreenSaleInfo { get; set; }
        public bool IsBalanceAllowedForCommute { get; set; }
        public bool IsLowBalanceGateNotificationEnabled { get; set; }
        public bool IsTouchDeGoShinkansenEnabled { get; set; }
        /// <summary>
        /// True when the card is on the negative (blocked) list.
        /// </summary>
        public bool NegaState { get; set; }
        public DateTime? LastUseDateTime { get; set; }
    }
}
