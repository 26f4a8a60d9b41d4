using System;

namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// The two-byte date of the card's blocks: 7 bits of year after 2000, 4 bits of month and 5
    /// bits of day, high byte first. All zero means no date.
    /// </summary>
    internal static class BlockDate
    {
        public static DateTime? Read(byte[] block, int offset)
        {
            if (block == null || block.Length < offset + 2)
            {
                return null;
            }
            var value = (block[offset] << 8) | block[offset + 1];
            var year = 2000 + (value >> 9);
            var month = (value >> 5) & 0x0F;
            var day = value & 0x1F;
            if (month < 1 || month > 12 || day < 1 || day > DateTime.DaysInMonth(year, month))
            {
                return null;
            }
            return new DateTime(year, month, day);
        }

        public static void Write(byte[] block, int offset, DateTime? date)
        {
            if (date == null)
            {
                block[offset] = 0;
                block[offset + 1] = 0;
                return;
            }
            var value = ((date.Value.Year - 2000) << 9) | (date.Value.Month << 5) | date.Value.Day;
            block[offset] = (byte)(value >> 8);
            block[offset + 1] = (byte)value;
        }

        public static byte ToBcd(int value) => (byte)(((value / 10) << 4) | (value % 10));

        public static int FromBcd(byte value) => (value >> 4) * 10 + (value & 0x0F);
    }
}
