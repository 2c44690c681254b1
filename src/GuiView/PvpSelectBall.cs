/*
 * Shows which ball group each side of the PvP top bar is on, using overlapping marker textures on
 * the left and right. positioning scales all eight markers and stacks the four left ones on one
 * point and the four right ones on another. Each ball-type notice clears markers and enables the
 * ones for the new type.
 */
using Bill.Game;
using Bill.Ui;
using UnityEngine;
using Shared;

namespace GuiView {
	public class PvpSelectBall {

		private Framework.IWndTransform parent;
		private float ratio;
		/// <summary>
		/// Horizontal offset of each marker stack from screen centre, in design pixels.
		/// </summary>
		private float w0 = 226;

		public PvpSelectBall(Framework.IWndTransform _parent, float _ratio) {
			parent = _parent;
			ratio = _ratio;
			positioning();

			Framework.FW.addCmdListener<CmdNVwrBallTypeChanged>(onCmdNVwrBallTypeChanged);
		}

		private void onCmdNVwrBallTypeChanged(CmdNVwrBallTypeChanged _cmd) {
			// OPP_BLACK leaves the left markers as they were and BLACK leaves the right ones, so
			// for those types only the side that gets the black marker is cleared.
			if (_cmd.getBallType() != BallType.OPP_BLACK) {
				parent.FindGui("l_white_f").guiTexture.enabled = false;
				parent.FindGui("l_strip_f").guiTexture.enabled = false;;
				parent.FindGui("l_solid_f").guiTexture.enabled = false;;
				parent.FindGui("l_black_f").guiTexture.enabled = false;;
			}
			if (_cmd.getBallType() != BallType.BLACK) {
				parent.FindGui("r_white_f").guiTexture.enabled = false;
				parent.FindGui("r_strip_f").guiTexture.enabled = false;;
				parent.FindGui("r_solid_f").guiTexture.enabled = false;;
				parent.FindGui("r_black_f").guiTexture.enabled = false;;
			}
			switch (_cmd.getBallType()) {
				case BallType.WHITE:
					parent.FindGui("l_white_f").guiTexture.enabled = true;
					parent.FindGui("r_white_f").guiTexture.enabled = true;
					break;
				// MONOCHROMATIC puts solid on the left and stripe on the right; DICHROMATIC does
				// the reverse.
				case BallType.MONOCHROMATIC:
					parent.FindGui("l_solid_f").guiTexture.enabled = true;
					parent.FindGui("r_strip_f").guiTexture.enabled = true;
					break;
				case BallType.DICHROMATIC:
					parent.FindGui("l_strip_f").guiTexture.enabled = true;
					parent.FindGui("r_solid_f").guiTexture.enabled = true;
					break;
				case BallType.BLACK:
					parent.FindGui("l_black_f").guiTexture.enabled = true;
					break;
				case BallType.OPP_BLACK:
					parent.FindGui("r_black_f").guiTexture.enabled = true;
					break;
			}
		}

		private void positioning() {
			float sw = Screen.width;
			float sh = Screen.height;
			float ratioW = ratio / sw;
			float ratioH = ratio / sh;
			
			Framework.MyVector2 pos1 = new Framework.MyVector2();
			Framework.IGuiTransform tr = parent.FindGui("l_solid_f");
			// Example: with ratio 1 on a 1024-wide screen the left stack sits at x about 0.279 and
			// the right stack at 0.721.
			pos1.Set(0.5f - w0 * ratioW, 1 - 26 * ratioH);
			UsefulFunc.scaleRect(tr.guiTexture, ratio);
			tr.localPosition = pos1;
			
			tr = parent.FindGui("l_strip_f");
			UsefulFunc.scaleRect(tr.guiTexture, ratio);
			tr.localPosition = pos1;
			
			tr = parent.FindGui("l_white_f");
			UsefulFunc.scaleRect(tr.guiTexture, ratio);
			tr.localPosition = pos1;
			
			tr = parent.FindGui("l_black_f");
			UsefulFunc.scaleRect(tr.guiTexture, ratio);
			tr.localPosition = pos1;
			
			tr = parent.FindGui("r_solid_f");
			pos1.Set(0.5f + w0 * ratioW, 1 - 26 * ratioH);
			UsefulFunc.scaleRect(tr.guiTexture, ratio);
			tr.localPosition = pos1;
			
			tr = parent.FindGui("r_strip_f");
			UsefulFunc.scaleRect(tr.guiTexture, ratio);
			tr.localPosition = pos1;
			
			tr = parent.FindGui("r_white_f");
			UsefulFunc.scaleRect(tr.guiTexture, ratio);
			tr.localPosition = pos1;
			
			tr = parent.FindGui("r_black_f");
			UsefulFunc.scaleRect(tr.guiTexture, ratio);
			tr.localPosition = pos1;
		}
	}
}
