/*
 * Shows a short-lived tip naming the viewed ball type whenever it changes to solid, stripe or
 * black. The tip stays fully visible for 4.5 seconds and then fades over 0.3 seconds, and a newer
 * change or the end of a game mode removes it early. While the stored Pocket_used value is 0, the
 * first switch to black only clears that flag and shows no tip.
 */
using UnityEngine;
using Bill.Ui;
using Framework;
using Bill.Game;
using GuiView;
using Framework.Tweener;

namespace GuiView
{
	public class Tutorial8ka
	{
		private IGuiTransform text;
		private IWndTransform currTip;

		private Color col = new Color(1, 1, 1, 1);

		private bool pocketTutorial;

		private BallType vwrBallType = BallType.WHITE;

		public Tutorial8ka ()
		{
			FW.addCmdListener<CmdGameModeStartReq>(onCmdGameModeStartReq);
			FW.addCmdListener<CmdGameModeEndNot>(onCmdGameModeEndNot);
			FW.addCmdListener<CmdNVwrBallTypeChanged>(onCmdNVwrBallTypeChanged);
            // The key is Pocket_used followed by the configured PLAYER_PREFS_TUTORIAL_SHOWNED
            // value, and a stored 0 enables the black-ball skip.
            string key = "Pocket_used" + Config.getValue<string>("PLAYER_PREFS_TUTORIAL_SHOWNED");
            int pocketUsed = Store.get().getInt(key);
			if (pocketUsed == 0) {
				pocketTutorial = true;
			}
		}

		private void onCmdGameModeStartReq (CmdGameModeStartReq _cmd)
		{
			// Each new game mode resets the last type to WHITE, so the first solid, stripe or
			// black type seen counts as a change.
			vwrBallType = BallType.WHITE;
		}
		
		private void onCmdGameModeEndNot (CmdGameModeEndNot _cmd)
		{
			if (currTip != null) {
                Tweener.removeTween(onUpdate);
				currTip.hasParent = false;
				currTip = null;
			}
		}
		
		private void onCmdNVwrBallTypeChanged (CmdNVwrBallTypeChanged _cmd)
		{
			// Repeating the same type does nothing, and types other than these three are ignored
			// without updating vwrBallType.
			if ((_cmd.getBallType () == BallType.MONOCHROMATIC || _cmd.getBallType () == BallType.DICHROMATIC || _cmd.getBallType() == BallType.BLACK) && _cmd.getBallType () != vwrBallType) {
				vwrBallType = _cmd.getBallType ();
				if (pocketTutorial) {
					if (_cmd.getBallType () == BallType.BLACK) {
						pocketTutorial = false;
						return;
					}
				}
				if (currTip != null) {
                    Tweener.removeTween(onUpdate);
                    currTip.hasParent = false;
					currTip = null;
				}
                createTip(_cmd.getBallType());
                // Alpha is set to 1 now, and the tween later lowers it from 1 to 0 over 0.3 s
                // after a 4.5 s delay.
                onUpdate(1f);
                Tweener.addTween(new TweenParams(1f, 0, 0.3f, Transition.Type.LINEAR, onUpdate, null, onComplete).setDelay (4.5f));
			}
		}

        private void onUpdate(float _val, object _params = null) {
            col.a = _val;
            text.guiText.material.color = col;
        }

        private void onComplete(object _params = null) {
            currTip.hasParent = false;
            currTip = null;
            text = null;
        }

		private void createTip (BallType _ballType)
		{
			float w = (float)Screen.width;
			float h = (float)Screen.height;
			float top = WndSizes.getGameTopBarRatio () / w;
			float ratio = WndSizes.getGameRatio ();
			currTip = GameTipsShow.showBallTip ();
			// x sits left of centre by 292 top-bar-scaled pixels plus 5 game-scaled pixels, and y
			// sits 10 game-scaled pixels under the top bar.
			currTip.localPosition = MyVector2.set (0.5f - 292f * top - 5f * ratio / w, 1 - WndSizes.getGameTopBarHeight () / h - 10f * ratio / h, CoordSpace.CS_VIEWPORT);
			text = currTip.FindGui ("Text");
			string ttt = string.Empty;
			switch (_ballType) {
			case BallType.MONOCHROMATIC:
					ttt = TutorialDesc.GetText("BallSolid");
					break;
			case BallType.DICHROMATIC:
				ttt = TutorialDesc.GetText("BallStripe");
				break;
            case BallType.BLACK:
                ttt = TutorialDesc.GetText("BallBlack");
                break;
			}
			// With noScale set, the background goes through Slice9Tip.posItemBack instead of
			// placeItemBack.
			SimpleTip.placeTutorial (currTip, 0, 0, ratio, ttt, TipType.TIP_TOP, TipType.TIP_LEFT, true);
		}
	}
}
