/*
 * Shows a number in a GUI text and counts it to a new value with a linear tween, shaking the text
 * a few pixels per step and keeping an optional icon beside it. NumericTextAnim uses an int with
 * apostrophe groups; NumericTextAnim2 uses a long through IGuiText, with space groups and a tween
 * of only the difference. setVal either sets the value at once or starts the tween, onUpdate
 * redraws, and onComplete restores the rest position and calls the caller's callback.
 */
using System;
using UnityEngine;
using Framework;
using Framework.Tweener;

namespace GuiView
{
	public class NumericTextAnim
	{
		private Transform text;
		private int currVal;
		/// <summary>
		/// Screen size is read once, at construction; offsets divide pixel amounts by it to get
		/// viewport units.
		/// </summary>
		private float sw = Screen.width;
		private float sh = Screen.height;
		private Transform ico;
		private float ratio;
		private TweenParams.CallbackComplete completeFunc;
		private Vector3 pos = new Vector3 ();
		private float posX0;
		private float posY0;
		private System.Random rnd = new System.Random ();
		private Vector3 posIcon = new Vector3 ();

		public NumericTextAnim (Transform _text, Transform _ico, float _ratio)
		{
			ratio = _ratio;
			text = _text;
			ico = _ico;
			pos = _text.localPosition;
			posX0 = pos.x;
			posY0 = pos.y;
			alignIcon ();
		}

		public void setVal (int _num, float _time = 0
		                   , TweenParams.CallbackComplete _completeFunc = null, float _delay = 0)
		{
			// Stored on both paths; the immediate path never calls it, but it replaces the
			// callback that a running tween would call.
			completeFunc = _completeFunc;
			if (_time == 0) {
				currVal = _num;
				setText ();
				alignIcon ();
			}
			else {
				// Stops the current count; the new tween starts from currVal, the last value
				// shown.
				stopAnim ();
				Tweener.addTween (new TweenParams (currVal, _num, _time
				                                  , Transition.Type.LINEAR
				                                  , new TweenParams.Callback (onUpdate)
				                                  , null
				                                  , new TweenParams.CallbackComplete (onComplete)).setDelay (_delay));
			}
		}

		private void onUpdate (float _val, object _notused = null)
		{
			currVal = (int)_val;
			setText ();
			setPos ();
			alignIcon ();
		}

		private void onComplete (object _notused = null)
		{
			pos.x = posX0;
			pos.y = posY0;
			pos.z = text.localPosition.z;
			text.localPosition = pos;
			alignIcon ();
			if (completeFunc != null)
				completeFunc (null);
		}

		private void setPos ()
		{
			// rnd.Next(6) − 3 is −3 to 2, so each update shifts the text by up to 3 pixels times
			// ratio on each axis.
			pos.x = posX0 + ratio * (rnd.Next (6) - 3) / sw;
			pos.y = posY0 + ratio * (rnd.Next (6) - 3) / sh;
			pos.z = text.localPosition.z;
			text.localPosition = pos;
		}

		private void setText ()
		{
			// Builds groups of three from the right: 1234567 gives "1'234'567" and 1005 gives
			// "1'005", with inner groups padded by zeros.
			int _num = currVal; 
			string _str = string.Empty;
			do {
				int _nd = _num % 1000;
				_num /= 1000;
				string _s = _nd.ToString ();
				if (_num > 0)
				   while (_s.Length < 3) {
				 		_s = "0" + _s;
				   }
				_str = (_num > 0 ? "'": string.Empty) 
					+ _s + _str;
			} while (_num > 0);
			text.guiText.text = _str;
		}

		private void alignIcon ()
		{
			Rect _txtrect = text.guiText.GetScreenRect ();
			if (ico != null) {
				// The icon goes left of the text's x by the text's screen width, converted to
				// viewport units.
				posIcon.Set (pos.x - _txtrect.width / sw, pos.y, ico.localPosition.z);
				ico.localPosition = posIcon;
			}
		}

		public void stopAnim ()
		{
			// Finds the tween by a fresh delegate to this instance's onUpdate.
			Tweener.removeTween (new TweenParams.Callback (onUpdate));
		}
	}

