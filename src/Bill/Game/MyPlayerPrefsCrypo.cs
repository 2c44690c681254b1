/*
 * Stores each value as a string in PlayerPrefs after passing it through the converter built in the
 * constructor; every read passes the stored text back through the same converter, so values are
 * only readable with that same chain.
 */
using UnityEngine;

using Framework;
using Framework.codecs;

namespace Bill.Game
{
	public class MyPlayerPrefsCrypo : IStorage
	{
		/// <summary>
		/// One converter serves all types and all keys.
		/// </summary>
		private IStringConverter crypo;

		public MyPlayerPrefsCrypo()
		{
			crypo = new MyStringConverter(new MyBass64(), new MyCrypoAggregate(new ICrypo[]{
						new MyCrypoCrc(), new MyCrypoRecur()})
			);
		}

		//---------------------- IStragee --------------------------
		public string getString(string key, string defValue)
		{
			// A missing key gives null, which is handed to the converter along with the caller's
			// default.
			return crypo.fromString(this._getString(key), defValue);
		}

		public int getInt(string key, int defValue)
		{
			return crypo.fromString(this._getString(key), defValue);
		}

		public long getLong(string key, long defValue)
		{
			return crypo.fromString(this._getString(key), defValue);
		}

		public void setString(string key, string value)
		{
			this._setString(key, crypo.toString(value));
		}

		public void setInt(string key, int value)
		{
			this._setString(key, crypo.toString(value));
		}

		public void setLong(string key, long value)
		{
			this._setString(key, crypo.toString(value));
		}

		//--------------------- private ------------------------
		private void _setString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}

		private string _getString(string key)
		{
			// A null default lets the converter tell an absent key from an empty stored string.
			return PlayerPrefs.GetString(key, null);
		}
	}
}
