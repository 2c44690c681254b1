/*
 * Coordinates social sign-in and the viewer's profile across Facebook, Google and Odnoklassniki.
 * At construction it restores any profile saved in storage and announces it; otherwise a
 * successful sign-in on the last requested network loads the viewer profile, which is cached,
 * saved and announced. Profile and photo requests are routed to a provider by the first character
 * of the qid, with unprefixed ids going to Gameplus. Once a viewer profile is held, later sign-ins
 * and loaded profiles are ignored.
 */
using Bill.Game;
using com.renvoto.baselib.datacenter;
using com.renvoto.baselib.image;
using com.renvoto.fbplus;
using com.renvoto.gameplus.social;
using com.renvoto.okplus;
using Framework;
using UnityEngine;

namespace com.renvoto.social.impl
{
	public class SocialService : IDataLoaded<ISocialProfile>, ISocialService
	{
		/// <summary>
		/// Once set, it blocks every later viewer load, so a different account is never picked up
		/// here.
		/// </summary>
		private ISocialProfile mSavedVwr;
		/// <summary>
		/// Picks Gameplus.getMisc() over Gameplus.getSocial() for Google, and the matching profile
		/// class on restore.
		/// </summary>
		private bool GP_USE_GAME_PROVIDER = true;
		/// <summary>
		/// Guards _onSignInSucceeded against callbacks from a network that was not the last one
		/// requested.
		/// </summary>
		private SOCIAL_NETWORK lastSignInSN = SOCIAL_NETWORK.UNKNOWN;

		public SocialService()
		{
			mSavedVwr = tryToLoadProfileFromStorage();

			if(mSavedVwr != null)
			{
				((ISocialService)this).getDispatcher().dispatchEvent(CmdSocialViewerProfileLoaded.init(mSavedVwr));
			}
		}

		/// <summary>
		/// Static, so every SocialService instance shares one dispatcher, created on first use.
		/// </summary>
		private static EventDispatcher mDisp = null;

		#region ISocialService implementation

		IEventDispatcher ISocialService.getDispatcher()
		{
			if(mDisp == null)
			{
				mDisp = new EventDispatcher();
			}

			return mDisp;
		}

		void ISocialService.loadProfile(string qid, string alias, IDataLoaded<ISocialProfile> listener)
		{
			ISocialProvider lProvider = getSocialProvider(ref qid);
			// With no provider or no profile provider nothing is loaded and the listener is never
			// called.
			IDataProvider<ISocialProfile> lDp = lProvider != null ? lProvider.getProfileProvider() : null;

			if(lDp != null)
			{
				IDataCenterInstance.get().loadData<ISocialProfile>(qid, alias, lDp, listener);
			}
		}

		void ISocialService.loadPhoto(string qid, string alias, IDataLoaded<ISocialPhoto> listener)
		{
			// A cached viewer photo is delivered at once, yet the provider request below still
			// runs, so the listener can be called twice.
			if("viewer" == alias)
			{
				Texture2D lTex = ImageTextureFactory.tryGetImageFromDiscCache("viewer");

				if(null != lTex)
				{
					listener.onDataLoaded(qid, alias, new SocialPhoto(lTex));
				}
			}

			ISocialProvider lProvider = getSocialProvider(ref qid);
			IDataProvider<ISocialPhoto> lDp = lProvider != null ? lProvider.getPhotoProvider() : null;

			if(lDp != null)
			{
				IDataCenterInstance.get().loadData<ISocialPhoto>(qid, alias, lDp, listener);
			}
		}

		void ISocialService.signIn(SOCIAL_NETWORK sn)
		{
			// Recorded before the switch; networks without a case are recorded but start no
			// sign-in.
			lastSignInSN = sn;

			switch(sn)
			{
				case SOCIAL_NETWORK.FB:
					FbPlus.get().signIn();
					break;
				case SOCIAL_NETWORK.GP:
					Gameplus.getAuth().signIn(0);
					break;
				case SOCIAL_NETWORK.OK:
					OkPlus.get().signIn();
					break;
			}
		}
		#endregion

