using System;

namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// The express (green car) ticket block (service 0x184B, 16 bytes): bit 0 of byte 0 is set
    /// while a green car ticket is in use, bytes 1-10 hold the green sale information.
    /// </summary>
    public class ExpressTicketInfo
    {
        private const int GREEN_SALE_INFO_OFFSET = 1;
        private const int GREEN_SALE_INFO_LENGTH = 10;

        public bool IsGreen { get; set; }
        public byte[] GreenSaleInfo { get; set; }

        public static ExpressTicketInfo Parse(byte[] block)
        {
            var info = new ExpressTicketInfo { GreenSaleInfo = new byte[GREEN_SALE_INFO_LENGTH] };
            if (block == null || block.Length < 16)
            {
                return info;
            }
            info.IsGreen = (block[0] & 0x01) != 0;
            Array.Copy(block, GREEN_SALE_INFO_OFFSET, info.GreenSaleInfo, 0, GREEN_SALE_INFO_LENGTH);
            return info;
        }

        /// <summary>
        /// Sale information longer than 10 bytes is cut, shorter is padded with zeros.
        /// </summary>
        public byte[] Store()
        {
            var block = new byte[16];
            block[0] = IsGreen ? (byte)0x01 : (byte)0;
            if (GreenSaleInfo != null)
            {
                Array.Copy(GreenSaleInfo, 0, block, GREEN_SALE_INFO_OFFSET, Math.Min(GreenSaleInfo.Length, GREEN_SALE_INFO_LENGTH));
            }
            return block;
        }
    }
}
