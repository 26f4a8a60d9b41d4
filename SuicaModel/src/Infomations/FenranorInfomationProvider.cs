/*
 * Downloads the notice list JSON, caches the notices and their images in Realm, and exposes them
 * as a read-only in-memory list. GetNoticeListAsync first runs the private sync routine, then
 * rebuilds _noticeList from the Realm table in OrderRow order and fires the completion subject, so
 * subscribers see the cached data even when the download returned false. The sync sends
 * If-Modified-Since from the stored preference, stops on 304, and fetches only images whose name
 * or update date changed. It then deletes notices absent from the feed and upserts the rest in one
 * write transaction. The remaining methods set per-notice flags or empty the table.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Realms;
using Suica.Debug.Utility;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.Interfaces;
using MobileSuicaNGAPI.Client;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.Infomations
{
    /// <summary>
    /// おしらせ情報を取得するクラス
    /// </summary>
    public class SuicaInfomationProvider : ISuicaInfomationProvider
    {
        private readonly IAppProperties _appProperties;

        private readonly IPreferencesManager _preferencesManager;

        private readonly IRealmAccessService _realmAccessService;

        private readonly IWebAPI _webAPI;
        
        /// <summary>
        /// Wraps _noticeList in the constructor, so views observe the Clear and Add calls made
        /// during a rebuild but cannot change the list themselves.
        /// </summary>
        public ReadOnlyObservableCollection<NoticeForView> NoticeList { get; }
        
        public IObservable<Unit> GetNoticeListCompletedObservable => _getNoticeListCompletedObservable.AsObservable();

        private ObservableCollection<NoticeForView> _noticeList { get; } = new ObservableCollection<NoticeForView>();

        /// <summary>
        /// Fires once per GetNoticeListAsync call, after the list has been rebuilt; it is never
        /// completed.
        /// </summary>
        private Subject<Unit> _getNoticeListCompletedObservable = new Subject<Unit>();

        /// <summary>
        /// 日時のJSON文字列のフォーマット
        /// </summary>
        private const string JSON_DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        public SuicaInfomationProvider(
            IAppProperties appProperties,
            IPreferencesManager preferences,
            IRealmAccessService realmAccessService,
            IWebAPI webAPI
            )
        {
            _appProperties = appProperties;
            _preferencesManager = preferences;
            _realmAccessService = realmAccessService;
            _webAPI = webAPI;
            NoticeList = new ReadOnlyObservableCollection<NoticeForView>(_noticeList);
        }

        /// <summary>
        /// おしらせ情報を取得
        /// </summary>
        /// <returns></returns>
        public async Task<bool> GetNoticeListAsync()
        {
            // The sync result is passed back but does not gate the rebuild below; only an
            // exception rethrown by the sync skips the rebuild.
            var result = await GetNoticeListAsyncImpl();

            // メモリー上のリスト情報を更新
            using (var realm = _realmAccessService.GetInstance())
            {
                _noticeList.Clear();
                // Stored dates were written with JSON_DATETIME_FORMAT during the upsert, so
                // ParseExact with that same format round-trips them; the null provider means
                // current-culture parsing.
                foreach (var n in realm.All<NoticeRealm>().OrderBy(n => n.OrderRow))
                {
                    var noticeForView = new NoticeForView
                    {
                        MessageId = n.MessageId,
                        StartDate = DateTime.ParseExact(n.StartDate, JSON_DATETIME_FORMAT, null),
                        EndDate = DateTime.ParseExact(n.EndDate, JSON_DATETIME_FORMAT, null),
                        Message = n.Message,
                        Url = n.Url,
                        IsAlreadyRead = n.IsAlreadyRead,
                        Title = n.Title,
                        PopupDisplayFlag = n.PopupDisplayFlag,
                        PopupSuppressFlag = n.PopupSuppressFlag,
                        ImageBody = n.ImageBody
                    };
                    _noticeList.Add(noticeForView);
                }
                // Raised after every row has been added, so handlers always see the complete list.
                _getNoticeListCompletedObservable.OnNext(Unit.Default);
            }
            return result;
        }

        /// <summary>
        /// おしらせ情報を取得
        /// </summary>
        /// <returns></returns>
        private async Task<bool> GetNoticeListAsyncImpl()
        {
            try
            {
                // 通知対象のメッセージの日時
                DateTimeOffset? get_if_modified_since = null;

                // 更新日時情報を取得
                using (var realm = _realmAccessService.GetInstance())
                {
                    // A conditional request is made only when at least one notice is cached, so an
                    // empty table, for example after RemoveNoticeTable, forces a full download
                    // even if a Last-Modified value is still stored.
                    var noticeCount = realm.All<NoticeRealm>().Any();
                    if (noticeCount && _preferencesManager.NoticeListLastModified != null)
                    {
                        DateTimeOffset notice_if_modified_since;
                        // An unparseable stored value leaves the header null, giving an
                        // unconditional request.
                        if (DateTimeOffset.TryParse(_preferencesManager.NoticeListLastModified, out notice_if_modified_since))
                        {
                            get_if_modified_since = notice_if_modified_since;
                        }
                    }
                }

                string json = "";
                string lastModified = "";   // LastModified情報の取得用

                // Json情報をダウンロード
                var response = await _webAPI.GetAsync(new Uri(_appProperties.Environment.NoticeListURL), get_if_modified_since);
                using (response)
                {
                    // 変更が無ければダウンロードしない
                    if (response.StatusCode == HttpStatusCode.NotModified)
                    {
                        // A 304 response means unchanged: it returns true without touching the
                        // database or the stored Last-Modified, and the caller then rebuilds from
                        // the existing cache.
                        return true;
                    }

                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        // Any other non-OK status counts as failure and leaves the cache
                        // untouched.
                        return false;
                    }

                    json = await response.Content.ReadAsStringAsync();
                    // Keeps the previous stored value when the response has no Last-Modified
                    // header; the string written here is what TryParse reads on the next sync.
                    lastModified = response.Content?.Headers?.LastModified?.ToString() ?? _preferencesManager.NoticeListLastModified;
                }

                var notices =
                    JsonConvert.DeserializeObject<NoticeList>(
                        json,
                        new IsoDateTimeConverter { DateTimeFormat = JSON_DATETIME_FORMAT }
                    );

                // Notices whose InfoTarget is "iOS" are dropped. A null document or list becomes
                // empty, and the removal step below then deletes every cached notice.
                var dlNotices = notices?.Notices?.Where(n => n.InfoTarget != "iOS") ?? new List<Notice>();

                // 画像情報を取得
                var imageDic = new Dictionary<int, byte[]>();
                foreach (var n in dlNotices)
                {
                    // 画像情報をDBから取得
                    using (var realm = _realmAccessService.GetInstance())
                    {
                        var notice = realm.Find<NoticeRealm>(n.MessageId);
                        if (notice != null)
                        {
                            // 取得済みnoticeの完全一致チェック
                            if (n.Image == notice.Image && n.ImageUpdateDate == notice.ImageUpdateDate)
                            {
                                // 変更がない場合はDLしない
                                continue;
                            }
                        }
                    }

                    if (n.Image == null)
                    {
                        // 画像を持たない
                        continue;
                    }

                    // 画像の書式は"{バックエンドのパス}/{n.Image}"
                    var uri = new Uri(_appProperties.Environment.NoticeListURL.Substring(0, _appProperties.Environment.NoticeListURL.LastIndexOf('/')+1) + n.Image);
                    var imageResponse = await _webAPI.GetAsync(uri);
                    using (imageResponse)
                    {
                        // A non-OK image response adds no dictionary entry, so the notice is saved
                        // without new image fields and is retried on the next sync.
                        if (imageResponse.StatusCode == HttpStatusCode.OK)
                        {
                            var imageByte = await imageResponse.Content.ReadAsByteArrayAsync();
                            // Dictionary.Add throws on a repeated MessageId in the feed; the
                            // general catch then makes the whole sync return false.
                            imageDic.Add(n.MessageId, imageByte);
                        }
                    }
                }

                // DBを更新
                using (var realm = _realmAccessService.GetInstance())
                {
                    // Removal and upsert share one transaction, so the table never reflects a
                    // half-applied feed.
                    await realm.WriteAsync(() =>
                    {
                        // 消去されたおしらせを除外
                        foreach (NoticeRealm n in realm.All<NoticeRealm>().AsEnumerable().Where(n => !dlNotices.Any(dn => dn.MessageId == n.MessageId)))
                        {
                            realm.Remove(n);
                        }

                        // 更新
                        foreach (var n in dlNotices)
                        {
                            // An existing row is updated in place, so IsAlreadyRead and
                            // PopupSuppressFlag, which are never assigned here, survive each sync;
                            // new rows start with default flags.
                            var noticeRealm = realm.Find<NoticeRealm>(n.MessageId) ?? new NoticeRealm();
                            noticeRealm.MessageId = n.MessageId;
                            noticeRealm.StartDate = n.StartDate.ToString(JSON_DATETIME_FORMAT);
                            noticeRealm.EndDate = n.EndDate.ToString(JSON_DATETIME_FORMAT);
                            noticeRealm.Title = n.Title;
                            noticeRealm.Message = n.Message;
                            noticeRealm.OrderRow = n.OrderRow;
                            noticeRealm.Url = n.Url;
                            noticeRealm.PopupDisplayFlag = n.PopupDisplayFlag;
                            // A notice whose image was removed has its cached body cleared; when
                            // the image fetch was skipped or failed, the old body is kept.
                            if (n.Image == null)
                            {
                                noticeRealm.ImageBody = null;
                            }
                            else
                            {
                                if (imageDic.ContainsKey(n.MessageId))
                                {
                                    noticeRealm.ImageBody = imageDic[n.MessageId];
                                }
                            }
                            // Image and ImageUpdateDate advance only when the image was cleared or
                            // actually downloaded, so a failed download keeps the mismatch that
                            // triggers a retry.
                            if (n.Image == null || imageDic.ContainsKey(n.MessageId))
                            {
                                noticeRealm.Image = n.Image;
                                noticeRealm.ImageUpdateDate = n.ImageUpdateDate;
                            }
                            // The second argument makes Add update the existing row with the same
                            // primary key instead of inserting a duplicate.
                            realm.Add<NoticeRealm>(noticeRealm, true);

                        }
                    });
                }

                // Saved only after the database write succeeds, so a failed write does not advance
                // the If-Modified-Since used next time.
                _preferencesManager.NoticeListLastModified = lastModified;
                return true;
            }
            catch (HttpRequestException ex) when (ex.InnerException is System.Security.Authentication.AuthenticationException)
            {
                // TLS failure is fatal error
                Logger.Error(ex, "AuthenticationException error");
                // TLS authentication failures are rethrown and escape GetNoticeListAsync before
                // the in-memory list is rebuilt.
                throw;
            }
            catch (Exception ex)
            {
                // All other errors are logged at debug level, and the method falls through to
                // return false.
                Logger.Debug("Could not get NoticeList.Json at [" + _appProperties.Environment.NoticeListURL + "]");
                Logger.Debug(ex.GetType().ToString() + ":" + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Sets the flag inside a write transaction; because the sync upsert never assigns this
        /// flag, it persists across refreshes until the notice leaves the feed.
        /// </summary>
        public async Task SetNoticePopupSuppress(int messageId)
        {
            using (var realm = _realmAccessService.GetInstance())
            {
                await realm.WriteAsync(() =>
                {
                    var notice = realm.Find<NoticeRealm>(messageId);
                    notice.PopupSuppressFlag = true;
                });
            }
        }

        /// <summary>
        /// Persists read state the same way; the in-memory list shows it only after the next
        /// GetNoticeListAsync rebuild.
        /// </summary>
        public async Task SetNoticeIsAlreadyRead(int messageId)
        {
            using (var realm = _realmAccessService.GetInstance())
            {
                await realm.WriteAsync(() =>
                {
                    var notice = realm.Find<NoticeRealm>(messageId);
                    notice.IsAlreadyRead = true;
                });
            }
        }

        /// <summary>
        /// Empties the cached table. Errors are logged and swallowed, and an emptied table makes
        /// the next sync skip If-Modified-Since.
        /// </summary>
        public async Task RemoveNoticeTable()
        {
            try
            {
                using (var realm = _realmAccessService.GetInstance())
                {
                    await realm.WriteAsync(() =>
                    {
                        realm.RemoveAll<NoticeRealm>();
                    });
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex, "RemoveNoticeTable error");
            }
        }
    }
}
