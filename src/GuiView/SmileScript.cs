/*
 * Routes smiles to the bubbles: a local smile-button press shows the viewer's bubble, and an
 * incoming "smile" message shows the opponent's. Game-mode start shows the smile container only
 * for PvP, friends and 1P1 modes, and it switches bubble lookup to the game top bar until the mode
 * ends.
 */
using Framework;
using Bill.Game;
using Bill.Ui;
using com.renvoto.gameplus;

namespace GuiView {

	public class SmileScript {

		private IWndTransform smileCont;
		private bool gameStarted = false;
		private bool is1P1 = false;

		public SmileScript() {
			smileCont = WndGame.get().FindWnd("SmileContainer");
			smileCont.addEventListener <EventButPressed> (onEventButPressed);

			FW.addCmdListener<CmdGameModeStartReq>((_c) => {
				bool gameOk = _c.getMode().getID() == GameMode.ID_PVP || _c.getMode().getID() == GameMode.ID_FRIENDS || _c.getMode().getID() == GameMode.ID_1P1;
				is1P1 = _c.getMode().getID() == GameMode.ID_1P1;
				smileCont.hasParent = gameOk;
				gameStarted = true;
			});

			FW.addCmdListener<CmdGameModeEndNot>((_c) => {
				gameStarted = false;
			});

			FW.addCmdListener<Game.CmdMsg2>(onCmdMsg);
		}

		private void onEventButPressed(EventButPressed _e) {
			IWndTransform vwrBubble;

			// Bubbles live on the game top bar once a mode has started and on the main game window
			// before that.
			if (gameStarted) {
				vwrBubble = WndTopBarGame.get().FindWnd("VwrBubble");
			} else {
				vwrBubble = WndGame.get().FindWnd("VwrBubble");
			}
			vwrBubble.hasParent = true;
			(vwrBubble.window as SmileBubble).show(_e.butId, is1P1);
		}

		private void onCmdMsg(Game.CmdMsg2 _cmd) {
			JSONObject obj = _cmd.getMsg();
			
			if (_cmd.getCmdName() == "smile") {
				// smileId arrives as a string; Convert.ToInt32 throws on a non-numeric value.
				int smileId = System.Convert.ToInt32(obj.GetField("smileId").str);
				IWndTransform oppBubble;
				if (gameStarted) {
					oppBubble = WndTopBarGame.get().FindWnd("OppBubble");
				} else {
					oppBubble = WndGame.get().FindWnd("OppBubble");
				}
				oppBubble.hasParent = true;
				(oppBubble.window as SmileBubble).show(smileId, is1P1);
			}
		}
	}
}
