/*
 * Implements the hit slider: horizontal drags move a value by the pixel delta divided by
 * AMPLITUDE_PXL, and the value is shown clamped to 0..1 while each move dispatches the clamped
 * tension. Releasing above 0 tweens the slider back to 0 over 0.1, deactivates it until the next
 * turn begins, and dispatches a hit request. The window is attached and active only on turns on
 * the viewer. Its static point0 and the child WndSpinBall depend on the layout built here.
 */
using Framework;
using Tweener = Framework.Tweener;
using UnityEngine;

namespace Bill.Ui
{
	public class WndHitter :
		Window
	{
		private static MyVector2 point0 = null;
		public static MyVector2 getPoint0()
		{
			return point0;
		}

		public WndHitter(uint _z) :
			base(0, _z)
		{
			var scaleY = Util.scaleY;

			trnsfrm.position = MyVector2.set(0.5f * Screen.width + scaleY * 160f, scaleY * 90f, CoordSpace.CS_SCREEN);

			var powerBar = trnsfrm.FindGui("power_bar");
			powerBar.guiTexture.sizes *= scaleY;
			powerBar.localPosition = MyVector2.set(scaleY * 154f, scaleY * -45f, CoordSpace.CS_SCREEN);
			spectruMask = new GuiMask(powerBar.guiTexture);

			bomb = trnsfrm.FindGui("slider_hit");
			// The slider's y is kept as a viewport fraction, because setBombPos rewrites the whole
			// local position on every call.
			bomb.localPosition = MyVector2.set(0f, bombLocalPositionY = (-scaleY * 45f / Screen.height));
			bomb.guiTexture.sizes *= scaleY;
			setBombPos(0f);

			var powerBar2 = trnsfrm.FindGui("backHitSpin");
			powerBar2.guiTexture.sizes *= scaleY;
			powerBar2.localPosition = MyVector2.set(154f * scaleY, -44f * scaleY, CoordSpace.CS_SCREEN);

			var tfSlide = trnsfrm.FindGui("tfSlide");
			tfSlide.guiText.fontSize = (int)(28f * scaleY);
			tfSlide.localPosition = MyVector2.set(200f * scaleY, -49f * scaleY, CoordSpace.CS_SCREEN);
			tfSlide.guiText.text = "SLIDE TO HIT";
			tfSlide.guiText.material.color = new Color(0.8f, 0.8f, 0.8f);

			// Window position plus half the slider width and half the backHitSpin height,
			// converted to viewport units.
			point0 = trnsfrm.localPosition +
				MyVector2.set(bomb.guiTexture.sizes.x / 2f, powerBar2.guiTexture.sizes.y / 2f, CoordSpace.CS_SCREEN).convert(CoordSpace.CS_VIEWPORT);

			// The touch zone is larger than the slider graphic, at 1.5× its width and 1.8× its
			// height with offset origin, which makes the knob easier to grab.
			addTouchZoneGuiTexture(bomb.guiTexture, -0.1f * bomb.guiTexture.sizes.x, -0.6f * bomb.guiTexture.sizes.y, bomb.guiTexture.sizes.x * 1.5f, bomb.guiTexture.sizes.y * 1.8f).
				addTouchListener<CmdTouchWnd>(onTouch);

			FW.addCmdListener<Bill.Game.CmdNTurnBegins>(onCmdNTurnBegins);
			FW.addCmdListener<Bill.Game.CmdNTurnEnds>(onCmdNTurnEnds);
		}

		public override IWindow createChild(string _childId, int _i)
		{
			switch (_childId)
			{
				case "sball":
					return new WndSpinBall();
				default:
					return null;
			}
		}

		GuiMask spectruMask = null;

		private float AMPLITUDE_PXL
		{
			get
			{
				// Full slider travel in pixels, so a drag of this length moves the value from 0 to
				// 1 (185 px when scaleY is 1).
				return 185f * Util.scaleY;
			}
		}

		private void onCmdNTurnBegins(Bill.Game.CmdNTurnBegins _c)
		{
			trnsfrm.hasParent = _c.getIsTurnOnViewer();
			bActive = _c.getIsTurnOnViewer();
		}

		private void onCmdNTurnEnds(Bill.Game.CmdNTurnEnds _c)
		{
			trnsfrm.hasParent = false;
		}

		IGuiTransform bomb = null;
		float fBombPos = 0f;
		float bombLocalPositionY = 0f;
		bool bActive = false;
		private void onTouch(CmdTouchWnd _tch)
		{
			if (!bActive)
			{
				return;
			}
			switch (_tch.getTouch().getTouchState())
			{
				case TOUCH_STATE.TOUCH_MOVED:
					// fBombPos accumulates unclamped, e.g. dragging 300 px at scaleY 1 stores
					// 1.62, shown as 1; dragging back 100 px gives 1.08, still shown as 1.
					setBombPos(fBombPos + _tch.getTouch().getDeltaTouchScreen().x / AMPLITUDE_PXL);
					FW.dispatchCmd(Bill.Game.CmdNCueTensionSetReq.init(trimBombPos(fBombPos)));
					break;
				case TOUCH_STATE.TOUCH_ENDS:
					// Release clamps the stored value, so a release at 0 or below triggers no hit
					// and no tween.
					fBombPos = trimBombPos(fBombPos);
					if (fBombPos > 0f)
					{
						Tweener.Tweener.addTween(new Tweener.TweenParams(fBombPos,
							0f,
							0.1f,
							Tweener.Transition.Type.LINEAR,
							setBombPos));
						// Deactivation blocks further drags until onCmdNTurnBegins sets bActive
						// again for the viewer's turn.
						bActive = false;
						FW.dispatchCmd(Bill.Game.CmdNCueHitRq.init());
					}
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// The unused object parameter lets this method serve directly as the tween's update
		/// callback.
		/// </summary>
		private void setBombPos(float _fBombPos, object notused = null)
		{
			fBombPos = _fBombPos;
			_fBombPos = trimBombPos(fBombPos);
			// Value 0.5 places the slider centre at 154·scaleY px from the window origin, and 0
			// and 1 sit half an amplitude to either side; pixels are divided by Screen.width to
			// get viewport x.
			bomb.localPosition = MyVector2.set(
				(AMPLITUDE_PXL * (_fBombPos - 0.5f) + 154 * Util.scaleY) / Screen.width,
				bombLocalPositionY);
			// The power bar mask width grows linearly with the clamped value, reaching the full
			// amplitude at 1.
			spectruMask.setWidth(AMPLITUDE_PXL * _fBombPos, 1f);
		}

		private float trimBombPos(float _fBombPos)
		{
			return Mathf.Min(1f, Mathf.Max(0, _fBombPos));
		}
	}
}
