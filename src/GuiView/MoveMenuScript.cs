/*
 * Shows a short "whose move" notice in the MoveInfo window. A mover-changed command arms a flag
 * unless it reports a foul. On the next turn that is not on the viewer, the armed flag makes it
 * show the partner-move or opponent-move text, depending on whether the mode is 1P1. A turn on the
 * viewer hides the window.
 */
using UnityEngine;
using Bill.Game;
using Framework;
using Bill.Ui;
using Framework.Tweener;
using Bill;
namespace GuiView
{
public class MoveMenuScript {

	private IWndTransform tWnd;
		
	bool moverChanged;
	bool is1P1;
	
	public MoveMenuScript ()
	{
		tWnd = WndGame.get().FindWnd("MoveInfo", -1);
		
		FW.addCmdListener<CmdNMoverChanged>(onCmdNMoverChanged);
		FW.addCmdListener<CmdNTurnBegins>(onCmdNTurnBegins);
		FW.addCmdListener<CmdGameModeStartReq>((CmdGameModeStartReq _cmd) =>
		   	{
				is1P1 = _cmd.getMode().getID()==GameMode.ID_1P1;
			});
	}
	private void onCmdNTurnBegins(CmdNTurnBegins _cmd)
	{
		if(_cmd.getIsTurnOnViewer())
		{
			hideWnd();
			return;
		}
		// The flag is cleared after showing, so each mover change produces at most one notice.
		if(!moverChanged)return;
		tWnd.hasParent = true;
		((tWnd.window as MoveMenuWnd)).show2(is1P1?GameLocalize.GetText("PartMove"):GameLocalize.GetText("OppMove"));
		moverChanged = false;
	}
	private void onCmdNMoverChanged(CmdNMoverChanged _cmd)
	{
		// A foul disarms the notice, so no move text appears for the turn that follows it.
		if(_cmd.getIsVwrFoul()) moverChanged=false; else moverChanged=true;
	}
	
	private void hideWnd()
	{
		MoveMenuWnd wnd = (tWnd.window as MoveMenuWnd);
		if(wnd!=null)
		{
			wnd.hide();
		}
	}
}
}
