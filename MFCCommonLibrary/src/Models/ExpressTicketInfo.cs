/*
 * Converts the 16-byte express-ticket block to and from an object: Parse reads the green flag and
 * the ten sale bytes, and Store writes them back into a new zeroed block.
 */
using System;

namespace MFCCommonLibrary.Models
{
    /// <summary>
    /// The express-ticket record (service 0x184B, 16 bytes): bit 0 of byte 0 tells whether the
    /// green car ticket was used, bytes 1-10 hold the green car sale information.
    /// </summary>
    public class ExpressTicketInfo
    {
        private const int SALE_INFO_OFFSET = 1;
        private const int SALE_INFO_LENGTH = 10;

        public bool IsGreen { get; set; }

        public byte[] GreenSaleInfo { get; set; }

        public static ExpressTicketInfo Parse(byte[] bytes)
        {
            // Throws ArgumentException unless the input is exactly 16 bytes, so the fixed ten-byte
            // copy below cannot run past the end.
            var block = FelicaBlockDate.CheckBlock(bytes);
            var saleInfo = new byte[SALE_INFO_LENGTH];
            Array.Copy(block, SALE_INFO_OFFSET, saleInfo, 0, SALE_INFO_LENGTH);
            return new ExpressTicketInfo
            {
                IsGreen = (block[0] & 0x01) != 0,
                GreenSaleInfo = saleInfo,
            };
        }

        public byte[] Store()
        {
            // A null sale info is stored as zeros; a shorter one fills from byte 1 and leaves the
            // rest zero, e.g. 4 bytes fill 1-4 and bytes 5-10 stay 0.
            var saleInfo = GreenSaleInfo ?? Array.Empty<byte>();
            if (saleInfo.Length > SALE_INFO_LENGTH)
            {
                throw new ArgumentException($"Green sale information is at most {SALE_INFO_LENGTH} bytes. (length:{saleInfo.Length})");
            }

            // The other bits of byte 0 and bytes 11-15 are not kept by Parse, so Store writes them
            // as zero.
            var block = new byte[16];
            block[0] = (byte)(IsGreen ? 0x01 : 0);
            Array.Copy(saleInfo, 0, block, SALE_INFO_OFFSET, saleInfo.Length);
            return block;
        }
    }
}
