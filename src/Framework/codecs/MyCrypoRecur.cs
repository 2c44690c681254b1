/*
 * Chained XOR done in place: encode XORs each byte with the already-encoded byte before it, and
 * decode reverses this.
 */
namespace Framework.codecs
{
    public class MyCrypoRecur : ICrypo
    {
        byte[] ICrypo.encode(byte[] bytes)
        {
            if (null == bytes) { return null; }

            for (int i = 1, count = bytes.Length; i < count; i++)
            {
                bytes[i] = (byte)(bytes[i] ^ bytes[i - 1]);
            }

            return bytes;
        }

        byte[] ICrypo.decode(byte[] bytes)
        {
            if (null == bytes) { return null; }

            int count = bytes.Length;
            // Runs backwards so that each step still sees its encoded predecessor: [1, 2, 3]
            // encodes to [1, 3, 0] and decodes back.
            for (int i = count - 2; i >= 0; i--)
            {
                bytes[i + 1] = (byte)(bytes[i + 1] ^ bytes[i]);
            }

            return bytes;
        }
    }
}
