using System;

namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// The latest ticket gate record (service 0x108F, 16 bytes): byte 0 holds 0x20 after an entry
    /// and 0x40 after an exit, byte 1 holds 0x01 at a bullet train gate, bytes 6-7 the date and
    /// bytes 8-9 the hour and minute in BCD.
    /// </summary>
    public class TicketGateLogInfo
    {
        private const byte ENTER = 0x20;
        private const byte EXIT = 0x40;
        private const byte BULLET_TRAIN = 0x01;

        public bool IsEnter { get; set; }
        public bool IsBulletTrain { get; set; }
        public DateTime? DateTime { get; set; }

        public static TicketGateLogInfo Parse(byte[] block)
        {
            var info = new TicketGateLogInfo();
            if (block == null || block.Length < 16)
            {
                return info;
            }
            info.IsEnter = (block[0] & ENTER) != 0;
            info.IsBulletTrain = (block[1] & BULLET_TRAIN) != 0;
            var date = BlockDate.Read(block, 6);
            if (date != null)
            {
                var hour = BlockDate.FromBcd(block[8]);
                var minute = BlockDate.FromBcd(block[9]);
                info.DateTime = hour < 24 && minute < 60 ? date.Value.AddHours(hour).AddMinutes(minute) : date;
            }
            return info;
        }

        public byte[] Store()
        {
            var block = new byte[16];
            // A record without a date was never written, so it carries no gate flag either.
            if (DateTime != null)
            {
                block[0] = IsEnter ? ENTER : EXIT;
            }
            block[1] = IsBulletTrain ? BULLET_TRAIN : (byte)0;
            BlockDate.Write(block, 6, DateTime?.Date);
            if (DateTime != null)
            {
                block[8] = BlockDate.ToBcd(DateTime.Value.Hour);
                block[9] = BlockDate.ToBcd(DateTime.Value.Minute);
            }
            return block;
        }
    }
}
