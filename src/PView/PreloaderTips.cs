/*
 * Decodes txt/preloaderTips once, when the class initializes, as a JSON object keyed by language;
 * getCount and GetText read the selected list by index, from 0 to getCount minus 1.
 */
using System.Collections;
using UnityEngine;
using MiniJSON;
using GuiView;

namespace PView
{
	public class PreloaderTips
	{
		/// <summary>
		/// Holds the tips for the current language from Localize.getLang().
		/// </summary>
		private static ArrayList langDesc = initDesc();
		
		private static ArrayList initDesc()
		{
			string s = (Resources.Load("txt/preloaderTips") as TextAsset).text;
			Hashtable jsonArray = MiniJSON.JSON.JsonDecode(s) as Hashtable;
			
			langDesc = jsonArray[Localize.getLang()] as ArrayList;
			return langDesc;
		}
		
		public static int getCount()
		{
			return langDesc.Count;
		}
		
		public static string GetText(int _num)
		{
			return langDesc[_num] as string;
		}
	}
}
