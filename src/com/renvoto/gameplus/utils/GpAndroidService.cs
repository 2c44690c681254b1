/*
 * AndroidService preset to the GamePlus Java class, with the getter chosen by build type and the
 * entry supplied by the caller.
 */
using UnityEngine;

using com.renvoto.baselib.utils;

namespace com.renvoto.gameplus.utils
{
	public class GpAndroidService : AndroidService
	{
        public GpAndroidService(string _androidEntry) : base("com.renvoto.game.GamePlus", Debug.isDebugBuild ? "getDebug" : "getRelease", _androidEntry)
	    {
	    }
	}
}
