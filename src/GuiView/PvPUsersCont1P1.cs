/*
 * Lays out the viewer and opponent slots of the 1P1 top bar, filling fields inherited from
 * PvpUsersCont. It sets two framed photos side by side, a flag outside each photo, and a glow over
 * the viewer slot. Both photos and the opponent flag start hidden, and the viewer flag is set
 * immediately from FlagsPlus.
 */
using Framework;
using UnityEngine;
using Shared;
using Game;

namespace GuiView
{
	public class PvPUsersCont1P1  : PvpUsersCont
	{
		public PvPUsersCont1P1(IWndTransform _pWnd):base(_pWnd)
		{
		}
		
		protected override void positioning()
		{

			ratio = WndSizes.getGameTopBarRatio();
			float topHeight = WndSizes.getGameTopBarHeight();
			float sh = WndSizes.sh;
			float sw = WndSizes.sw;
			
			// The pair is centred 240 scaled pixels right of the screen middle and spaced by
			// ±delta. For example, at sw = 1024 and ratio 1, commonW ≈ 0.734 and delta ≈ 0.127, so
			// the photos sit at x ≈ 0.607 and ≈ 0.861.
			float commonW = 0.5f + 240.0f*ratio/sw;
			float delta = 130.0f*ratio/sw;
			
			pos1 = new MyVector2(commonW - delta, 1.0f-40.0f*ratio/sh);
			
			IGuiTransform tfPhoto1 = pWnd.FindGui("vwrPhotoCont");
			tfPhoto1.guiTexture.sizes = MyVector2.set(68*ratio, 68*ratio, CoordSpace.CS_SCREEN);
			tfPhoto1.localPosition = pos1;
			
			vwrPhoto = pWnd.FindGui("vwrPhoto");
			vwrPhoto.guiTexture.sizes = MyVector2.set(66*ratio, 66*ratio, CoordSpace.CS_SCREEN);
			vwrPhoto.localPosition = pos1;
			vwrPhoto.guiTexture.enabled = false;

			pos2 = new MyVector2(commonW + delta, 1.0f-40.0f*ratio/sh);
			
			IGuiTransform tfPhoto2 = pWnd.FindGui("oppPhotoCont");
			tfPhoto2.guiTexture.sizes = MyVector2.set(68*ratio, 68*ratio, CoordSpace.CS_SCREEN);
			tfPhoto2.localPosition = pos2;
			
			oppPhoto = pWnd.FindGui("oppPhoto");
			oppPhoto.guiTexture.sizes = MyVector2.set(66*ratio, 66*ratio, CoordSpace.CS_SCREEN);
			oppPhoto.localPosition = pos2;
			oppPhoto.guiTexture.enabled = false;

			vwrFlag = pWnd.FindGui("vwrFlag");
			UsefulFunc.scaleRect(vwrFlag.guiTexture, ratio*0.75f);
			// Each flag sits 63 scaled pixels outward from its photo and 20 below it, at 75%
			// scale.
			vwrFlag.localPosition = MyVector2.set(pos1.x-63.0f*ratio/sw, pos1.y-20.0f*ratio/sh);

			oppFlag = pWnd.FindGui("oppFlag");
			UsefulFunc.scaleRect(oppFlag.guiTexture, ratio*0.75f);
			oppFlag.localPosition = MyVector2.set(pos2.x+63.0f*ratio/sw, pos2.y-20.0f*ratio/sh);
			
			string flag = FlagsPlus.get().getViewerFlag();//assuming user flag is already loaded in FlagsPlus
			vwrFlag.guiTexture.texture = FlagsPlus.get().getFlag(flag);
			oppFlag.guiTexture.enabled = false;
			
			FW.addCmdListener<CmdFlagChanged>(onCmdFlagChanged);//listen to cmd to flag changed, because flag removed from cache after usage.
			//it will happend if user makes friend request, for example.
			
			
			userGlow = pWnd.FindGui("glow");
			// The glow is 85 pixels against the 68-pixel frame, and it starts over the viewer
			// photo at pos1.
			userGlow.guiTexture.sizes = MyVector2.set(85*ratio, 85*ratio, CoordSpace.CS_SCREEN);
			userGlow.localPosition = pos1;
		}
	}
}
