/*
 * Decides from touch moves whether a swipe should turn a screen list: checkScreenList returns −1,
 * 0 or 1, set by setTouch and cleared by endTouch.
 */
using UnityEngine;
using Shared;
using Framework;

namespace GuiView
{
	public class ScreenListCheck
	{
		private int llist;
		private const float VEL_2 = 244e-3f;
		private const float VEL_1 = 146e-3f;
		private const float TIME_STOP = 120e-3f;
		private float timeStop;

		public ScreenListCheck ()
		{
		}

		public void setTouch (CmdTouchWnd _cmd, bool _axisHorizontal)
		{
			// Speed is in screen sizes per second: a 60-pixel move in 0.1 s on a 1000-pixel-wide
			// screen gives 0.6, above VEL_2.
			float _vel;
			if (_axisHorizontal)
				_vel =
					_cmd.getTouch ().getDeltaTouchScreen ().x / _cmd.getTouch ().getDeltaTime () / Screen.width;
			else
				_vel =
					_cmd.getTouch ().getDeltaTouchScreen ().y / _cmd.getTouch ().getDeltaTime () / Screen.height;
			if (Mathf.Abs (_vel) > VEL_2) {
				llist = (int)Mathf.Sign (_vel);
				timeStop = 0;
			}
			if (Mathf.Abs (_vel) < VEL_1) {
				timeStop += _cmd.getTouch ().getDeltaTime ();
			}
			if (_vel * llist < 0)
				llist = 0;
			if (timeStop > TIME_STOP) {
				llist = 0;
			}
		}

		public int checkScreenList ()
		{
			return llist;
		}

		public void endTouch ()
		{
			llist = 0;
		}
	}
}
