/*
 * Bottom navigation bar of the start screen. It stretches a background strip across the full
 * screen width and places four icons, three dividers and four labels on the four equal columns. It
 * then splits the strip into four quarter-width touch zones. Achievements and leaderboard open
 * only when Gameplus reports a signed-in user; otherwise they dispatch a sign-in prompt with a
 * localized reason. The last column switches to the lobby state, and the constructor also hands
 * the bar's transform to StartScreenTips.
 */
using Framework;
using Shared;

using Game;

using UnityEngine;

using com.renvoto.fbplus;
using com.renvoto.okplus;
using com.renvoto.baselib.misc;

namespace GuiView
{
	public class StartDownBar : Window
	{
		public StartDownBar(uint _z) : base(0, _z)
		{
			trnsfrm.localPosition = MyVector2.set(0, 0, CoordSpace.CS_VIEWPORT);
			positioning();
			
			float wdc = UnityEngine.Screen.width;
			float ratio = WndSizes.getDownBarRatio();
			
			IGuiTexture dwn = trnsfrm.FindGui("downImg").guiTexture;
			// Each zone is wdc/4 wide and 176*ratio tall, measured from the texture's corner. On a
			// 1280 px wide screen the four columns start at 0, 320, 640 and 960.
			addTouchZoneGuiTexture(dwn, 0, 0, wdc / 4, 176 * ratio).addTouchListener<CmdTouchWndBegins>(onBtnProfile);
			addTouchZoneGuiTexture(dwn, wdc / 4, 0, wdc / 4, 176 * ratio).addTouchListener<CmdTouchWndBegins>(onBtnAchive);
			addTouchZoneGuiTexture(dwn, 2 * wdc / 4, 0, wdc / 4, 176 * ratio).addTouchListener<CmdTouchWndBegins>(onBtnLeader);
			addTouchZoneGuiTexture(dwn, 3 * wdc / 4, 0, wdc / 4, 176 * ratio).addTouchListener<CmdTouchWndBegins>(onBtnGo);
			
			new StartScreenTips(trnsfrm);
		}
		
		private void onBtnProfile(CmdTouchWndBegins _cmd)
		{
		}

		private void onBtnAchive(CmdTouchWndBegins _cmd)
		{
			if(Gameplus.getAuth().isSignedIn())
			{
				Gameplus.getAchievement().displayAchievements();
			}
			else
			{
				FW.dispatchCmd(CmdDisplaySignInMenu.init(SaleLocalize.GetText("SignIn4AchiveDesc")));
			}
		}

		private void onBtnLeader(CmdTouchWndBegins _cmd)
		{
			if(Gameplus.getAuth().isSignedIn())
			{
				FW.dispatchCmd(CmdQGameStateSet.init(GameState.TOP_SCR));
			}
			else
			{
				FW.dispatchCmd(CmdDisplaySignInMenu.init(SaleLocalize.GetText("SignIn4LeadDesc")));
			}
		}

		private void onBtnGo(CmdTouchWndBegins _cmd)
		{
			FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
		}
		