	public class NumericTextAnim2
	{
		private IGuiText text;
		private long currVal;
		private float sw = Screen.width;
		private float sh = Screen.height;
		private IGuiTransform ico;
		private float ratio;
		private TweenParams.CallbackComplete completeFunc;
		private float currPosX;
		private float currPosY;
		private float posX0;
		private float posY0;
		private System.Random rnd = new System.Random ();
		private float deltaIcoX0;
		private float deltaIcoY0;

		public NumericTextAnim2 (IGuiText _text, IGuiTransform _ico, float _ratio
		                        , float _deltaIcoX0, float _deltaIcoY0)
		{
			ratio = _ratio;
			text = _text;
			ico = _ico;
			posX0 = _text.trnsfrm.localPosition.x;
			posY0 = _text.trnsfrm.localPosition.y;
			currPosX = posX0;
			currPosY = posY0;
			deltaIcoX0 = _deltaIcoX0;
			deltaIcoY0 = _deltaIcoY0;
			alignIcon ();
		}

		public NumericTextAnim2 (IGuiText _text, IGuiTransform _ico, float _ratio)
		{
			ratio = _ratio;
			text = _text;
			ico = _ico;
			posX0 = _text.trnsfrm.localPosition.x;
			posY0 = _text.trnsfrm.localPosition.y;
			currPosX = posX0;
			currPosY = posY0;
			if (ico != null) {
				deltaIcoX0 = (ico.localPosition.x - posX0) * sw;
				deltaIcoY0 = (ico.localPosition.y - posY0) * sh;
			}
			alignIcon ();
		}

		public void setVal (long _num, float _time = 0
		                   , TweenParams.CallbackComplete _completeFunc = null, float _delay = 0)
		{
			completeFunc = _completeFunc;
			if (_time == 0) {
				currVal = _num;
				setText ();
				alignIcon ();
			}
			else {
				stopAnim ();
				// The start is clamped to within 1,000,000 of the target: counting from 0 to
				// 5,000,000 runs from 4,000,000 to 5,000,000.
				if (currVal < _num - 1000000)
					currVal = _num - 1000000;
				else if (currVal > _num + 1000000)
					currVal = _num + 1000000;
				// Only the difference is tweened, a float well inside the range where a float
				// holds whole numbers exactly; the long start rides along as the tween's user
				// data.
				Tweener.addTween (new TweenParams (0, _num - currVal, _time
				                                  , Transition.Type.LINEAR
				                                  , new TweenParams.Callback (onUpdate)
				                                  , currVal
				                                  , new TweenParams.CallbackComplete (onComplete)).setDelay (_delay));
			}
		}

		private void onUpdate (float _val, object _startVal)
		{
			// _startVal must be the boxed long passed in setVal, or the unboxing cast throws.
			currVal = (long)_startVal + (long)_val;
			setText ();
			setPos ();
			alignIcon ();
		}

		private void onComplete (object _notused = null)
		{
			currPosX = posX0;
			currPosY = posY0;
			text.trnsfrm.localPosition = MyVector2.set (currPosX, currPosY);
			alignIcon ();
			if (completeFunc != null)
				completeFunc (null);
		}

		private void setPos ()
		{
			currPosX = posX0 + ratio * (rnd.Next (6) - 3) / sw;
			currPosY = posY0 + ratio * (rnd.Next (6) - 3) / sh;
			text.trnsfrm.localPosition = MyVector2.set (currPosX, currPosY);
		}

		private void setText ()
		{
			long _num = currVal; 
			string _str = string.Empty;
			do {
				long _nd = _num % 1000;
				_num /= 1000;
				string _s = _nd.ToString ();
				if (_num > 0)
				   while (_s.Length < 3) {
				 		_s = "0" + _s;
				   }
				_str = (_num > 0? " ": string.Empty) 
					+ _s + _str;
			} while (_num > 0);
			text.text = _str;
		}

		private void alignIcon ()
		{
			if (ico != null) {
				float _txtw = text.sizes.x;
				// Keeps the fixed pixel offset, then shifts left by the text width, so a longer
				// number pushes the icon left.
				ico.localPosition = MyVector2.set (deltaIcoX0 / sw + currPosX - _txtw / sw, deltaIcoY0 / sh + currPosY);
			}
		}

		public void stopAnim ()
		{
			Tweener.removeTween (new TweenParams.Callback (onUpdate));
		}
	}
}
