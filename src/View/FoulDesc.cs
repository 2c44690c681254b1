/*
 * Provides localized foul messages from a JSON text resource. The static field loads the table for
 * the current language when the class is first used. getFoulById picks the message for a foul id,
 * using the "o"-suffixed variant when the foul is not the viewer's, and fills in placeholders from
 * _extInfo for a few ids.
 */
using MiniJSON;
using System.Collections;
using System.Collections.Generic;
using Shared;
using GuiView;
using UnityEngine;

namespace View
{
	public class FoulDesc
	{
		public FoulDesc()
		{
		}
		
		static JsonHash foulDesc = init();
	
		public static JsonHash init()
		{
			var asset = Resources.Load ("txt/TextDesc/Quest/FoulDesc") as TextAsset;
			string content = asset.text;
			var hsh = (Hashtable)JSON.JsonDecode(content);
			foulDesc = (JsonHash)hsh[Localize.getLang()];
			return foulDesc;
		}
		
		public static string getFoulById(int _foulId, Dictionary<string, int> _extInfo, bool _vwrFoul)
		{
			string txt = getFoulDesc(_foulId.ToString(), _vwrFoul);
			if (_foulId == 11 || _foulId == 211)
			{
				// Ids 11 and 211 need a needCount entry: % becomes the number and # becomes a word
				// form chosen by NumForm from the 11_1, 11_3 and 11_5 entries.
				int needCount = _extInfo["needCount"];
				txt = txt.Replace("%", needCount.ToString());
				txt = txt.Replace("#", Shared.NumForm.getNumForm(needCount, (string)((Hashtable)foulDesc)["11_1"], (string)((Hashtable)foulDesc)["11_3"], (string)((Hashtable)foulDesc)["11_5"]));
				return txt;
			}
			if (_foulId == 12)
			{
				// Id 12 reads the get and need entries; a missing key throws KeyNotFoundException.
				txt = txt.Replace("%1", _extInfo["get"].ToString());
				txt = txt.Replace("%2", _extInfo["need"].ToString());
				return txt;
			}
			if (_foulId == 113) 
			{
				txt = txt.Replace("%", _extInfo["points"].ToString());
				return txt;
			}
			
			return txt;
		}
		
		private static string getFoulDesc(string _foulIdStr, bool _vwrFoul)
		{
			// The "o" key is used only if it exists; otherwise the plain id key is used.
			if (!_vwrFoul && ((Hashtable)foulDesc).Contains(_foulIdStr + "o")) return (string)((Hashtable)foulDesc)[_foulIdStr + "o"];
			return (string)((Hashtable)foulDesc)[_foulIdStr];
		}
	}
}
