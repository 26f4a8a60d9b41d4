/*
 * Orders search stations by KensakuKana with culture-sensitive string.Compare.
 */
namespace Suica.Model.Entities;
public class SearchStationComparer : IComparer<SearchStationInfo>
{
    public int Compare(SearchStationInfo x, SearchStationInfo y)
    => string.Compare(x.KensakuKana, y.KensakuKana);
}
