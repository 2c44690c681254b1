/*
 * Gathers small shared helpers: an affine 2D transform, number-word and cash formatting,
 * frame-based delayed and repeating calls, weighted random choice, time strings, float encoding
 * and tolerant comparison, and a mutable 2D vector. OnceCall and Timer run off CmdNUnityUpdate
 * commands, so they advance only while registered with the framework. MyVector2D routes its
 * results through UsefulFunc.toPrecision, which returns its input as is, so vector values keep
 * full float precision. Vector methods ending in Equals change the vector in place and return it
 * for chaining; the others return a new vector.
 */
using System;
using UnityEngine;
namespace Shared
{
	public class Matrix2D
	{
		private float a;
		private float b;
		private float c;
		private float d;
		private float dx;
		private float dy;
		public Matrix2D(float _a, float _b, float _c, float _d, float _dx, float _dy)
		{
			this.a = _a;
			this.b = _b;
			this.c = _c;
			this.d = _d;
			this.dx = _dx;
			this.dy = _dy;
		}
		/// <summary>
		/// Computes (a*x + b*y + dx, c*x + d*y + dy); with a = d = 1, b = c = 0 and dx = 2, the
		/// point (1, 1) maps to (3, 1).
		/// </summary>
		public MyVector2D transform(MyVector2D _vec)
		{
			return new MyVector2D(this.a * _vec.x + this.b * _vec.y + this.dx, this.c * _vec.x + this.d * _vec.y + this.dy);
		}
	}
}
namespace Shared
{
	using System;
	using System.Text;

	public class NumForm
	{
		/// <summary>
		/// Chooses one of three word forms from the last two digits of d. Values 11 to 14 give
		/// str5; otherwise a last digit of 1 gives str1, 2 to 4 give str3, and 0 or 5 to 9 give
		/// str5. So 21 gives str1, 23 gives str3, and 112 gives str5, since its last two digits are
		/// 12.
		/// </summary>
		public static string getNumForm(int d, string str1, string str3, string str5)
		{
			string text = str1;
			// The floor-based remainder keeps num in 0..99 even for negative d: -3 gives -3 + 100
			// = 97.
			int num = d - 100 * Mathf.FloorToInt((float)d / 100f);
			int num2 = num - 10 * Mathf.FloorToInt((float)num / 10f);
			if (num >= 11 && num <= 14)
			{
				text = str5;
			}
			else if (num2 == 0)
			{
				text = str5;
			}
			else if (num2 == 1)
			{
				text = str1;
			}
			else if (num2 >= 2 && num2 <= 4)
			{
				text = str3;
			}
			else if (num2 >= 5 && num2 <= 9)
			{
				text = str5;
			}
			return text;
		}
		/// <summary>
		/// Uses the same rules as getNumForm but returns 1, 3 or 5 to name the form instead of a
		/// string.
		/// </summary>
		public static int getNumFormN(int d)
		{
			int result = 1;
			int num = d - 100 * Mathf.FloorToInt((float)d / 100f);
			int num2 = num - 10 * Mathf.FloorToInt((float)num / 10f);
			if (num >= 11 && num <= 14)
			{
				result = 5;
			}
			else if (num2 == 0)
			{
				result = 5;
			}
			else if (num2 == 1)
			{
				result = 1;
			}
			else if (num2 >= 2 && num2 <= 4)
			{
				result = 3;
			}
			else if (num2 >= 5 && num2 <= 9)
			{
				result = 5;
			}
			return result;
		}
		/// <summary>
		/// Groups digits in threes with apostrophes, padding every group but the leading one to
		/// three digits. For 1234567 the loop yields 567, then 234, then 1, giving 1'234'567, and
		/// 1005 gives 1'005. With val 0 the loop still runs once and returns 0.
		/// </summary>
		public static string splitCashVal(int val)
		{
			string result = string.Empty;
			do
			{
				int num = val % 1000;
				val /= 1000;
				string text = num.ToString();
				if (val > 0)
				{
					while (text.Length < 3)
					{
						text = "0" + text;
					}
				}
				// The apostrophe is added only when more groups remain to the left.
				result = ((val <= 0) ? string.Empty : "'") + text + result;
			}
			while (val > 0);
			return result;
		}
	}
}
namespace Shared
{
	using Framework;
	using Test;
	using System;

