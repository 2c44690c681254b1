/*
 * Drives the invite banner at the top of the screen. It shows the inviter's name and loads their
 * small photo asynchronously. It re-dispatches its own touches as EventButPressed 0 for play and 1
 * for decline. hide slides the banner up over 0.4 s and then detaches it. positioning must run
 * first because it assigns the fields used by the touch zones.
 */
using UnityEngine;
using Framework;
using Bill.Ui;
using com.renvoto.gameplus;
using Bill.Game;
using Framework.imageManager;
using Framework.Tweener;
using Shared;

namespace GuiView
{
	public class InviteWnd : Window, IOnImageLoaded<IGpPlayer>, IGpPlayerPhotoLoaded
	{
		IGuiTransform butPlay;
		IGuiTransform declineBut;
		IGuiTransform tfText;

		IGuiTransform invPhoto;
		
		float h1;
		
		public InviteWnd(uint _z):base(BehaviourScript.get().prefabInvitePanel, 0, _z)
		{
			// positioning assigns butPlay and declineBut, so it must run before the touch zones
			// below are created from their textures.
			positioning();
			
			addTouchZoneGuiTexture(butPlay.guiTexture, null, false, false).addTouchListener<CmdTouchWndBegins>(onPlay);
			addTouchZoneGuiTexture(declineBut.guiTexture, null, false, false).addTouchListener<CmdTouchWndBegins>(onDecline);
		}
		
		public void show (IGpPlayer _player)
		{
			// This resets the slide offset to 0, which is the fully visible position, in case an
			// earlier hide had moved the banner.
			onUpdate(0f);
			if(_player!=null)
			{
				tfText.guiText.text = _player.getDisplayName() + PvpLocalize.GetText("friendInvite2");
				// The previous inviter's photo stays hidden until onImageLoaded delivers the new
				// one.
				invPhoto.guiTexture.enabled = false;
				_player.loadPhotoSmall(this);
			}
		}
		
		private void onPlay(CmdTouchWndBegins _tch)
		{
			trnsfrm.dispatchEvent<EventButPressed>(new EventButPressed(0));
		}
		
		private void onDecline(CmdTouchWndBegins _tch)
		{
			trnsfrm.dispatchEvent<EventButPressed>(new EventButPressed(1));
		}
		
		public void hide()
		{
			// The tween runs from 0 to 1, and onUpdate maps it to a vertical offset of up to h1
			// screen heights. For example, at sh = 768 the banner ends 85/768 ≈ 0.11 higher, and
			// then onComplete detaches it.
			Tweener.addTween(new TweenParams(0f, 1f, 0.4f, Transition.Type.LINEAR, onUpdate, null, onComplete, null));
		}
		
		private void onUpdate(float _val, object _params = null)
		{
			trnsfrm.localPosition = MyVector2.set(0 , _val*h1/UnityEngine.Screen.height);
		}
		
		private void onComplete(object _params = null)
		{
			trnsfrm.hasParent = false;
		}
		
		private void positioning()
		{
			float sw = UnityEngine.Screen.width;
			float sh = UnityEngine.Screen.height;
			float tmpQuestBarRatio = sh/768.0f;
			// h1 is the banner height in pixels, 85 per 768 pixels of screen height. It is also
			// the distance hide slides the banner.
			h1 = 85.0f*tmpQuestBarRatio;
			
			IGuiTransform back = trnsfrm.FindGui("back");
			back.guiTexture.sizes = MyVector2.set(sw, h1, CoordSpace.CS_SCREEN);
			back.localPosition = MyVector2.set(0.5f, 1.0f);
			back.guiTexture.setVRange(1, 1, 0);
			
			butPlay = trnsfrm.FindGui("playBut");
			UsefulFunc.scaleRect(butPlay.guiTexture, tmpQuestBarRatio);
			// The play button sits 100 scaled pixels from the right edge and 45 below the top.
			butPlay.localPosition = MyVector2.set(1.0f - 100.0f*tmpQuestBarRatio/sw, 1.0f-45.0f*tmpQuestBarRatio/sh);
			
			IGuiTransform tfPlay = trnsfrm.FindGui("tfPlay");
			tfPlay.guiText.fontSize = (int)(50.0f*tmpQuestBarRatio);
			tfPlay.guiText.text = PvpLocalize.GetText("Play");
			tfPlay.localPosition = MyVector2.set(1.0f - 100.0f*tmpQuestBarRatio/sw, 1.0f-55.0f*tmpQuestBarRatio/sh);
			
			
			tfText = trnsfrm.FindGui("tfInvite");
			tfText.guiText.fontSize = (int)(50.0f*tmpQuestBarRatio);
			tfText.guiText.text = PvpLocalize.GetText("friendInvite");
			tfText.localPosition = MyVector2.set(200.0f*tmpQuestBarRatio/sw, 1.0f-55.0f*tmpQuestBarRatio/sh);
			
			
			declineBut = trnsfrm.FindGui("declineBut");
			UsefulFunc.scaleRect(declineBut.guiTexture, tmpQuestBarRatio);
			declineBut.localPosition = MyVector2.set(40.0f*tmpQuestBarRatio/sw, 1.0f-45.0f*tmpQuestBarRatio/sh);
			
			

			MyVector2 POSP = new MyVector2(145.0f*tmpQuestBarRatio/sw, 1.0f-45.0f*tmpQuestBarRatio/sh);
			IGuiTransform photoCont = trnsfrm.FindGui("invPhotoCont");
			// The container is 2 pixels larger than the photo at the same centre, which leaves a
			// 1-pixel frame on each side at ratio 1.
			photoCont.guiTexture.sizes = MyVector2.set(68*tmpQuestBarRatio, 68*tmpQuestBarRatio, CoordSpace.CS_SCREEN);
			photoCont.localPosition = POSP;
			
			invPhoto = trnsfrm.FindGui("invPhoto");
			invPhoto.guiTexture.sizes = MyVector2.set(66*tmpQuestBarRatio, 66*tmpQuestBarRatio, CoordSpace.CS_SCREEN);
			invPhoto.localPosition = POSP;
			invPhoto.guiTexture.enabled = false;
		}

		/// <summary>
		/// This is the callback for loadPhotoSmall. It shows the photo only once the texture
		/// arrives.
		/// </summary>
		public void onImageLoaded( Texture2D photo ,IGpPlayer player)
		{
			invPhoto.guiTexture.texture = photo;
			invPhoto.guiTexture.enabled = true;
		}

	}
	

}
