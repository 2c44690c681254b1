namespace Framework
{
	public interface IStorage
	{
		/// <summary>
		/// Omitted defaults are null for strings and 0 for int and long.
		/// </summary>
		string getString(string key, string defValue = null);
		int getInt(string key, int defValue = 0);
		long getLong(string key, long defValue = 0);

		void setString(string key, string value);
		void setInt(string key, int value);
		void setLong(string key, long value);
	}
}
