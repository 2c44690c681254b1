/*
 * Computes layout ratios once, from the screen size when the type is initialized, and serves them
 * through static getters. The counter field's initializer runs init after sw and sh, because
 * static fields initialize in textual order. Inside init each step reads values set by the lines
 * above it. Constructing an instance changes only the counter.
 */
using UnityEngine;
using Framework;

namespace GuiView
{
	public class WndSizes
	{
		public static float sw = Screen.width;
		public static float sh = Screen.height;

		static private float modePanelRatio;
		static private float modePanelWidth;

		static private float gameRatio;
		static private float gameTopBarRatio;
		static private float gameTopBarHeight;
		static private float gameDownBarRatio;
		static private float gameDownBarHeight;

		// on start screen the Footer has app logo - so we need greater height for Footer
		// but on SetupScreen footer has only UseSound etc button - so the height needs more less
		// so we should use one form base constant or another
		private static float startDownBarHeight;

		static private float gameAchiveRatio;

		static private float gameWinMenuWidth;
		static private float gameWinMenuRatio;
		static private float winUserRatio;

		static private int b = init();

		public WndSizes()
		{
			b++;
		}

		static private int init()
		{
			// TOP
			gameTopBarRatio = sh / 768f;
			gameTopBarHeight = 100f * gameTopBarRatio;

			// BOTTOM
			gameDownBarRatio = sh / 768f;
			gameDownBarHeight = 176f * gameDownBarRatio;
			// At 1024x768, bars of 100 and 176 pixels leave 492 pixels, which gives a ratio near
			// 0.957.
			float achiviesHeight = sh - WndSizes.getGameTopBarHeight() - WndSizes.getDownBarHeight();
			gameAchiveRatio = achiviesHeight / 514f;

			float adaptiveWidth = sw / 1024f;
			float adaptiveHeight = sh / 768f;
			// Fits a 1024x768 design inside the screen; at 1280x720 the ratio is 0.9375.
			gameRatio = Mathf.Min(
				adaptiveWidth,
				adaptiveHeight);

			// USER CONTROL
			modePanelRatio = gameDownBarRatio;
			float modePanelMaxW = 299f;
			modePanelWidth = modePanelMaxW * modePanelRatio;

			// WIN
			gameWinMenuRatio = gameAchiveRatio;
			gameWinMenuWidth = gameAchiveRatio * 582f;
			// This is the width left beside the win menu, divided by 442. At 1024x768 the menu is
			// about 557 wide, which gives about 1.06, below the 1.6 cap.
			float adaptiveWidth2 = (sw - WndSizes.getWinMenuWidth()) / 442f;
			winUserRatio = Mathf.Min(
				Screen.height / 768f * 1.6f, 
				adaptiveWidth2);

			return 1;
		}

		static public float getModePanelRatio()
		{
			return modePanelRatio;
		}

		static public float getModePanelWidth()
		{
			return modePanelWidth;
		}

		static public float getGameRatio()
		{
			return gameRatio;
		}

		static public float getGameTopBarRatio()
		{
			return gameTopBarRatio;
		}

		static public float getGameTopBarHeight()
		{
			return gameTopBarHeight;
		}

		static public float getDownBarRatio()
		{
			return gameDownBarRatio;
		}

		static public float getDownBarHeight()
		{
			return gameDownBarHeight;
		}

		public static float getStartDownBarHeight()
		{
			// Scales 128 design pixels times 1.35 by the down bar ratio, giving 172.8 at ratio 1.
			return getDownBarRatio() * 128f * 1.35f;
		}

		static public float getAchiveRatio()
		{
			return gameAchiveRatio;
		}

		static public float getWinMenuWidth()
		{
			return gameWinMenuWidth;
		}

		static public float getWinMenuRatio()
		{
			return gameWinMenuRatio;
		}

		static public float getWinUserRatio()
		{
			return winUserRatio;
		}
	}
}
