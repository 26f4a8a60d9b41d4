/*
 * Builds the launch URLs for the web pages and runs the one-time-code exchange used to change a
 * mail address. Each URL builder packs its arguments into an anonymous object, and MakeParam turns
 * it into one opaque session token: JSON, then encryption, then URL-safe Base64. NewGuid gives
 * each object a fresh resultCode and records it in LastGenGuid. GetConfirmCode fetches a code and
 * the current addresses and publishes them through BehaviorSubjects. CheckConfirmCode later sends
 * that stored code, so it should run after GetConfirmCode has finished.
 */
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Interfaces;
using Newtonsoft.Json;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using Suica.Model.Utils;
using System;
using System.Linq;
using System.Reactive.Subjects;
using System.Text;
using System.Threading.Tasks;

namespace Suica.Model.Evdenex
{
    public class EvdenexService : IEvdenexService
    {
        private readonly IWebAPI _webApi;
        private readonly IAppStateService _appStateService;
        private readonly IAppProperties _appProperties;
        private readonly ICryptoService _cryptoService;
        /// <summary>
        /// Every URL builder overwrites this, so it only matches the URL built most recently.
        /// </summary>
        public Guid LastGenGuid { get; private set; }

        /// <summary>
        /// Both start as "" and change only when GetConfirmCode publishes the addresses returned by
        /// the server.
        /// </summary>
        public BehaviorSubject<string> MailAddress { get; } = new BehaviorSubject<string>("");
        public BehaviorSubject<string> SubMailAddress { get; } = new BehaviorSubject<string>("");

        public BehaviorSubject<bool> IsRegisterEvdenex { get; } = new BehaviorSubject<bool>(false);

        /// <summary>
        /// Holds the server-issued code between the two calls; if GetConfirmCode has not finished,
        /// CheckConfirmCode sends "".
        /// </summary>
        public BehaviorSubject<string> _oneTimeCode = new BehaviorSubject<string>("");

        public EvdenexService(
          IWebAPI webApi,
          IAppStateService appStateService,
          IAppProperties appProperties,
          ICryptoService cryptoService)
        {
            _webApi = webApi;
            _appStateService = appStateService;
            _appProperties = appProperties;
            _cryptoService = cryptoService;
        }

        // ID連携IDP認証用URL生成
        public string RequestIdpAuthenticationURL(string mode, string idm=null, string otc=null, string[] idmlist=null)
        {
            // Optional members left null are dropped from the JSON by MakeParam. Because UtcNow
            // has a zero offset, the timestamp always ends in "+00".
            var param = new
            {
                resultCode = NewGuid(),
                mode,
                idm,
                idmlist,
                oneTimeCode = otc,
                timestamp = DateTimeOffset.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffzz")
            };
            var jsonParam = MakeParam(param);
            // The session value is already URL-safe Base64, so it is appended without further
            // escaping.
            var url = _appProperties.Environment.EvdenexSystemBaseURL + "frjida/ka/lg/RequestIdpAuthentication.aspx?session=" + jsonParam;
            Logger.Debug("generated evdenex url " + url);
            return url;
        }

        // 共通ID連携用URL生成
        public string StartCommonIdAssociateURL(string otc)
        {
            // With an empty card list, card is null and reading card.IDm throws a
            // NullReferenceException.
            var card = _appStateService.CardList.FirstOrDefault();
            var param = new
            {
                resultCode = NewGuid(),
                idm = card.IDm,
                oneTimeCode = otc,
                timestamp = DateTimeOffset.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffzz")
            };
            var jsonParam = MakeParam(param);
            var url = _appProperties.Environment.EvdenexSystemBaseURL + "frjida/ka/lg/StartCommonIdAssociate.aspx?session=" + jsonParam;
            Logger.Debug("generated evdenex url " + url);
            return url;
        }

