using Suica.Model.Entities.RealmObjects;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;

namespace Suica.Model.Interfaces
{
    /// <summary>
    /// CSV読み込み
    /// </summary>
    public interface IReadCsvService
    {
        /// <summary>
        /// 緑の窓口用CSVファイルを読み込む
        /// </summary>
        Task<List<GreenTicketStationInfo>> ReadGreenStationsFromCsv(Stream stream);

        /// <summary>
        /// 他社IC用CSVファイルを読み込む
        /// </summary>
        Task<List<StationCodeInfo>> ReadStationCodeInfoFromCsv(Stream stream);

        /// <summary>
        /// 検索条件用駅一覧CSVファイルを読み込む
        /// </summary>
        Task<List<SearchStationInfo>> ReadSearchStationInfoFromCsv(Stream stream);
    }
}
