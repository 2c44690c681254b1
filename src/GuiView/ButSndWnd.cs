/*
 * Sound mute toggle for the start screen. It places a sound button and a smaller mute icon
 * relative to the down bar, and restores the saved mute flag from the store under a key suffixed
 * with a config value. Each tap flips the flag, saves it as 0 or 1, and applies it to both the
 * icon's visibility and the sound service.
 */
using UnityEngine;

using Framework;
using Framework.Tweener;
using Shared;

using Game;

namespace GuiView
{
	public class ButSndWnd : Window
	{		
		IGuiTransform mute;
		bool isMute;
		string storeKey;
		
		public ButSndWnd(uint _z) : base(0, _z)
		{
			// positioning must run before muteSound, because positioning is what looks up the mute
			// icon that muteSound then shows or hides.
			positioning();
			
			storeKey = "Sound_mute" + Bill.Game.Config.getValue<string>("PLAYER_PREFS_TUTORIAL_SHOWNED");
			int val = Bill.Game.Store.get().getInt(storeKey, 0);
			isMute = (val == 1);
			muteSound();
		}

		private void onBackSnd(CmdTouchWndBegins _tch)
		{
			isMute = !isMute;
			Bill.Game.Store.get().setInt(storeKey, isMute ? 1 : 0);
			muteSound();
		}
		
		private void muteSound()
		{
			mute.active = isMute;
			Framework.MMC.SoundService.get().muteSound(isMute);
		}

		void positioning()
		{
			float r = WndSizes.getGameRatio();
			
			var back = trnsfrm.FindGui("sound");
			back.guiTexture.scaleRect(r);
			float hei = WndSizes.getStartDownBarHeight() + 120 * r;
			back.localPosition = MyVector2.set(WndSizes.sw, hei, CoordSpace.CS_SCREEN);
			
			mute = trnsfrm.FindGui("fail_ico");
			mute.guiTexture.scaleRect(r * 0.5f);
			mute.localPosition = MyVector2.set(WndSizes.sw - 60 * r, hei - 20 * r, CoordSpace.CS_SCREEN);
			addTouchZoneGuiTexture(back.guiTexture).addTouchListener<CmdTouchWndBegins>(onBackSnd);
		}
	}
}
