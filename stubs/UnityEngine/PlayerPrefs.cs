// Stand-in for Unity's PlayerPrefs: kept in playerprefs.json in the data folder (GAME_DATA_DIR,
// default "billiards-data" in the temp folder) and written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		public static string folder
		{ get { return Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Path.GetTempPath(), "billiards-data"); } }
		static string file { get { return Path.Combine(folder, "playerprefs.json"); } }

		/// Reads the file again (tests and the host call it after changing the folder).
		public static void reload()
		{
			values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
		}
		static Dictionary<string, string> all { get { if (values == null) reload(); return values; } }
		static void set(string key, string v)
		{
			all[key] = v;
			Directory.CreateDirectory(folder);
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}
		static string get(string key) { string v; return all.TryGetValue(key, out v) ? v : null; }

		public static string GetString(string key, string def = "") { return get(key) ?? def; }
		public static int GetInt(string key, int def = 0) { int v; return int.TryParse(get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : def; }
		public static void SetString(string key, string value) { set(key, value); }
		public static void SetInt(string key, int value) { set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
	}
}
