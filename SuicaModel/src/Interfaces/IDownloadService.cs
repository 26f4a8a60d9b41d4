using Suica.Model.Entities.RealmObjects;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;

namespace Suica.Model.Interfaces
{
    /// <summary>
    /// ダウンロード
    /// </summary>
    public interface IDownloadService
    {
        /// <summary>
        /// 検索条件用駅情報
        /// sof_200_station_table.csv と sof_200_station_data.csv
        /// とs_000_support_link.csv
        /// </summary>
        /// <param name="force">更新日付が最新でも強制ダウンロード</param>
        Task Download(bool force);

        /// <summary>
        /// 最終更新日以降ならダウンロード
        /// </summary>
        Task<HttpContent> GetIfModifiedSinceAsync(string url, DateTimeOffset? since);

        /// <summary>
        /// 駅情報ダウンロード
        /// </summary>
        Task<List<SearchStationInfo>> DownloadSearchStationInfoAsync();

        /// <summary>
        /// 他社IC駅コードXMLダウンロード
        /// </summary>
        Task<XmlDocument> DownloadXmlAsync();
    }
}
