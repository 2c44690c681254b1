/*
 * Holds the viewer's and the opponent's identifiers for the rest of the game. The viewer's
 * identifier comes from the social service's profile-loaded command, and is then re-dispatched as
 * CmdQidLoaded with alias "viewer". The opponent's identifier is taken from any CmdQidLoaded whose
 * alias is "opponent". Both start as empty strings until those commands arrive.
 */
using Framework;
using Shared;
using com.renvoto.baselib.misc;
using com.renvoto.social;

namespace Game
{	
	public class SocialScript
	{
		static SocialScript singleton;
		string vwrQID= string.Empty;
		string oppQID= string.Empty;

		public SocialScript()
		{
			// The first constructed instance stays the one get() returns; later instances still
			// register their own listeners.
			singleton= singleton??this;
			ISocialServiceInstance.get().getDispatcher().addEventListener<CmdSocialViewerProfileLoaded>(onCmdSocialViewerProfileLoaded);
			// A profile command that exists before construction would otherwise be missed, so it
			// is handled at once.
			if(CmdSingleton<CmdSocialViewerProfileLoaded>.get()!=null)
			{
				BelvoNo.getMisc().debugLog("SocialScript::SocialScript Cmd not null", LOG_COLOR.DEBUG);
				onCmdSocialViewerProfileLoaded(CmdSingleton<CmdSocialViewerProfileLoaded>.get());
			}
			FW.addCmdListener<CmdQidLoaded>(onCmdQidLoaded);
		}

		public static SocialScript get()
		{
			return singleton;
		}

		private void onCmdSocialViewerProfileLoaded(CmdSocialViewerProfileLoaded _cmd)
		{
			BelvoNo.getMisc().debugLog("SocialScript::onCmdSocialViewerProfileLoaded", LOG_COLOR.DEBUG);
			vwrQID= _cmd.getViewerProfile().getQid();
			FW.dispatchCmd(CmdQidLoaded.init(vwrQID, "viewer"));
		}

		void onCmdQidLoaded(CmdQidLoaded _cmd)
		{
			if(_cmd.getAlias()=="opponent")
				oppQID= _cmd.getQid();
		}

		public string getQID()
		{
			return vwrQID;
		}

		public string getOppQID()
		{
			return oppQID;
		}
	}
}
