/*
 * Draws the small spin-preview ball inside the hitter, and tapping it toggles
 * WndSpinner.bSpinModeON. On each spin change it sizes the inner circle by the spin radius and
 * offsets the dot by (x, -y) times 47·scaleY px from a fixed ball centre. The constructor stores
 * the transform for get2 and a static point0.
 */
using Framework;
using UnityEngine;

namespace Bill.Ui
{
	public class WndSpinBall :
		Window
	{
		private static MyVector2 point0 = null;

		public static MyVector2 getPoint0()
		{
			return point0;
		}

		private float MAX_RADIUS_SCR = 47f;

		public WndSpinBall() :
			base(0, 0)
		{
			singleton = trnsfrm;
			circSmall = trnsfrm.FindGui("spin_circ_on_ball");
			sspot = trnsfrm.FindGui("spin_dot");

			var spinBall = trnsfrm.FindGui("spin_ball");
			spinBall.guiTexture.sizes *= Util.scaleY;
			spinBall.localPosition = MyVector2.set(0f - Util.scaleY * 50f, 0f - Util.scaleY * 37f, CoordSpace.CS_SCREEN);

			// The ball centre is cached once in viewport units, 6·scaleY px left of the spin ball
			// position, so later layout moves are not reflected.
			xBallCenterVwprt = spinBall.position.x - Util.scaleY * 6f / Screen.width;
			yBallCenterVwprt = spinBall.position.y + Util.scaleY * 0f / Screen.height;

			var size = spinBall.guiTexture.sizes.convert(CoordSpace.CS_VIEWPORT);
			// Relies on parent already being set when this child is constructed.
			point0 = parent.trnsfrm.localPosition + MyVector2.set(-0.5f * size.x, 0.5f * size.y);

			addTouchZoneGuiTexture(spinBall.guiTexture, 0f, 0f, 100f * Util.scaleY, 100f * Util.scaleY).
				addTouchListener<CmdTouchWndBegins>(_cmd =>{
					WndSpinner.bSpinModeON = !WndSpinner.bSpinModeON;
				});

			FW.addCmdListener<CmdNSpinChanged>(onCmdNSpinChanged);
		}

		float xBallCenterVwprt = 0f, yBallCenterVwprt = 0f;
		IGuiTransform circSmall = null;
		IGuiTransform sspot = null;
		private void onCmdNSpinChanged(CmdNSpinChanged _cmd)
		{
			circSmall.guiTexture.sizes = MyVector2.set(Util.scaleY * 100f * _cmd.getRadius(), Util.scaleY * 100f * _cmd.getRadius(), CoordSpace.CS_SCREEN);
			circSmall.position = MyVector2.set(xBallCenterVwprt, yBallCenterVwprt);
			// Spin y is negated for the dot; e.g. x = 1 at scaleY 1 on a 1000 px wide screen moves
			// the dot 0.047 right.
			sspot.position = MyVector2.set(xBallCenterVwprt + Util.scaleY * MAX_RADIUS_SCR * _cmd.getX() / Screen.width,
				yBallCenterVwprt - Util.scaleY * MAX_RADIUS_SCR * _cmd.getY() / Screen.height);
		}

		private static IWndTransform singleton = null;
		public static IWndTransform get2(){return singleton;}

	}
}