	public class OnceCall
	{
		public delegate void Callback();
		private OnceCall.Callback func;
		private int t;
		public OnceCall(OnceCall.Callback _func, int _delay = 1)
		{
			this.func = _func;
			this.t = _delay;
			FW.addCmdListener<Framework.CmdNUnityUpdate>(onUpdate);
		}
		private void onUpdate(Framework.CmdNUnityUpdate _cmd)
		{
			FW.dispatchCmd(CmdTestText.init("OnceCall::onUpdate " + this.t, -1));
			// The post-decrement means the callback runs on update number _delay + 1. With the
			// default of 1, the first update only lowers t to 0 and the second calls func; a delay
			// of 0 fires on the first update.
			if (this.t-- > 0)
			{
				return;
			}
			if (this.func != null)
			{
				this.func();
			}
			FW.removeCmdListener<Framework.CmdNUnityUpdate>(onUpdate);
			this.func = null;
		}
	}
}
namespace Shared
{
	using System;

	public class RandFunc
	{
		/// <summary>
		/// Picks an index in 0.._count-1 with a chance proportional to its weight. It sums the
		/// weights, draws a value in [0, sum) and returns the first index whose running total
		/// exceeds the draw. With weights {1, 3}, a draw of 0 gives 0 and draws of 1 to 3 give 1.
		/// All-zero weights give 0, since Next(0, 0) returns 0 and no running total exceeds it.
		/// </summary>
		public static int randProb(int[] _prob, int _count, System.Random _rand)
		{
			int num = 0;
			for (int i = 0; i < _count; i++)
			{
				num += _prob[i];
			}
			int num2 = _rand.Next(0, num);
			num = 0;
			for (int i = 0; i < _count; i++)
			{
				num += _prob[i];
				if (num2 < num)
				{
					return i;
				}
			}
			return 0;
		}
	}
}
namespace Shared
{
	using System;

	public class TimeStr
	{
		/// <summary>
		/// Formats seconds as HH:MM:SS, padding each part to two digits, so 3725 gives 01:02:05.
		/// Hours are not capped, so 360000 gives 100:00:00.
		/// </summary>
		public static string getTimeStr(int _timeSecs)
		{
			int num = (int)Mathf.Floor((float)_timeSecs / 3600f);
			_timeSecs -= num * 3600;
			int num2 = (int)Mathf.Floor((float)_timeSecs / 60f);
			_timeSecs -= num2 * 60;
			string text = string.Empty;
			if (num < 10)
			{
				text += "0";
			}
			text += num.ToString();
			text += ":";
			if (num2 < 10)
			{
				text += "0";
			}
			text += num2.ToString();
			text += ":";
			if (_timeSecs < 10)
			{
				text += "0";
			}
			text += _timeSecs.ToString();
			return text;
		}
		/// <summary>
		/// Formats seconds as MM:SS, with minutes not capped at 59: 125 gives 02:05 and 3725 gives
		/// 62:05.
		/// </summary>
		public static string getTimeStrMin(int _timeSecs)
		{
			int num = (int)Mathf.Floor((float)_timeSecs / 60f);
			_timeSecs -= num * 60;
			string text = string.Empty;
			if (num < 10)
			{
				text += "0";
			}
			text += num.ToString();
			text += ":";
			if (_timeSecs < 10)
			{
				text += "0";
			}
			text += _timeSecs.ToString();
			return text;
		}
	}
}
namespace Shared
{
	using Framework;
	using System;

	/// <summary>
	/// A repeating countdown that calls func every interval seconds while started; it is created
	/// stopped. pause keeps the remaining time, stop also resets it, and reset only resets it.
	/// </summary>
	public class Timer
	{
		public delegate void Callback();
		private Timer.Callback func;
		private float interval;
		private float timer;
		public Timer(Timer.Callback _func, float _interval)
		{
			this.func = _func;
			this.interval = _interval;
			this.timer = this.interval;
		}
		public void destroy()
		{
			FW.removeCmdListener<Framework.CmdNUnityUpdate>(onUpdate);
			this.func = null;
		}
		public void start()
		{
			FW.addCmdListener<Framework.CmdNUnityUpdate>(onUpdate);
		}
		public void pause()
		{
			FW.removeCmdListener<Framework.CmdNUnityUpdate>(onUpdate);
		}
		public void reset()
		{
			this.timer = this.interval;
		}
		public void stop()
		{
			this.timer = this.interval;
			FW.removeCmdListener<Framework.CmdNUnityUpdate>(onUpdate);
		}
		private void onUpdate(Framework.CmdNUnityUpdate _cmd)
		{
			this.timer -= UnityEngine.Time.deltaTime;
			if (this.timer <= 0f)
			{
				this.func();
				// Resets to the full interval instead of adding it, so any overshoot past zero is
				// dropped, and a frame longer than the interval still fires only once.
				this.timer = this.interval;
			}
		}
	}
}
namespace Shared
{
	using System;

