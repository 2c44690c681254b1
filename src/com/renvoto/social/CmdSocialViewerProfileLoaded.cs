/// <summary>
/// Loaded viewer profile command class
/// 
/// Dispatched when viewer profile was loaded
/// </summary>

using UnityEngine;
using Framework;

using com.renvoto.gameplus.social;




namespace com.renvoto.social
{
    public class CmdSocialViewerProfileLoaded : CmdSingleton<CmdSocialViewerProfileLoaded>
    {
        private ISocialProfile mViewer;


		//////////////////////////////////////////////////////////////////////////////////////////
		// static constructor
		public static CmdSocialViewerProfileLoaded init(ISocialProfile viewer)
		{
			// Reuses the instance from get() when there is one and creates a new one otherwise.
			// Either way the viewer is overwritten, so a held command reflects the latest init.
			CmdSocialViewerProfileLoaded cmd = get() ?? new CmdSocialViewerProfileLoaded();

            cmd.mViewer = viewer;

			return cmd;
		}


		//////////////////////////////////////////////////////////////////////////////////////////
		// methods
        public ISocialProfile getViewerProfile()
        {
            // Returns the profile stored by the most recent init, which may be null.
            return mViewer;
        }
    }
}