        // 共通ID情報照会画面表示用URL生成
        public string RequestCommonIdInquiryInfoURL(string idm, string[] idmlist=null)
        {
            var param = new
            {
                resultCode = NewGuid(),
                idm,
                idmlist,
                timestamp = DateTimeOffset.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffzz")
            };
            var jsonParam = MakeParam(param);
            // This page uses OKBizBaseURL, while the other builders use EvdenexSystemBaseURL.
            var url = _appProperties.Environment.OKBizBaseURL + "frjida/ka/kc/RequestCommonIdInquiryInfo.aspx?session=" + jsonParam;
            Logger.Debug("generated evdenex url " + url);
            return url;
        }

        // 共通ID用ログアウト処理URL生成
        public string RequestCommonIdLogoutURL(string idm=null)
        {
            // When idm is null, the JSON carries only resultCode and timestamp.
            var param = new
            {
                resultCode = NewGuid(),
                idm,
                timestamp = DateTimeOffset.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffzz")
            };
            var jsonParam = MakeParam(param);
            var url = _appProperties.Environment.EvdenexSystemBaseURL + "frjida/ka/lg/RequestCommonIdLogout.aspx?session=" + jsonParam;
            Logger.Debug("generated evdenex url " + url);
            return url;
        }

        // メールアドレス変更用ワンタイムコードを取得する。
        public async Task GetConfirmCode()
        {
            var request = new MobileSuicaNGAPI.API.NAKAMD.GetConfirmCodeRequest();
            request.Header.BusinessType = "07";

            var card = _appStateService.CardList.FirstOrDefault();
            // Only the first card in the list is sent.
            request.AddCard(card.IDm, card.Cid);

            var response = await _webApi.GetConfirmCodeAsync(request);

            // The code is published before the addresses, so anyone reading MailAddress afterward
            // already has a matching code stored.
            _oneTimeCode.OnNext(response.Result.OneTimeCode);
            MailAddress.OnNext(response.Result.MailAddress.ReplaceBackSlashToYen());
            SubMailAddress.OnNext(response.Result.SubMailAddress.ReplaceBackSlashToYen());
        }

        // メールアドレス変更用ワンタイムコードを確認する。
        public async Task<MobileSuicaNGAPI.API.NAKAMD.CheckConfirmCodeResponse> CheckConfirmCode(string confirmCode)
        {
            var request = new MobileSuicaNGAPI.API.NAKAMD.CheckConfirmCodeRequest();
            request.Header.ApiID = "NAKAMD05";
            request.Header.BusinessType = "07";

            var card = _appStateService.CardList.FirstOrDefault();
            // Unlike the other methods, an empty card list does not throw here; null IDm and Cid
            // are passed on to AddCard.
            request.AddCard(card?.IDm, card?.Cid);
            // Pairs the code stored by GetConfirmCode with the code the user entered.
            request.SetConfirmCode(_oneTimeCode.Value, confirmCode);

            // The response is returned as it is, so the caller decides whether the check
            // succeeded.
            return await _webApi.CheckConfirmCodeAsync(request);
        }

        /// <summary>
        /// Serializes the object as indented JSON, skips null members, encrypts the UTF-8 bytes and
        /// converts the result to Base64 without padding, using the URL-safe alphabet.
        /// </summary>
        private string MakeParam(object param)
        {
            var setting = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore
            };
            var json = JsonConvert.SerializeObject(param, setting);
            Logger.Debug("Evdenex RequestParam length " + json.Length);

            // Base64 output is made URL-safe by removing the '=' padding and swapping characters.
            // For example, "ab+/cd==" becomes "ab-_cd", which can be placed in a query string as
            // it is.
            return Convert.ToBase64String(_cryptoService.EncryptLargeData(Encoding.UTF8.GetBytes(json)))
                .TrimEnd('=')
                .Replace('+', '-')
                .Replace('/', '_');
        }

        /// <summary>
        /// Records every GUID it hands out, so callers can match a later result against
        /// LastGenGuid.
        /// </summary>
        private Guid NewGuid()
        {
            var newGuid = Guid.NewGuid();
            LastGenGuid = newGuid;
            return newGuid;
        }
    }
}