		/// <summary>
		/// Strips a known prefix through ref; e.g. "o123" becomes "123" and goes to OkPlus, "v5"
		/// becomes "5" with no provider, and an empty or unprefixed qid stays as is and goes to
		/// Gameplus.
		/// </summary>
		private ISocialProvider getSocialProvider(ref string qid)
		{
			if(qid == null)
			{
				return null;
			}

			if(qid.Length > 0)
			{
				switch(qid[0])
				{
					case 'f':
						qid = qid.Substring(1);
						return FbPlus.get();
					case 'v':
						qid = qid.Substring(1);
						return null;
					case 'o':
						qid = qid.Substring(1);
						return OkPlus.get();
				}
			}

			if(GP_USE_GAME_PROVIDER)
			{
				return Gameplus.getMisc();
			}

			return Gameplus.getSocial();
		}

		private ISocialProvider getSocialProvider(SOCIAL_NETWORK sn)
		{
			switch(sn)
			{
				case SOCIAL_NETWORK.FB:
					return FbPlus.get();
				case SOCIAL_NETWORK.OK:
					return OkPlus.get();
				case SOCIAL_NETWORK.GP:
					if(GP_USE_GAME_PROVIDER)
					{
						return Gameplus.getMisc();
					}
					return Gameplus.getSocial();
				default:
					return null;
			}
		}

		/// <summary>
		/// These ids pass through the qid prefix rules: "okviewer" loses its 'o' and goes to OkPlus
		/// as "kviewer", "fbviewer" goes to FbPlus as "bviewer", and "gpviewer" matches no prefix
		/// and reaches Gameplus unchanged.
		/// </summary>
		private string getViewerId(SOCIAL_NETWORK sn)
		{
			switch(sn)
			{
				case SOCIAL_NETWORK.FB:
					return "fbviewer";
				case SOCIAL_NETWORK.OK:
					return "okviewer";
				case SOCIAL_NETWORK.GP:
					return "gpviewer";
				default:
					return null;
			}
		}

		public void _onSignInSucceeded(SOCIAL_NETWORK sn)
		{
			if(mSavedVwr != null)
			{
				return;
			}

			if(lastSignInSN != sn)
			{
				return;
			}

			((ISocialService)this).loadProfile(getViewerId(sn), "viewer", this);
		}

		/// <summary>
		/// Only the first profile is kept; it is saved to storage before the event goes out.
		/// </summary>
		public void onDataLoaded(string profileId, string profileAlias, ISocialProfile profile)
		{
			if(mSavedVwr != null)
			{
				return;
			}

			mSavedVwr = profile;
			(profile as SocialProfileBase).saveToStorage();

			((ISocialService)this).getDispatcher().dispatchEvent(CmdSocialViewerProfileLoaded.init(mSavedVwr));
		}

		private ISocialProfile tryToLoadProfileFromStorage()
		{
			IStorage lStore = Store.get();
			// -1 when nothing was saved, which matches no case and yields null; a saved VK profile
			// also matches no case and is not restored.
			SOCIAL_NETWORK lSn = (SOCIAL_NETWORK)lStore.getInt("sp_sn", -1);

			SocialProfileBase lProfile = null;

			switch(lSn)
			{
				case SOCIAL_NETWORK.FB:
					lProfile = new SocialProfileFB();
					break;
				case SOCIAL_NETWORK.OK:
					lProfile = new SocialProfileOK();
					break;
				case SOCIAL_NETWORK.GP:
					if(GP_USE_GAME_PROVIDER)
					{
						lProfile = new SocialProfileGGame();
					}
					else
					{
						lProfile = new SocialProfileGPlus();
					}
					break;
			}

			if(lProfile == null)
			{
				return null;
			}

			lProfile.loadFromStorage();

			return lProfile;
		}
	}
}
