/*
 * Converts between byte arrays and text in a 64-symbol alphabet of lowercase letters, uppercase
 * letters, digits, '-' and '_', at six bits per character, low bits first. decode turns bytes into
 * text and encode turns text back into bytes. Each 6-bit value is scrambled by multiplying by 33
 * modulo 64 in both directions, which undoes itself because 33 × 33 = 1089 = 17 × 64 + 1.
 */
using System;

namespace Framework.codecs
{
    public class MyBass64 : ICharset
    {
        public string decode(byte[] bytes)
        {
            if (null == bytes) { return null; }

            int count = bytes.Length;
            // One character per started group of six bits: 3 bytes (24 bits) give 4 characters,
            // and 1 byte gives 2.
            char[] ca = new char[(int)System.Math.Ceiling(count * (float)8 / 6)];
            int iIn = 0;
            int iOut = 0;
            int offset = 0;
            while (iIn < count)
            {
                // Takes six bits starting at offset within the current byte, borrowing from the
                // next byte, or zero past the end; offsets cycle 0, 6, 4, 2.
                ca[iOut] = byte2char(
                    _create6bitByte(bytes[iIn], iIn + 1 < count ? bytes[iIn + 1] : (byte)0, offset)
                    );

                if (8 <= (offset += 6))
                {
                    offset %= 8;
                    iIn++;
                }

                iOut++;
            }

            return new string(ca);
        }


        public byte[] encode(string bass64String)
        {
            if (null == bass64String) { return null; }

            char[] ca = bass64String.ToCharArray();
            // Only whole bytes are kept: 4 characters give 3 bytes, and the bits of a partial
            // trailing byte are dropped.
            byte[] bytes = new byte[(int)System.Math.Floor(bass64String.Length * (float)6 / 8)];

            if (0 < bytes.Length) { bytes[0] = 0; }
            if (1 < bytes.Length) { bytes[1] = 0; }

            int iIn = 0;
            int iOut = 0;
            int offset = 0;
            while (iIn < ca.Length)
            {
                byte b6bit = char2byte(ca[iIn]);

                if (iOut < bytes.Length)
                {
                    // The value's low bits land in this byte at the current offset; the bits that
                    // do not fit are ORed into the next byte.
                    bytes[iOut] |= (byte)((255 & b6bit) << offset); 
                }
                if (iOut + 1 < bytes.Length)
                {
                    bytes[iOut + 1] |= (byte)((255 & b6bit) >> (8 - offset));
                }

                if (8 <= (offset += 6))
                {
                    offset %= 8;
                    iOut++;
                    if (iOut + 1 < bytes.Length) { bytes[iOut + 1] = 0; }
                }

                iIn++;
            }

            return bytes;
        }


        private char byte2char(byte b6bit)
        {
            b6bit = this._encoded6bit(b6bit);

            if (b6bit < 26)
                return (char)('a' + b6bit);
            if (b6bit < 26 * 2)
                return (char)('A' + (b6bit - 26));
            if (b6bit < 26 * 2 + 10)
                return (char)('0' + (b6bit - 52));
            if (b6bit < 26 * 2 + 10 + 1)
                return '-';
            return '_';
        }

        private byte char2byte(char ch64)
        {
            // Any character outside the alphabet, like '_', reads as 63.
            byte b6bit_origin = ('a' <= ch64 && ch64 <= 'z') ? (byte)(ch64 - 'a') :
                ('A' <= ch64 && ch64 <= 'Z') ? (byte)(ch64 - 'A' + 26) :
                ('0' <= ch64 && ch64 <= '9') ? (byte)(ch64 - '0' + 52) :
                ('-' == ch64) ? (byte)(26 * 2 + 10) :
                (byte)(26 * 2 + 10 + 1);

            return this._decoded6bit(b6bit_origin);
        }

        private byte _encoded6bit(byte b6b)
        {
            return (byte)(33 * b6b % 64);
        }
        private byte _decoded6bit(byte b6b)
        {
            // 1089 / 33 is 33, so this is the same map as _encoded6bit.
            return (byte)(b6b * 1089 / 33 % 64);
        }

        private byte _create6bitByte(byte bLow, byte bHigh, int offset)
        {
            return (byte)(63 & (((255 & bHigh) << 8) + (255 & bLow)) >> offset);
        }
    }
}
