namespace MobileSuicaNGAPI.Constants
{
    /// <summary>
    /// 次回予約新規購入 (GetPassMenuInfoResponse reservationNewPass)
    /// </summary>
    public enum eReservationNewPass
    {
        invisible,
        IsAlreadyConfirmed,
        Unavailable,
    }
}
