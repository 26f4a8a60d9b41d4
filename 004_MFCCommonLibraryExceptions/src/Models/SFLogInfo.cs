using System;

namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// One stored fare history block (service 0x090F, 16 bytes). The process date is in bytes 4
    /// and 5; a block that was never written has no date.
    /// </summary>
    public class SFLogInfo
    {
        public DateTime? ProcessDate { get; set; }

        public static SFLogInfo Parse(byte[] block)
        {
            return new SFLogInfo { ProcessDate = BlockDate.Read(block, 4) };
        }
    }
}
