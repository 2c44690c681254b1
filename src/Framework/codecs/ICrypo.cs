namespace Framework.codecs
{
    /// <summary>
    /// Pair of byte array transforms named encode and decode.
    /// </summary>
    public interface ICrypo
    {
        byte[] encode(byte[] bytes_original);
        byte[] decode(byte[] bytes_distorted);
    }
}
