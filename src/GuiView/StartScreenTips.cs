/*
 * One-time start-screen tip. Unless the stored flag is already set, it shows a single StartNextTip
 * on the given window and listens for game-state commands. On LOBBY_SCR it hides the tip, stops
 * listening and stores 1, so later start screens show no tip.
 */
using Framework;
using Shared;


using UnityEngine;

namespace GuiView
{
	public class StartScreenTips
	{
		private string key;
		private IWndTransform startScreen;
		
		public StartScreenTips(IWndTransform _startScreen)
		{
			key = "StartNextTip_used" + Bill.Game.Config.getValue<string>("PLAYER_PREFS_TUTORIAL_SHOWNED");
			int val = Bill.Game.Store.get().getInt(key, 0);
			
			if(val != 0)
			{
				return;
			}
			
			startScreen = _startScreen;
			FW.addCmdListener<CmdQGameStateSet>(onStateSet);
			StartNextTip.show(startScreen);
		}
		
		private void onStateSet(CmdQGameStateSet _c)
		{
			if(_c.getState() == GameState.LOBBY_SCR)
			{
				StartNextTip.hide();
				FW.removeCmdListener<CmdQGameStateSet>(onStateSet);
				startScreen = null;
				
				Bill.Game.Store.get().setInt(key, 1);
			}
		}
	}
	
	public class StartNextTip : GuiTransform
	{
		protected static StartNextTip inst;
		
		private StartNextTip(IGuiTransform _parent, string _name) : base(TutorialScript.get().prefabShopTip, null, _name)
		{
			float ratio = WndSizes.getDownBarRatio();
			float hor = 0.87f;
			float verScreen = ratio * 192 / Screen.height;
			
			SimpleTip.placeTutorial(this, hor, verScreen, ratio, SaleLocalize.GetText("StartGoTip"), TipType.TIP_DOWN, TipType.TIP_RIGHT);
			
			GuiTransformService.setParent(this, _parent);
		}
		
		public static void show(IWndTransform _wnd)
		{
			// The ?? keeps at most one tip; calling show while a tip exists does nothing.
			inst = inst ?? new StartNextTip(_wnd, "StartNextTip");
		}
		
		public static void hide()
		{
			if (inst != null)
			{
				inst.destroy();
			}
			
			// inst is cleared after destroy, so a later show builds a new tip.
			inst = null;
		}
	}
}
