/*
 * Keeps the app's settings in one JsonPreference object that is read from and written to a single
 * JSON file through the injected IJsonDao. The manager is built with a DAO and a path.
 * LoadPreferences then fills the in-memory object, either from the file or, when that yields null
 * or throws, from the property initializers. Every interface property forwards to that object, so
 * all of them need a prior LoadPreferences call, and their changes stay in memory until
 * SavePreferences writes the whole object back to the same path. Equals and GetHashCode work over
 * the same subset of setting values.
 */
using Newtonsoft.Json;
using Suica.Debug.Utility;
using Suica.Model.Charge;
using Suica.Model.DAO;
using Suica.Model.DAO.Converters;
using Suica.Model.EventTicket;
using Suica.Model.Notifications;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static Suica.Model.EventTicket.EventTicketService;

namespace Suica.Model.ApplicationPreferences
{
    /// <summary>
    /// <para>アプリケーションの設定を json のシリアライズ・デシリアライズにより管理する</para>
    /// </summary>
    public class JsonPreferenceManager : IPreferencesManager, IEquatable<JsonPreferenceManager>
    {
        /// <summary>
        /// デシリアライズのための DAO オブジェクト
        /// </summary>
        readonly IJsonDao _jsonDao;

        /// <summary>
        /// 設定ファイルのパス
        /// </summary>
        string _preferencePath;

        /// <summary>
        /// 設定ファイルのオブジェクト
        /// </summary>
        JsonPreference _jsonPreference;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="jsonDao"></param>
        public JsonPreferenceManager(IJsonDao jsonDao, string filePath)
        {
            // The DAO serves both directions: LoadPreferences reads through it and SavePreferences
            // writes through it, always at _preferencePath.
            this._jsonDao = jsonDao;
            // Nothing is read here. _jsonPreference stays null until LoadPreferences runs, so
            // touching any setting property, Equals, GetHashCode or ClearPreferences before that
            // throws NullReferenceException.
            this._preferencePath = filePath;
        }

        /// <summary>
        /// <see cref="JsonPreference"/>のプロパティを内包するクラスです。<para/>
        /// プロパティを追加するときは、このクラスにプロパティを追加、
        /// <see cref="JsonPreferenceManager"/>には追加しません。
        /// </summary>
        [JsonObject(MemberSerialization.OptIn)]
        public class JsonPreference
        {
            /// <summary>
            /// スイカポケット規約に同意する場合はtrue
            /// </summary>
            [JsonProperty]
            public bool IsAgreeTermsOfSuicaPocket { get; set; } = false;

            /// <summary>
            /// 初回起動フラグ
            /// </summary>
            [JsonProperty]
            public bool IsFirstLaunching { get; set; } = true;

            /// <summary>
            /// トップ画面へ初めて遷移したときのフラグ
            /// </summary>
            [JsonProperty]
            public bool IsFirstEnteringTopView { get; set; } = true;

            /// <summary>
            /// モデル変更入部
            /// </summary>
            [JsonProperty]
            public bool IsModelChangeAnnounceEntering { get; set; } = false;

            /// <summary>
            /// LANNOZA-ID連携済のかどうか
            /// </summary>
            [JsonProperty]
            public bool IsFirstEnteringAfterEvdenex { get; set; } = true;

            /// <summary>
            /// 定期ビューへ初めて遷移したときのフラグ
            /// </summary>
            [JsonProperty]
            public bool IsFirstEnteringCommuterPassView { get; set; } = true;

            /// <summary>
            /// グリーン券ビューへ初めて遷移したときのフラグ
            /// </summary>
            [JsonProperty]
            public bool IsFirstEnteringGreenTicketView { get; set; } = true;

            /// <summary>
            /// イベントチケットビューへ初めて遷移したときのフラグ
            /// </summary>
            [JsonProperty]
            public bool IsFirstEnteringEventTicketView { get; set; } = true;

            /// <summary>
            /// エニアクセビューへ初めて遷移したときのフラグ
            /// </summary>
            [JsonProperty]
            public bool IsFirstEnteringMembershipView { get; set; } = true;

            /// <summary>
            /// 指紋照合でログインするかのフラグ
            /// </summary>
            [JsonProperty]
            public bool IsUseFingerprintLoginEnabled { get; set; } = true;

            /// <summary>
            /// グリーン券利用時の注意メッセージを表示するかどうか(はいいいえ選択式)
            /// </summary>
            [JsonProperty]
            public bool WillShowingGreenTicketCaution { get; set; } = true;

