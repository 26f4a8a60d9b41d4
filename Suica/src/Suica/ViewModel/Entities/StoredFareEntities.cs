using System;

namespace Suica.ViewModel.Entities
{
    /// <summary>
    /// Top-up amount shown in a picker; IsSelectable lets an amount be listed but not chosen.
    /// </summary>
    public class SelectableAmountEntity
    {
        public int Amount { get; }

        public bool IsSelectable { get; }

        public SelectableAmountEntity(int amount, bool isSelectable)
        {
            Amount = amount;
            IsSelectable = isSelectable;
        }
    }

    /// <summary>
    /// 入場/入出場記録データ
    /// </summary>
    public class StoredFareHistoryEntity
    {
        /// <summary>
        /// データ構造が正しいことを示す
        /// </summary>
        public bool Valid { get; set; }

        /// <summary>
        /// 処理日
        /// </summary>
        public DateTime? Date { get; set; }

        /// <summary>
        /// Text form of the usage date, kept apart from Date so the row can show text even when
        /// Date is null.
        /// </summary>
        public string DisplayUsageDateTime { get; set; }

        /// <summary>
        /// 種別区分1
        /// </summary>
        public string Type1 { get; set; }

        /// <summary>
        /// 種別区分2
        /// </summary>
        public string Type2 { get; set; }

        /// <summary>
        /// 場所1
        /// </summary>
        public string Place1 { get; set; }

        /// <summary>
        /// 場所2
        /// </summary>
        public string Place2 { get; set; }

        /// <summary>
        /// 残高[円]
        /// </summary>
        public int? Balance { get; set; }

        /// <summary>
        /// 金額[円]
        /// </summary>
        public int? Amount { get; set; }

        /// <summary>
        /// Free text for the row, kept apart from the typed fields.
        /// </summary>
        public string Message { get; set; }
    }

    public static class StoredFareHistoryEntityExtensions
    {
        /// <summary>
		/// 入場履歴の表示用日付文字列
		/// </summary>
		/// <param name="time"></param>
		/// <returns></returns>
		public static string DateTimeToStoredFareHistoryDisplay(this DateTime time)
        {
            // Month and day without zero padding and without the year, so 5 March becomes 3/5; the
            // separator follows the current culture.
            return time.ToString("M/d");
        }
    }
}
