/*
 * Loads the mode unlock and completion texts from a JSON resource once, on first use of the type,
 * and keeps only the table for the current language; GetText reads one key from that table.
 */
using System.Collections;
using MiniJSON;
using UnityEngine;

namespace GuiView
{
	public class UnlockedDesc
	{
		public UnlockedDesc()
		{}

		private static JsonHash langDesc = initDesc();

		private static JsonHash initDesc()
		{
			TextAsset credits = Resources.Load("txt/TextDesc/Tutorial/unlockedDesc") as TextAsset;
			Hashtable json = (Hashtable)MiniJSON.JSON.JsonDecode(credits.text);
			langDesc = (JsonHash)(json[Localize.getLang()]);

			return langDesc;
		}

		public static string GetText(string _key)
		{
			return langDesc.getValue<string>( _key);
		}
	}


}
