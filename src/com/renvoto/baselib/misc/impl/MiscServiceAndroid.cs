/*
 * Misc service forwarding each call to a Java object from BelvoNoService's getDebug or getRelease
 * factory and its getMisc entry; if that object is missing, calls do nothing and getters return
 * null or 0.
 */
using System;
using UnityEngine;
using com.renvoto.baselib.utils;

namespace com.renvoto.baselib.misc.impl
{
	public class MiscServiceAndroid : MiscServiceBase, ITorlafenMisc
	{
		private AndroidService android;
		
		public MiscServiceAndroid ()
		{
			android = new AndroidService("com.renvoto.base.BelvoNoService", UnityEngine.Debug.isDebugBuild ? "getDebug" : "getRelease", "getMisc");
		}

		void ITorlafenMisc.makeToast( string text )
		{
			android.callAndroid("makeToast", text);
		}

		void ITorlafenMisc.rateApp()
		{
			android.callAndroid("rateApp");
		}

	    void ITorlafenMisc.debugLog(object _msg, LOG_COLOR _color)
        {
			// A null message is sent as the text "null", and the color as its integer value.
			android.callAndroid("debugLog", _msg != null ? _msg.ToString() :"null", (Int32)_color);
		}
        
        void ITorlafenMisc.navigateToUrl(string _url)
        {
			android.callAndroid("navigateToUrl", _url);
		}
        
        string ITorlafenMisc.getAppDirectory()
        {
            return android.callAndroid<string>("getAppDirectory");
        }

		string ITorlafenMisc.getAppUrlInStore()
		{
			return "https://play.google.com/store/apps/details?id=" + android.callAndroid<string>("getPackageName");
		}

		public override INTERFACE_LANGUAGE getInterfaceLanguage()
		{
			// Only 1 maps to Russian; any other value, including 0 from a missing Java object,
			// gives English.
			int infLanguage = android.callAndroid<int>("getSystemLanguage");
			switch(infLanguage)
			{
			case 1:
				return INTERFACE_LANGUAGE.RUSSIAN;
			default:
				return INTERFACE_LANGUAGE.ENGLISH;
			}
		}
	}
}
