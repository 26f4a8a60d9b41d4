namespace Suica.Model.BusinessEntity.Tickets
{
    /// <summary>
    /// 券の有効期限状態の判定
    /// </summary>
    public static class TicketUtils
    {
        /// <summary>
        /// A pass counts as expiring soon from this many days before its end date: the days in
        /// which the continuation pass can be bought.
        /// </summary>
        public const int ExpireSoonDays = 14;

        /// <summary>
        /// 通学定期状態: 集計済み
        /// </summary>
        private const int PassMenuStatusSettled = 9;

        /// <summary>
        /// expired is the ticket face's 有効期限切れからの日数: positive once the end date has
        /// passed, 0 on the end date, negative before it.
        /// </summary>
        public static bool IsExpired(int expired)
            => expired > 0;

        /// <summary>
        /// Expired after the end date, ExpireSoon on the end date and the ExpireSoonDays before it,
        /// Valid before that.
        /// </summary>
        public static TicketExpiryState GetExpiryState(int expired)
        {
            if (IsExpired(expired))
            {
                return TicketExpiryState.Expired;
            }

            return expired >= -ExpireSoonDays ? TicketExpiryState.ExpireSoon : TicketExpiryState.Valid;
        }

        /// <summary>
        /// Maps the pass menu's 通学定期状態 (0: 未使用, 1: 使用中, 9: 集計済み): a settled pass has
        /// ended, an unused or running one is valid.
        /// </summary>
        public static TicketExpiryState GetExpiryStateForGetPassMenuInfo(int status)
            => status == PassMenuStatusSettled ? TicketExpiryState.Expired : TicketExpiryState.Valid;
    }
}
