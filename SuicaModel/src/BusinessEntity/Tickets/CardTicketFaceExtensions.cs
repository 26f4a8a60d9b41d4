using System.Collections.Generic;
using MobileSuicaNGAPI.API.NAIQCI;

namespace Suica.Model.BusinessEntity.Tickets
{
    /// <summary>
    /// Builds the ticket faces a card shows from its server data (NAIQCI01).
    /// </summary>
    public static class CardTicketFaceExtensions
    {
        /// <summary>
        /// The "/" is the current culture's date separator, so the text follows the device culture.
        /// </summary>
        private const string DateFormat = "yyyy/MM/dd";

        /// <summary>
        /// 券面情報一覧を取得する（定期券・グリーン券・おトクなきっぷの順）
        /// </summary>
        /// <param name="card">カード情報</param>
        /// <param name="greenSaleInfo">ICチップのグリーン券発売情報（サーバー未反映のグリーン券。全て0なら無し）</param>
        public static IList<TicketFace> GetTicketFaces(this GetSuicaCardInfoResponse.Card card, string greenSaleInfo)
        {
            // At most one face each for the pass, the green ticket and the event ticket, in that
            // order.
            var faces = new List<TicketFace>();

            var pass = card.CommuterPassInfo?.TicketFace;
            if (pass != null)
            {
                // A pass with no second section gets TicketDisplay2 null.
                faces.Add(new TicketFace
                {
                    TicketType = TicketType.Teiki,
                    TicketDisplay = $"{pass.DepartureStationName1}～{pass.ArrivalStationName1}",
                    TicketDisplay2 = string.IsNullOrEmpty(pass.DepartureStationName2) ? null : $"{pass.DepartureStationName2}～{pass.ArrivalStationName2}",
                    ExpirationEnd = pass.EndDate?.ToString(DateFormat),
                });
            }

            var green = card.GreenTicketInfo?.TicketFace;
            if (green != null)
            {
                faces.Add(new TicketFace
                {
                    TicketType = TicketType.Green,
                    TicketDisplay = $"{green.DepartureStation}～{green.ArrivalStation}",
                    ExpirationEnd = green.PurchaseDate?.ToString(DateFormat),
                });
            }
            else if (!string.IsNullOrEmpty(greenSaleInfo) && greenSaleInfo.Trim('0').Length > 0)
            {
                // Used only when the server has no green ticket; a string of only '0' characters,
                // such as "0000", gives no face. The string is shown as it is, with no date.
                faces.Add(new TicketFace
                {
                    TicketType = TicketType.Green,
                    TicketDisplay = greenSaleInfo,
                });
            }

            var eventTicket = card.EventTicketInfo?.TicketFace;
            if (eventTicket != null)
            {
                faces.Add(new TicketFace
                {
                    TicketType = TicketType.EventTicket,
                    TicketDisplay = eventTicket.EventCommodityName,
                    ExpirationEnd = eventTicket.StartDate?.ToString(DateFormat),
                });
            }

            return faces;
        }
    }
}
