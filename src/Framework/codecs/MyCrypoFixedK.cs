/*
 * XORs data with a repeating key taken from the UTF-8 bytes of a string; applying it twice
 * restores the input, so decode reuses encode.
 */
using System;

namespace Framework.codecs
{
    public class MyCrypoFixedK : ICrypo
    {
        private byte[] k;


        public MyCrypoFixedK(string strK)
        {
            try
            {
                this.k = System.Text.Encoding.UTF8.GetBytes(strK);
            }
            catch (Exception)
            {
                // A null key string makes GetBytes throw and lands here, after which every encode
                // and decode returns null.
                this.k = null;
            }
        }


        byte[] ICrypo.encode(byte[] bytes)
        {
            // if whatever wrong -> bailout
            if (null == bytes || null == this.k) { return null; }

            // encode with 'xor'
            int count = bytes.Length;
            int kCount = this.k.Length;
            for (int i = 0; i < count; i++)
            {
                // Works in place: the caller's array is overwritten and returned.
                bytes[i] = (byte)(bytes[i] ^ this.k[i % kCount]);
            }

            // return resultBytes
            return bytes;
        }

        byte[] ICrypo.decode(byte[] bytes)
        {
            return (this as ICrypo).encode(bytes);
        }
    }
}
