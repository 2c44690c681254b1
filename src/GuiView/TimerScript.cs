/*
 * Drives the turn timer shown in the top bar for PVP and ID_1P1 game modes. A qualifying mode
 * start subscribes the turn and state handlers, shows the timer and sets it to 40. Each turn start
 * runs a 40-unit linear tween that feeds onTick. When it ends, a timeout is dispatched if the
 * viewer had the turn; otherwise a 20-unit wait tween runs and then leaves the multiplayer room.
 * Turn end and mode end stop the tween, and the lobby state also unsubscribes and hides the timer.
 */
using Bill.Game;
using Framework;
using Framework.Tweener;
using Game;

namespace GuiView
{
public class TimerScript
{
	private const int maxTime = 40;
	private const int waitTime = 20;
	
	private TimerWnd timerWnd;
	private bool isVwrMove;
	
	public TimerScript ()
	{
		timerWnd = WndTopBarGame.get().FindWnd("GameTimer", -1).window as TimerWnd;
		timerWnd.trnsfrm.hasParent = false;
		
		FW.addCmdListener<CmdGameModeStartReq>(onGameModeStartReq);
	}
	
	private void create ()
	{
		FW.addCmdListener<CmdQGameStateSet>(onCmdQGameStateSet);
		FW.addCmdListener<CmdGameModeEndNot>(onCmdGameModeEndNot);
		FW.addCmdListener<CmdNTurnBegins>(onTurnBegins);
		FW.addCmdListener<CmdNTurnEnds>(onTurnEnds);
	}
	
	private void destroy ()
	{
		FW.removeCmdListener<CmdQGameStateSet>(onCmdQGameStateSet);
		FW.removeCmdListener<CmdGameModeEndNot>(onCmdGameModeEndNot);
		FW.removeCmdListener<CmdNTurnBegins>(onTurnBegins);
		FW.removeCmdListener<CmdNTurnEnds>(onTurnEnds);
	}
	
	private void onGameModeStartReq (CmdGameModeStartReq _cmd)
	{
        // back2back is true only for ID_1P1 and is passed to TimerWnd.place, which lays the timer
        // out for that mode.
        bool back2back = (_cmd.getMode().getID() == GameMode.ID_1P1);
		if (_cmd.getMode().getID() == GameMode.ID_PVP || back2back)
		{
			create ();
			timerWnd.trnsfrm.hasParent = true;
			timerWnd.setTime(maxTime, false);
			timerWnd.place (back2back);
		}
	}
	
	private void onCmdGameModeEndNot (CmdGameModeEndNot _cmd)
	{
		timerStop ();
	}
	
	private void onCmdQGameStateSet (CmdQGameStateSet _cmd)
	{
		if (_cmd.getState () == GameState.LOBBY_SCR)
		{
			destroy ();
			timerStop ();
			
			timerWnd.trnsfrm.hasParent = false;
		}
	}
	
	private void onTurnBegins (CmdNTurnBegins _cmd)
	{
		isVwrMove = _cmd.getIsTurnOnViewer();
		
		// The tween parameter 0 reaches onTick as the flag for the normal turn phase; onComplete
		// runs when the tween ends.
		var tw = new TweenParams(maxTime, 0, maxTime, Transition.Type.LINEAR, onTick, 0, onComplete);
		Tweener.addTween(tw);
	}
	
	private void onTurnEnds (CmdNTurnEnds _cmd)
	{	
		timerStop ();
	}
	
	/// <summary>
	/// _params is 0 during the turn tween and 1 during the wait tween, so setTime gets true only in
	/// the wait phase.
	/// </summary>
	private void onTick (float _val, System.Object _params)
	{
		timerWnd.setTime(_val, (int)_params == 1);
	}
	
	private void onComplete (System.Object _params = null)
	{
        if (isVwrMove) {
            FW.dispatchCmd(CmdVwrTimeOut.init());
            return;
        }
		
		// Runs only when the finished turn was not the viewer's, and passes 1 so that the display
		// switches to the wait phase.
		var tw = new TweenParams(waitTime, 0, waitTime, Transition.Type.LINEAR, onTick, 1, onCompleteWait);
		Tweener.addTween(tw);
	}
	
	private void onCompleteWait (System.Object _params = null)
	{
        Gameplus.getMultiplayer().leaveRoom();
	}
	
	private void timerStop ()
	{
        // Both tweens use onTick, so removing by that callback stops whichever phase is running.
        Tweener.removeTween(this.onTick);
	}
}
}
