// Stand-in for MiniJSON's JsonHash: a Hashtable of a decoded JSON object with typed getters.
using System;
using System.Collections;
using System.Globalization;

namespace MiniJSON
{
	public class JsonHash : Hashtable
	{
		public static JsonHash decode(string json)
		{
			return JSON.JsonDecode(json) as JsonHash;
		}

		public string encode()
		{
			return JSON.JsonEncode(this);
		}

		public T getValue<T>(string key)
		{
			return getValue<T>(key, default(T));
		}

		public T getValue<T>(string key, T defValue)
		{
			if (!ContainsKey(key)) return defValue;
			object value = this[key];
			if (value is T) return (T)value;
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}

		public string getString(string key, string defValue = null)
		{
			return getValue<string>(key, defValue);
		}

		public int getInt(string key, int defValue = 0)
		{
			return getValue<int>(key, defValue);
		}
	}
}
