using System;
namespace Suica.Model.Entities
{
    /// <summary>
    /// ExpiringDate is nullable, so a card may have no expiry date. Check HasValue before comparing
    /// dates.
    /// </summary>
    public interface ISuicaCardEntity
    {
        /// <summary>
        /// Suicaカード名
        /// </summary>
        string SuicaName { get; set; }

        /// <summary>
        /// Suica番号
        /// </summary>
        int SuicaNumber { get; set; }

        /// <summary>
        /// 定期券有無
        /// </summary>
        bool IsCommuterPass { get; set; }

        /// <summary>
        /// 有効期限日
        /// </summary>
        DateTime? ExpiringDate { get; set; }
    }
}
