/*
 * A mutable 2D value tagged with its coordinate space and converted in place one space at a time.
 * The step formulas chain viewport, screen, world and game in increasing enum order: viewport to
 * screen multiplies by the screen size, screen to world subtracts the screen center and divides by
 * sd2wd, and world to game subtracts BillCamera's ax0/ay0 and divides by ax1/ay1. convert only
 * scales, which suits sizes and deltas, while _convertAbs also applies offsets, which suits
 * points. The static set overloads return one shared instance.
 */
using System;
using UnityEngine;

namespace Framework
{
	public class MyVector2
	{
		static MyVector2 singleton = new MyVector2();
		public float x{ get; set; }
		public float y{ get; set; }

		public CoordSpace cs{ get; private set; }

		public MyVector2()
		{
			x = y = 0;
			cs = CoordSpace.CS_VIEWPORT;
		}

		public MyVector2(float _x, float _y, CoordSpace _cs = CoordSpace.CS_VIEWPORT)
		{
			x = _x;
			y = _y;
			cs = _cs;
		}

		public void Set(float _x, float _y, CoordSpace _cs)
		{
			x = _x;
			y = _y;
			cs = _cs;
		}

		public void Set(float _xVwp, float _yVwp)
		{ Set(_xVwp, _yVwp, CoordSpace.CS_VIEWPORT); }

		public MyVector2 copyFrom(MyVector2 _original)
		{
			x = _original.x;
			y = _original.y;
			cs = _original.cs;
			return this;
		}

		public static MyVector2 set(float _xVwp, float _yVwp)
		{
			singleton.Set(_xVwp, _yVwp);
			return singleton;
		}

		public static MyVector2 set(float _x, float _y, CoordSpace _cs)
		{
			singleton.Set(_x, _y, _cs);
			return singleton;
		}

		public MyVector2 convert(CoordSpace _cs)
		{
			while(_cs != cs)
			{ incrementORdecrementCS(_cs > cs, false); }
			return this;
		}

		public MyVector2 _convertAbs(CoordSpace _cs)
		{
			while(_cs != cs)
			{ incrementORdecrementCS(_cs > cs, true); }
			return this;
		}

		void incrementORdecrementCS( bool _bIncrement, bool _bUseA0)
		{
			Func<bool, float>  _convIncrmnt = null, _convPlus = null;
			bool bIncrmFirst=true;
			switch(cs)
			{
				case CoordSpace.CS_VIEWPORT: _convIncrmnt = v2s1; _convPlus = v2s0;
					break;
				case CoordSpace.CS_SCREEN:
					if (_bIncrement) {_convIncrmnt = w2s1; _convPlus = w2s0;}//.attention
					else {_convIncrmnt = v2s1; _convPlus = v2s0;}
					bIncrmFirst = false;
					break;
				case CoordSpace.CS_WORLD:
					if (!_bIncrement) {_convIncrmnt = w2s1; _convPlus = w2s0;}//.attention
					else {_convIncrmnt = g2w1; _convPlus = g2w0;}
					bIncrmFirst = !_bIncrement;
					break;
				case CoordSpace.CS_GAME:
					_convIncrmnt = g2w1; _convPlus = g2w0;
					break;
			}
			// With sd2wd 100 and Screen.width 800, world x 1 converts to screen x 1*100+400 = 500
			// with offsets and 100 without.
			x = bIncrmFirst ? _convIncrmnt(true) * x + (_bUseA0 ? _convPlus(true) : 0f)
							: (x - (_bUseA0 ? _convPlus(true) : 0f)) / _convIncrmnt(true);
			y = bIncrmFirst ? _convIncrmnt(false) * y + (_bUseA0 ? _convPlus(false) : 0f)
							: (y - (_bUseA0 ? _convPlus(false) : 0f)) / _convIncrmnt(false);

			cs = _bIncrement ? ++cs : --cs;
		}

		private static float g2w1(bool _x) { return _x ? BillCamera.ax1 : BillCamera.ay1; }
		private static float g2w0(bool _x) { return _x ? BillCamera.ax0 : BillCamera.ay0; }
		private static float w2s1(bool _x) { return BillCamera.sd2wd; }
		private static float w2s0(bool _x) { return _x ? Screen.width * 0.5f : Screen.height * 0.5f; }
		private static float v2s1(bool _x) { return _x ? Screen.width : Screen.height; }
		private static float v2s0(bool _x) { return 0f; }

		/// <summary>
		/// The operators return new instances tagged with the left operand's space; the right
		/// operand is not converted.
		/// </summary>
		public static MyVector2 operator * (MyVector2 _v, float _mul)
		{ return new MyVector2(_v.x*_mul, _v.y*_mul, _v.cs); }

		public static MyVector2 operator + (MyVector2 _v1, MyVector2 _v2)
		{ return new MyVector2(_v1.x+_v2.x, _v1.y+_v2.y, _v1.cs); }

		public static MyVector2 operator - (MyVector2 _v1, MyVector2 _v2)
		{ return new MyVector2(_v1.x-_v2.x, _v1.y-_v2.y, _v1.cs); }
	}
}
