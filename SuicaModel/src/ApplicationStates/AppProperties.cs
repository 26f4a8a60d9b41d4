/*
 * Holds the application's JSON-backed settings (service URLs, user-agent parts, payment and
 * logging switches and a few limits) and reads or writes them through an injected JSON DAO.
 * LoadAsync first deserializes the file at the path given to the constructor. If that yields null,
 * it falls back to the bundled Property.json from the stream provider, and if that also yields
 * null it writes the current instance to the path instead. A loaded result is copied property by
 * property into this instance, so the same object stays in place for every holder of it. Only
 * members marked JsonProperty are serialized, which keeps the injected services and the path out
 * of the file, while the nested structs group related URLs and compare field by field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Suica.Debug.Utility;
using Suica.Model.DAO;
using Suica.Model.Interfaces;

namespace Suica.Model.ApplicationStates;

/// <summary>
/// Json設定。
/// DIにて Singletonで定義すること
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class AppProperties : IAppProperties, IEquatable<AppProperties>
{

    /// <summary>
    /// Target file for LoadAsync's first read and for every SaveAsync write; it has no JsonProperty
    /// attribute, so opt-in serialization leaves it out of the saved JSON.
    /// </summary>
    private readonly string _appPropertiesFilePath;
    /// <summary>
    /// Supplies the bundled Property.json stream, which LoadAsync reads only when the file at
    /// _appPropertiesFilePath gives no result.
    /// </summary>
    private readonly IStreamProvider _streamProvider;
    /// <summary>
    /// Injected at construction and kept apart from the serialized VersionInfo property, which
    /// LoadAsync overwrites from the JSON; within this class the field is read only by GetHashCode.
    /// </summary>
    private readonly IVersionInfoService _versionInfoService;
    /// <summary>
    /// Performs every read and write of the settings: LoadAsync uses both its path-based and
    /// stream-based deserialize overloads, and SaveAsync uses its serialize call.
    /// </summary>
    private readonly IJsonDao _jsonDao;


    /// <summary>
    /// アプリケーション全体の環境設定
    /// </summary>
    [JsonProperty]
    public EnvironmentInfo Environment { get; internal set; }

    /// <summary>
    /// バージョン番号情報
    /// </summary>
    [JsonProperty]
    public IVersionInfoService VersionInfo { get; internal set; }

    /// <summary>
    /// ローカルリソースのタイムスタンプ
    /// </summary>
    [JsonProperty]
    public string LocalResourceTimeStamp { get; internal set; }

    /// <summary>
    /// 課金用のトークン
    /// </summary>
    [JsonProperty]
    public bool UsePaymentToken { get; internal set; } = true;

    /// <summary>
    /// 課金用のトークン
    /// </summary>
    [JsonProperty]
    public string PaymentToken { get; internal set; }

    /// <summary>
    /// ログ出力
    /// </summary>
    [JsonProperty]
    public bool OutputLog { get; internal set; } = true;

    /// <summary>
    /// 公開鍵チェック実行フラグ
    /// </summary>
    [JsonProperty]
    public bool PublicKeyPinningEnabled { get; internal set; } = true;

    /// <summary>
    /// 外部URL情報
    /// </summary>
    [JsonProperty]
    public ExternalSiteURLInfo ExternalSiteURL { get; internal set; }

    /// <summary>
    /// 航空券URL情報
    /// </summary>
    [JsonProperty]
    public AirCommuterPassURLInfo AirCommuterPassURL { get; internal set; }

    /// <summary>
    /// UserAgent 情報
    /// </summary>
    [JsonProperty]
    public UserAgentInfo UserAgent { get; internal set; }

    /// <summary>
    /// MFIの最低バージョン
    /// </summary>
    [JsonProperty]
    public string MfiLowestVersion { get; internal set; }

    /// <summary>
    /// 学生証の回数制限枚数
    /// </summary>
    [JsonProperty]
    public int LimitStudentCardSize { get; internal set; }

    /// <summary>
    /// WebView表示時にUserAgentを取得するのを強制的に有効にするか
    /// 通常が True で、本値が False の場合はUserAgentの取得をスキップして WebView の初期化が行われます。
    /// </summary>
    [JsonProperty]
    public bool IsWebViewForceEnable { get; internal set; }

    /// <summary>
    /// クレジットカード情報変更での連絡先メールにメールアドレスの入力をもつか
    /// </summary>
    [JsonProperty]
    public bool IsCardHolderEmailEnable { get; internal set; } = true;

    /// <summary>
    /// 環境情報クラス。
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public struct EnvironmentInfo : IEquatable<EnvironmentInfo>
    {
        /// <summary>
        /// SmartIO系のWeb API(本番)の接続URL。
        /// </summary>
        [JsonProperty]
        public string WebAPIBaseURL { get; internal set; }

        /// <summary>
        /// SmartIO系のWeb API(ダミー)の接続URL。
        /// </summary>
        [JsonProperty]
        public string DummyServerURL { get; internal set; }

        /// <summary>
        /// 運転計画リストの接続URL。
        /// </summary>
        [JsonProperty]
        public string NoticeListURL { get; internal set; }

        /// <summary>
        /// リソースルートのURL。
        /// </summary>
        [JsonProperty]
        public string ResourceRootURL { get; internal set; }

        /// <summary>
        /// アイコン一覧の接続URL。
        /// </summary>
        [JsonProperty]
        public string IconListURL { get; internal set; }

        /// <summary>
        /// 駅コードマスタの接続URL。
        /// </summary>
        [JsonProperty]
        public string SearchStationMasterURL { get; internal set; }

        /// <summary>
        /// 言語リソースの接続URL。
        /// </summary>
        [JsonProperty]
        public string LanguageResourceURL { get; internal set; }

        /// <summary>
        /// 会員状態制限URL。
        /// </summary>
        [JsonProperty]
        public string MemberLimitURL { get; internal set; }

        /// <summary>
        /// クレジットカードトークン化URL。
        /// </summary>
        [JsonProperty]
        public string CreditCardNumberTokenURL { get; internal set; }

        /// <summary>
        /// 3DSレスポンスURL。
        /// </summary>
        [JsonProperty]
        public string TdsrAuthURL { get; internal set; }

        /// <summary>
        /// サービスID情報
        /// </summary>
        [JsonProperty]
        public string ServiceID { get; internal set; }

        /// <summary>
        /// JREIDのベースURL
        /// </summary>
        [JsonProperty]
        public string EvdenexSystemBaseURL { get; internal set; }

        /// <summary>
        /// OKbiz連携URL
        /// </summary>
        [JsonProperty]
        public string OKBizBaseURL { get; internal set; }

        /// <summary>
        /// JREIDcs画面遷移先画面ID
        /// </summary>
        [JsonProperty]
        public string JreidcsBaseUrl { get; internal set; }

        /// <summary>
        /// MS型ログイン画面使用可否フラグ
        /// </summary>
        [JsonProperty]
        public string MsLoginPage { get; internal set; }



        /// <summary>
        /// オブジェクトが等しいか比較する。
        /// </summary>
        /// <param name="obj">オブジェクト</param>
        /// <returns>true、等しい</returns>
        override public bool Equals(object obj)
        {
            // The type pattern unboxes a boxed EnvironmentInfo; null or any other type fails the
            // test and reaches the false branch.
            if (obj is EnvironmentInfo info)
            {
                // Forwards to the typed overload so both Equals methods share one definition of
                // equality.
                return Equals(info);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// オブジェクトが等しいか比較する。
        /// </summary>
        /// <param name="other">オブジェクト</param>
        /// <returns>true、等しい</returns>
        public bool Equals(EnvironmentInfo other)
        {
            // Every URL and ID string is compared with ==, which is ordinal and case-sensitive;
            // two nulls count as equal, but null against empty text does not. A field added to the
            // struct has to be added here and to GetHashCode, or two values differing only in that
            // field would compare equal.
            return WebAPIBaseURL == other.WebAPIBaseURL &&
                DummyServerURL == other.DummyServerURL &&
                NoticeListURL == other.NoticeListURL &&
                ResourceRootURL == other.ResourceRootURL &&
                IconListURL == other.IconListURL &&
                SearchStationMasterURL == other.SearchStationMasterURL &&
                LanguageResourceURL == other.LanguageResourceURL &&
                MemberLimitURL == other.MemberLimitURL &&
                CreditCardNumberTokenURL == other.CreditCardNumberTokenURL &&
                TdsrAuthURL == other.TdsrAuthURL &&
                ServiceID == other.ServiceID &&
                EvdenexSystemBaseURL == other.EvdenexSystemBaseURL &&
                OKBizBaseURL == other.OKBizBaseURL &&
                JreidcsBaseUrl == other.JreidcsBaseUrl &&
                MsLoginPage == other.MsLoginPage;
        }

        /// <summary>
        /// オブジェクトのハッシュ値を返す。
        /// </summary>
        /// <returns>ハッシュ値</returns>
        public override int GetHashCode()
        {
            // Starts from a fixed seed, then for each of the fifteen strings that Equals compares,
            // multiplies the running value by a constant and adds that string's hash. The default
            // comparer gives 0 for a null string, so unset URLs hash without throwing. Products
            // wrap on overflow in C#'s default unchecked context unless the project turns on
            // checked arithmetic.
            var hashCode = -568253057;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(WebAPIBaseURL);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DummyServerURL);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(NoticeListURL);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ResourceRootURL);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(IconListURL);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SearchStationMasterURL);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(LanguageResourceURL);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(MemberLimitURL);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(CreditCardNumberTokenURL);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(TdsrAuthURL);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ServiceID);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(EvdenexSystemBaseURL);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(OKBizBaseURL);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(JreidcsBaseUrl);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(MsLoginPage);
            return hashCode;
        }
    }

    /// <summary>
    /// ExternalSiteURL情報
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public struct ExternalSiteURLInfo : IEquatable<ExternalSiteURLInfo>
    {
        /// <summary>
        /// 利用規約
        /// </summary>
        [JsonProperty]
        public string Agreement { get; internal set; }

        /// <summary>
        /// 特約条件
        /// </summary>
        [JsonProperty]
        public string SpecialAgreement { get; internal set; }

        /// <summary>
        /// ICカード利用規約
        /// </summary>
        [JsonProperty]
        public string IcCardRule { get; internal set; }

        /// <summary>
        /// 特約条件(特定モバイル端末向け)
        /// </summary>
        [JsonProperty]
        public string SpecialAgreementForSpecificMobileDevice { get; internal set; }

        /// <summary>
        /// FAQ
        /// </summary>
        [JsonProperty]
        public string Faq { get; internal set; }

        /// <summary>
        /// Suica発行FAQ
        /// </summary>
        [JsonProperty]
        public string FaqForIssueSuica { get; internal set; }

        /// <summary>
        /// 券売機で対応している定期券
        /// </summary>
        [JsonProperty]
        public string ImportableSuica { get; internal set; }

        /// <summary>
        /// Suicaホームページ
        /// </summary>
        [JsonProperty]
        public string SuicaHomepage { get; internal set; }

        /// <summary>
        /// オブジェクトが等しいか比較する。
        /// </summary>
        /// <param name="obj">オブジェクト</param>
        /// <returns>true、等しい</returns>
        override public bool Equals(object obj)
        {
            // Same pattern as EnvironmentInfo: only a boxed ExternalSiteURLInfo reaches the typed
            // comparison, and null or another type returns false.
            if (obj is ExternalSiteURLInfo urlInfo)
            {
                return Equals(urlInfo);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// オブジェクトが等しいか比較する。
        /// </summary>
        /// <param name="other">オブジェクト</param>
        /// <returns>true、等しい</returns>
        public bool Equals(ExternalSiteURLInfo other)
        {
            // Compares all eight page URLs ordinally with ==, so equality depends only on the
            // text, and a null matches only another null.
            return Agreement == other.Agreement &&
                SpecialAgreement == other.SpecialAgreement &&
                IcCardRule == other.IcCardRule &&
                SpecialAgreementForSpecificMobileDevice == other.SpecialAgreementForSpecificMobileDevice &&
                Faq == other.Faq &&
                FaqForIssueSuica == other.FaqForIssueSuica &&
                ImportableSuica == other.ImportableSuica &&
                SuicaHomepage == other.SuicaHomepage;
        }

        /// <summary>
        /// オブジェクトのハッシュ値を返す。
        /// </summary>
        /// <returns>ハッシュ値</returns>
        public override int GetHashCode()
        {
            // Folds the eight strings in the same order that Equals lists them, seed first, so
            // equal values produce equal hashes; null strings contribute 0.
            var hashCode = 1139223445;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Agreement);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SpecialAgreement);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(IcCardRule);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SpecialAgreementForSpecificMobileDevice);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Faq);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(FaqForIssueSuica);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ImportableSuica);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SuicaHomepage);
            return hashCode;
        }
    }

    /// <summary>
    /// AirCommuterPassURL情報
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public struct AirCommuterPassURLInfo : IEquatable<AirCommuterPassURLInfo>
    {
        /// <summary>
        /// 鉄道会社運輸区間(新規購入)
        /// </summary>
        [JsonProperty]
        public string RailwayNewPurchase { get; internal set; }

        /// <summary>
        /// 鉄道会社運輸区間(区間変更)
        /// </summary>
        [JsonProperty]
        public string RailwayChangeSection { get; internal set; }

        /// <summary>
        /// オブジェクトが等しいか比較する。
        /// </summary>
        /// <param name="obj">オブジェクト</param>
        /// <returns>true、等しい</returns>
        override public bool Equals(object obj)
        {
            // Type test and unbox as in the other structs; null or a different type gives false.
            if (obj is AirCommuterPassURLInfo urlInfo)
            {
                return Equals(urlInfo);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// オブジェクトが等しいか比較する。
        /// </summary>
        /// <param name="other">オブジェクト</param>
        /// <returns>true、等しい</returns>
        public bool Equals(AirCommuterPassURLInfo other)
        {
            // Equal only when both route URLs match ordinally; a null on one side matches only a
            // null on the other.
            return RailwayNewPurchase == other.RailwayNewPurchase &&
                RailwayChangeSection == other.RailwayChangeSection;
        }

        /// <summary>
        /// オブジェクトのハッシュ値を返す。
        /// </summary>
        /// <returns>ハッシュ値</returns>
        public override int GetHashCode()
        {
            // The seed-times-multiplier product is a constant expression, and C# rejects an
            // overflowing constant at compile time unless it is wrapped in unchecked, which is why
            // that one product is marked. The remaining multiplications involve runtime values and
            // follow the project's normal overflow setting. The shape is the same as in the longer
            // methods: seed, then multiply and add for each field.
            return (unchecked(953126588 * -1521134295) + EqualityComparer<string>.Default.GetHashCode(RailwayNewPurchase)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(RailwayChangeSection);
        }
    }

    /// <summary>
    /// UserAgent情報
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public struct UserAgentInfo : IEquatable<UserAgentInfo>
    {
        /// <summary>
        /// User-Agent取得時に使用するバージョンコード
        /// </summary>
        [JsonProperty]
        public string VersionCode { get; internal set; }

        /// <summary>
        /// User-Agent取得時に使用するExtraProduct
        /// 拡張プロダクト情報
        /// iOSでは、Suica/4.2.1 のフォーマットでOSのバージョンを後ろに付与する。
        /// </summary>
        [JsonProperty]
        public string ExtraProduct { get; internal set; }

        /// <summary>
        /// フルUserAgent
        /// </summary>
        [JsonProperty]
        public string FullUserAgent { get; internal set; }

        /// <summary>
        /// オブジェクトが等しいか比較する。
        /// </summary>
        /// <param name="obj">オブジェクト</param>
        /// <returns>true、等しい</returns>
        override public bool Equals(object obj)
        {
            // Unboxes to compare as UserAgentInfo; null or another type yields false.
            if (obj is UserAgentInfo urlInfo)
            {
                return Equals(urlInfo);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// オブジェクトが等しいか比較する。
        /// </summary>
        /// <param name="other">オブジェクト</param>
        /// <returns>true、等しい</returns>
        public bool Equals(UserAgentInfo other)
        {
            // All three user-agent strings must match ordinally, so a difference in FullUserAgent
            // alone makes two values unequal.
            return VersionCode == other.VersionCode &&
                ExtraProduct == other.ExtraProduct &&
                FullUserAgent == other.FullUserAgent;
        }

        /// <summary>
        /// オブジェクトのハッシュ値を返す。
        /// </summary>
        /// <returns>ハッシュ値</returns>
        public override int GetHashCode()
        {
            // Nested form of the seed-multiply-add fold over VersionCode, ExtraProduct and
            // FullUserAgent in that order; unchecked covers the constant product for the same
            // compile-time reason as in AirCommuterPassURLInfo.
            return ((unchecked(983492274 * -1521134295) + EqualityComparer<string>.Default.GetHashCode(VersionCode)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ExtraProduct)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(FullUserAgent);
        }
    }

    /// <summary>
    /// Only stores the dependencies. Every serialized property keeps its initializer value until
    /// LoadAsync runs: true for UsePaymentToken, OutputLog, PublicKeyPinningEnabled and
    /// IsCardHolderEmailEnable, and null, zero, false or an all-null struct for the rest.
    /// </summary>
    public AppProperties
        (IJsonDao jsonDao,
        IVersionInfoService versionInfoService,
        IStreamProvider streamProvider,
        string appPropertiesFilePath)
    {
        // No null checks are made here, so a null DAO or stream provider shows up only when
        // LoadAsync or SaveAsync calls into it.
        _jsonDao = jsonDao;
        _versionInfoService = versionInfoService;
        _appPropertiesFilePath = appPropertiesFilePath;
        _streamProvider = streamProvider;
    }

    /// <summary>
    /// 保存しているJSONデータから読み込みます
    /// </summary>
    public async Task LoadAsync()
    {
        // First source is the previously saved file. A null result, whatever the DAO's reason,
        // sends control to the bundled-asset fallback rather than throwing.
        AppProperties appPropertiesFile = await _jsonDao.DeserializeJsonAsync<AppProperties>(_appPropertiesFilePath);
        if (appPropertiesFile == null)
        {
            // 保存しているファイルを取得できなかった場合はAssetから読み取る
            var assetStream = await _streamProvider.GetStreamAsync("Property.json");
            // Without the bundled asset no source of settings is left, so loading fails with
            // InvalidOperationException instead of running on defaults.
            if (assetStream == null)
            {
                // Assetsの読み取り系が失敗すると、アプリケーション動作を継続することは無理かと思います。
                throw new InvalidOperationException("Failed Read Property.json on AssetStream");
            }
            // Reads the asset as UTF-8 through the stream overload. Nothing in this method writes
            // a successfully read asset back to _appPropertiesFilePath, so a later LoadAsync reads
            // the asset again while the saved file still gives null.
            appPropertiesFile = await _jsonDao.DeserializeJsonAsync<AppProperties>(assetStream, System.Text.Encoding.UTF8);
            if (appPropertiesFile == null)
            {
                // When the asset also deserializes to null, the current instance is saved to the
                // path as it stands, holding its initializer values or those from an earlier load.
                // The method then returns without copying anything. A false result from the save
                // becomes an exception instead.
                if (await SaveAsync())
                {
                    Logger.Debug(_appPropertiesFilePath + " not found. Complete to generate Property.json");
                    return;
                }
                else
                {
                    throw new InvalidOperationException("Failed to generate Property.json on " + _appPropertiesFilePath);
                }
            }
            else
            {
                Logger.Debug("Loaded Property.json from Assets");
            }
        }
        else
        {
            Logger.Debug("Loaded Property.json from " + _appPropertiesFilePath + " ");
        }

        // Copies each of the fourteen serialized properties onto this instance instead of
        // replacing the reference, so code already holding this object sees the loaded values. A
        // new JsonProperty must be added to this list as well, or it stays at its initializer
        // value after loading.
        this.Environment = appPropertiesFile.Environment;
        this.ExternalSiteURL = appPropertiesFile.ExternalSiteURL;
        this.AirCommuterPassURL = appPropertiesFile.AirCommuterPassURL;
        this.UserAgent = appPropertiesFile.UserAgent;
        this.OutputLog = appPropertiesFile.OutputLog;
        this.PaymentToken = appPropertiesFile.PaymentToken;
        this.UsePaymentToken = appPropertiesFile.UsePaymentToken;
        this.PublicKeyPinningEnabled = appPropertiesFile.PublicKeyPinningEnabled;
        this.VersionInfo = appPropertiesFile.VersionInfo;
        this.LocalResourceTimeStamp = appPropertiesFile.LocalResourceTimeStamp;
        this.IsWebViewForceEnable = appPropertiesFile.IsWebViewForceEnable;
        this.MfiLowestVersion = appPropertiesFile.MfiLowestVersion;
        this.LimitStudentCardSize = appPropertiesFile.LimitStudentCardSize;
        this.IsCardHolderEmailEnable = appPropertiesFile.IsCardHolderEmailEnable;
    }

    /// <summary>
    /// 現在保持している内容をJSONデータに保存します
    /// </summary>
    public async Task<bool> SaveAsync()
    {
        // Writes this instance to the path; opt-in serialization includes only JsonProperty
        // members, not the injected services or the path. The DAO's bool is passed through
        // unchanged, and LoadAsync uses it to choose between returning and throwing.
        return await _jsonDao.SerializeJsonAsync(_appPropertiesFilePath, this);
    }

    /// <summary>
    /// Reads a URI from a named key of a JSON object, with a fallback. For example, when the key is
    /// absent the JObject indexer returns null and defaultUri is returned as given, including when
    /// defaultUri itself is null.
    /// </summary>
    private static Uri GetUri(JObject json, string name, Uri defaultUri)
    {
        if (json[name] is null)
        {
            return defaultUri;
        }
        else
        {
            // Casts the token to string and parses it. The Uri string constructor throws
            // UriFormatException for text that is not an absolute URI, and that exception
            // propagates to the caller.
            return new Uri(((string)json[name]));
        }
    }


    /// <summary>
    /// オブジェクトが等しいか比較する。
    /// </summary>
    /// <param name="obj">オブジェクト</param>
    /// <returns>true、等しい</returns>
    public override bool Equals(object obj)
    {
        // The as-cast yields null for null or any non-AppProperties object, and the typed overload
        // then returns false.
        return Equals(obj as AppProperties);
    }

    /// <summary>
    /// オブジェクトが等しいか比較する。
    /// </summary>
    /// <param name="other">オブジェクト</param>
    /// <returns>true、等しい</returns>
    public bool Equals(AppProperties other)
    {
        // Checks the reference for null first, then compares members. The structs use their own
        // typed Equals through EqualityComparer, VersionInfo uses whatever Equals its
        // implementation defines, and strings compare ordinally.
        return other != null &&
               EqualityComparer<EnvironmentInfo>.Default.Equals(Environment, other.Environment) &&
               EqualityComparer<IVersionInfoService>.Default.Equals(VersionInfo, other.VersionInfo) &&
               UsePaymentToken == other.UsePaymentToken &&
               PaymentToken == other.PaymentToken &&
               OutputLog == other.OutputLog &&
               PublicKeyPinningEnabled == other.PublicKeyPinningEnabled &&
               EqualityComparer<ExternalSiteURLInfo>.Default.Equals(ExternalSiteURL, other.ExternalSiteURL) &&
               EqualityComparer<AirCommuterPassURLInfo>.Default.Equals(AirCommuterPassURL, other.AirCommuterPassURL) &&
               EqualityComparer<UserAgentInfo>.Default.Equals(UserAgent, other.UserAgent) &&
               MfiLowestVersion == other.MfiLowestVersion &&
               LimitStudentCardSize == other.LimitStudentCardSize &&
               IsCardHolderEmailEnable == other.IsCardHolderEmailEnable;
    }

    /// <summary>
    /// オブジェクトのハッシュ値を返す。
    /// </summary>
    /// <returns>ハッシュ値</returns>
    public override int GetHashCode()
    {
        // Same seed-multiply-add fold as the nested structs. It covers the serialized properties
        // plus the path and the injected stream provider, version service and DAO. Each struct
        // contributes through its own GetHashCode, and null references contribute 0 through the
        // default comparer.
        var hashCode = 1094091205;
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(_appPropertiesFilePath);
        hashCode = hashCode * -1521134295 + EqualityComparer<IStreamProvider>.Default.GetHashCode(_streamProvider);
        hashCode = hashCode * -1521134295 + Environment.GetHashCode();
        hashCode = hashCode * -1521134295 + EqualityComparer<IVersionInfoService>.Default.GetHashCode(VersionInfo);
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(LocalResourceTimeStamp);
        hashCode = hashCode * -1521134295 + UsePaymentToken.GetHashCode();
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(PaymentToken);
        hashCode = hashCode * -1521134295 + OutputLog.GetHashCode();
        hashCode = hashCode * -1521134295 + PublicKeyPinningEnabled.GetHashCode();
        hashCode = hashCode * -1521134295 + ExternalSiteURL.GetHashCode();
        hashCode = hashCode * -1521134295 + AirCommuterPassURL.GetHashCode();
        hashCode = hashCode * -1521134295 + UserAgent.GetHashCode();
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(MfiLowestVersion);
        hashCode = hashCode * -1521134295 + LimitStudentCardSize.GetHashCode();
        hashCode = hashCode * -1521134295 + IsWebViewForceEnable.GetHashCode();
        hashCode = hashCode * -1521134295 + EqualityComparer<IVersionInfoService>.Default.GetHashCode(_versionInfoService);
        hashCode = hashCode * -1521134295 + EqualityComparer<IJsonDao>.Default.GetHashCode(_jsonDao);
        hashCode = hashCode * -1521134295 + IsCardHolderEmailEnable.GetHashCode();
        return hashCode;
    }
}
