using System;

namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// The date packing shared by the chip's history and gate-log blocks: two bytes, big-endian,
    /// seven bits of year since 2000, four bits of month and five bits of day. Two zero bytes mean
    /// no date.
    /// </summary>
    internal static class FelicaBlockDate
    {
        public static DateTime? Read(byte[] block, int offset)
        {
            var packed = (block[offset] << 8) | block[offset + 1];
            if (packed == 0)
            {
                return null;
            }

            return new DateTime(2000 + (packed >> 9), (packed >> 5) & 0x0F, packed & 0x1F);
        }

        public static void Write(byte[] block, int offset, DateTime? date)
        {
            if (date == null)
            {
                return;
            }

            var value = date.Value;
            if (value.Year < 2000 || value.Year > 2127)
            {
                throw new ArgumentOutOfRangeException(nameof(date), $"Year {value.Year} cannot be stored.");
            }

            var packed = ((value.Year - 2000) << 9) | (value.Month << 5) | value.Day;
            block[offset] = (byte)(packed >> 8);
            block[offset + 1] = (byte)packed;
        }

        public static byte[] CheckBlock(byte[] bytes)
        {
            if (bytes == null || bytes.Length != 16)
            {
                throw new ArgumentException($"A block is 16 bytes. (length:{bytes?.Length})", nameof(bytes));
            }

            return bytes;
        }
    }
}
