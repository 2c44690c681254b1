using System;
using com.renvoto.gameplus.utils;
using Framework.codecs;

namespace com.renvoto.gameplus
{
	//--base-class-----------------------------------------------------------------

	public class IGpClient
	{
		public IGpClient() {}
		//---------------------------------------------------------

		static string[] delimeters = { " %@# " };
		protected string[] split(string str)
		{
			return str.Split(IGpClient.delimeters, StringSplitOptions.None);
		}
		
		//--delegates--------------------------------------------

		protected IGpMisc gpMisc
		{
			// Resolved on each access, so these are null until Gameplus has awoken or while the
			// service isn't registered.
			get { return Gameplus.getMisc(); }
		}
		protected IGpAuth gpAuth
		{
			get { return Gameplus.getAuth(); }
		}

		//-- callbacks------------------------------------------

		public virtual void onGameplusInitialized() {}
	}

	//--achievements------------------------------------------------------------

	public class GpAchievementsClient : _GpAchievementsClient
	{
		public GpAchievementsClient() {}
		//---------------------------------------------------------
		
		public override string[] getIosAchievementIDs() { return null; }
		public override string[] getIosLeaderboardIDs() { return null; }
	}
	/// <summary>
	/// The iOS achievement service maps integer indices to IDs through getIosAchievementIDs. The
	/// array's order therefore decides which index names which achievement.
	/// </summary>
	public abstract class _GpAchievementsClient : IGpClient
	{
		protected _GpAchievementsClient() {}
		public abstract string[] getIosAchievementIDs();
		public abstract string[] getIosLeaderboardIDs();
	}
	public class _GpAchievementsServiceAndroid : GpAndroidService, IGpService, IGpAchievement
	{
		/// <summary>
		/// Each call is forwarded as a method name plus arguments through the base's callAndroid.
		/// </summary>
		public _GpAchievementsServiceAndroid() : base ( "getAchievements" ) {}
		
		public void displayAchievements()
		{
			callAndroid( "displayAchievements" );
		}
		
		public void setAchievementCompleted(int achIndex)
		{
			callAndroid( "setAchievementCompleted", achIndex );
		}

		public void incrementAchievement(int achIndex, int numSteps)
		{
			// Zero or negative step counts are dropped before reaching the bridge.
			if ( numSteps > 0)
				callAndroid( "incrementAchievement", achIndex, numSteps );
		}
		public void unhideAchievement(int achIndex)
		{
			callAndroid( "unhideAchievement", achIndex );
		}
	}
	public class _GpAchievementsServiceIos : IGpService, IGpAchievement
	{
	/// <summary>
	/// These externs bind with "__Internal", Unity's form for natively linked iOS functions, so
	/// they resolve only in an iOS build.
	/// </summary>
	[System.Runtime.InteropServices.DllImport ("__Internal")]
		static extern void _displayAchievements();
		void IGpAchievement.displayAchievements()
		{
			_displayAchievements();
		}
	
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	    static extern void _setAchievementCompleted(string achId);
		void IGpAchievement.setAchievementCompleted(int achIndex)
		{
			string achieId = getAchieId( achIndex );
			if ( achieId != null )
				_setAchievementCompleted(achieId);
		}
	
		void IGpAchievement.incrementAchievement(int achIndex, int numSteps)
		{
		}
		
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	    static extern void _unhideAchievement ( string achId );
		void IGpAchievement.unhideAchievement(int achIndex)
		{
			string achieId = getAchieId( achIndex );
			if ( achieId != null )
				_unhideAchievement(achieId);
		}
		
		// internal
		
		private _GpAchievementsClient client;
		public _GpAchievementsServiceIos(_GpAchievementsClient _client)
		{
			client = _client;
		}
		private string getAchieId(int index)
		{
			string[] ids = client.getIosAchievementIDs();
			// Returns null when the client gives no array or the index is past its end. For
			// example, with three IDs, index 3 yields null and the native call is skipped.
			return ( ids != null && ids.Length > index ) ? ids[index] : null;
		}
	}

	//--auth------------------------------------------------

	public class GpAuthClient : _GpAuthClient
	{
		public GpAuthClient() {}
		//---------------------------------------------------------
		// delegates

		public IGpAuth service
		{
			get { return Gameplus.getAuth(); }
		}
		
		// GpAuthClient

		public override void onSignInSucceeded( IGpPlayer _viewer, int userInt ) {}
		public override void onSignInFailed() {}
		public override void onSignedOut() {}
	}

	public abstract class _GpAuthClient : IGpClient
	{
		protected _GpAuthClient() {}
		//---------------------------------------------------------

		public abstract void onSignInSucceeded( IGpPlayer _viewer, int userInt );
		public abstract void onSignInFailed();
		public abstract void onSignedOut();
		
		//---------------------------------------------------------
		
