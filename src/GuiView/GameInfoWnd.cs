/*
 * Builds the centred info popup, scaled to the screen height against a 768-pixel reference. It
 * keeps references to its text and to its two icons. setMsg picks which icon shows and sets the
 * text. Any touch on the window detaches it.
 */
using UnityEngine;
using Bill;
using Framework;
using Bill.Ui;
using Bill.Game;
using Shared;
namespace GuiView
{
public class GameInfoWnd : Window {
		
		IGuiText tfMsg;
		IGuiTexture icoInfo;
		IGuiTexture icoFail;
		public GameInfoWnd(uint _z):base(BehaviourScript.get().infoMenu, 0, _z)
{
			// The touch zone covers the whole window, so tapping anywhere closes the popup.
			addTouchZoneEverywhere().addTouchListener<CmdTouchWndBegins>(onHit);
			positioning();
			
			
		}
		private void onHit(CmdTouchWndBegins _cmd)
		{
			trnsfrm.hasParent=false;
		}
		void positioning ()
{
			
			float sw = UnityEngine.Screen.width;
			float sh = UnityEngine.Screen.height;
			// All sizes scale by screen height. For example, at sh = 1536 the ratio is 2, so the
			// background rect becomes 1030 × 450 and is offset by half of that to centre it.
			float tGameInfoRatio = sh/768.0f;
			

			IGuiTransform tInfoBack = trnsfrm.FindGui("info_back");
			Rect myPos = new Rect(-515.0f*0.5f*tGameInfoRatio, -225.0f*0.5f*tGameInfoRatio, 515.0f*tGameInfoRatio, 225.0f*tGameInfoRatio);//initial position
			
			Slice9Scale.placeItemBack(tInfoBack, ref myPos,tGameInfoRatio,"info");
			
			MyVector2 POS = new MyVector2(0.5f, 0.5f, CoordSpace.CS_VIEWPORT);//position of all
			tInfoBack.localPosition = POS;
			
			IGuiTransform tInfoIco = trnsfrm.FindGui("info_ico");
			UsefulFunc.scaleRect(tInfoIco.guiTexture, tGameInfoRatio);
			// Pixel offsets are divided by screen width or height to turn them into viewport
			// fractions around the centre point POS.
			tInfoIco.localPosition = MyVector2.set(POS.x-200.0f*tGameInfoRatio/sw, POS.y+35.0f*tGameInfoRatio/sh, CoordSpace.CS_VIEWPORT);

			IGuiTransform tFailIco = trnsfrm.FindGui("fail_ico");
			UsefulFunc.scaleRect(tFailIco.guiTexture, tGameInfoRatio);
			tFailIco.localPosition = MyVector2.set(POS.x-195.0f*tGameInfoRatio/sw, POS.y+35.0f*tGameInfoRatio/sh, CoordSpace.CS_VIEWPORT);

			IGuiTransform tInfo = trnsfrm.FindGui("tfInfo");
			// The font size scales with the ratio, for example 34 × 2 = 68 at sh = 1536.
			tInfo.guiText.fontSize = (int)(34.0f*tGameInfoRatio);
			tInfo.localPosition = MyVector2.set(POS.x-140.0f*tGameInfoRatio/sw, POS.y+70.0f*tGameInfoRatio/sh, CoordSpace.CS_VIEWPORT);
			tfMsg = tInfo.guiText;

			icoInfo = tInfoIco.guiTexture;
			icoFail = tFailIco.guiTexture;
		}
		public void setMsg(NotificationType _type, string _txt)
		{
			// Only START_INFO and NEUTRAL switch the icons. Any other type keeps whichever icon
			// the previous message left enabled.
			if(_type==NotificationType.START_INFO)
			{
				icoInfo.enabled = true;
				icoFail.enabled = false;
			}
			else if(_type==NotificationType.NEUTRAL)
			{
				icoInfo.enabled = false;
				icoFail.enabled = true;
			}
			
			if(tfMsg!=null)tfMsg.text = _txt;
		}
		
	}
}
