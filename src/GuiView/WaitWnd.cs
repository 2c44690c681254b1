/*
 * Centred message window that is shown while a CmdSwitchToWaitScreen with isWait true is in
 * effect, and hidden again by a false one or by a game mode start. Each switch also dispatches a
 * CmdTestText message with the wait flag.
 */
using Bill.Game;
using Bill.Ui;
using Game;
using Framework;
using Shared;
using Test;
using UnityEngine;

namespace GuiView
{
public class WaitWnd : Framework.Window
{
	Framework.IGuiText tf;
	
	public WaitWnd (uint _z) : base (0,_z)
	{
		trnsfrm.hasParent = false;
		trnsfrm.localPosition = Framework.MyVector2.set(0.5f, 0.5f, Framework.CoordSpace.CS_VIEWPORT);
		
		FW.addCmdListener<CmdSwitchToWaitScreen> (onSwitchToWaitScreen);
		FW.addCmdListener<CmdGameModeStartReq>(onCmdGameModeStartReq);
		
		positioning ();
	}
	
	void onSwitchToWaitScreen (CmdSwitchToWaitScreen _cmd)
	{
		FW.dispatchCmd(CmdTestText.init("WaitWnd::onSwitchToWaitScreen "+_cmd.isWait().ToString(),-1));
		// The message is replaced only when the window is shown; hiding it leaves the old text in
		// place.
		trnsfrm.hasParent = _cmd.isWait();
		if (_cmd.isWait()) setMsg(_cmd.getMsg());
	}
	
	void onCmdGameModeStartReq(CmdGameModeStartReq _cmd)
	{
		trnsfrm.hasParent = false;
	}
	
	// задать текст
	void setMsg (string _str)
	{
		tf.text = _str;
	}
	
	void positioning ()
	{
		float ratio = WndSizes.getGameRatio();
		
		IGuiTransform trInfo = trnsfrm.FindGui("info_back");
			
		// The 382x169 info background is centred on the origin and scaled by the game ratio; tf is
		// assigned here, so setMsg depends on positioning having run in the constructor.
		Rect r = new Rect (-191f, -84.5f, 382f, 169f);
        UsefulFunc.scaleRect2(ref r, ratio);
        Slice9Scale.placeItemBack(trInfo, ref r, ratio, "info");
		
		tf = trnsfrm.FindGui("tfInfo").guiText;
		tf.fontSize = (int)(ratio*40);
		tf.trnsfrm.localPosition = MyVector2.set(0, 0);
	}
}
}
