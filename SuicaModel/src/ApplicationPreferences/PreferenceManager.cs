/*
 * Keeps app settings and per-screen flags in the platform key-value store through
 * Xamarin.Essentials.Preferences, with one property per stored key, named after the property
 * itself. Scalar properties read and write the store directly with no in-memory copy, so each get
 * reads the store and each set persists at once. List properties go through GetPreferenceList and
 * SetPreferenceList, which store a list as a JSON array of per-item JSON strings and build a new
 * PreferenceList on every read. ClearPreferences removes a subset of keys so they read as defaults
 * again, and Equals and GetHashCode compare or combine the values read from the store.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Suica.Model.Charge;
using Suica.Model.Notifications;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using static Suica.Model.EventTicket.EventTicketService;
using Suica.Debug.Utility;

namespace Suica.Model.ApplicationPreferences
{
    /// <summary>
    /// 各画面で使用するための永続化された値を管理する関数群
    /// </summary>
    public class PreferenceManager : IPreferencesManager, IEquatable<PreferenceManager>
    {


        #region 初回起動フラグ

        /// <summary>
        /// 初回起動フラグ
        /// </summary>
        public bool IsFirstLaunching
        {
            // The key is the property name taken with nameof, so renaming the property changes the
            // key and a value stored under the old name is no longer read. While the key is
            // absent, Get returns the given default, here true, so the flag reads true until false
            // is stored.
            get => Xamarin.Essentials.Preferences.Get(nameof(IsFirstLaunching), true);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsFirstLaunching), value);
        }

        /// <summary>
        /// サーバー情報_表示フラグ_Suicaグリーン券
        /// </summary>
        public bool WillShowingGreenTicketCaution
        {
            // Like the other flags with a true default, this reads true while its key is absent,
            // which is also the case again after ClearPreferences removes it.
            get => Xamarin.Essentials.Preferences.Get(nameof(WillShowingGreenTicketCaution), true);
            set => Xamarin.Essentials.Preferences.Set(nameof(WillShowingGreenTicketCaution), value);
        }

        /// <summary>
        /// サーバー情報_表示フラグ_Suicaパス
        /// </summary>
        public bool WillShowingCommuterPassCaution
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(WillShowingCommuterPassCaution), true);
            set => Xamarin.Essentials.Preferences.Set(nameof(WillShowingCommuterPassCaution), value);
        }

        /// <summary>
        /// サーバー情報_表示フラグ_Suica連携ワンタイムパスワード取得
        /// </summary>
        public bool WillShowingImportSuicaCaution
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(WillShowingImportSuicaCaution), true);
            set => Xamarin.Essentials.Preferences.Set(nameof(WillShowingImportSuicaCaution), value);
        }

        /// <summary>
        /// サーバー情報_表示フラグ_モバイルSuicaでのSF利用
        /// </summary>
        public bool WillShowingUseSFOnExpiredCommuterPass
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(WillShowingUseSFOnExpiredCommuterPass), true);
            set => Xamarin.Essentials.Preferences.Set(nameof(WillShowingUseSFOnExpiredCommuterPass), value);
        }

        /// <summary>
        /// トップメニュー画面にまだ入ったことがないフラグ
        /// </summary>
        public bool IsFirstEnteringTopView
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsFirstEnteringTopView), true);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsFirstEnteringTopView), value);
        }

        /// <summary>
        /// Suicaパス画面にまだ入ったことがないフラグ
        /// </summary>
        public bool IsFirstEnteringCommuterPassView
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsFirstEnteringCommuterPassView), true);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsFirstEnteringCommuterPassView), value);
        }

        /// <summary>
        /// Suicaグリーン券画面にまだ入ったことがないフラグ
        /// </summary>
        public bool IsFirstEnteringGreenTicketView
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsFirstEnteringGreenTicketView), true);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsFirstEnteringGreenTicketView), value);
        }

        /// <summary>
        /// イベントチャージ－マイチケット画面にまだ入ったことがないフラグ
        /// </summary>
        public bool IsFirstEnteringEventTicketView
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsFirstEnteringEventTicketView), true);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsFirstEnteringEventTicketView), value);
        }

        /// <summary>
        /// 会員認証機能画面にまだ入ったことがないフラグ
        /// </summary>
        public bool IsFirstEnteringMembershipView
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsFirstEnteringMembershipView), true);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsFirstEnteringMembershipView), value);
        }

        /// <summary>
        /// お知らせ一覧データの最終更新日
        /// </summary>
        public string NoticeListLastModified
        {
            // While the key is absent this reads null rather than an empty string, so callers must
            // handle null.
            get => Xamarin.Essentials.Preferences.Get(nameof(NoticeListLastModified), null);
            set => Xamarin.Essentials.Preferences.Set(nameof(NoticeListLastModified), value);
        }

        /// <summary>
        /// アイコン一覧データの最終更新日
        /// </summary>
        public string IconListLastModified
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IconListLastModified), null);
            set => Xamarin.Essentials.Preferences.Set(nameof(IconListLastModified), value);
        }

        /// <summary>
        /// 駅検索マスターデータの最終更新日
        /// </summary>
        public string SearchStationMasterLastModified
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(SearchStationMasterLastModified), null);
            set => Xamarin.Essentials.Preferences.Set(nameof(SearchStationMasterLastModified), value);
        }

        /// <summary>
        /// 言語リソースデータの最終更新日
        /// </summary>
        public string LanguageResourceLastModified
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(LanguageResourceLastModified), null);
            set => Xamarin.Essentials.Preferences.Set(nameof(LanguageResourceLastModified), value);
        }


        #endregion

        #region お知らせ表示制御フラグ

        /// <summary>
        /// サーバー情報_表示フラグ
        /// </summary>
        public bool WillShowingCautionDialog
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(WillShowingCautionDialog), true);
            set => Xamarin.Essentials.Preferences.Set(nameof(WillShowingCautionDialog), value);
        }

        /// <summary>
        /// サーバー情報_表示フラグ_イベントチャージ－マイチケット
        /// </summary>
        public bool WillShowingEventTicketCautionDialog
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(WillShowingEventTicketCautionDialog), true);
            set => Xamarin.Essentials.Preferences.Set(nameof(WillShowingEventTicketCautionDialog), value);
        }

        /// <summary>
        /// Suicaポケット利用規約同意フラグ
        /// </summary>
        public bool IsAgreeTermsOfSuicaPocket
        {
            // Unlike most flags here, this defaults to false, so an unset or removed key reads
            // false.
            get => Xamarin.Essentials.Preferences.Get(nameof(IsAgreeTermsOfSuicaPocket), false);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsAgreeTermsOfSuicaPocket), value);
        }

        /// <summary>
        /// 個別お知らせ_表示フラグ
        /// </summary>
        public PreferenceList<PersonalNotice> WillShowingPersonalNotice
        {
            // Every read parses the stored JSON into a new list instance. Assigning an empty list
            // removes the earlier stored list.
            get => GetPreferenceList<PersonalNotice>(nameof(WillShowingPersonalNotice));
            // Assigning a list to this property writes it to the store at once. Changing a list
            // returned by the getter does not call SetPreferenceList from here.
            set => SetPreferenceList<PersonalNotice>(nameof(WillShowingPersonalNotice), value);
        }

        /// <summary>
        /// 最後にチャージした結果オブジェクト
        /// </summary>
        public PreferenceList<ChargeResultEntity> LastChargeResult
        {
            // Stored and read in the same array-of-strings form as the other list properties, so
            // ChargeResultEntity must survive a JsonConvert serialize and deserialize round trip.
            get => GetPreferenceList<ChargeResultEntity>(nameof(LastChargeResult));
            set => SetPreferenceList<ChargeResultEntity>(nameof(LastChargeResult), value);
        }

        /// <summary>
        /// 最後に指定した鉄道チャージの遷移先入力金額
        /// </summary>
        public int LastChoudoChargeTargetAmount
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(LastChoudoChargeTargetAmount), 0);
            set => Xamarin.Essentials.Preferences.Set(nameof(LastChoudoChargeTargetAmount), value);
        }

        /// <summary>
        /// 指紋認証機能が利用可能か(デバイス毎)
        /// </summary>
        public bool IsUseFingerprintLoginEnabled
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsUseFingerprintLoginEnabled), true);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsUseFingerprintLoginEnabled), value);
        }

        /// <summary>
        /// 初回チュートリアル 再表示設定
        /// </summary>
        public bool IsShowFirstTutorial
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsShowFirstTutorial), true);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsShowFirstTutorial), value);
        }

        /// <summary>
        /// イベントチケット券面イメージ最終更新日時
        /// </summary>
        public PreferenceList<EventTicketImageLastModified> EventTicketMenuImageLastModified
        {
            get => GetPreferenceList<EventTicketImageLastModified>(nameof(EventTicketMenuImageLastModified));
            set => SetPreferenceList<EventTicketImageLastModified>(nameof(EventTicketMenuImageLastModified), value);
        }

        /// <summary>
        /// イベントチケット券面パーツイメージ最終更新日時
        /// </summary>
        public PreferenceList<EventTicketImageLastModified> EventTicketFaceImageLastModified
        {
            get => GetPreferenceList<EventTicketImageLastModified>(nameof(EventTicketFaceImageLastModified));
            set => SetPreferenceList<EventTicketImageLastModified>(nameof(EventTicketFaceImageLastModified), value);
        }

        /// <summary>
        /// サーバー情報_表示フラグ_モデル変更告知
        /// </summary>
        public bool IsModelChangeAnnounceEntering
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsModelChangeAnnounceEntering), false);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsModelChangeAnnounceEntering), value);
        }
        /// <summary>
        /// IDログイン後 初回起動フラグ
        /// </summary>
        public bool IsFirstEnteringAfterEvdenex
        {
            get => Xamarin.Essentials.Preferences.Get(nameof(IsFirstEnteringAfterEvdenex), true);
            set => Xamarin.Essentials.Preferences.Set(nameof(IsFirstEnteringAfterEvdenex), value);
        }

        #endregion

        #region プリファレンス解析

        /// <summary>
        /// Preference内のJsonArray型を解析して指定した型に変換して取得する。
        /// </summary>
        /// <typeparam name="T">取得するデータの型</typeparam>
        /// <param name="key">Preferenceの識別子</param>
        /// <returns></returns>
        public PreferenceList<T> GetPreferenceList<T>(string key)
        {
            // Parent and Key are set on the list before any item is added, tying the returned list
            // to this manager and to the key it was read from.
            var list = new PreferenceList<T>()
            {
                Parent = this,
                Key = key
            };

            // A missing key yields string.Empty, which skips parsing entirely and returns the
            // empty list built above.
            var cached = Xamarin.Essentials.Preferences.Get(key, string.Empty);
            if (!string.IsNullOrEmpty(cached))
            {
                // データの解析を試みる
                try
                {
                    // The stored text must be valid JSON. Otherwise Parse throws and the exception
                    // reaches the caller through the rethrow below.
                    var arr = JToken.Parse(cached);
                    // HasValues is false for an empty array and for a single primitive token such
                    // as null, and in both cases the returned list stays empty.
                    if (arr.HasValues)
                    {
                        foreach (var child in arr)
                        {
                            // Each array element is itself a string holding one serialized item,
                            // which is the form SetPreferenceList writes. So an item is decoded in
                            // two steps: first the string token, then the JSON inside it. For
                            // example, ["{\"A\":1}"] yields one item built from {"A":1}.
                            var val = child.Value<string>();
                            // Items are added in stored order, so list order survives a save and
                            // load round trip.
                            list.Add(JsonConvert.DeserializeObject<T>(val));
                        }
                    }
                }
                catch (Exception)
                {
                    // Rethrows the same exception with its stack trace, so a stored value that
                    // cannot be parsed fails the whole read and no partly filled list is returned.
                    throw;
                }

            }

            return list;
        }

        /// <summary>
        /// 指定したプリファレンスを上書きで永続化する。
        /// </summary>
        /// <typeparam name="T">保存するデータの型</typeparam>
        /// <param name="key">Preferenceの識別子</param>
        /// <param name="list">保存する内容</param>
        public void SetPreferenceList<T>(string key, PreferenceList<T> list)
        {
            try
            {
                // The array holds strings, not nested objects, which is the form GetPreferenceList
                // expects when it calls Value<string> on each element.
                var arr = new JArray();
                // The list must not be null, because enumerating null throws before anything is
                // written.
                foreach (T obj in list)
                {
                    // Indented formatting only adds whitespace inside each item string, and
                    // GetPreferenceList parses it back the same way.
                    var arrvalue = JsonConvert.SerializeObject(obj, Formatting.Indented);
                    arr.Add(arrvalue);
                }

                // An empty list removes the key, so the next read returns an empty list.
                if (arr.Count > 0)
                {
                    // Set replaces any earlier value under this key, so the stored text matches
                    // exactly the list passed in.
                    Xamarin.Essentials.Preferences.Set(key, arr.ToString());
                }
                else
                {
                    Xamarin.Essentials.Preferences.Remove(key);
                }
            }
            catch (Exception)
            {
                // The store is written only after the whole array is built, so a serialization
                // error thrown in the loop leaves the previously stored value in place and reaches
                // the caller unchanged.
                throw;
            }
        }
        #endregion

        #region インターフェースメッソド

        /// <summary>
        /// アプリケーション外部データの読み込み(マスターファイル情報読み込み)
        /// </summary>
        public Task<bool> LoadPreferences()
        {
            // Does no loading and returns an already completed task with the result true. The
            // properties read the store directly on each access.
            return Task.FromResult(true);
        }

        /// <summary>
        /// アプリケーション外部データの記録(マスターファイル情報記録)
        /// </summary>
        public Task<bool> SavePreferences()
        {
            // Does no saving and returns an already completed task with the result true. Each
            // setter has already written its value to the store.
            return Task.FromResult(true);
        }

        /// <summary>
        /// プリファレンス情報全削除
        /// </summary>
        public void ClearPreferences()
        {
            // Each removed key falls back to its getter default on the next read. For example,
            // IsFirstLaunching reads true again, IsAgreeTermsOfSuicaPocket reads false and
            // LastChoudoChargeTargetAmount reads 0. These keys are not removed and keep their
            // values: SearchStationMasterLastModified, LanguageResourceLastModified,
            // IsShowFirstTutorial, IsModelChangeAnnounceEntering, IsFirstEnteringAfterEvdenex and
            // both event ticket image lists.
            Xamarin.Essentials.Preferences.Remove(nameof(IsFirstLaunching));
            Xamarin.Essentials.Preferences.Remove(nameof(WillShowingGreenTicketCaution));
            Xamarin.Essentials.Preferences.Remove(nameof(WillShowingCommuterPassCaution));
            Xamarin.Essentials.Preferences.Remove(nameof(WillShowingEventTicketCautionDialog));
            Xamarin.Essentials.Preferences.Remove(nameof(WillShowingImportSuicaCaution));
            Xamarin.Essentials.Preferences.Remove(nameof(WillShowingUseSFOnExpiredCommuterPass));
            Xamarin.Essentials.Preferences.Remove(nameof(IsFirstEnteringTopView));
            Xamarin.Essentials.Preferences.Remove(nameof(IsFirstEnteringCommuterPassView));
            Xamarin.Essentials.Preferences.Remove(nameof(IsFirstEnteringGreenTicketView));
            Xamarin.Essentials.Preferences.Remove(nameof(IsFirstEnteringEventTicketView));
            Xamarin.Essentials.Preferences.Remove(nameof(IsFirstEnteringMembershipView));
            Xamarin.Essentials.Preferences.Remove(nameof(IsUseFingerprintLoginEnabled));
            Xamarin.Essentials.Preferences.Remove(nameof(NoticeListLastModified));
            Xamarin.Essentials.Preferences.Remove(nameof(IconListLastModified));
            Xamarin.Essentials.Preferences.Remove(nameof(WillShowingCautionDialog));
            Xamarin.Essentials.Preferences.Remove(nameof(IsAgreeTermsOfSuicaPocket));
            Xamarin.Essentials.Preferences.Remove(nameof(WillShowingPersonalNotice));
            Xamarin.Essentials.Preferences.Remove(nameof(LastChargeResult));
            Xamarin.Essentials.Preferences.Remove(nameof(LastChoudoChargeTargetAmount));
        }

        /// <summary>
        /// データ比較
        /// </summary>
        public override bool Equals(object obj)
        {
            // The as cast yields null for a null argument or any other type, and the typed Equals
            // then returns false.
            return Equals(obj as PreferenceManager);
        }

        /// <summary>
        /// データ比較
        /// </summary>
        public bool Equals([AllowNull] PreferenceManager other)
        {
            // Each property on both sides reads the store again during the comparison.
            // IsModelChangeAnnounceEntering and IsFirstEnteringAfterEvdenex are not compared, so
            // managers that differ only in those are equal.
            return other != null &&
                   IsFirstLaunching == other.IsFirstLaunching &&
                   WillShowingGreenTicketCaution == other.WillShowingGreenTicketCaution &&
                   WillShowingCommuterPassCaution == other.WillShowingCommuterPassCaution &&
                   WillShowingEventTicketCautionDialog == other.WillShowingEventTicketCautionDialog &&
                   WillShowingImportSuicaCaution == other.WillShowingImportSuicaCaution &&
                   WillShowingUseSFOnExpiredCommuterPass == other.WillShowingUseSFOnExpiredCommuterPass &&
                   IsFirstEnteringTopView == other.IsFirstEnteringTopView &&
                   IsFirstEnteringCommuterPassView == other.IsFirstEnteringCommuterPassView &&
                   IsFirstEnteringGreenTicketView == other.IsFirstEnteringGreenTicketView &&
                   IsFirstEnteringEventTicketView == other.IsFirstEnteringEventTicketView &&
                   IsFirstEnteringMembershipView == other.IsFirstEnteringMembershipView &&
                   NoticeListLastModified == other.NoticeListLastModified &&
                   IconListLastModified == other.IconListLastModified &&
                   SearchStationMasterLastModified == other.SearchStationMasterLastModified &&
                   LanguageResourceLastModified == other.LanguageResourceLastModified &&
                   WillShowingCautionDialog == other.WillShowingCautionDialog &&
                   IsAgreeTermsOfSuicaPocket == other.IsAgreeTermsOfSuicaPocket &&
                   SameList(WillShowingPersonalNotice, other.WillShowingPersonalNotice) &&
                   SameList(LastChargeResult, other.LastChargeResult) &&
                   LastChoudoChargeTargetAmount == other.LastChoudoChargeTargetAmount &&
                   IsUseFingerprintLoginEnabled == other.IsUseFingerprintLoginEnabled &&
                   IsShowFirstTutorial == other.IsShowFirstTutorial &&
                   SameList(EventTicketMenuImageLastModified, other.EventTicketMenuImageLastModified) &&
                   SameList(EventTicketFaceImageLastModified, other.EventTicketFaceImageLastModified);

        }

        /// <summary>
        /// リスト内容比較
        /// </summary>
        private static bool SameList<T>(PreferenceList<T> a, PreferenceList<T> b)
        {
            // Two lists count as equal when whatever JsonConvert serializes of them matches as
            // text, so item order matters and two empty lists compare equal.
            return JsonConvert.SerializeObject(a) == JsonConvert.SerializeObject(b);
        }

        /// <summary>
        /// ハッシュ生成
        /// </summary>
        public override int GetHashCode()
        {
            // The multiply-add steps overflow and wrap around in the default unchecked context
            // instead of throwing. As in Equals, IsModelChangeAnnounceEntering and
            // IsFirstEnteringAfterEvdenex are left out.
            int hashCode = 231503192;
            // Each step multiplies the running value by the same constant and adds the next
            // value's hash. A bool hashes to 1 for true and 0 for false, so the result depends on
            // both the values and the order of the steps.
            hashCode = hashCode * -1521134295 + IsFirstLaunching.GetHashCode();
            hashCode = hashCode * -1521134295 + WillShowingGreenTicketCaution.GetHashCode();
            hashCode = hashCode * -1521134295 + WillShowingCommuterPassCaution.GetHashCode();
            hashCode = hashCode * -1521134295 + WillShowingImportSuicaCaution.GetHashCode();
            hashCode = hashCode * -1521134295 + WillShowingUseSFOnExpiredCommuterPass.GetHashCode();
            hashCode = hashCode * -1521134295 + IsFirstEnteringTopView.GetHashCode();
            hashCode = hashCode * -1521134295 + IsFirstEnteringCommuterPassView.GetHashCode();
            hashCode = hashCode * -1521134295 + IsFirstEnteringGreenTicketView.GetHashCode();
            hashCode = hashCode * -1521134295 + IsFirstEnteringEventTicketView.GetHashCode();
            hashCode = hashCode * -1521134295 + IsFirstEnteringMembershipView.GetHashCode();
            // EqualityComparer<string>.Default gives 0 for a null string, so an absent date key
            // adds 0 here instead of throwing.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(NoticeListLastModified);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(IconListLastModified);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SearchStationMasterLastModified);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(LanguageResourceLastModified);
            hashCode = hashCode * -1521134295 + WillShowingCautionDialog.GetHashCode();
            hashCode = hashCode * -1521134295 + WillShowingEventTicketCautionDialog.GetHashCode();
            hashCode = hashCode * -1521134295 + IsAgreeTermsOfSuicaPocket.GetHashCode();
            // This hash comes from the default comparer of the list type, so it depends on that
            // type's own GetHashCode. Each call also reads a new list from the store.
            hashCode = hashCode * -1521134295 + EqualityComparer<PreferenceList<PersonalNotice>>.Default.GetHashCode(WillShowingPersonalNotice);
            hashCode = hashCode * -1521134295 + EqualityComparer<PreferenceList<ChargeResultEntity>>.Default.GetHashCode(LastChargeResult);
            // An int hashes to its own value, so an unset amount of 0 adds 0 at this step.
            hashCode = hashCode * -1521134295 + LastChoudoChargeTargetAmount.GetHashCode();
            hashCode = hashCode * -1521134295 + IsUseFingerprintLoginEnabled.GetHashCode();
            hashCode = hashCode * -1521134295 + IsShowFirstTutorial.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<PreferenceList<EventTicketImageLastModified>>.Default.GetHashCode(EventTicketMenuImageLastModified);
            hashCode = hashCode * -1521134295 + EqualityComparer<PreferenceList<EventTicketImageLastModified>>.Default.GetHashCode(EventTicketFaceImageLastModified);
            return hashCode;
        }

        #endregion
    }
}