		private void positioning()
		{
			float hei = UnityEngine.Screen.height;
			float wdc = UnityEngine.Screen.width;
			float ratio = WndSizes.getDownBarRatio();
			
			// r enlarges the strip and the dividers by 1.35 beyond the down-bar ratio. With ratio
			// 1 the strip is 128 * 1.35 = 172.8 px tall.
			float r = 1.35f;
/*обводка*/
			var gui = trnsfrm.FindGui("downImg");
			gui.guiTexture.sizes = MyVector2.set(wdc, WndSizes.getDownBarRatio() * 128 * r, CoordSpace.CS_SCREEN);
			gui.guiTexture.setVRange(1, 0.125f, 0);
			gui.localPosition = MyVector2.set(0.5f, 0, CoordSpace.CS_VIEWPORT); 

/*иконки*/
			gui = trnsfrm.FindGui("ico_profile");
			gui.guiTexture.scaleRect(ratio);
			// Icons sit at 0.125, 0.375, 0.625 and 0.875 of the width, the midpoints of the four
			// quarters. Their height is 100*ratio px, turned into a viewport fraction by dividing
			// by the screen height.
			gui.localPosition = MyVector2.set(0.125f, 100 * ratio / hei, CoordSpace.CS_VIEWPORT);
			// Profile and leaderboard icons and labels are dimmed to 35% and 50% alpha; the profile
			// handler does nothing.
			gui.guiTexture.color = new Color(1, 1, 1, 0.35f);

			gui = trnsfrm.FindGui("ico_ach");
			gui.guiTexture.scaleRect(ratio);
			gui.localPosition = MyVector2.set(0.375f, 100 * ratio / hei, CoordSpace.CS_VIEWPORT);

			gui = trnsfrm.FindGui("ico_lead");
			gui.guiTexture.scaleRect(ratio);
			gui.localPosition = MyVector2.set(0.625f, 100 * ratio / hei, CoordSpace.CS_VIEWPORT);
			gui.guiTexture.color = new Color(1, 1, 1, 0.35f);
			
			gui = trnsfrm.FindGui("ico_go");
			gui.guiTexture.scaleRect(ratio);
			gui.localPosition = MyVector2.set(0.875f, 100 * ratio / hei, CoordSpace.CS_VIEWPORT);

			gui = trnsfrm.FindGui("downSplit1");
			gui.guiTexture.scaleRect(ratio * r);
			// The dividers mark the quarter boundaries at 0.25, 0.5 and 0.75.
			gui.localPosition = MyVector2.set(0.25f, 0, CoordSpace.CS_VIEWPORT); 
			
			gui = trnsfrm.FindGui("downSplit2");
			gui.guiTexture.scaleRect(ratio * r);
			gui.localPosition = MyVector2.set(0.5f, 0, CoordSpace.CS_VIEWPORT); 
			
			gui = trnsfrm.FindGui("downSplit3");
			gui.guiTexture.scaleRect(ratio * r);
			gui.localPosition = MyVector2.set(0.75f, 0, CoordSpace.CS_VIEWPORT); 

/*подписи*/
			int siz = 26;
			// c1 and c2 have the same RGB; c2 adds alpha 0.5 for the dimmed columns.
			Color c1 = new Color(235f / 255, 229f / 255, 199f / 255);
			Color c2 = new Color(235f / 255, 229f / 255, 199f / 255, 0.5f);

			gui = trnsfrm.FindGui("text1");
			gui.localPosition = MyVector2.set(0.125f, 10 * ratio / hei, CoordSpace.CS_VIEWPORT);
			// The font size is truncated to an int, so with ratio 1.5 the base size of 26 gives
			// 39.
			gui.guiText.fontSize = (int)(siz * ratio);
			gui.guiText.material.color = c2;
			gui.guiText.text = StartLocalize.GetTitle("Profile");
			
			gui = trnsfrm.FindGui("text2");
			gui.localPosition = MyVector2.set(0.375f, 10 * ratio / hei, CoordSpace.CS_VIEWPORT);
			gui.guiText.fontSize = (int)(siz * ratio);
			gui.guiText.material.color = c1;
			gui.guiText.text = StartLocalize.GetTitle("Achive");

			gui = trnsfrm.FindGui("text3");
			gui.localPosition = MyVector2.set(0.625f, 10 * ratio / hei, CoordSpace.CS_VIEWPORT);
			gui.guiText.fontSize = (int)(siz * ratio);
			gui.guiText.material.color = c2;
			gui.guiText.text = StartLocalize.GetTitle("Profile");
			
			gui = trnsfrm.FindGui("text4");
			gui.localPosition = MyVector2.set(0.875f, 10 * ratio / hei, CoordSpace.CS_VIEWPORT);
			gui.guiText.fontSize = (int)(siz * ratio);
			gui.guiText.material.color = c1;
			gui.guiText.text = StartLocalize.GetTitle("Play");
		}
	}
}
