using System;
using System.Collections.Generic;
using Suica.Model.Entities.RealmObjects;
using MobileSuicaNGAPI.API.NAVASP;

namespace Suica.Model.AgreementInfo
{
    /// <summary>
    /// Plain data for one terms-of-use entry. AddCheckList starts as an empty list, so it is
    /// non-null unless a caller assigns null.
    /// </summary>
    public class AgreementInfo
    {
        /// <summary>
        /// 利用規約情報のID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 利用規約タイトル
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 利用規約更新日
        /// </summary>
        public DateTime UpdateDate { get; set; }

        /// <summary>
        /// 利用規約URL
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 追加チェック項目リスト
        /// </summary>
        public List<string> AddCheckList { get; set;} = new List<string>();
    }
}