            /// <summary>
            /// 定期券利用時の注意メッセージを表示するかどうか(はいいいえ選択式)
            /// </summary>
            [JsonProperty]
            public bool WillShowingCommuterPassCaution { get; set; } = true;

            /// <summary>
            /// スイカ情報取込時の注意メッセージを表示するかどうか(はいいいえ選択式)
            /// </summary>
            [JsonProperty]
            public bool WillShowingImportSuicaCaution { get; set; } = true;

            /// <summary>
            /// 期限切れの定期券利用時の注意メッセージを表示するかどうか(はいいいえ選択式)
            /// </summary>
            [JsonProperty]
            public bool WillShowingUseSFOnExpiredCommuterPass { get; set; } = true;

            /// <summary>
            /// 無入力、無通信時の操作を促す
            /// </summary>
            [JsonProperty]
            public bool WillShowingCautionDialog { get; set; } = true;

            /// <summary>
            /// イベントチケット利用の注意を促す
            /// </summary>
            [JsonProperty]
            public bool WillShowingEventTicketCautionDialog { get; set; } = true;

            /// <summary>
            /// 初回チュートリアルを表示するかどうか
            /// </summary>
            [JsonProperty]
            public bool IsShowFirstTutorial { get; set; } = true;

            /// <summary>
            /// 個別お知らせ確認を促す
            /// </summary>
            [JsonProperty]
            public PreferenceList<PersonalNotice> WillShowingPersonalNotice { get; set; } = null;

            /// <summary>
            /// お知らせ一覧最終更新日付
            /// </summary>
            [JsonProperty]
            public string NoticeListLastModified { get; set; } = null;

            /// <summary>
            /// アイコン一覧最終更新日付
            /// </summary>
            [JsonProperty]
            public string IconListLastModified { get; set; } = null;

            /// <summary>
            /// 駅情報一覧最終更新日付
            /// </summary>
            [JsonProperty]
            public string SearchStationMasterLastModified { get; set; } = null;

            /// <summary>
            /// 言語リソース最終更新日付
            /// </summary>
            [JsonProperty]
            public string LanguageResourceLastModified { get; set; } = null;

            /// <summary>
            /// 直前のチャージ結果
            /// </summary>
            [JsonProperty]
            public PreferenceList<ChargeResultEntity> LastChargeResult { get; set; } = null;

            /// <summary>
            /// 直前の通常チャージのチャージ種別
            /// </summary>
            [JsonProperty]
            [JsonConverter(typeof(SelectableChargeTypeConverter))]
            public SelectableChargeType? LastSelectedChargeType { get; set; } = null;

            /// <summary>
            /// 直前のちょうどチャージで選択した目的金額
            /// </summary>
            [JsonProperty]
            public int LastChoudoChargeTargetAmount { get; set; } = 0;

            /// <summary>
            /// 最終記憶イベントチケット券面・メニューイメージ最終更新日付
            /// </summary>
            [JsonProperty]
            public PreferenceList<EventTicketImageLastModified> EventTicketMenuImageLastModified { get; set; } = null;

            /// <summary>
            /// 最終記憶イベントチケット券面・スナップイメージ最終更新日付
            /// </summary>
            [JsonProperty]
            public PreferenceList<EventTicketImageLastModified> EventTicketFaceImageLastModified { get; set; } = null;
        }

        #region Implementation of IPreferenceManager.

        /// <inheritdoc />
        public bool IsFirstLaunching
        {
            // Each property accessor in this region reads or writes the matching JsonPreference
            // property directly, with no validation and no persistence. A value set here reaches
            // the file only at the next SavePreferences.
            get { return this._jsonPreference.IsFirstLaunching; }
            set { this._jsonPreference.IsFirstLaunching = value; }
        }

        /// <inheritdoc />
        public bool IsFirstEnteringTopView
        {
            get { return this._jsonPreference.IsFirstEnteringTopView; }
            set { this._jsonPreference.IsFirstEnteringTopView = value; }
        }

        /// <inheritdoc />
        public bool IsModelChangeAnnounceEntering
        {
            get { return this._jsonPreference.IsModelChangeAnnounceEntering; }
            set { this._jsonPreference.IsModelChangeAnnounceEntering = value; }
        }

        /// <inheritdoc />
        public bool IsFirstEnteringAfterEvdenex
        {
            // This flag is stored and saved like the others. It is left out of Equals, GetHashCode
            // and ClearPreferences, so it survives a clear and does not affect comparison.
            get { return this._jsonPreference.IsFirstEnteringAfterEvdenex; }
            set { this._jsonPreference.IsFirstEnteringAfterEvdenex = value; }

        }