	public static class UsefulFunc
	{
		/// <summary>
		/// Writes the float's 32 bits as a signed decimal int, so decode restores the exact value;
		/// 1.0f becomes 1065353216.
		/// </summary>
		public static string encode(float _n)
		{
			byte[] bytes = BitConverter.GetBytes(_n);
			return BitConverter.ToInt32(bytes, 0).ToString();
		}
		/// <summary>
		/// Gives the same bit-exact round trip as encode, but as four bytes in Base64. Both ends
		/// must share byte order, since BitConverter uses the machine's.
		/// </summary>
		public static string encode2(float _n)
		{
			byte[] bytes = BitConverter.GetBytes(_n);
			return Convert.ToBase64String(bytes);
		}
		public static float decode2(string _str)
		{
			byte[] bytes = Convert.FromBase64String(_str);
			return BitConverter.ToSingle(bytes, 0);
		}
		public static float decode(string _str)
		{
			int value = Convert.ToInt32(_str);
			byte[] bytes = BitConverter.GetBytes(value);
			return BitConverter.ToSingle(bytes, 0);
		}
		public static float toPrecision6(float _n, uint _p = 6u)
		{
			return 0f;
		}
		/// <summary>
		/// Rounds to _p significant digits: it scales n by 10^ceil(log10|n|) to a magnitude of at
		/// most 1, rounds at _p decimals and scales back. For 123.456789 with _p 3, it divides by
		/// 1000, rounds 0.123456789 to 0.123 and returns about 123.
		/// </summary>
		public static float toPrecision5(float _n, uint _p = 6u)
		{
			int num = Mathf.CeilToInt(Mathf.Log10(Mathf.Abs(_n)));
			float num2 = Mathf.Pow(10f, (float)num);
			float num3 = Mathf.Pow(10f, (float)_p);
			float num4 = _n / num2;
			num4 = Mathf.Round(num4 * num3) / num3;
			return num4 * num2;
		}
		public static float toPrecision(float _n, uint _p = 6u)
		{
			return _n;
		}
		/// <summary>
		/// The comparisons use a fixed tolerance of 5E-07. less needs n2 to exceed n1 by more than
		/// that, while lessEq also accepts n1 exceeding n2 by less than that.
		/// </summary>
		public static bool less(float _n1, float _n2, uint _p = 6u)
		{
			return _n2 - _n1 > 5E-07f;
		}
		public static bool lessEq(float _n1, float _n2, uint _p = 6u)
		{
			return _n2 - _n1 > -5E-07f;
		}
		public static bool greater(float _n1, float _n2, uint _p = 6u)
		{
			return _n1 - _n2 > 5E-07f;
		}
		public static bool greaterEq(float _n1, float _n2, uint _p = 6u)
		{
			return _n1 - _n2 > -5E-07f;
		}
		/// <summary>
		/// True when the two values differ by less than 5E-07.
		/// </summary>
		public static bool equal(float _n1, float _n2)
		{
			return Mathf.Abs(_n1 - _n2) < 5E-07f;
		}
		/// <summary>
		/// Extension method that multiplies the texture's width and height by ratio, storing the
		/// new size in screen coordinate space.
		/// </summary>
		public static void scaleRect(this Framework.IGuiTexture _tex, float ratio)
		{
			_tex.sizes = Framework.MyVector2.set(_tex.sizes.x * ratio, _tex.sizes.y * ratio, Framework.CoordSpace.CS_SCREEN);
		}
		/// <summary>
		/// Scales the position as well as the size, so the rect scales about the origin.
		/// </summary>
		public static void scaleRect2(ref Rect rect, float ratio)
		{
			rect.width *= ratio;
			rect.height *= ratio;
			rect.x *= ratio;
			rect.y *= ratio;
		}
		/// <summary>
		/// Inserts a space before each group of three digits, counting from the right, so 1234567
		/// becomes 1 234 567; strings of three characters or fewer are returned as is.
		/// </summary>
		public static string toCashString(string _str)
		{
			for (int i = _str.Length - 3; i > 0; i -= 3)
			{
				_str = _str.Insert(i, " ");
			}
			return _str;
		}
	}
}
namespace Shared
{
	using System;
	using UnityEngine;

