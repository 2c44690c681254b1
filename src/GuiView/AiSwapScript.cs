/*
 * Shows a one-time notice when the opponent is replaced by AI. A swap command sets a flag, and
 * starting a game mode clears it. The next turn that is not on the viewer consumes the flag. It
 * then opens the GameInfo window with the "SwapAi" text and greys the opponent photo in the
 * PvpBar. Ending the game mode detaches the GameInfo window again.
 */
using UnityEngine;
using Bill.Game;
using Framework;
using Bill.Ui;
using Framework.Tweener;


namespace GuiView
{
public class AiSwapScript {

	private IWndTransform tWnd;
		
	bool isAiSwap;
	
	/// <summary>
	/// The opponent photo is tinted to 34% on each colour channel at full alpha.
	/// </summary>
	private Color grayCol = new Color(0.34f, 0.34f, 0.34f, 1.0f);
		
	public AiSwapScript ()
	{
		tWnd = WndGame.get().FindWnd("GameInfo", -1);
		
		FW.addCmdListener<CmdNTurnBegins>(onCmdNTurnBegins);
		FW.addCmdListener<CmdGameSwapOpponentAi>(onCmdGameSwapOpponentAi);
		FW.addCmdListener<CmdGameModeStartReq>(onCmdGameModeStartReq);
		FW.addCmdListener<CmdGameModeEndNot>(onCmdGameModeEndNot);
	}
	private void onCmdGameModeStartReq (CmdGameModeStartReq _cmd)
{
		isAiSwap = false;
	}
	private void onCmdGameSwapOpponentAi(CmdGameSwapOpponentAi _cmd)
	{
		isAiSwap = true;
	}
	private void onCmdNTurnBegins(CmdNTurnBegins _cmd)
	{
		// The flag is cleared right after the swap, so the notice and the grey tint happen once
		// per swap command, on the first opponent turn that follows it.
		if(!_cmd.getIsTurnOnViewer() && isAiSwap)
		{
			swap();
			isAiSwap= false;
		}
	}
	private void swap()
	{
		tWnd.hasParent = true;
		((tWnd.window as GameInfoWnd)).setMsg(NotificationType.START_INFO, GameLocalize.GetText("SwapAi"));
		// The bar or the photo may be absent, and then only the text notice is shown.
		IWndTransform topBar = WndTopBarGame.get().FindWnd("PvpBar", -1);
		if(topBar!=null)
		{
			IGuiTransform tPhotoOpp = topBar.FindGui("oppPhoto");
			if(tPhotoOpp!=null)
			{
				tPhotoOpp.guiTexture.color = grayCol;
			}
		}
	}
	private void onCmdGameModeEndNot (CmdGameModeEndNot _cmd)
{
		this.tWnd.hasParent = false;
	}
	
}
}