        /// <inheritdoc />
        public bool IsFirstEnteringCommuterPassView
        {
            get { return this._jsonPreference.IsFirstEnteringCommuterPassView; }
            set { this._jsonPreference.IsFirstEnteringCommuterPassView = value; }
        }

        /// <inheritdoc />
        public bool IsFirstEnteringGreenTicketView
        {
            get { return this._jsonPreference.IsFirstEnteringGreenTicketView; }
            set { this._jsonPreference.IsFirstEnteringGreenTicketView = value; }
        }

        /// <inheritdoc />
        public bool IsFirstEnteringEventTicketView
        {
            get { return this._jsonPreference.IsFirstEnteringEventTicketView; }
            set { this._jsonPreference.IsFirstEnteringEventTicketView = value; }
        }

        /// <inheritdoc />
        public bool IsFirstEnteringMembershipView
        {
            get { return this._jsonPreference.IsFirstEnteringMembershipView; }
            set { this._jsonPreference.IsFirstEnteringMembershipView = value; }
        }

        /// <inheritdoc />
        public bool IsUseFingerprintLoginEnabled
        {
            get { return this._jsonPreference.IsUseFingerprintLoginEnabled; }
            set { this._jsonPreference.IsUseFingerprintLoginEnabled = value; }
        }

        /// <inheritdoc />
        public bool WillShowingGreenTicketCaution
        {
            get { return this._jsonPreference.WillShowingGreenTicketCaution; }
            set { this._jsonPreference.WillShowingGreenTicketCaution = value; }
        }

        /// <inheritdoc />
        public bool WillShowingCommuterPassCaution
        {
            get { return this._jsonPreference.WillShowingCommuterPassCaution; }
            set { this._jsonPreference.WillShowingCommuterPassCaution = value; }
        }

        /// <inheritdoc />
        public bool WillShowingImportSuicaCaution
        {
            get { return this._jsonPreference.WillShowingImportSuicaCaution; }
            set { this._jsonPreference.WillShowingImportSuicaCaution = value; }
        }

        /// <inheritdoc />
        public bool WillShowingUseSFOnExpiredCommuterPass
        {
            get { return this._jsonPreference.WillShowingUseSFOnExpiredCommuterPass; }
            set { this._jsonPreference.WillShowingUseSFOnExpiredCommuterPass = value; }
        }

        /// <inheritdoc />
        public string NoticeListLastModified
        {
            // The value is kept as an opaque string, and no date parsing or format check happens
            // here. Null is both the initializer value and what ClearPreferences sets.
            get { return this._jsonPreference.NoticeListLastModified; }
            set { this._jsonPreference.NoticeListLastModified = value; }
        }

        /// <inheritdoc />
        public string IconListLastModified
        {
            get { return this._jsonPreference.IconListLastModified; }
            set { this._jsonPreference.IconListLastModified = value; }
        }

        /// <inheritdoc />
        public string SearchStationMasterLastModified
        {
            // This date keeps its value across ClearPreferences, unlike NoticeListLastModified and
            // IconListLastModified.
            get { return this._jsonPreference.SearchStationMasterLastModified; }
            set { this._jsonPreference.SearchStationMasterLastModified = value; }
        }

        /// <inheritdoc />
        public string LanguageResourceLastModified
        {
            get { return this._jsonPreference.LanguageResourceLastModified; }
            set { this._jsonPreference.LanguageResourceLastModified = value; }
        }

        /// <inheritdoc />
        public PreferenceList<ChargeResultEntity> LastChargeResult
        {
            // PreferenceList is a reference type, since its initializer is null. The getter hands
            // out the instance held by JsonPreference, so adding to or removing from it changes
            // what the next SavePreferences writes, without calling the setter.
            get { return this._jsonPreference.LastChargeResult; }
            set { this._jsonPreference.LastChargeResult = value; }
        }

        /// <inheritdoc />
        public bool WillShowingCautionDialog
        {
            // The initializer and ClearPreferences both make this true, so the dialog flag reads
            // true on a fresh or cleared object.
            get { return this._jsonPreference.WillShowingCautionDialog; }
            set { this._jsonPreference.WillShowingCautionDialog = value; }
        }

        /// <inheritdoc />
        public bool WillShowingEventTicketCautionDialog
        {
            get { return _jsonPreference.WillShowingEventTicketCautionDialog; }
            set { _jsonPreference.WillShowingEventTicketCautionDialog = value; }
        }

