/*
 * Prefixes data with a 4-byte checksum and, on decode, verifies and strips it, returning null when
 * the checksum does not match.
 */
using System;

namespace Framework.codecs
{
    public class MyCrypoCrc : ICrypo
    {
        byte[] ICrypo.encode(byte[] bytes)
        {
            if (null == bytes) { return null; }

            // The output is the checksum followed by a copy of the input, and the input array is
            // left as it is.
            byte[] aggregate, crc = calcCrc(bytes, 0);
            aggregate = new byte[crc.Length + bytes.Length];

            Array.Copy(crc, 0, aggregate, 0, crc.Length);
            Array.Copy(bytes, 0, aggregate, crc.Length, bytes.Length);

            return aggregate;
        }

        byte[] ICrypo.decode(byte[] bytes)
        {
            if (null == bytes) { return null; }

            // Recomputes the checksum over everything after the first four bytes and compares it
            // with the stored prefix.
            byte[] recalced = calcCrc(bytes, 4), segment;
            bool bBroke = (bytes.Length < 4);

            for (int i = 0; i < 4; i++)
            {
                // Short-circuit keeps inputs under four bytes from being indexed, since bBroke is
                // already true for them.
                bBroke = bBroke || (recalced[i] != bytes[i]);
            }

            if (bBroke)
            {
                return null;
            }

            segment = new byte[bytes.Length - 4];
            Array.Copy(bytes, 4, segment, 0, bytes.Length - 4);

            return segment;
        }

        private byte[] calcCrc(byte[] bytes, int offset)
        {
            byte[] crc = new byte[] { (byte)'A', (byte)'&', (byte)'t', (byte)'f' };

            for (int i = offset; i < bytes.Length; i++)
            {
                byte b = bytes[i];    //0<->255
                // Byte arithmetic wraps modulo 256, and each slot mixes in the one updated just
                // before it.
                crc[0] += (byte)((b + crc[3]) ^ 0x1a);
                crc[1] += (byte)((b + crc[0]) ^ 0x3f);
                crc[2] += (byte)((b + crc[1]) ^ 0xb2);
                crc[3] += (byte)((b + crc[2]) ^ 0xe0);
            }

            return crc;
        }
    }
}