		public static int dLastSigninUserint = 0;
		/// <summary>
		/// viewer and dLastSigninUserint are static. The Android signIn can therefore stash
		/// userInt, and whichever client instance later gets the result reads it back. Both are
		/// reset on every outcome.
		/// </summary>
		public static IGpPlayer viewer { get; private set; }
		
		//---------------------------------------------------------
		
		public void _onSignInSucceeded( string _str )
		{
			// A short payload isn't fatal. Fields assigned before the missing index keep their
			// values, the rest stay null, and the success callback still runs.
			string id = null, name = null, photoUri = null, language = null;
			try
			{
				string[] arr = split(_str);
				id = arr[0];
				name = arr[1];
				photoUri = arr[2];
				language = arr[3];
			}
			catch (Exception)
			{
				// exception
			}
			// viewer is set before the callback, so code inside onSignInSucceeded can already read
			// it through getViewer. The stored userInt is then cleared so a later sign-in can't
			// reuse it.
			onSignInSucceeded( viewer = new _GpPlayer(id, name, "vwr", photoUri, language),
							   dLastSigninUserint );
			dLastSigninUserint = 0;
			
			// Also reports the success to the social layer as the GP network.
			com.renvoto.social.ISocialServiceInstance.get()._onSignInSucceeded( com.renvoto.social.SOCIAL_NETWORK.GP );
		}
		public void _onSignInFailed( string _arg )
		{
			dLastSigninUserint = 0;
			viewer = null;
			onSignInFailed();
		}
		public void _onSignedOut( string _arg )
		{
			dLastSigninUserint = 0;
			viewer = null;
			onSignedOut();
		}
	}
	
	public class _GpAuthServiceAndroid :  GpAndroidService, IGpService, IGpAuth
	{
		public _GpAuthServiceAndroid () : base("getAuthService") {}
		
		void IGpAuth.signIn(int userInt)
		{
			// Stored before the request so it can be handed back with the later success callback.
			_GpAuthClient.dLastSigninUserint = userInt;
			callAndroid( "signIn" );
		}
		void IGpAuth.signOut()
		{
			callAndroid( "signOut" );
		}
		bool IGpAuth.isSignedIn()
		{
			// The bridge returns an int, and any non-zero value counts as signed in.
			return ( 0 == callAndroid<int>( "isSignedIn" ) ) ? false : true;
		}
		IGpPlayer IGpAuth.getViewer()
		{
			return _GpAuthClient.viewer;
		}
	}
	public class _GpAuthServiceEditor : IGpService, IGpAuth
	{
		public _GpAuthServiceEditor() {}
		
		void IGpAuth.signIn (int userInt) {}
		void IGpAuth.signOut () {}
		bool IGpAuth.isSignedIn () { return true; }
		IGpPlayer IGpAuth.getViewer ()
		{
			// Builds a new fake player on each call, and isSignedIn always says true, so editor
			// runs behave as signed in.
			return new _GpPlayer( "666", "Tester", "FakePhotoPath", string.Empty, string.Empty );
		}
	}
	public class _GpAuthServiceIos : IGpService, IGpAuth
	{
		public _GpAuthServiceIos() {}
	
	[System.Runtime.InteropServices.DllImport ("__Internal")]
		extern static private void _signIn();
		/// <summary>
		/// userInt isn't stored here, so onSignInSucceeded receives dLastSigninUserint as it was
		/// left, which is 0 after any earlier outcome.
		/// </summary>
		void IGpAuth.signIn(int userInt)
		{
			_signIn();
		}
		void IGpAuth.signOut() {}
		bool IGpAuth.isSignedIn() { return true; }
		IGpPlayer IGpAuth.getViewer()
		{
			return _GpAuthClient.viewer;
		}
	}

	//--billing-------------------------------------------

	public class GpBillingClient : IGpClient
	{
		public GpBillingClient() {}
		//---------------------------------------------------------

		// IGpBilling :: delegates

		 public IGpBilling service
		{
			get { return Gameplus.getBilling(); }
		}

		// IGpBilling :: callbacks
		
		public virtual void onInitialized( UnibillState result ) {}
		public virtual void onCurrencyPurchased( string currencyId, long currencyBalance ) {}

		//---------------------------------------------------------

		private static Framework.IEventDispatcher mDisp = null;
		/// <summary>
		/// Created on first access and shared by all billing code. EvOnBillerInitialized is
		/// dispatched on it once Unibiller is ready.
		/// </summary>
		public static Framework.IEventDispatcher disp
		{
			get { return mDisp ?? (mDisp = new Framework.EventDispatcher()); }
		}
	}
	public class EvOnBillerInitialized
	{
		public EvOnBillerInitialized() {}
	}
	public class _GpBillingService : IGpService, IGpBilling
	{
		//--setup-------------------------------------------------
		
