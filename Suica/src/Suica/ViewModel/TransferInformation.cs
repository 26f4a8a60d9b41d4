/*
 * Declares enums for ticket gate status, settlement route and entity kind. TicketGateStatus gives
 * each zone its own bit, so insideBoth equals insideLocal | insideBullet (0b11), and outside, with
 * no bits set, is zero. A flag test for either zone bit therefore also matches insideBoth.
 */
namespace Suica.ViewModel
{
    /// <summary>
    /// 入出場引数
    /// </summary>
    public enum TicketGateStatus
    {
        /// <summary>改札の外にいる</summary>
        outside = 0b00,

        /// <summary>地方側の区域(明確に発表されている場合のみ)</summary>
        insideLocal = 0b01,

        /// <summary>新幹線側の区域(明確に発表されている場合のみ)</summary>
        insideBullet = 0b10,

        /// <summary>場所区域指定のない改札(多いため)</summary>
        insideBoth = 0b01 | 0b10
    }
    public enum StudentPassSettlement
    {
        /// <summary>登録されたスイカからみどりの窓口プリペイド経由の精算</summary>
        RegisteredCredit,

        /// <summary>
        /// With no explicit values, GPay takes 1, after RegisteredCredit at 0.
        /// </summary>
        GPay,

        /// <summary>アプリ起動時からワンショットで決済用カードを登録させる</summary>
        OneShot,

        /// <summary>キャンセルされました</summary>
        Cancel,
    }

    /// <summary>
    /// アプリ内のエンティティ種別
    /// </summary>
    public enum eEntityType
    {
        /// <summary>デジタルカード</summary>
        cardView,

        /// <summary>収入印紙店舗</summary>
        storeView,

        /// <summary>不明</summary>
        unknown,
    }
}
