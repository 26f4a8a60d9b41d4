using System;

namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// One record of the stored-fare history (service 0x090F, 16 bytes). Only the process date is
    /// read; an empty record has none.
    /// </summary>
    public class SFLogInfo
    {
        private const int DATE_OFFSET = 4;

        public DateTime? ProcessDate { get; set; }

        public static SFLogInfo Parse(byte[] bytes)
        {
            var block = FelicaBlockDate.CheckBlock(bytes);
            return new SFLogInfo { ProcessDate = FelicaBlockDate.Read(block, DATE_OFFSET) };
        }
    }
}
