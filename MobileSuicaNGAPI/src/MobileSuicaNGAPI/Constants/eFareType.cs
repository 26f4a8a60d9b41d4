namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// 料金区分
    /// </summary>
    public enum eFareType
    {
        /// <summary>
        /// Implicit values start at zero, so inserting a member shifts the number of every later
        /// one.
        /// </summary>
        Weekday,
        Holiday,
        Sales,
    }
}
