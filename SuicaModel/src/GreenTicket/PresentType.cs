namespace Suica.Model.GreenTicket
{
    /// <summary>
    /// Same two members as GreenTicketPresentType but in reverse order, so PointExchange is 0 here
    /// and 1 there.
    /// </summary>
    public enum PresentType
    {
        /// <summary>
        /// ポイント交換を選択した場合
        /// </summary>
        PointExchange,

        /// <summary>
        /// プレゼントを選択した場合
        /// </summary>
        Present,
    }
}