		private GpBillingClient clBilling;
		public _GpBillingService( GpBillingClient _clBilling )
        {
			clBilling = _clBilling;
			// Without the inventory resource the constructor logs and returns before subscribing.
			// The service stays registered, but isInitialized stays false and no callbacks fire.
			if ( UnityEngine.Resources.Load("unibillInventory") == null )
			{
				UnityEngine.Debug.LogError( "Biller:: You must define your purchasable inventory within the inventory editor!" );
				return;
			}
				
			// Handlers are attached before Initialise so that events raised during initialisation
			// aren't missed.
			Unibiller.onBillerReady += onInitialised;
			Unibiller.onPurchaseComplete += onPurchaseComplete;
			Unibiller.Initialise( Bill.Game.Store.get() );
		}

		//--IGpBilling-------------------------------------------

		private bool bInitialized = false;
		bool IGpBilling.isInitialized () { return bInitialized; }
		
		void IGpBilling.initiatePurchase( string purchasableId )
		{
			Unibiller.initiatePurchase( purchasableId );
		}
		bool IGpBilling.isViewerPaysInRoubles()
		{
			PurchasableItem[] arr = Unibiller.AllPurchasableItems;
			if ( arr == null || arr.Length == 0 )
				return false;
			// Looks only at the first purchasable item. It returns true when that item's localized
			// price text contains the configured rub_currency value, and a null price is treated
			// as empty text.
			return ( -1 != ( arr[0].localizedPriceString ?? string.Empty ).IndexOf( Bill.Game.Config.getValue<string>("rub_currency") ) );
		}

		PurchasableItem IGpBilling.getPurchasableItemById(string unibillPurchasableId)
		{
			return Unibiller.GetPurchasableItemById( unibillPurchasableId );
		}

		long IGpBilling.getCurrencyBalance(string currencyIdentifier)
		{
			return (long)Unibiller.GetCurrencyBalance( currencyIdentifier );
		}
		void IGpBilling.creditBalance(string currencyIdentifier, long amount)
		{
			Unibiller.CreditBalance( currencyIdentifier, amount );
		}
		bool IGpBilling.debitBalance(string currencyIdentifier, long amount)
		{
			return Unibiller.DebitBalance( currencyIdentifier, amount );
		}

		//-internal---------------------------------------------
		
		private void onInitialised( UnibillState result )
		{
			// The flag is set before anyone is notified, so listeners see isInitialized as true.
			// The client is told first, then the shared dispatcher.
			bInitialized = true;
			clBilling.onInitialized( result );
			GpBillingClient.disp.dispatchEvent( new EvOnBillerInitialized() );
		}
		
		private void onPurchaseComplete( PurchasableItem item )
		{
			// Only items mapped to a currency produce a callback. It reports that currency and its
			// balance as read after the purchase.
			var itemCurrencyMap = Unibill.Biller.getCurrencyManager().itemCurrencyMap;
			if ( itemCurrencyMap.ContainsKey(item.Id) )
			{
				string currency = itemCurrencyMap[ item.Id ];
				clBilling.onCurrencyPurchased( currency, ((IGpBilling)this).getCurrencyBalance(currency) );
			}
		}
	}

	//--cloudsave-------------------------------------------

	public class GpCloudsaveClient : _GpCloudsaveClient
	{
		public GpCloudsaveClient() {}
		//---------------------------------------------------------
		// delegates

		public IGpCloudsave service
		{
			get { return Gameplus.getCloudsave(); }
		}
		
		// GpCloudesaveClient

		public override void onStateLoaded( string state, int key ) {}
	}

	public abstract class _GpCloudsaveClient : IGpClient
	{
		protected _GpCloudsaveClient() {}
		//---------------------------------------------------------

		public abstract void onStateLoaded( string state, int key );
		
		//---------------------------------------------------------
		
		public void _onStateLoaded(string state)
		{
			// The payload carries no key, so the callback always gets key 0, whatever key
			// loadState was called with.
			onStateLoaded( state, 0 );
		}

	}
	
	public class _GpCloudsaveServiceAndroid :  GpAndroidService, IGpService, IGpCloudsave
	{
		public _GpCloudsaveServiceAndroid () : base("getCloudSave") {}
		
		void IGpCloudsave.loadState(int key)
		{
			callAndroid( "loadState", key );
		}
		void IGpCloudsave.updateState(string state, int key)
		{
			// The bridge receives key before state, the reverse of the interface's parameter
			// order.
			callAndroid( "updateState", key, state );
		}
	}
	public class _GpCloudsaveServiceIos : IGpService, IGpCloudsave
	{
		public _GpCloudsaveServiceIos() {}

		void IGpCloudsave.loadState(int key) {}
		void IGpCloudsave.updateState(string state, int key) {}
	}

	//--leaderboard-----------------------------------------

	public class GpLeaderboardsClient : _GpLeaderboardsClient
	{
		public GpLeaderboardsClient() {}
		//---------------------------------------------------------
		// delegates

		public IGpLeaderboards service
		{
			get { return Gameplus.getLeaderboards(); }
		}
		
		// GpLeaderboardsClient

		public override void onScoresPageLoaded( IGpLeadScoresPage scoresPage ) {}
		public override string[] getIosLeaderboardIDs() { return null; }
	}
}
