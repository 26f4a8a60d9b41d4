namespace Suica.Model.EventTicket
{
    /// <summary>
    /// イベントチケットサービス
    /// Holds the types the event ticket screens and preferences share; the service members that
    /// implement IEventTicketService are declared in the other part of this class.
    /// </summary>
    public partial class EventTicketService
    {
        /// <summary>
        /// イベントチケット情報 (one entry of the menu, with its image)
        /// </summary>
        public class EventTicketInfo
        {
            public int eventCode;

            public string eventCommodityName;

            public string imageUrl;

            public string notes;

            public string eventUrl;

            public byte[] ImageBody;
        }

        /// <summary>
        /// イベントチケット画像最終更新日付
        /// The Last-Modified value of an image, kept per image URL in the preferences.
        /// </summary>
        public class EventTicketImageLastModified
        {
            public string Url { get; set; }

            public string LastModified { get; set; }
        }
    }
}