        /// <inheritdoc />
        public bool IsAgreeTermsOfSuicaPocket
        {
            get { return _jsonPreference.IsAgreeTermsOfSuicaPocket; }
            set { _jsonPreference.IsAgreeTermsOfSuicaPocket = value; }
        }

        /// <inheritdoc />
        public PreferenceList<PersonalNotice> WillShowingPersonalNotice
        {
            // This list is shared the same way as LastChargeResult: callers get the stored list
            // itself, or null when none has been set or after ClearPreferences.
            get { return _jsonPreference.WillShowingPersonalNotice; }
            set { _jsonPreference.WillShowingPersonalNotice = value; }
        }

        /// <inheritdoc />
        public int LastChoudoChargeTargetAmount
        {
            // Any int is accepted and no range is enforced here. 0 is both the initializer value
            // and the value ClearPreferences sets.
            get { return _jsonPreference.LastChoudoChargeTargetAmount; }
            set { _jsonPreference.LastChoudoChargeTargetAmount = value; }
        }


        /// <inheritdoc />
        public bool IsShowFirstTutorial
        {
            // This value is stored and saved, but it is not part of Equals, GetHashCode or the
            // ClearPreferences reset.
            get { return _jsonPreference.IsShowFirstTutorial; }
            set { _jsonPreference.IsShowFirstTutorial = value; }
        }

        /// <inheritdoc />
        public PreferenceList<EventTicketImageLastModified> EventTicketMenuImageLastModified
        {
            // The menu image list and the face image list below are separate JsonPreference
            // properties. Each starts null and is handed out by reference like LastChargeResult.
            get { return _jsonPreference.EventTicketMenuImageLastModified; }
            set { _jsonPreference.EventTicketMenuImageLastModified = value; }
        }

        /// <inheritdoc />
        public PreferenceList<EventTicketImageLastModified> EventTicketFaceImageLastModified
        {
            get { return _jsonPreference.EventTicketFaceImageLastModified; }
            set { _jsonPreference.EventTicketFaceImageLastModified = value; }
        }

        /// <summary>
        /// 設定項目の読み込み処理を行います。<para/>
        /// ファイルが存在しなかった場合、設定項目の初期化も行います。
        /// </summary>
        /// <returns>設定項目の読み込みに成功した場合は<see langword="true"/>、失敗した場合は<see langword="false"/></returns>
        public async Task<bool> LoadPreferences()
        {
            // The same path appears in every log line of this method, whichever branch it takes.
            Debug.Utility.Logger.Debug("Start load jsonPreferences at " + this._preferencePath);

            // Both failure paths below install a new JsonPreference, so after this method returns
            // the accessors are usable whatever the result. The bool only tells the caller whether
            // stored values were found.
            try
            {
                // JsonPreference is marked MemberSerialization.OptIn, so under Newtonsoft.Json
                // only its [JsonProperty] members take part. How a missing or unreadable file is
                // handled is up to IJsonDao; this method only ever sees a null result or an
                // exception.
                this._jsonPreference =
                    await this._jsonDao.DeserializeJsonAsync<JsonPreference>(this._preferencePath);
                // A null result counts as no stored preferences, not as an error. It is logged at
                // debug level and replaced below.
                if (this._jsonPreference != null)
                {
                    Debug.Utility.Logger.Debug("Succeded to load jsonPreference");
                    // Only this path returns true, and only when the DAO produced a non-null
                    // object.
                    return true;
                }

                Debug.Utility.Logger.Debug("Can't load jsonPreference at " + this._preferencePath + ". Generate new JsonPreference.");
                // These are fresh defaults from the initializers. For example, IsFirstLaunching
                // and IsShowFirstTutorial are true, IsAgreeTermsOfSuicaPocket is false,
                // LastChoudoChargeTargetAmount is 0, and every list and date is null. Nothing is
                // written here, so the file stays as it was until SavePreferences.
                this._jsonPreference = new JsonPreference();
            }
            catch (Exception exception)
            {
                // Any exception raised while awaiting the DAO is logged with its details and
                // swallowed; the caller sees only false.
                Debug.Utility.Logger.Error(exception, "Can't load JsonPreference at " + this._preferencePath + ". Generate new JsonPreference.");
                // This is the same fallback as the null case. After a failed read, the next
                // SavePreferences writes these defaults to the same path.
                this._jsonPreference = new JsonPreference();
            }

            // Both fallback paths reach this line. False here still leaves a usable default object
            // in _jsonPreference.
            return false;
        }

