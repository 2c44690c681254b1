/*
 * Declares an empty class whose constructor takes no arguments and sets nothing.
 */
using UnityEngine;
using Phys;
using Rules;

namespace MelviNix
{
	public class CollisionInfo
	{
		public CollisionInfo()
		{
			
		}
	}
}
