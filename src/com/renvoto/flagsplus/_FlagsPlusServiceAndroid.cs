/*
 * Keeps a two-letter viewer flag code, persists it in the game store and reports changes to a
 * client. init prefers a valid stored code, otherwise the platform's detected code, which billing
 * may replace with "ru". Flag textures come from a temporary image file the subclass writes,
 * cached per code; the Android subclass calls into Java, the other returns "ad" and no images.
 */
using UnityEngine;
using System.Collections.Generic;
using com.renvoto.baselib.utils;
using Framework.imageManager;

namespace com.renvoto.flagsplus
{
	public abstract class _FlagPlusServiceBase : IFlagsPlus
	{
		const string storekey = "vwrflag";
		Framework.IStorage storage { get{ return Bill.Game.Store.get(); } }
		
		
		public void init(FlagsClient client)
		{
			mClient = client;
            
			string vwrFlag = storage.getString(storekey);
			// A stored value is reused only if it has exactly two characters; anything else
			// triggers detection.
			if (isIsoFlag(vwrFlag))
				mVwrFlag = vwrFlag;
			else
			{
				bool disableAutodetect;
				mVwrFlag = getAutoDetectedCountry(out disableAutodetect);
				if (!disableAutodetect)
				{
					// If billing is already up and reports roubles, "ru" is used now; otherwise a
					// listener waits for the biller's initialisation, then persists "ru" and
					// notifies the client itself.
					if (null != Gameplus.getBilling() && Gameplus.getBilling().isInitialized() && Gameplus.getBilling().isViewerPaysInRoubles())
						mVwrFlag = "ru";
					else
						com.renvoto.gameplus.GpBillingClient.disp.addEventListener< com.renvoto.gameplus.EvOnBillerInitialized >(delegate(com.renvoto.gameplus.EvOnBillerInitialized e) {
							if (null != Gameplus.getBilling() && Gameplus.getBilling().isViewerPaysInRoubles())
							{
								storage.setString(storekey, mVwrFlag = "ru");
								if(null != mClient)
									mClient.onVwrFlagChanged (mVwrFlag);
							}
						});
				}
				storage.setString(storekey, mVwrFlag);
			}
			if(null != mClient)
				mClient.onVwrFlagChanged (mVwrFlag);
		}
		public void _onVwrFlagChanged(string _str)
		{
			string flagId = _str;
			if (!isIsoFlag(flagId))
				return;
			mVwrFlag = flagId;
			storage.setString (storekey, flagId);
			if(null != mClient)
				mClient.onVwrFlagChanged (flagId);
		}
		
		private string mVwrFlag;
		private FlagsClient mClient;
		private Dictionary<string, Texture2D> cache = new Dictionary<string, Texture2D>();
		
		protected const string fnFlag = "tmpflag";
		public Texture2D getFlag(string flagId)
		{
			if (null == flagId)
				return null;
			if (cache.ContainsKey (flagId))
				return cache[flagId];
			// Every flag is written to the same temp file name and read back straight away; only a
			// non-null texture is cached, so failures are retried on the next call.
			Texture2D flag = createFlagImageTempFile (flagId) ? ImageManager.get ().createTextureFromImageFile (fnFlag) : null;
			if (null == flag)
				return null;
			cache.Add (flagId, flag);
			return flag;
		}
		
		public abstract string getAutoDetectedCountry(out bool bIgnoreBillingCountryDetection);
		public abstract void displayFlagsSelectorMenu();
		protected abstract bool createFlagImageTempFile(string flagId);
		public string getViewerFlag (){ return mVwrFlag; }
		
		private bool isIsoFlag(string flag)
		{
			// Only length is checked, not the characters.
			if (null == flag || 2 != flag.Length)
				return false;
			return true;
		}
    }
	
	public class _FlagsPlusServiceAndroid : _FlagPlusServiceBase
	{
		public _FlagsPlusServiceAndroid()
		{
			android = new AndroidService("com.renvoto.flags.FlagsPlus", Debug.isDebugBuild ? "getDebug" : "getRelease");
			androidImages = new AndroidService("com.renvoto.base.BelvoNoService", Debug.isDebugBuild ? "getDebug" : "getRelease", "getImageFileFactory");
		}

		public override void displayFlagsSelectorMenu ()
		{
			android.callAndroid("displayFlagsSelector", getViewerFlag());
		}

		AndroidService android;
		AndroidService androidImages;
        protected override bool createFlagImageTempFile (string flagId)
		{
			if (null == flagId)
				return false;
			// The native call returns an int where 0 means failure; the resource name is "flag_"
			// plus the code, so "ru" gives "flag_ru".
			return 0 == androidImages.callAndroid<int>("createImageFileFromDrawableResource", "flag_" + flagId, fnFlag) ? false : true;
		}

		public override string getAutoDetectedCountry (out bool bIgnoreBillingCountryDetection)
		{
			bIgnoreBillingCountryDetection = false;
			string detected = android.callAndroid<string>("getAutoDetectedCountry");
			// A leading underscore asks to skip billing-based detection: "_de" returns "de" with
			// the flag set.
			if ('_' == detected[0])
			{
				bIgnoreBillingCountryDetection = true;
				detected = detected.Substring (1);
			}
			return detected;
        }
	}

	public class _FlagsPlusServiceDumb : _FlagPlusServiceBase
	{
		public _FlagsPlusServiceDumb()
		{}
		
		public override void displayFlagsSelectorMenu ()
		{}

        protected override bool createFlagImageTempFile (string flagId)
		{
			return false;
		}

		public override string getAutoDetectedCountry (out bool bIgnoreBillingCountryDetection)
		{
			// Setting the flag means init never consults billing here, so detection settles on
			// "ad".
			bIgnoreBillingCountryDetection = true;
			return "ad";
		}
	}
}
