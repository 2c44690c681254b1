/*
 * A Unity component that acts as the one registry for Gameplus services. On Awake it sorts the
 * game's clients by type and fills in default auth and misc clients. It then registers one service
 * per interface for the running platform and lets each supplied client initialise. Static getters
 * look services up through the most recently awakened instance. Private one-string handlers pass
 * payloads on to the matching client. Before Awake every getter returns null.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using com.renvoto.gameplus;
using com.renvoto.gameplus.utils;

/// <summary>
/// Subclasses choose which features exist by what clients() returns. A feature with no client gets
/// no service, so its getter yields null.
/// </summary>
public abstract class Gameplus : MonoBehaviour  
{
	// ctor
	protected Gameplus() {}
	// interface

	public abstract IGpClient[] clients();

	/// <summary>
	/// Each getter resolves through _get. It returns null when the instance hasn't awoken, when the
	/// feature has no registered service, or when an Android service reports itself unavailable.
	/// </summary>
	public static IGpAuth getAuth() { return _get<IGpAuth>(); }

	public static IGpMisc getMisc() { return _get<IGpMisc>(); }

	public static IGpAchievement getAchievement() { return _get<IGpAchievement>(); }

	public static IGpLeaderboards getLeaderboards() { return _get<IGpLeaderboards>(); }

	public static IGpMultiplayer getMultiplayer() { return _get<IGpMultiplayer>(); }

	public static IGpCloudsave getCloudsave() { return _get<IGpCloudsave>(); }

	public static IGpSocial getSocial() { return _get<IGpSocial>(); }

    public static IGpBilling getBilling() { return _get<IGpBilling>(); }

	// private

	private Dictionary<Type, IGpService> services;
	
	/// <summary>
	/// Client slots are filled from clients(). A slot left null also keeps the matching optional
	/// service out of the registry.
	/// </summary>
	private _GpAuthClient clAuth;
	private _GpMiscClient clMisc;
	private _GpMultiplayerClient clMult;
	private _GpCloudsaveClient clCloud;
	private _GpSocialClient clSocial;
	private _GpLeaderboardsClient clLeads;
	private _GpAchievementsClient clAchies;

	/// <summary>
	/// Set in Awake. A second Gameplus that awakens replaces it, so the getters follow the newest
	/// component.
	/// </summary>
	private static Gameplus _instance;

    private void Awake()
    {
        _instance = this;
		IGpClient[] clients = this.clients();
	
        services = new Dictionary<Type, IGpService>();

		// Billing has no field. Its client is only needed long enough to be handed to the billing
		// service.
		GpBillingClient clBilling = null;
		// Each client lands in the slot of the first type test it passes. If two clients share a
		// type, the later one in the array wins.
		foreach ( IGpClient cl in clients )
		{
			if ( cl is _GpAuthClient ) 			clAuth = cl as _GpAuthClient;
			else if ( cl is _GpMiscClient )		clMisc = cl as _GpMiscClient; 
			else if ( cl is _GpMultiplayerClient ) 	clMult = cl as _GpMultiplayerClient;
			else if ( cl is _GpCloudsaveClient )	clCloud = cl as _GpCloudsaveClient;
			else if ( cl is _GpSocialClient )		clSocial = cl as _GpSocialClient;
			else if ( cl is _GpAchievementsClient ) clAchies = cl as _GpAchievementsClient;
			else if ( cl is _GpLeaderboardsClient )	clLeads = cl as _GpLeaderboardsClient;
			else if ( cl is GpBillingClient )		clBilling = cl as GpBillingClient;
		}
		// stub for non platform specific clients
		if ( clAuth == null )
			clAuth = new GpAuthClient();
		// These defaults keep clAuth and clMisc non-null after Awake, so the pause callback and
		// the auth handlers always have a target. The defaults aren't in the clients array, so
		// they get no onGameplusInitialized call.
		if ( clMisc == null )
			clMisc = new GpMiscClient();
		
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
				addService<IGpMisc>( new _GpMiscServiceAndroid() );
				addService<IGpAuth>( new _GpAuthServiceAndroid() );
                if (null != clMult)
                    addService<IGpMultiplayer>( new _GpMultiplayerServiceAndroid() );
                if (null != clCloud)
                    addService<IGpCloudsave>( new _GpCloudsaveServiceAndroid() );
                if (null != clLeads)
                    addService<IGpLeaderboards>(new _GpLeaderboardsServiceAndroid());
                if (null != clAchies)
                    addService<IGpAchievement>(new _GpAchievementsServiceAndroid());
				if ( null != clSocial )
					addService<IGpSocial>( new _GpSocialServiceAndroid() );
                break;
            case RuntimePlatform.IPhonePlayer:
				_GpMiscServiceIos misc;
				addService<IGpMisc>( misc = new _GpMiscServiceIos() );
				addService<IGpAuth>( new _GpAuthServiceIos() );
                if (null != clMult)
                    addService<IGpMultiplayer>( new _GpMultiplayerServiceIos() );
                if (null != clLeads)
                    addService<IGpLeaderboards>(new _GpLeaderboardsServiceIos(clLeads));
                if (null != clAchies)
                    addService<IGpAchievement>(new _GpAchievementsServiceIos(clAchies));
                if (null != clCloud)
                    addService<IGpCloudsave>( new _GpCloudsaveServiceIos() );
				// Tells the iOS misc service which optional features were registered, as four
				// flags in the order multiplayer, leaderboards, achievements, cloud save.
				misc.initGameplus( ( null != clMult ),
								   ( null != clLeads ),
								   ( null != clAchies ),
								   ( null != clCloud ) );
                break;
            default: // WindowsEditor
				addService<IGpMisc>( new _GpMiscServiceDumb() );
				addService<IGpAuth>( new _GpAuthServiceEditor() );
                if (null != clLeads)
                    addService<IGpLeaderboards>(new _GpLeaderboardsServiceEditor(clLeads));
                break;
        }
		// Billing doesn't depend on the platform and is added after the switch.
		if ( clBilling != null )
            addService<IGpBilling>( new _GpBillingService(clBilling) );
		// handle init events
		if ( clMisc != null )
			clMisc.onAppReturnsToForeground();
		// allow clients to init
		foreach ( IGpClient cl in clients )
			cl.onGameplusInitialized();
	}

    //--accessors-------------------------------------------------------------

    private static T _get<T>()
        where T : IGpService
    {
        IGpService result = null;
        if (null != _instance)
        {
			// Services are keyed by the interface type given to addService, so T must be that
			// exact interface. Asking for a concrete class finds nothing.
			_instance.services.TryGetValue( typeof(T), out result );
			// An Android service that reports itself unavailable is treated as absent.
			if ( result is GpAndroidService && !(result as GpAndroidService).isServiceAvailable() )
				result = null;
		}
		// IGpMisc is excluded so the getMisc() check can't recurse into this warning. The warning
		// is also skipped when no misc service is available.
		if ( null == result && typeof(T) != typeof(IGpMisc) && getMisc() != null )
			BelvoNo.getMisc().debugLog( "GameplusWarning:: requested service <" + typeof(T).ToString() + "> is not available!", com.renvoto.baselib.misc.LOG_COLOR.WARNING );
        return (T)result;
    }


    //--internal--------------------------------------------------------------

	private void addService<T>(T service)
		where T : IGpService
    {
		// A second registration for the same interface is ignored, so the first one wins.
		if ( !services.ContainsKey( typeof(T) ) )
	        services.Add( typeof(T), service );
    }


	//--callbacks-------------------------------------------------

	private void OnApplicationPause(bool bPause)
	{
		// Pausing maps to onAppGoesToBackground and resuming to onAppReturnsToForeground. Awake
		// already issued the first foreground call itself.
		if ( clMisc != null )
		{
			if ( bPause )	clMisc.onAppGoesToBackground();
			else 			clMisc.onAppReturnsToForeground();
		}
	}

	//--auth------------------------------------------------------

	private void _onAuthSignInSucceeded( string _str )
	{
		// clAuth is never null after Awake, so auth results reach at least the default
		// GpAuthClient.
		clAuth._onSignInSucceeded( _str );
	}
	private void _onAuthSignInFailed( string _str )
	{
		clAuth._onSignInFailed( _str );
	}
	private void _onAuthSignedOut( string _str )
	{
		clAuth._onSignedOut( _str );
	}

	//--multiplayer-----------------------------------------------

	private void _onMultRealTimeMessageReceived( string _str )
	{
		// Multiplayer, cloud save, leaderboard and social handlers forward the raw string
		// unchanged, leaving any parsing to the client.
		clMult._onRealTimeMessageReceived( _str );
	}
	private void _onMultInvitationReceived( string _str )
	{
		clMult._onInvitationReceived( _str );
	}
	private void _onMultRoomConnected( string _str )
	{
		clMult._onRoomConnected( _str );
	}
	private void _onMultRoomCreated( string _str )
	{
		clMult._onRoomCreated( _str );
	}
	private void _onMultRoomDisconnected( string _str )
	{
		clMult._onRoomDisconnected( _str );
	}
	private void _onMultSwitchToWaitScreen( string _str )
	{
		clMult._onSwitchToWaitScreen( _str );
	}
	private void _onMultOppLoaded( string _str )
	{
		clMult._onOppLoaded( _str );
	}

	//--cloudsave-------------------------------------------------

	private void _onCloudStateLoaded(string _str)
	{
		clCloud._onStateLoaded(_str);
	}

	//--leaderboards----------------------------------------------

	private void _onLeadScoresPageLoadedBeg(string _str)
	{
		// A leaderboard page arrives as a begin call, one score call per entry, then an end call.
		// _GpLeaderboardsClient rebuilds the page from that sequence.
		clLeads._onScoresPageLoadedBeg( _str );
	}
	private void _onLeadScoreLoaded(string _str)
	{
		clLeads._onScoreLoaded( _str );
	}
	private void _onLeadScoresPageLoadedEnd(string _str)
	{
		clLeads._onScoresPageLoadedEnd( _str );
	}

	//--misc------------------------------------------------------

	private void _onMiscImageLoaded(string _str)
	{
		// Image results go to the ImageManager singleton rather than to a client.
		Framework.imageManager.ImageManager.get()._onImageLoaded( _str );
	}
	private void _onMiscPlayerLoaded(string _str)
	{
		clMisc._onPlayerLoaded( _str );
	}

	//--social----------------------------------------------------

	private void _onSocialProfileLoaded(string _str)
	{
		clSocial._onProfileLoaded( _str );
	}
}
