/*
 * Builds a pixel-space Rect from values in screen, viewport, game or world space by scaling every
 * component, with no offset; viewport (0.5, 0, 0.5, 1) at 800x600 gives (400, 0, 400, 600).
 */
using UnityEngine;

namespace Framework
{
	public class MyRect
	{
		static Rect singleton = new Rect();
		public static Rect set(float _leftScr, float _topScr, float _widthPxl, float _heightPxl)
		{ return set(_leftScr, _topScr, _widthPxl, _heightPxl, CoordSpace.CS_SCREEN); }

		public static Rect setMinusHalf(float _widthPxl, float _heightPxl) // center-based
		{ return set(-0.5f*_widthPxl, -0.5f*_heightPxl, _widthPxl, _heightPxl, CoordSpace.CS_SCREEN); }

		public static Rect set(float _left, float _top, float _width, float _height, CoordSpace _cs)
		{
			// Rect is a struct, so r is a copy, and an unlisted space returns it unchanged with
			// all zeros.
			Rect r = singleton;
			switch(_cs)
			{
				case CoordSpace.CS_SCREEN:
					r.Set(_left, _top, _width, _height);
					break;
				case CoordSpace.CS_VIEWPORT:
					r.Set(_left*Screen.width, _top*Screen.height, _width*Screen.width, _height*Screen.height);
					break;
				case CoordSpace.CS_GAME:
					float f = BillCamera.SCALE()*BillCamera.sd2wd;
					r.Set(_left*f, _top*f, _width*f, _height*f);
					break;
				case CoordSpace.CS_WORLD:
					f = BillCamera.sd2wd;
					r.Set(_left*f, _top*f, _width*f, _height*f);
					break;
			}
			return r;
		}
	}
}
