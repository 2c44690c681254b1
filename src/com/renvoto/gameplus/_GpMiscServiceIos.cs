/*
 * iOS misc service whose image loading does nothing; its one real action sends the set of enabled
 * features to native code as a bitmask.
 */
using System.Runtime.InteropServices;

using UnityEngine;
using Bill;

using com.renvoto.baselib.utils;


namespace com.renvoto.gameplus
{
	public class _GpMiscServiceIos : _GpMiscServiceBase
	{
        public const int FEATURE_MULTIPLAYER = 1;    // do not change
        public const int FEATURE_LEADBOARDS = 2;            
        public const int FEATURE_ACHIEVEMENTS = 4;
        public const int FEATURE_CLOUDSAVE = 8;

        [DllImport("__Internal")] private static extern void _initGameplus(int features);
        [DllImport("__Internal")] private static extern void _debugLog(string msg);


        public _GpMiscServiceIos() { }


		public override void _loadImage(string imageId, string imageFileName, string url, int _flags)
        {}


        /// <summary>
        /// Each enabled feature sets its own bit: multiplayer plus cloud save gives 1 | 8 = 9, all
        /// four give 15 and none gives 0.
        /// </summary>
        public void initGameplus(bool bMultEnabled, bool bLeadsEnabled, bool bAchiesEnabled, bool bCloudEnabled)
        {
            int features = 0;

            if (bMultEnabled)    features |= FEATURE_MULTIPLAYER;
            if (bLeadsEnabled)   features |= FEATURE_LEADBOARDS;
            if (bAchiesEnabled)  features |= FEATURE_ACHIEVEMENTS;
            if (bCloudEnabled)   features |= FEATURE_CLOUDSAVE;

            _initGameplus(features);
        }
	}
}
