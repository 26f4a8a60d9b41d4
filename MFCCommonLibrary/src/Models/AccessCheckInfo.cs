namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// The card's access check block: balance and settings flags.
    /// </summary>
    public class AccessCheckInfo
    {
        public string Cid { get; set; }
        public decimal TransitBalance { get; set; }
        public bool IsBalanceAllowedForCommute { get; set; }
        public bool IsLowBalanceGateNotificationEnabled { get; set; }
        public bool IsTouchDeGoShinkansenEnabled { get; set; }
        public bool NegaState { get; set; }
    }
}
