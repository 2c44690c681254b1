/*
 * Declares a class with only an empty constructor and no members.
 */
using UnityEngine;
using Framework;
using Framework.Tweener;

namespace Framework.MMC {
	public class StreamSound
	{
		public StreamSound ()
		{
		}
	}
}
