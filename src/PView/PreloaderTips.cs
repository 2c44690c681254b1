using System.Collections;
using UnityEngine;
using MiniJSON;
using GuiView;

namespace PView
{
	public class PreloaderTips
	{
		/// <summary>
		/// Despite its name, holds the tips for the current language from Localize.getLang().
		/// </summary>
		private static ArrayList engDesc = initDesc();
		
		private static ArrayList initDesc()
		{
			string s = (Resources.Load("txt/preloaderTips") as TextAsset).text;
			Hashtable jsonArray = MiniJSON.JSON.JsonDecode(s) as Hashtable;
			
			engDesc = jsonArray[Localize.getLang()] as ArrayList;
			return engDesc;
		}
		
		public static int getCount()
		{
			return engDesc.Count;
		}
		
		public static string GetText(int _num)
		{
			return engDesc[_num] as string;
		}
	}
}
