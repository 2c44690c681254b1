/*
 * Turns strings, ints and longs into text and back by passing bytes through an optional ICrypo and
 * an ICharset. toString goes value → bytes → crypto encode → charset decode, and fromString runs
 * the reverse. fromString returns the caller's default when any stage yields null or too few
 * bytes. Numbers use big-endian bytes, four for an int and eight for a long.
 */
using System;

namespace Framework.codecs
{
    public class MyStringConverter : IStringConverter
    {
        private ICharset mCharset;
        private ICrypo mCrypo;


        public MyStringConverter(ICharset charset, ICrypo crypo)
        {
            mCharset = charset;
            mCrypo = crypo;
        }


        string IStringConverter.toString(string val)
        {
            byte[] bytes;

            try
            {
                // A null string makes GetBytes throw, and the result is then null.
                bytes = System.Text.Encoding.UTF8.GetBytes(val);
            }
            catch (System.Exception)
            {
                return null;
            }

            return this.mCharset.decode(encrypo(bytes));
        }

        string IStringConverter.fromString(string str, string defaultValue)
        {
            byte[] bytes = this.decrypo(this.mCharset.encode(str));

            // A null from either stage, for example a checksum stage rejecting altered text,
            // yields defaultValue.
            if (null == bytes) { return defaultValue; }

            try
            {
                return System.Text.Encoding.UTF8.GetString(bytes);
            }
            catch (System.Exception)
            {
                return defaultValue;
            }
        }


        string IStringConverter.toString(int val)
        {
            return this.mCharset.decode(encrypo(this.intToByteArray(val)));
        }

        int IStringConverter.fromString(string str, int defaultValue)
        {
            return this.byteArrayToInt(
                    this.decrypo(this.mCharset.encode(str)),
                    defaultValue);
        }


        string IStringConverter.toString(long val)
        {
            return this.mCharset.decode(encrypo(this.longToByteArray(val)));
        }

        long IStringConverter.fromString(string str, long defaultValue)
        {
            return this.byteArrayToLong(
                    this.decrypo(this.mCharset.encode(str)),
                    defaultValue);
        }


        private int byteArrayToInt(byte[] b, int defaultValue)
        {
            // Only the first four bytes are read; longer arrays are accepted and the rest is
            // ignored.
            if ((null == b) || (4 > b.Length)) { return defaultValue; }

            int val = 0;

            for (int i = 0; i < 4; i++)
            {
                // Big-endian with wrap-around: [0xFF, 0xFF, 0xFF, 0xFF] sums to 0xFFFFFFFF, which
                // is -1 as an int.
                val += ((b[i] & 0x000000FF) << (((3 - i) * 8) & 31));
            }

            return val;
        }

        private long byteArrayToLong(byte[] b, long defaultValue)
        {
            // Needs at least eight bytes; any extra bytes are ignored.
            if ((null == b) || (8 > b.Length)) { return defaultValue; }

            long val = 0;

            for (int i = 0; i < 8; i++)
            {
                val += ((b[i] & 0xFFL) << (((7 - i) * 8) & 63));
            }

            return val;
        }

        private byte[] intToByteArray(int a)
        {
            // Most significant byte first: 0x01020304 becomes [1, 2, 3, 4].
            return new byte[] {
		        (byte) ((a >> 24) & 0xFF),
		        (byte) ((a >> 16) & 0xFF),
		        (byte) ((a >> 8) & 0xFF),   
		        (byte) (a & 0xFF)
	        };
        }

        private byte[] longToByteArray(long a)
        {
            return new byte[] {
		        (byte) ((a >> 56) & 0xFF),
		        (byte) ((a >> 48) & 0xFF),
		        (byte) ((a >> 40) & 0xFF),
		        (byte) ((a >> 32) & 0xFF),
		        (byte) ((a >> 24) & 0xFF),
		        (byte) ((a >> 16) & 0xFF),
		        (byte) ((a >> 8) & 0xFF),
		        (byte) (a & 0xFF)
	        };
        }


        private byte[] encrypo(byte[] bytes)
        {
            // With no crypto set, bytes pass through unencrypted.
            return (null == this.mCrypo) ? bytes : this.mCrypo.encode(bytes);
        }

        private byte[] decrypo(byte[] bytes)
        {
            return (null == this.mCrypo) ? bytes : this.mCrypo.decode(bytes);
        }
    }
}
