/*
 * Keeps the Realm table of searchable stations current. GetStationListAsync compares the stored
 * last-modified preference with the app's bundled resource timestamp. When the table is empty or
 * older, it rebuilds the table from the bundled EkiKensakuMst.json and then asks the configured
 * remote URL for a newer copy. Each rebuild goes through SaveResource, which replaces the whole
 * table, and then records the timestamp that the next comparison reads.
 */
using MobileSuicaNGAPI.Client;
using Newtonsoft.Json;
using Realms;
using Suica.Debug.Utility;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.DAO;
using Suica.Model.Interfaces;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Suica.Model.SearchStation
{

    public class SearchStationInfoDownloader : ISearchStationInfoDownloader
    {

        private readonly IRealmAccessService _realmAccessService;
        private readonly IWebAPI _webAPI;
        private readonly IAppProperties _appProperties;
        private readonly IPreferencesManager _preferencesManager;
        private readonly IStreamProvider _streamProvider;
        private readonly IJsonDao _jsonDao;

        public SearchStationInfoDownloader(
            IRealmAccessService realmAccessService,
            IWebAPI webAPI,
            IAppProperties appProperties,
            IPreferencesManager preferencesManager,
            IStreamProvider streamProvider,
            IJsonDao jsonDao)
        {
            _realmAccessService = realmAccessService;
            _webAPI = webAPI;
            _appProperties = appProperties;
            _preferencesManager = preferencesManager;
            _streamProvider = streamProvider;
            _jsonDao = jsonDao;
        }

        public async Task<bool> GetStationListAsync()
        {

            // ドメイン項目のうち、リモートから取得する情報はここで取得する。

            DateTimeOffset remoteDate = new DateTimeOffset();

            // On a parse failure remoteDate becomes DateTimeOffset.MinValue, so an unreadable
            // stored value is older than any parsed local timestamp and forces a rebuild.
            DateTimeOffset.TryParse(_preferencesManager.SearchStationMasterLastModified, out remoteDate);

            DateTimeOffset.TryParse(_appProperties.LocalResourceTimeStamp, out var localDate);

            using (var realm = _realmAccessService.GetInstance())
            {
                // Example: stations exist and the preference holds a server Last-Modified a day
                // after LocalResourceTimeStamp, so nothing is reloaded; if both strings fail to
                // parse, both are MinValue and an existing table is also kept.
                if (realm.All<SearchStationEntity>().Any() && remoteDate >= localDate)
                {
                    // 現在の駅リストが最新なら、Remoteからのダウンロードもローカルリソースからのビルドもスキップ
                    return true;
                }
            }

            // ローカルリソースから駅リストを作成する。
            try
            {
                StationList? jsonResult = null;
                using (Stream stream = await _streamProvider.GetStreamAsync("EkiKensakuMst.json"))
                {
                    jsonResult = await _jsonDao.DeserializeJsonAsync<StationList?>(stream, System.Text.Encoding.UTF8);
                    // An empty or missing station list counts as a failure, so the bundled path
                    // does not clear the table.
                    if (jsonResult?.SearchStationList?.Any() != true)
                    {
                        throw new InvalidOperationException("Local EkiKensakuMst.Json read failed.");
                    }
                }
                if (await this.SaveResource(jsonResult) != true)
                {
                    throw new InvalidOperationException("Local EkiKensakuMst.Json save failed.");
                }

                // 更新に成功したのでリソースの時刻を保管する
                _preferencesManager.SearchStationMasterLastModified = _appProperties.LocalResourceTimeStamp;

                // ローカルファイルからの更新でも、リモートにしばらく接続しない場合に混乱するので、アップデートタイミングとしても見なす。
                remoteDate = localDate;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Local EkiKensakuMst.Json load failed.");
                // A failed bundled build is rethrown to the caller instead of returning false, and
                // the remote step is not attempted.
                throw;
            }

            // 駅リストを更新する場合があるので、ダウンロードして更新できる場合は駅リストを作成する
            try
            {
                if (string.IsNullOrEmpty(_appProperties.Environment.SearchStationMasterURL))
                {
                    // No remote URL configured: the bundled data just saved is the final result.
                    return true;
                }

                // 駅リストを取得してくる

                HttpResponseMessage? httpResponse = null;

                // リモートリソースから取得できないかも知れないので取れなければ何もしない
                httpResponse = await _webAPI.GetAsync(new Uri(_appProperties.Environment.SearchStationMasterURL), remoteDate, null);

                if (httpResponse?.StatusCode == System.Net.HttpStatusCode.NotModified)
                {
                    Logger.Debug("EkiKensakuMst.Json has not modified.");
                    // サーバーのファイルに更新がないのでここでリターン
                    return true;
                }
                else if (httpResponse?.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    // ファイルの更新なしやリソースのダウンロード失敗でない別のエラーが発生したのでここでリターン
                    Logger.Debug("EkiKensakuMst.Json download error.");
                    // Covers any other status and a null response; the bundled data stays in
                    // place.
                    return false;
                }

                Logger.Debug("EkiKensakuMst.Json has modified.");

                // A missing body deserializes from an empty string to null, which the Any check
                // below rejects.
                StationList? jsonResult = JsonConvert.DeserializeObject<StationList>(await (httpResponse?.Content?.ReadAsStringAsync() ?? Task.FromResult("")) ?? "");
                if (jsonResult?.SearchStationList?.Any() == true)
                {
                    if (await this.SaveResource(jsonResult))
                    {
                        // 更新に成功したのでリソースの時刻を保管する
                        _preferencesManager.SearchStationMasterLastModified =
                            httpResponse?.Content?.Headers?.LastModified?.ToString() ?? _preferencesManager.SearchStationMasterLastModified;
                        Logger.Debug("EkiKensakuMst.Json Download Success");
                        return true;
                    }
                }
                httpResponse = null;

            }
            catch (HttpRequestException httpEx) when (httpEx.InnerException is System.Security.Authentication.AuthenticationException)
            {
                Logger.Error(httpEx, $"AuthenticationException error");
                // TLS authentication failures are rethrown; every other download error is logged
                // and ends in false.
                throw;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "EkiKensakuMst.Json Download error");
            }

            return false;
        }

        private async Task<bool> SaveResource(StationList? resource)
        {
            // A null resource becomes an empty list, which would leave the table empty after
            // RemoveAll.
            var stationList = resource?.SearchStationList ?? new System.Collections.Generic.List<SearchStationEntity>();

            try
            {
                using var realm = _realmAccessService.GetInstance();
                // Removal and all adds run inside a single Realm write, replacing the whole table
                // rather than merging into it.
                await realm.WriteAsync(() =>
                {
                    realm.RemoveAll<SearchStationEntity>();
                    foreach (var searchStation in stationList)
                    {
                        // 後段で使うCanPurchaseGreenTicket情報を作成する
                        searchStation.CanPurchaseGreenTicket = searchStation.Green?.Any() == true;

                        realm.Add(searchStation);
                    }
                });
                return true;
            }
            catch (Exception ex)
            {
                // Errors are logged and reported as false rather than thrown.
                Logger.Error(ex, "SaveEkiMstResource error");
            }
            return false;
        }

    }
}
