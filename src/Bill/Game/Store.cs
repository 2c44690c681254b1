/*
 * Lazily creates one MyPlayerPrefsCrypo on first use and returns it every time after; debug and
 * release builds get the same kind.
 */
using UnityEngine;
using Framework;

namespace Bill.Game
{
	public static class Store
	{
		private static IStorage _storage;
		public static IStorage get()
		{
			if (null != _storage) return _storage;

			if(!Debug.isDebugBuild) {
				_storage = new MyPlayerPrefsCrypo();
			}
			else
			{
				_storage = new MyPlayerPrefsCrypo();
			}
			return _storage;
		}
	}
}
