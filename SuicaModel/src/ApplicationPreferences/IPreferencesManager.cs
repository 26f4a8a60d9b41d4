using Suica.Model.Charge;
using static Suica.Model.EventTicket.EventTicketService;
using Suica.Model.Notifications;
using System.Threading.Tasks;

namespace Suica.Model.ApplicationPreferences
{
    /// <summary>
    /// Holds app flags, last-modified markers and lists, and persists them to a file.
    /// LoadPreferences and SavePreferences report success as a bool instead of throwing, so check
    /// the result. ClearPreferences drops both the in-memory values and the file. The last-modified
    /// values are kept as strings in HTTP-date form, as in the examples above, and are never parsed
    /// to DateTime. Assigning a PreferenceList property replaces the whole list. Later Add,
    /// AddRange, Remove and RemoveAt calls on that list save it through SetPreferenceList, but only
    /// when the list's Parent and Key are set. GetPreferenceList and SetPreferenceList are keyed by
    /// string, so a list saved under one key must be read back with the same key and the same T.
    /// </summary>
    public interface  IPreferencesManager
    {
        /// <summary>
        /// アプリ起動初回であるか
        /// </summary>
        bool IsFirstLaunching { get; set; }


        /// <summary>
        /// グリーン券 注意事項表示するか
        /// </summary>
        bool WillShowingGreenTicketCaution { get; set; }

        /// <summary>
        /// 定期券 注意事項 表示するか
        /// </summary>
        bool WillShowingCommuterPassCaution { get; set; }

        /// <summary>
        /// Suica Import注意事項 表示するか
        /// </summary>
        bool WillShowingImportSuicaCaution { get; set; }

        /// <summary>
        /// 有効期間切れの定期券でSFを使用できる注意事項 表示するか
        /// </summary>
        bool WillShowingUseSFOnExpiredCommuterPass { get; set; }

        /// <summary>
        /// 初めてトップに入るか
        /// </summary>
        bool IsFirstEnteringTopView { get; set; }

        /// <summary>
        /// 初めて定期券画面に入るか
        /// </summary>
        bool IsFirstEnteringCommuterPassView { get; set; }

        /// <summary>
        /// 初めてグリーン券画面に入るか
        /// </summary>
        bool IsFirstEnteringGreenTicketView { get; set; }

        /// <summary>
        /// 初めてイベント券画面に入るか
        /// </summary>
        bool IsFirstEnteringEventTicketView { get; set; }

        /// <summary>
        ///  初めてメンバーズ画面に入るか
        /// </summary>
        bool IsFirstEnteringMembershipView { get; set; }

        /// <summary>
        ///  指紋認証でログインするか
        /// </summary>
        bool IsUseFingerprintLoginEnabled { get; set; }

        /// <summary>
        /// お知らせリストの最終更新日時
        /// 例.Wed, 10 Apr 2019 12:48:52 GMT
        /// </summary>
        string NoticeListLastModified { get; set; }

        /// <summary>
        /// 認証画像の最終更新日時
        /// 例.Wed, 10 Apr 2019 12:20:57 GMT
        /// </summary>
        string IconListLastModified { get; set; }

        /// <summary>
        /// 駅リストの最終更新日時
        /// </summary>
        string SearchStationMasterLastModified { get; set; }

        /// <summary>
        /// 言語設定の最終更新日時
        /// </summary>
        string LanguageResourceLastModified { get; set; }


        /// <summary>
        /// 月額Plus 注意事項 表示するか
        /// </summary>
        bool WillShowingCautionDialog { get; set; }

        /// <summary>
        /// イベント券 注意事項 表示するか
        /// </summary>
        bool WillShowingEventTicketCautionDialog { get; set; }

        /// <summary>
        /// SuicaPocket利用規約に同意済みか
        /// </summary>
        bool IsAgreeTermsOfSuicaPocket { get; set; }

        /// <summary>
        /// まだ表示をしていない個人向けのお知らせ内容
        /// </summary>
        PreferenceList<PersonalNotice> WillShowingPersonalNotice { get; set; }

        /// <summary>
        /// 最後にチャージした結果
        /// </summary>
        PreferenceList<ChargeResultEntity> LastChargeResult { get; set; }
        /// <summary>
        /// 最後にチャージした目標金額
        /// </summary>
        int LastChoudoChargeTargetAmount { get; set; }

        /// <summary>
        /// 初回起動チュートリアル表示済みかどうか
        /// </summary>
        bool IsShowFirstTutorial { get; set; }

        /// <summary>
        /// イベント券メニュー画像の最終更新日時
        /// </summary>
        PreferenceList<EventTicketImageLastModified> EventTicketMenuImageLastModified { get; set; }

        /// <summary>
        /// イベント券表面のサンプル画像最終更新日時
        /// </summary>
        PreferenceList<EventTicketImageLastModified> EventTicketFaceImageLastModified { get; set; }


        /// <summary>
        /// ファイルからPreferencesの情報を読み込みます。
        /// </summary>
        /// <returns><c>true</c>, if preferences was loaded, <c>false</c> otherwise.</returns>
        Task<bool> LoadPreferences();

        /// <summary>
        /// ファイルにPreferencesの情報を保存します。
        /// </summary>
        /// <returns>真：保存成功、偽：失敗</returns>
        Task<bool> SavePreferences();


        /// <summary>
        /// Preferencesの情報 ・ ファイルを削除します
        /// </summary>
        void ClearPreferences();

        /// <summary>
        /// PreferenceList<T>型の項目をkeyで指定して取得します
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        PreferenceList<T> GetPreferenceList<T>(string key);

        /// <summary>
        /// PreferenceList<T>を指定したkeyで登録します
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="list"></param>
        void SetPreferenceList<T>(string key, PreferenceList<T> list);

        /// <summary>
        /// モデル変更案内画面 表示フラグ
        /// </summary>
        bool IsModelChangeAnnounceEntering { get; set; }

        // 鉄道会社用 初回登録済みかどうか
        bool IsFirstEnteringAfterEvdenex { get; set; }
    }

}
