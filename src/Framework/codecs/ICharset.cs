namespace Framework.codecs
{
	/// <summary>
	/// Converts strings to bytes with encode and bytes to strings with decode.
	/// </summary>
	public interface ICharset
	{
		byte[] encode(string msg);
		string decode(byte[] data);
	}
}
