/*
 * Pass-through ICrypo: both directions return the given array unchanged.
 */
namespace Framework.codecs
{
    public class MyCrypoIdle : ICrypo
    {
        byte[] ICrypo.encode(byte[] bytes)
        {
            return bytes;
        }

        byte[] ICrypo.decode(byte[] bytes)
        {
            return bytes;
        }
    }
}
