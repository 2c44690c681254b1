/*
 * Root window of the start screen. The first instance becomes the static instance and its
 * background is scaled to cover the screen. A game-state listener attaches the window for
 * START_SCR and detaches it for any other state. createChild maps five child ids to concrete
 * windows with fixed z values and returns null for any other id.
 */
using Framework;


using UnityEngine;

namespace GuiView
{
	public class StartScreen : Window
	{
		private static StartScreen singleton;
		
		public StartScreen(int _flags, uint _z) : base(_flags, _z)
		{
			singleton = singleton ?? this;
			positioning();
			
			FW.addCmdListener<CmdQGameStateSet>(
				(CmdQGameStateSet _c) =>
				{
					if(_c.getState() == GameState.START_SCR)
					{
						trnsfrm.hasParent = true;
					}
					else
					{
						trnsfrm.hasParent = false;
					}
				});
		}
		
		public static StartScreen get()
		{
			return singleton;
		}
		
		public override IWindow createChild(string _childId, int _i)
		{
			if(_childId == "DownBar")
			{
				return new StartDownBar(1);
			}
			
			if(_childId == "UserWnd")
			{
				return new UserWnd(10);
			}
			
			if(_childId == "ButSndWnd")
			{
				return new ButSndWnd(30);
			}
			
			if(_childId == "SocialWnd")
			{
				return new StartScreenSocialWnd(15);
			}
			
			if(_childId == "ChangeFlagWnd")
			{
				return new ChangeFlagWnd(40);
			}
			
			return null;
		}

		private void positioning()
		{
			float nominalWdc = 1024;
			float nominalHei = 768;
			// Taking the larger of the two ratios makes the 1024x768 background cover the whole
			// screen. At 1920x1080 the ratio is max(1.875, 1.406) = 1.875, giving a 1920x1440
			// background.
			float ratio = Mathf.Max(Screen.width / nominalWdc, Screen.height / nominalHei);
			
			var back = trnsfrm.FindGui("screen3");
			back.guiTexture.sizes = MyVector2.set(nominalWdc * ratio, nominalHei * ratio, CoordSpace.CS_SCREEN);
			back.localPosition = MyVector2.set(0.5f, 0.5f, CoordSpace.CS_VIEWPORT);
			
			var wnd = trnsfrm.FindWnd("ButSndWnd");
			wnd.hasParent = true;
		}
	}
}
