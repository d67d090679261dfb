/*
 * Builds AppleEvent four-character codes as 32-bit unsigned integers, with the first character in
 * the highest byte. The constants are computed once when the type is first used, so a literal of
 * the wrong length would make type initialization fail.
 */
using System;

namespace Dratanor.ConnectionManager.Mac
{
    public static class AppleEventKeywords
    {
        public static readonly uint DirectObject = Create("----");
        public static readonly uint ErrorNumber = Create("errn");
        public static readonly uint ErrorString = Create("errs");
        public static readonly uint Subject = Create("subj");
        public static readonly uint ProcessSerialNumber = Create("psn ");
        public static readonly uint EventClassAttr = Create("evcl");
        public static readonly uint EventIDAttr = Create("evid");
        public static readonly uint ReturnIDAttr = Create("rtid");
        public static readonly uint TransactionIDAttr = Create("tran");
        public static readonly uint ReplyPortAttr = Create("repn");
        public static readonly uint AddressAttr = Create("addr");
        public static readonly uint RecorderCount = Create("recr");
        public static readonly uint Version = Create("vers");

        public static uint Create (string key)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            if (key.Length != 4)
            {
                throw new ArgumentException("AppleEvent keyword must be exactly 4 characters.", nameof(key));
            }

            // Big-endian packing, e.g. "ABCD" gives 0x41424344: 'A' (0x41) shifted into bits 24-31
            // down to 'D' in bits 0-7.
            return (uint)(key[0] << 24 | key[1] << 16 | key[2] << 8 | key[3]);
        }
    }
}
