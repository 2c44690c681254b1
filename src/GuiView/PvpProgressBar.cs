/*
 * Drives the two 8-ball progress bars in the PvP top bar. Ball-type notices record the viewer's
 * group. Quest-state notices of type STATE_8KA turn the pocketed count into a fraction, which goes
 * either to the left bar filling forward or to the right bar filling inverted, depending on the
 * recorded type. positioning scales and places the bar textures once, in the constructor, before
 * the listeners are added.
 */
using Bill.Game;
using Bill.Ui;
using Rules;
using BallType = Bill.Game.BallType;
using UnityEngine;
using Shared;

namespace GuiView {
	// 8-ball PVP progress bar
	public class PvpProgressBar {
		
		private ProgressBar2 progress1;
		private ProgressBar2 progress2;
		private Framework.IWndTransform pWnd;
		private float ratio;
		private BallType vwrBallType;
		
		/// <summary>
		/// Half-width of the bar area in design pixels; positioning scales it by ratio and divides
		/// it by screen width.
		/// </summary>
		private const float w0 = 450;

		public PvpProgressBar(Framework.IWndTransform _pWnd, float _ratio) {
			pWnd = _pWnd;
			ratio = _ratio;
			positioning();

			Framework.FW.addCmdListener<CmdNQuestStateChanged>(onCmdNQuestStateChanged);
			Framework.FW.addCmdListener<CmdNVwrBallTypeChanged>(onCmdNVwrBallTypeChanged);
		}
		
		private void onCmdNQuestStateChanged(CmdNQuestStateChanged _cmd) {
			Rules.QuestInfoType state = _cmd.getState();
			switch (state) {
				case QuestInfoType.STATE_8KA:
					set8kaBalls(_cmd.getN(), _cmd.getMax(), _cmd.getPos());
					break;
			}
		}
		
		private void onCmdNVwrBallTypeChanged(CmdNVwrBallTypeChanged _cmd) {
			// Black types are ignored, so vwrBallType keeps the previous non-black type.
			if (_cmd.getBallType() != BallType.BLACK && _cmd.getBallType() != BallType.OPP_BLACK) {
				vwrBallType = _cmd.getBallType();
			}
		}
		
		void set8kaBalls(int _my, int _need, string _type) {
			// Example: 3 of 7 gives about 0.43; a _need of 0 gives Infinity or NaN.
			float val = (float)_my / (float)_need;
			// With MONOCHROMATIC, solid counts fill progress1 and stripe counts fill progress2
			// inverted; any other recorded type swaps them, and any other _type is ignored.
			if (_type == "solid") {
				if (vwrBallType == BallType.MONOCHROMATIC) {
					progress1.setProgress(val);
				} else {
					progress2.setProgressInv(val);
				}
			} else if(_type == "stripe") {
				if (vwrBallType == BallType.MONOCHROMATIC) {
					progress2.setProgressInv(val);
				} else {
					progress1.setProgress(val);
				}
			}
		}

		private void positioning() {
			float sw = Screen.width;
			float sh = Screen.height;
			
			Framework.IGuiTransform prg1Full = pWnd.FindGui("prg1Full");
			UsefulFunc.scaleRect(prg1Full.guiTexture, ratio);
			prg1Full.localPosition = Framework.MyVector2.set(0.5f - (w0 + 4) * ratio / sw + prg1Full.guiTexture.sizes.x / 2.0f / sw,
			                                         1.0f - 68 * ratio / sh + prg1Full.guiTexture.sizes.y / 2.0f / sh);
			
			Framework.IGuiTransform prg2Full = pWnd.FindGui("prg2Full");
			UsefulFunc.scaleRect(prg2Full.guiTexture, ratio);
			prg2Full.localPosition = Framework.MyVector2.set(0.5f + (w0 + 4) * ratio / sw - prg1Full.guiTexture.sizes.x / 2.0f / sw,
			                                         1.0f - 68 * ratio / sh + prg1Full.guiTexture.sizes.y / 2.0f / sh);

			progress1 = new ProgressBar2(prg1Full.guiTexture);
			progress2 = new ProgressBar2(prg2Full.guiTexture);
			
			Framework.IGuiTransform prg1 = pWnd.FindGui("prg1");
			UsefulFunc.scaleRect(prg1.guiTexture, ratio);
			prg1.localPosition = Framework.MyVector2.set(0.5f - w0 * ratio / sw + prg1.guiTexture.sizes.x / 2.0f / sw,
			                                     1.0f - 65 * ratio / sh + prg1.guiTexture.sizes.y / 2.0f / sh);
			
			prg1 = pWnd.FindGui("prg2");
			UsefulFunc.scaleRect(prg1.guiTexture, ratio);
			prg1.localPosition = Framework.MyVector2.set(0.5f + w0 * ratio / sw - prg1.guiTexture.sizes.x / 2.0f / sw,
			                                     1.0f - 65 * ratio / sh + prg1.guiTexture.sizes.y / 2.0f / sh);
		}
	}
}
