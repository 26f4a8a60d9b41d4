/*
 * Keeps display strings keyed by "screenId.id" in a Realm table and mirrors them in an in-memory
 * list. UpdateTextResourceAsync first seeds the table from the bundled common.json when the table
 * is empty or when the stored last-modified time is older than the bundled time stamp. It then
 * requests the resource URL with that time, replaces the table if new content arrives, and finally
 * copies every row into memory. The lookup methods read only the in-memory list, so they find
 * nothing until UpdateTextResourceAsync has run. Missing keys and bad format strings surface as
 * InvalidTextResourceException.
 */
using Newtonsoft.Json;
using Realms;
using Suica.Debug.Utility;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.DAO;
using Suica.Model.Extensions;
using Suica.Model.Interfaces;
using MobileSuicaNGAPI.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Suica.Model.TextResourceProvider
{
    public class TextResourceProvider : ITextResourceProvider
    {
        private readonly IRealmAccessService _realmAccessService;
        private readonly IWebAPI _webAPI;
        private readonly IAppProperties _appProperties;
        private readonly IPreferencesManager _preferencesManager;
        private readonly IStreamProvider _streamProvider;
        private readonly IJsonDao _jsonDao;

        public const string PLAIN_TEXT = "PLAIN_TEXT";
        public const string RICH_TEXT = "RICH_TEXT";

        /// <summary>
        /// Filled only by UpdateTextResourceAsync; every lookup scans it from the start with First.
        /// </summary>
        private List<TextResource> TextResourceList { get; }

        public TextResourceProvider(
            IRealmAccessService realmAccessService,
            IWebAPI webAPI,
            IAppProperties appProperties,
            IPreferencesManager preferencesManager,
            IStreamProvider streamProvider,
            IJsonDao jsonDao
        )
        {
            _realmAccessService = realmAccessService;
            _webAPI = webAPI;
            _appProperties = appProperties;
            _preferencesManager = preferencesManager;
            _streamProvider = streamProvider;
            _jsonDao = jsonDao;
            TextResourceList = new List<TextResource>();
        }

        public async Task<bool> UpdateTextResourceAsync()
        {
            bool hasValue = false;

            DateTimeOffset lastModified = default;
            DateTimeOffset localResourceTimeStamp = default;
            // A failed TryParse of a null or malformed string leaves DateTimeOffset.MinValue, so
            // an unset preference always counts as older than a real bundled stamp.
            DateTimeOffset.TryParse(_preferencesManager.LanguageResourceLastModified, out lastModified);
            DateTimeOffset.TryParse(_appProperties.LocalResourceTimeStamp, out localResourceTimeStamp);
            using (var realm = _realmAccessService.GetInstance())
            {
                hasValue = realm.All<TextResourceRealm>().Any();
            }
            // Example: the preference holds an earlier time than the bundled stamp, so the table
            // is reseeded and lastModified becomes the bundled stamp, and the download then asks
            // only for anything newer.
            if (!hasValue || lastModified < localResourceTimeStamp)
            {
                // SetDefaultTextResource either returns true or throws, and a throw leaves this
                // method before any download or reload.
                if (await SetDefaultTextResource())
                {
                    _preferencesManager.LanguageResourceLastModified = _appProperties.LocalResourceTimeStamp;
                    lastModified = localResourceTimeStamp;
                }
            }
            // The download's outcome becomes the return value, but the reload below runs whether
            // or not the download succeeded.
            bool result = await DownloadAndSaveTextResource(lastModified);
            using (var realm = _realmAccessService.GetInstance())
            {
                // Clearing first keeps the list an exact copy of the table instead of growing
                // across calls.
                TextResourceList.Clear();
                foreach (var textResourceRealm in realm.All<TextResourceRealm>())
                {
                    var textResource = new TextResource
                    {
                        Id = textResourceRealm.Id,
                        Type = textResourceRealm.Type,
                        Value = textResourceRealm.Value
                    };
                    TextResourceList.Add(textResource);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true on 304 Not Modified or after a successful save, and false when the URL is
        /// unset, the status is anything else, the body is unusable or the save fails. Only
        /// authentication failures are rethrown.
        /// </summary>
        private async Task<bool> DownloadAndSaveTextResource(DateTimeOffset? lastModified)
        {
            var environmentInfo = _appProperties.Environment;
            if (string.IsNullOrEmpty(environmentInfo.LanguageResourceURL))
            {
                Logger.Debug("_appProperties.Environment.LanguageResourceURL is not set.");
                return false;
            }
            string json = null;
            string preferencesNoticeListLastModified = null;
            TextResourceJson textResource = null;
            try
            {
                HttpResponseMessage response =
                    await _webAPI.GetAsync(new Uri(environmentInfo.LanguageResourceURL), lastModified: lastModified);
                using (HttpResponseMessage httpResponseMessage = response)
                {
                    // A 304 reply leaves both the table and the stored time stamp untouched.
                    if (httpResponseMessage.StatusCode == HttpStatusCode.NotModified) return true;
                    if (httpResponseMessage.StatusCode != HttpStatusCode.OK) return false;
                    json = await httpResponseMessage.Content.ReadAsStringAsync();
                    // The Last-Modified header is read before the response is disposed and is null
                    // when the server sends none.
                    preferencesNoticeListLastModified = httpResponseMessage.Content?.Headers?.LastModified?.ToString();
                }

                // A missing required field throws here and is reported below as false.
                textResource = JsonConvert.DeserializeObject<TextResourceJson>(json);
            }
            catch (HttpRequestException e)
                when (e.InnerException is System.Security.Authentication.AuthenticationException)
            {
                Logger.Error(e, "AuthenticationException error");
                throw;
            }
            catch (Exception e)
            {
                Logger.Error(e, "DownloadTextResoucese error");
                return false;
            }

            // jsonを指定してSaveTestResourceを呼出す
            if (textResource?.Resource?.StringList?.Any() != true) return false;

            // Empty lists are rejected above because SaveTextResource removes all rows first and
            // would otherwise leave the table empty.
            if (!await SaveTextResource(textResource))
            {
                return false;
            }

            // Without a Last-Modified header the old value is kept, so the next request reuses the
            // previous time.
            _preferencesManager.LanguageResourceLastModified =
                preferencesNoticeListLastModified ?? _preferencesManager.LanguageResourceLastModified;
            return true;
        }

        /// <summary>
        /// Reads the bundled common.json and turns a null result or a failed save into exceptions.
        /// Every failure is logged and rethrown, so a normal return is always true.
        /// </summary>
        private async Task<bool> SetDefaultTextResource()
        {
            try
            {
                TextResourceJson textResource = null;
                using (var stream = await _streamProvider.GetStreamAsync("common.json"))
                {
                    textResource =
                        await _jsonDao.DeserializeJsonAsync<TextResourceJson>(stream, System.Text.Encoding.UTF8);
                }

                if (textResource == null)
                {
                    throw new InvalidOperationException("Local asset common.json read error.");
                }

                if (!await SaveTextResource(textResource))
                {
                    throw new InvalidOperationException("Local asset common.json save error.");
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Local asset common.json error.");
                throw;
            }
        }


        /// <summary>
        /// Replaces the whole table inside one write transaction: it removes all rows, then adds
        /// one row per component under its combined key. A null resource or list counts as empty.
        /// Any exception, including Realm's error when Add meets a primary key already present, is
        /// logged and reported as false.
        /// </summary>
        private async Task<bool> SaveTextResource(TextResourceJson textResource)
        {
            List<StringResource> stringList = textResource?.Resource?.StringList
                                              ?? new List<StringResource>();

            try
            {
                using (Realm realm = _realmAccessService.GetInstance())
                {
                    await realm.WriteAsync(() =>
                    {
                        realm.RemoveAll<TextResourceRealm>();
                        foreach (StringResource stringResource in stringList)
                        {
                            string screenId = stringResource.ScreenId;
                            foreach (Component component in stringResource.ComponentList
                                                            ?? new List<Component>())
                            {
                                var textResourceRealm = new TextResourceRealm();
                                textResourceRealm.Id = GetPrimaryId(screenId, component.Id);
                                textResourceRealm.Type = component.Type;
                                textResourceRealm.Value = component.Value;
                                realm.Add(textResourceRealm);
                            }
                        }
                    });
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, "SaveTextResource error");
                return false;
            }
        }

        /// <summary>
        /// Example: screen "S1" and id "title" give "S1.title". Because parts may themselves
        /// contain dots, ("a.b","c") and ("a","b.c") both give "a.b.c".
        /// </summary>
        private string GetPrimaryId(string screenId, string id)
        {
            return screenId + "." + id;
        }

        /// <summary>
        /// Plain copy of a row, so lookups do not depend on a Realm instance that is disposed after
        /// loading.
        /// </summary>
        private class TextResource
        {
            public string Id { get; set; }
            public string Type { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// A Type other than exactly RICH_TEXT, including PLAIN_TEXT or null, returns false. When
        /// no row matches, First's InvalidOperationException is rewrapped as
        /// InvalidTextResourceException naming the key.
        /// </summary>
        public bool IsRichText(string screenId, string id)
        {
            string primaryId = GetPrimaryId(screenId: screenId, id: id);
            try
            {
                string textType =
                    TextResourceList.First(predicate: tr => tr.Id == primaryId)
                        .Type;
                return textType == RICH_TEXT;
            }
            catch (InvalidOperationException e)
            {
                throw new InvalidTextResourceException(
                    "TextResource key [" + primaryId + "] not found.", e);
            }
        }

        /// <summary>
        /// Chosen when only two strings are passed, ahead of the params overload below; it throws
        /// the same key-not-found exception.
        /// </summary>
        public string GetTextResourceById(string screenId, string id)
        {
            string primaryId = GetPrimaryId(screenId: screenId, id: id);
            try
            {
                return TextResourceList
                    .First(predicate: tr => tr.Id == primaryId)
                    .Value;
            }
            catch (InvalidOperationException e)
            {
                throw new InvalidTextResourceException(
                    "TextResource key [" + primaryId + "] not found.", e);
            }
        }

        /// <summary>
        /// Example: value "{0} yen" with argument 100 yields "100 yen", while "{1}" with a single
        /// argument throws FormatException. That exception is rewrapped with the screen, id and raw
        /// value. A missing key has already thrown inside the first call.
        /// </summary>
        public string GetTextResourceById(string screenId, string id, params object[] args)
        {
            string fmt = GetTextResourceById(screenId: screenId, id: id);
            try
            {
                return string.Format(fmt, args);
            }
            catch (FormatException e)
            {
                throw new InvalidTextResourceException(
                    "TextResource format failed. " +
                    "[screenId:" + screenId + ", id:" + id + ", value:" + fmt + "]",
                    e);
            }
        }

        /// <summary>
        /// Thrown for missing keys and failed formatting, with the underlying exception kept as
        /// InnerException.
        /// </summary>
        public class InvalidTextResourceException : Exception
        {
            public InvalidTextResourceException(string message, Exception innerException)
                : base(message, innerException)
            {
            }
        }
    }
}