        /// <inheritdoc />
        public async Task<bool> SavePreferences()
        {
            // The entire current object is serialized, not just the changed fields, and the DAO's
            // bool is returned unchanged. Called before LoadPreferences, this hands the DAO a null
            // object.
            return await this._jsonDao.SerializeJsonAsync(this._preferencePath, this._jsonPreference);
        }

        public PreferenceList<T> GetPreferenceList<T>(string key)
        {
            return null;
        }

        public void SetPreferenceList<T>(string key, PreferenceList<T> list)
        {
            return;
        }

        #endregion

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // The as cast gives null for a null argument or for any object that is not a
            // JsonPreferenceManager, and the typed overload then returns false. A derived manager
            // is compared on the same properties.
            return this.Equals(obj as JsonPreferenceManager);
        }

        /// <inheritdoc />
        public bool Equals(JsonPreferenceManager other)
        {
            // Equality is by setting values only; the DAO and the file path take no part.
            // IsModelChangeAnnounceEntering, IsFirstEnteringAfterEvdenex, IsShowFirstTutorial and
            // LastSelectedChargeType are not compared, so two managers differing only in those
            // count as equal. The strings compare by value. Both managers must have been loaded,
            // or reading other's properties throws NullReferenceException.
            return other != null &&
                   this.IsFirstLaunching == other.IsFirstLaunching &&
                   this.WillShowingGreenTicketCaution == other.WillShowingGreenTicketCaution &&
                   this.WillShowingCommuterPassCaution == other.WillShowingCommuterPassCaution &&
                   this.WillShowingEventTicketCautionDialog == other.WillShowingEventTicketCautionDialog &&
                   this.WillShowingImportSuicaCaution == other.WillShowingImportSuicaCaution &&
                   this.WillShowingUseSFOnExpiredCommuterPass == other.WillShowingUseSFOnExpiredCommuterPass &&
                   this.IsFirstEnteringTopView == other.IsFirstEnteringTopView &&
                   this.IsFirstEnteringCommuterPassView == other.IsFirstEnteringCommuterPassView &&
                   this.IsFirstEnteringGreenTicketView == other.IsFirstEnteringGreenTicketView &&
                   this.IsFirstEnteringEventTicketView == other.IsFirstEnteringEventTicketView &&
                   this.IsFirstEnteringMembershipView == other.IsFirstEnteringMembershipView &&
                   this.NoticeListLastModified == other.NoticeListLastModified &&
                   this.IconListLastModified == other.IconListLastModified &&
                   this.SearchStationMasterLastModified == other.SearchStationMasterLastModified &&
                   this.LanguageResourceLastModified == other.LanguageResourceLastModified &&
                   this.WillShowingCautionDialog == other.WillShowingCautionDialog &&
                   this.IsAgreeTermsOfSuicaPocket == other.IsAgreeTermsOfSuicaPocket &&
                   this.WillShowingPersonalNotice == other.WillShowingPersonalNotice &&
                   this.LastChargeResult == other.LastChargeResult &&
                   this.LastChoudoChargeTargetAmount == other.LastChoudoChargeTargetAmount &&
                   this.IsUseFingerprintLoginEnabled == other.IsUseFingerprintLoginEnabled &&
                   EventTicketMenuImageLastModified == other.EventTicketMenuImageLastModified &&
                   EventTicketFaceImageLastModified == other.EventTicketFaceImageLastModified &&
                   EqualityComparer<List<ChargeResultEntity>>.Default.Equals(this.LastChargeResult, other.LastChargeResult);
        }

