/*
 * Fetches the station list; the bool result reports success.
 */
namespace Suica.Model.SearchStation;

public interface ISearchStationInfoDownloader
{
    Task<bool> GetStationListAsync();
}
