/*
 * Chains several ICrypo stages: encode runs them first to last and decode runs them last to first,
 * so each decode undoes the matching encode.
 */
namespace Framework.codecs
{
    /// <summary>
    /// 允许任意多種加密方式，彼此依序採用。
    /// </summary>
    public class MyCrypoAggregate : ICrypo
    {
        private ICrypo[] mCrypoz;


        public MyCrypoAggregate(params ICrypo[] crypoz)
        {
            mCrypoz = crypoz;
        }


        byte[] ICrypo.encode(byte[] bytes_original)
        {
            byte[] bytesOut = bytes_original;

            // Each stage gets the previous stage's output, and the first gets the caller's array
            // itself; with no stages the input comes back unchanged.
            foreach (ICrypo acrypo in this.mCrypoz)
            {
                bytesOut = acrypo.encode(bytesOut);
            }

            return bytesOut;
        }

        byte[] ICrypo.decode(byte[] bytes_distorted)
        {
            byte[] bytesOut = bytes_distorted;

            for (int icrypo = this.mCrypoz.Length - 1; 0 <= icrypo; icrypo--)
            {
                bytesOut = this.mCrypoz[icrypo].decode(bytesOut);
            }

            return bytesOut;
        }
    }
}
