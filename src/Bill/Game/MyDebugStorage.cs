/*
 * Implements IStorage either on PlayerPrefs, with "_debug" added to every key, or on an in-memory
 * JSON hash loaded from a text dump, depending on a config flag read on every call. In the Windows
 * and macOS editors the dump lives in a file under Assets and is rewritten on each write when
 * autosave is on. On every other platform it is read from the config value "dump" and never
 * written back, so changes last only as long as the process.
 */
using UnityEngine;
using MiniJSON;
using System.IO;

namespace Bill.Game
{
	public class MyDebugStorage : Framework.IStorage
	{
		/// <summary>
		/// Only PlayerPrefs keys get this suffix; dump keys are used as given.
		/// </summary>
		private const string POSTFIX = "_debug";

		/// <summary>
		/// Loaded only when the constructor sees PlayerPrefs mode off; otherwise it stays null.
		/// </summary>
		private JsonHash dump;

		public MyDebugStorage()
		{
			if (! usePlayerPrefs) dump = JsonHash.decode(ReadDumpTxt());
		}

		//---------------------- private ----------------------

		private bool usePlayerPrefs
		{
			// Read from Config on each access rather than cached.
			get { return Config.getValue<bool>("PREF_USE_PLAYER_PREFS"); }
		}

		private bool useAutoSave
		{
			get { return Config.getValue<bool>("PREF_USE_AUTO_SAVE"); }
		}


		//---------------------- public ----------------------

		public string getString(string key, string defValue = null)
		{
			return usePlayerPrefs ? 
				PlayerPrefs.GetString(key + POSTFIX, defValue) : 
					dump.getString(key, defValue);
		}
		
		public int getInt(string key, int defValue = 0)
		{
			return usePlayerPrefs ? 
				PlayerPrefs.GetInt(key + POSTFIX, defValue) : 
					dump.getInt(key, defValue);
		}

		public long getLong(string key, long defValue = 0)
		{
			// Longs are kept as strings; the default is formatted and parsed back, and long.Parse
			// throws if the stored text is not a number.
			return long.Parse(this.getString(key, defValue.ToString()));
		}

		public void setString(string key, string value)
		{
			this.setValue(key, value);
		}

		public void setInt(string key, int value)
		{
			this.setValue(key, value);
		}

		public void setLong(string key, long value)
		{
			// Stored as a string because PlayerPrefs has no long setter.
			this.setValue(key, value.ToString());
		}

		//---------------------- private ----------------------

		private void setValue<T>(string _key, T _value)
		{
			// With autosave off, PlayerPrefs writes are dropped; the in-memory dump is still updated.
			if (! this.useAutoSave && usePlayerPrefs) return;
			
			if (usePlayerPrefs)
			{
				// Only int, float and string values are written; any other T is ignored in
				// PlayerPrefs mode.
				if (typeof(T) == typeof(int))
				{
					PlayerPrefs.SetInt(_key + POSTFIX, (int) (System.Object) _value);
				}
				else if (typeof(T) == typeof(float))
				{
					PlayerPrefs.SetFloat(_key + POSTFIX, (float) (System.Object) _value);
				}
				else if (typeof(T) == typeof(string))
				{
					PlayerPrefs.SetString(_key + POSTFIX, (System.Object) _value as string);
				}
			}
			else
			{
				dump[_key] = _value;
				// With autosave on, every single write encodes and saves the whole dump.
				if (this.useAutoSave) this.saveDump();
			}
		}

		private void saveDump()
		{
			string _str = dump.encode();
			WriteDumpTxt(_str);
		}

		private string ReadDumpTxt()
		{
			// Outside the editors the dump text comes from configuration.
			return this.isMobileRuntimePlatform() ? Config.getValue<string>("dump")
				: File.ReadAllText("./Assets/Resources/Txt/dump.txt");
		}

		private void WriteDumpTxt(string _text)
		{
			if (!this.isMobileRuntimePlatform()) File.WriteAllText("./Assets/Resources/Txt/dump.txt", _text);
		}

		private bool isMobileRuntimePlatform()
		{
			// True for every platform except the macOS and Windows editors, standalone builds
			// included.
			return Application.platform != RuntimePlatform.OSXEditor && RuntimePlatform.WindowsEditor != Application.platform;
		}
	}
}
