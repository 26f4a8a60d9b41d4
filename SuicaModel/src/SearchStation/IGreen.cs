/*
 * Holds a station key with ticket and pass flags; ISearchStationEntity.GetGreen returns a list of
 * these.
 */
using Realms;
using Suica.Model.Interfaces;
using Suica.Model.SearchStation;
using Suica.Model.Utils;

namespace Suica.Model.SearchStation
{
    public interface IGreen
    {
        string Key { get; set; }
        bool TicketFlg { get; set; }
        bool PassFlg { get; set; }
    }
}
