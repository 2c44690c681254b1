/*
 * Routes display-notification commands into the GameInfo window by attaching it and passing the
 * type and text to GameInfoWnd.setMsg. STOP_INFO notices are filtered by rank, and NEUTRAL notices
 * also play a sound. The window is detached when the game mode ends.
 */
using UnityEngine;
using Bill.Game;
using Framework;
using Framework.MMC;
using Bill.Ui;

namespace GuiView
{
public class GameInfoScript {

	private IWndTransform tWnd;
		
	public GameInfoScript ()
{
			tWnd = WndGame.get().FindWnd("GameInfo", -1);
			
FW.addCmdListener<CmdDisplayNotification>(onCmdDisplayNotification);
FW.addCmdListener<CmdGameModeEndNot>(onCmdGameModeEndNot);
	}
	private void onCmdDisplayNotification(CmdDisplayNotification _cmd)
	{
		// STOP_INFO is dropped when no CmdRank has been stored yet, or when the rank level is 0.
		if(_cmd.getType()==NotificationType.STOP_INFO)//rank bonus notification
		{
			if(CmdSingleton<CmdRank>.get()==null)return;//if rank er haven't loaded yet
			if(CmdSingleton<CmdRank>.get().getLevel()==0)return;//handicap for 0 level
		}
		tWnd.hasParent = true;
		((tWnd.window as GameInfoWnd)).setMsg(_cmd.getType(), _cmd.getText());
		if(_cmd.getType()==NotificationType.NEUTRAL)
		{
			// The sound plays only for NEUTRAL, which is also the type that shows the fail icon.
			SoundService.get().playSound("SndFoul", null,0.2f);
		}
	}
	private void onCmdGameModeEndNot (CmdGameModeEndNot _cmd)
{
		this.tWnd.hasParent = false;
	}
	
}
}
