/*
 * Static helpers for scaling against a 1024x768 base, random numbers and second-count timestamps,
 * plus small Pair and RectCls holder classes.
 */
using System;            	
using System.Text;				// StringBuilder
using System.Collections;		// ArrayList

namespace Framework
{
	public static class Util
	{
		private static	Random			rnd = new Random();
		private static	UnityEngine.Vector3 v3 = new UnityEngine.Vector3();
		private static DateTime			date0 = new DateTime(1970,1,1).ToLocalTime();
		
		public static float scaleX { get { return UnityEngine.Screen.width / 1024.0f; } }
		public static float scaleY { get { return UnityEngine.Screen.height / 768.0f; } }
		/// <summary>
		/// Takes the smaller factor so content fits both axes: a 2048x768 screen gives scaleX 2 and
		/// scaleY 1, so scale is 1.
		/// </summary>
		public static float scale { get { return UnityEngine.Mathf.Min(scaleX,scaleY); } }
		
		/// <summary>
		/// Sets and returns one shared Vector3; Vector3 is a struct, so each caller receives its
		/// own copy.
		/// </summary>
		public static UnityEngine.Vector3 vec(float _x, float _y, float _z)
		{
			v3.Set(_x,_y,_z);
			return	v3;
		}


		/// <summary>
		/// Both ends are included: random(1,6) takes Next() modulo 6 and adds 1, which gives a
		/// value from 1 to 6. _max must be at least _min.
		/// </summary>
		public static int		random( int _min, int _max ){	return _min+Math.Abs(rnd.Next())%(_max-_min+1);	}
		/// <summary>
		/// Next() is below 2^31, so the ratio lies between 0 and 1 and scales into the range from
		/// _fMin to _fMax.
		/// </summary>
		public static float		random( float _fMin = 0, float _fMax = 1 )
		{	return _fMin + (_fMax-_fMin)*( rnd.Next() / 2147483648.0f );	}

		public static int		getNowStamp ()
		{
			// Whole seconds elapsed since date0, truncated by the int cast.
			return ((int)(DateTime.Now - date0).TotalSeconds);
		}
	}
	
	public class Pair<TKey,TValue>
	{
		TKey	key;
		TValue	value;

		public	Pair(TKey _key, TValue _value)
		{
			key		= _key;
			value	= _value;
		}

		public TKey		Key {	get { return key; }	set {	key = value; }	}
		public TValue	Value {	get { return value; }	set {	this.value = value; }	}
	}

	public class RectCls
	{
		public float	x;
		public float	y;
		public float	w;
		public float	h;

		public	RectCls(UnityEngine.Rect _r)
		{
			x	= _r.x;
			y	= _r.y;
			w	= _r.width;
			h	= _r.height;
		}
	}
}
