/*
 * Reads named settings from the txt/config resource, which is decoded as JSON on first access and
 * cached in _json; the second getValue overload also passes a fallback value.
 */
using UnityEngine;
using Framework;
using MiniJSON;

namespace Bill.Game
{
	public static class Config
	{
		public static T getValue<T>(string _name)
		{
			return json.getValue<T>(_name);
		}
		
		public static T getValue<T>(string _name, T _defaultValue)
		{
			return json.getValue<T>(_name, _defaultValue);
		}

		private static JsonHash _json = null;
		
		private static JsonHash json
		{get{
			if(_json!=null)
				return _json;
			
			string cfg = (Resources.Load("txt/config") as TextAsset).text;
			_json = JSON.JsonDecode(cfg) as JsonHash;
			return _json;
		}}
	}
}
