/*
 * Misc service whose image loading does nothing and which keeps the base class's null providers.
 */
using com.renvoto.baselib.utils;
using UnityEngine;
using com.renvoto.baselib.misc;

namespace com.renvoto.gameplus
{
	public class _GpMiscServiceDumb : _GpMiscServiceBase
	{
        public _GpMiscServiceDumb()
	    {
	    }


		public override void _loadImage(string imageId, string imageFileName, string url, int _flags)
        {
        }
    }
}
