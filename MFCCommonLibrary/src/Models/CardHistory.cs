using System.Collections.Generic;

namespace MFCCommonLibrary.Models
{
    public class CardHistory
    {
        public string Cid { get; set; }
        /// <summary>
        /// One hex string per history block, newest first.
        /// </summary>
        public List<string> HistoryDataList { get; set; }
    }
}
