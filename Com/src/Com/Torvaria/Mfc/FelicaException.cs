/*
 * Defines FeliCa error codes and a parser for the 16-byte access-check block. FelicaException
 * carries two integer codes, Type and ID, taken from the constants it declares, plus two optional
 * status flag strings. SFAccessCheckInfo converts between that block and typed fields: Parse
 * decodes the flag byte and the balance, and Store builds a block from them again.
 * FelicaEventListenerConsts keeps a separate set of listener error codes.
 */
using System;

#nullable disable
namespace Com.Torvaria.Mfc
{
  public class FelicaException : Exception
  {
    /// <summary>
    /// Type codes run from 1 to 44, and the ID codes below continue from 45 to 57, so the two
    /// groups share no value. Both are plain ints, so the properties accept any value.
    /// </summary>
    public const int TypeNotOpened = 1;
    public const int TypeCurrentlyOnline = 2;
    public const int TypeNotSelected = 3;
    public const int TypeNotActivated = 4;
    public const int TypeInvalidResponse = 5;
    public const int TypeTimeoutOccurred = 6;
    public const int TypeOpenFailed = 7;
    public const int TypeSelectFailed = 8;
    public const int TypeGetKeyVersionFailed = 9;
    public const int TypeServiceNotFound = 10;
    public const int TypeBlockNotFound = 11;
    public const int TypePinNotChecked = 12;
    public const int TypeReadFailed = 13;
    public const int TypeCashBackFailed = 14;
    public const int TypePurseFailed = 15;
    public const int TypeInvalidPin = 16;
    public const int TypeCheckPinLimit = 17;
    public const int TypeCheckPinOverrun = 18;
    public const int TypeWriteFailed = 19;
    public const int TypeEnablePinFailed = 20;
    public const int TypeFelicaNotSet = 21;
    public const int TypeDevicelistNotSet = 22;
    public const int TypeListenerNotSet = 23;
    public const int TypeCommunicationStartFailed = 24;
    public const int TypeSetNodecodesizeFailed = 25;
    public const int TypeGetContainerIssueInformationFailed = 26;
    public const int TypeNotIcChipFormatting = 27;
    public const int TypeIllegalNodecode = 28;
    public const int TypeGetNodeInformationFailed = 29;
    public const int TypeGetPrivacyNodeInformationFailed = 30;
    public const int TypeSetPrivacyFailed = 31;
    public const int TypeNotClosed = 32;
    public const int TypeIllegalMethodCall = 33;
    public const int TypePushFailed = 34;
    public const int TypeAlreadyActivated = 35;
    public const int TypeGetBlockCountInformationFailed = 36;
    public const int TypeResetFailed = 37;
    public const int TypeGetSystemCodeListFailed = 38;
    public const int TypeGetContainerIdFailed = 39;
    public const int TypeRemoteAccessFailed = 40;
    public const int TypeCurrentlyActivating = 41;
    public const int TypeIllegalSystemcode = 42;
    public const int TypeInvalidSelectedInterface = 43;
    public const int TypeFelicaNotAvailable = 44;
    public const int IdUnknownError = 45;
    public const int IdIllegalStateError = 46;
    public const int IdIoError = 47;
    public const int IdGetKeyVersionError = 48;
    public const int IdReadError = 49;
    public const int IdWriteError = 50;
    public const int IdSetNodecodesizeError = 51;
    public const int IdOpenError = 52;
    public const int IdGetNodeInformationError = 53;
    public const int IdGetPrivacyNodeInformationError = 54;
    public const int IdSetPrivacyError = 55;
    public const int IdPermissionError = 56;
    public const int IdGetBlockCountInformationError = 57;

    /// <summary>
    /// Every field starts at its default: null flags and zero Type and ID. Zero matches no
    /// constant above.
    /// </summary>
    public FelicaException()
    {
    }

    /// <summary>
    /// The first argument goes to ID and the second to Type, so passing a Type constant first
    /// stores it in the wrong property and raises no error.
    /// </summary>
    public FelicaException(int id, int type)
    {
      ID = id;
      Type = type;
    }

    /// <summary>
    /// Neither constructor sets StatusFlag1 or StatusFlag2; they stay null unless assigned.
    /// </summary>
    public string StatusFlag1 { get; set; }