	public class MyVector2D
	{
		public float x;
		public float y;
		/// <summary>
		/// Shared instance: an Equals method, setTo or copy called on it changes it for every user.
		/// </summary>
		public static readonly MyVector2D zeroVect = new MyVector2D(0f, 0f);
		public MyVector2D(Vector3 _v)
		{
			this.x = UsefulFunc.toPrecision(_v.x, 6u);
			this.y = UsefulFunc.toPrecision(_v.y, 6u);
		}
		public MyVector2D(float px = 0f, float py = 0f)
		{
			this.x = UsefulFunc.toPrecision(px, 6u);
			this.y = UsefulFunc.toPrecision(py, 6u);
		}
		public MyVector2D clone()
		{
			return new MyVector2D(this.x, this.y);
		}
		public void setTo(float px, float py)
		{
			this.x = UsefulFunc.toPrecision(px, 6u);
			this.y = UsefulFunc.toPrecision(py, 6u);
		}
		public void copy(MyVector2D v)
		{
			this.x = v.x;
			this.y = v.y;
		}
		public float dot(MyVector2D v)
		{
			return UsefulFunc.toPrecision(this.x * v.x + this.y * v.y, 6u);
		}
		public float cross(MyVector2D v)
		{
			return UsefulFunc.toPrecision(this.x * v.y - this.y * v.x, 6u);
		}
		public MyVector2D plus(MyVector2D v)
		{
			return new MyVector2D(this.x + v.x, this.y + v.y);
		}
		public MyVector2D plusEquals(MyVector2D v)
		{
			this.x = UsefulFunc.toPrecision(this.x + v.x, 6u);
			this.y = UsefulFunc.toPrecision(this.y + v.y, 6u);
			return this;
		}
		public MyVector2D minus(MyVector2D v)
		{
			return new MyVector2D(this.x - v.x, this.y - v.y);
		}
		public MyVector2D minusEquals(MyVector2D v)
		{
			this.x = UsefulFunc.toPrecision(this.x - v.x, 6u);
			this.y = UsefulFunc.toPrecision(this.y - v.y, 6u);
			return this;
		}
		public MyVector2D mult(float s)
		{
			return new MyVector2D(this.x * s, this.y * s);
		}
		public MyVector2D multEquals(float s)
		{
			this.x = UsefulFunc.toPrecision(this.x * s, 6u);
			this.y = UsefulFunc.toPrecision(this.y * s, 6u);
			return this;
		}
		public MyVector2D times(MyVector2D v)
		{
			return new MyVector2D(this.x * v.x, this.y * v.y);
		}
		public MyVector2D timesEquals(MyVector2D v)
		{
			this.x = UsefulFunc.toPrecision(this.x * v.x, 6u);
			this.y = UsefulFunc.toPrecision(this.y * v.y, 6u);
			return this;
		}
		public MyVector2D div(float s)
		{
			// A zero divisor is replaced by 0.0001 so the result stays finite; dividing (1, 2) by
			// 0 gives (10000, 20000).
			if (s == 0f)
			{
				s = 0.0001f;
			}
			return new MyVector2D(this.x / s, this.y / s);
		}
		public MyVector2D divEquals(float s)
		{
			if (s == 0f)
			{
				s = 0.0001f;
			}
			this.x = UsefulFunc.toPrecision(this.x / s, 6u);
			this.y = UsefulFunc.toPrecision(this.y / s, 6u);
			return this;
		}
		public float magnitude()
		{
			return UsefulFunc.toPrecision(Mathf.Sqrt(this.x * this.x + this.y * this.y), 6u);
		}
		public float distance(MyVector2D v)
		{
			MyVector2D myVector2D = this.minus(v);
			return myVector2D.magnitude();
		}
		public float distSqr2(MyVector2D v)
		{
			return (v.x - this.x) * (v.x - this.x) + (v.y - this.y) * (v.y - this.y);
		}
		/// <summary>
		/// A zero vector gets length 0.0001, so it normalizes to (0, 0) rather than NaN.
		/// </summary>
		public MyVector2D normalize()
		{
			float num = this.magnitude();
			if (num == 0f)
			{
				num = 0.0001f;
			}
			float s = UsefulFunc.toPrecision(1f / num, 6u);
			return this.mult(s);
		}
		public MyVector2D normalizeEquals()
		{
			float num = this.magnitude();
			if (num == 0f)
			{
				num = 0.0001f;
			}
			float s = UsefulFunc.toPrecision(1f / num, 6u);
			return this.multEquals(s);
		}
		/// <summary>
		/// With y pointing up, the left-hand normal (y, -x) turns the vector 90 degrees clockwise,
		/// taking (1, 0) to (0, -1); the right-hand normal turns it counterclockwise, to (0, 1).
		/// </summary>
		public MyVector2D leftHandNormal()
		{
			return new MyVector2D(this.y, -this.x);
		}
		public MyVector2D rightHandNormal()
		{
			return new MyVector2D(-this.y, this.x);
		}
		/// <summary>
		/// Shortens this vector in place to length max only when it is longer; shorter vectors are
		/// left unchanged.
		/// </summary>
		public MyVector2D clampMax(float max)
		{
			float num = this.magnitude();
			if (num > max)
			{
				this.multEquals(max / num);
			}
			return this;
		}
		/// <summary>
		/// Sets the length to exactly max, growing or shrinking the vector; a zero vector becomes
		/// (max, 0).
		/// </summary>
		public MyVector2D clampEquals(float max)
		{
			float num = this.magnitude();
			if (num == 0.0)
			{
				this.x = max;
				this.y = 0f;
				return this;
			}
			this.multEquals(max / num);
			return this;
		}
		public MyVector2D abs()
		{
			return new MyVector2D((this.x < 0f) ? (-this.x) : this.x, (this.y < 0f) ? (-this.y) : this.y);
		}
		/// <summary>
		/// Moves toward v by the fraction blend: 0 keeps this vector, 1 gives v, and 0.5 gives the
		/// midpoint.
		/// </summary>
		public MyVector2D interpEquals(float blend, MyVector2D v)
		{
			this.x = UsefulFunc.toPrecision(this.x + blend * (v.x - this.x), 6u);
			this.y = UsefulFunc.toPrecision(this.y + blend * (v.y - this.y), 6u);
			return this;
		}
		public MyVector2D projectOnto(MyVector2D v)
		{
			float num = this.dot(v);
			// Divides by the squared length of v with no zero guard, so v must be nonzero.
			float num2 = UsefulFunc.toPrecision(num / (v.x * v.x + v.y * v.y), 6u);
			return new MyVector2D(num2 * v.x, num2 * v.y);
		}
		/// <summary>
		/// Signed angle in radians from this vector to v, computed as atan2(cross, dot) and lying
		/// in -π..π; a positive value means counterclockwise.
		/// </summary>
		public float angle(MyVector2D v)
		{
			return UsefulFunc.toPrecision(Mathf.Atan2(this.cross(v), this.dot(v)), 6u);
		}
		public static MyVector2D forAngle(float a)
		{
			return new MyVector2D(Mathf.Cos(a), Mathf.Sin(a));
		}
		public void forAngleEquals(float a)
		{
			this.x = UsefulFunc.toPrecision(Mathf.Cos(a), 6u);
			this.y = UsefulFunc.toPrecision(Mathf.Sin(a), 6u);
		}
		/// <summary>
		/// Multiplies the vectors like complex numbers: for a unit v at angle t, the result is this
		/// vector rotated by t.
		/// </summary>
		public MyVector2D rotateByVector(MyVector2D v)
		{
			return new MyVector2D(this.x * v.x - this.y * v.y, this.x * v.y + this.y * v.x);
		}
		/// <summary>
		/// Takes degrees, unlike forAngle and angle, which use radians; 90 turns (1, 0) to about
		/// (0, 1).
		/// </summary>
		public MyVector2D rotate2(float angle)
		{
			float num = angle * 3.14159274f / 180f;
			float num2 = Mathf.Cos(num);
			float num3 = Mathf.Sin(num);
			return new MyVector2D(num2 * this.x - num3 * this.y, num2 * this.y + num3 * this.x);
		}
		/// <summary>
		/// Rotates this vector about point in place: it shifts to point-relative coordinates,
		/// rotates and shifts back.
		/// </summary>
		public MyVector2D rotateAbout2(float angle, MyVector2D point)
		{
			MyVector2D myVector2D = this.minus(point).rotate2(angle);
			this.x = UsefulFunc.toPrecision(point.x + myVector2D.x, 6u);
			this.y = UsefulFunc.toPrecision(point.y + myVector2D.y, 6u);
			return this;
		}
		public MyVector2D rotateEquals2(float angle)
		{
			float num = angle * 3.14159274f / 180f;
			float num2 = Mathf.Cos(num);
			float num3 = Mathf.Sin(num);
			float value = num2 * this.x - num3 * this.y;
			float value2 = num2 * this.y + num3 * this.x;
			this.x = UsefulFunc.toPrecision(value, 6u);
			this.y = UsefulFunc.toPrecision(value2, 6u);
			return this;
		}
		public bool equalsZero()
		{
			// Compares exactly, without the 5E-07 tolerance that UsefulFunc.equal uses.
			return this.x == this.y && this.x == 0f;
		}
	}
}
