using System;

namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// The last ticket-gate record (service 0x108F, 16 bytes): byte 0 holds the flags (bit 0 entered,
    /// bit 1 bullet-train gate), bytes 1-2 the date, byte 3 the hour and byte 4 the minute.
    /// </summary>
    public class TicketGateLogInfo
    {
        private const int DATE_OFFSET = 1;

        public bool IsEnter { get; set; }

        public bool IsBulletTrain { get; set; }

        public DateTime? DateTime { get; set; }

        public static TicketGateLogInfo Parse(byte[] bytes)
        {
            var block = FelicaBlockDate.CheckBlock(bytes);
            var date = FelicaBlockDate.Read(block, DATE_OFFSET);
            return new TicketGateLogInfo
            {
                IsEnter = (block[0] & 0x01) != 0,
                IsBulletTrain = (block[0] & 0x02) != 0,
                DateTime = date?.AddHours(block[3]).AddMinutes(block[4]),
            };
        }

        public byte[] Store()
        {
            var block = new byte[16];
            block[0] = (byte)((IsEnter ? 0x01 : 0) | (IsBulletTrain ? 0x02 : 0));
            FelicaBlockDate.Write(block, DATE_OFFSET, DateTime);
            if (DateTime != null)
            {
                block[3] = (byte)DateTime.Value.Hour;
                block[4] = (byte)DateTime.Value.Minute;
            }

            return block;
        }
    }
}