    public string StatusFlag2 { get; set; }

    public int ID { get; set; }

    public int Type { get; set; }
  }

        public class BlockList : Java.Lang.Object {
            public void Add(Block block)
            {

            }
        }

        public class Data { }

        public class RandomData: Data {
            public byte[] GetBytes() {
                return new byte[2];
            }
        }

        /// <summary>
        /// The access-check record (service 0x008B, 16 bytes): byte 0 holds the flags (bit 0 in
        /// station, bit 1 balance allowed for commute, bit 2 low-balance gate notification, bit 3
        /// TouchDeGo shinkansen, bit 4 blacklisted), bytes 11-14 the balance, little-endian.
        /// </summary>
        public class SFAccessCheckInfo {

            /// <summary>
            /// Amount is a public field, not a property, and holds a signed 32-bit balance; a set
            /// high bit in byte 14 makes it negative.
            /// </summary>
            public int Amount = 0;
            public bool IsInStation { get; set; }
            public bool IsBalanceAllowedForCommute { get; set; }
            public bool IsLowBalanceGateNotificationEnabled { get; set; }
            public bool IsTouchDeGoShinkansenEnabled { get; set; }
            public bool IsBlacklisted { get; set; }

            public static SFAccessCheckInfo Parse(byte[] bytes) 
            {
                // Anything but exactly 16 bytes is rejected before indexing; for null the message
                // shows an empty length because of the null-conditional.
                if (bytes == null || bytes.Length != 16)
                {
                    throw new ArgumentException($"A block is 16 bytes. (length:{bytes?.Length})", nameof(bytes));
                }

                // Only bits 0-4 of byte 0 and bytes 11-14 are read, and the rest of the block is
                // ignored. The balance is assembled low byte first: bytes 11-14 of 10 27 00 00 hex
                // give 0x10 + 0x27*256 = 10000.
                return new SFAccessCheckInfo
                {
                    IsInStation = (bytes[0] & 0x01) != 0,
                    IsBalanceAllowedForCommute = (bytes[0] & 0x02) != 0,
                    IsLowBalanceGateNotificationEnabled = (bytes[0] & 0x04) != 0,
                    IsTouchDeGoShinkansenEnabled = (bytes[0] & 0x08) != 0,
                    IsBlacklisted = (bytes[0] & 0x10) != 0,
                    Amount = bytes[11] | (bytes[12] << 8) | (bytes[13] << 16) | (bytes[14] << 24),
                };
            }

            public byte[] Store()
            {
                // Every byte not written below stays zero, so Parse followed by Store keeps only
                // the five flags and the balance and drops bytes 1-10, byte 15 and bits 5-7 of
                // byte 0.
                var bytes = new byte[16];
                bytes[0] = (byte)((IsInStation ? 0x01 : 0) | (IsBalanceAllowedForCommute ? 0x02 : 0) |
                                  (IsLowBalanceGateNotificationEnabled ? 0x04 : 0) |
                                  (IsTouchDeGoShinkansenEnabled ? 0x08 : 0) | (IsBlacklisted ? 0x10 : 0));
                for (var i = 0; i < 4; i++)
                {
                    // Each shift by 0, 8, 16 or 24 followed by the byte cast keeps the low eight
                    // bits, which writes the balance little-endian as the inverse of Parse; 10000
                    // becomes 10 27 00 00.
                    bytes[11 + i] = (byte)(Amount >> (8 * i));
                }
                return bytes;
            }
        }

    public class CyclicData : Data
    {
        public byte[] GetBytes()
        {
            return new byte[2];
        }
    }

    /// <summary>
    /// These codes start at 0 and overlap FelicaException's numbering: 1 means not-found here but
    /// not-opened there, so keep the two sets apart.
    /// </summary>
    public class FelicaEventListenerConsts
    {
        public const int TypeUsedByOtherApp = 0;

        public const int TypeNotFoundError = 1;

        public const int TypeHttpError = 2;

        public const int TypeMfcVersionError = 3;

        public const int TypeUtilityVersionError = 4;

        public const int TypeUnknownError = 5;
    }
}
