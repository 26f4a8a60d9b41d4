/*
 * Filters station-search records to those whose validity window contains the current moment.
 */
namespace Suica.Model.SearchStation;

/// <summary>検索対象条件の拡張です。</summary>
internal static class SearchStationExtensions
{
    /// <summary>現在有効期間内のものを抽出します。</summary>
    /// <param name="source">ソース</param>
    internal static IQueryable<SearchStationEntity> WhereValidDate(this IQueryable<SearchStationEntity> source)
    {
        // StartDate is inclusive and EndDate exclusive, so a record whose EndDate equals now is
        // dropped.
        return source.Where(sse => sse.StartDate <= DateTimeOffset.Now && sse.EndDate > DateTimeOffset.Now);
    }
}