        /// <inheritdoc />
        public void ClearPreferences()
        {
            // Resets the listed fields to the same values as the JsonPreference initializers.
            // SearchStationMasterLastModified, LanguageResourceLastModified, IsShowFirstTutorial,
            // IsModelChangeAnnounceEntering, IsFirstEnteringAfterEvdenex, LastSelectedChargeType and
            // both event ticket image lists keep their current values. The reset lives in memory
            // only until SavePreferences runs, and it needs a loaded _jsonPreference.
            this._jsonPreference.IsFirstLaunching = true;
            this._jsonPreference.WillShowingGreenTicketCaution = true;
            this._jsonPreference.WillShowingCommuterPassCaution = true;
            this._jsonPreference.WillShowingEventTicketCautionDialog = true;
            this._jsonPreference.WillShowingImportSuicaCaution = true;
            this._jsonPreference.WillShowingUseSFOnExpiredCommuterPass = true;
            this._jsonPreference.IsFirstEnteringTopView = true;
            this._jsonPreference.IsFirstEnteringCommuterPassView = true;
            this._jsonPreference.IsFirstEnteringGreenTicketView = true;
            this._jsonPreference.IsFirstEnteringEventTicketView = true;
            this._jsonPreference.IsFirstEnteringMembershipView = true;
            // Fingerprint login is switched back on by a clear, whatever the user had chosen.
            this._jsonPreference.IsUseFingerprintLoginEnabled = true;
            this._jsonPreference.NoticeListLastModified = null;
            this._jsonPreference.IconListLastModified = null;
            this._jsonPreference.WillShowingCautionDialog = true;
            // IsAgreeTermsOfSuicaPocket is the only flag reset to false, so it reads false after a
            // clear until it is set again.
            this._jsonPreference.IsAgreeTermsOfSuicaPocket = false;
            // Lists are dropped by setting null, not emptied. A caller still holding the old list
            // keeps its own reference, which no longer reaches the saved object.
            this._jsonPreference.WillShowingPersonalNotice = null;
            this._jsonPreference.LastChargeResult = null;
            // Amount 0 matches the initializer, so a cleared object and a freshly created one
            // agree on this field.
            this._jsonPreference.LastChoudoChargeTargetAmount = 0;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The seed and the multiplier are fixed constants. Each step multiplies the running
            // value and adds one setting's hash, so reordering these lines changes the result.
            int hashCode = 2088696339;
            // The multiply-and-add wraps on overflow under C#'s default unchecked arithmetic.
            // Built with checked arithmetic, it would throw OverflowException instead.
            hashCode = hashCode * -1521134295 + this.IsFirstLaunching.GetHashCode();
            hashCode = hashCode * -1521134295 + this.IsFirstEnteringTopView.GetHashCode();
            hashCode = hashCode * -1521134295 + this.IsFirstEnteringCommuterPassView.GetHashCode();
            hashCode = hashCode * -1521134295 + this.IsFirstEnteringGreenTicketView.GetHashCode();
            hashCode = hashCode * -1521134295 + this.IsFirstEnteringEventTicketView.GetHashCode();
            hashCode = hashCode * -1521134295 + this.IsFirstEnteringMembershipView.GetHashCode();
            hashCode = hashCode * -1521134295 + this.IsUseFingerprintLoginEnabled.GetHashCode();
            hashCode = hashCode * -1521134295 + this.WillShowingGreenTicketCaution.GetHashCode();
            hashCode = hashCode * -1521134295 + this.WillShowingCommuterPassCaution.GetHashCode();
            hashCode = hashCode * -1521134295 + this.WillShowingImportSuicaCaution.GetHashCode();
            hashCode = hashCode * -1521134295 + this.WillShowingUseSFOnExpiredCommuterPass.GetHashCode();
            // EqualityComparer<string>.Default gives 0 for null, so unset dates hash without
            // throwing.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.NoticeListLastModified);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.IconListLastModified);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.SearchStationMasterLastModified);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.LanguageResourceLastModified);
            // Lists go through the default comparer, which uses their own GetHashCode and gives 0
            // for null. The hash tracks current values, so it changes whenever any of these
            // settings is set.
            hashCode = hashCode * -1521134295 + EqualityComparer<PreferenceList<ChargeResultEntity>>.Default.GetHashCode(this.LastChargeResult);
            hashCode = hashCode * -1521134295 + this.WillShowingCautionDialog.GetHashCode();
            hashCode = hashCode * -1521134295 + this.WillShowingEventTicketCautionDialog.GetHashCode();
            hashCode = hashCode * -1521134295 + this.IsAgreeTermsOfSuicaPocket.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<PreferenceList<PersonalNotice>>.Default.GetHashCode(this.WillShowingPersonalNotice);
            hashCode = hashCode * -1521134295 + this.LastChoudoChargeTargetAmount.GetHashCode();
            // Unlike the other lines, the two image lists are read without this., but they are the
            // same manager properties.
            hashCode = hashCode * -1521134295 + EqualityComparer<PreferenceList<EventTicketImageLastModified>>.Default.GetHashCode(EventTicketMenuImageLastModified);
            hashCode = hashCode * -1521134295 + EqualityComparer<PreferenceList<EventTicketImageLastModified>>.Default.GetHashCode(EventTicketFaceImageLastModified);
            // The hash covers the same fields Equals compares. Like Equals, it needs a loaded
            // _jsonPreference.
            return hashCode;
        }
    }
}
