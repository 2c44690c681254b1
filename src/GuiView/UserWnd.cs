/*
 * Shows the viewer's photo, flag and a sign-in tip. Until a viewer id arrives, touching the photo
 * placeholder opens the social sign-in selector. When CmdQidLoaded arrives for the "viewer" alias,
 * the photo is requested and the tip hidden, and the load callback reveals the photo, flag and
 * flag button. The flag texture follows CmdFlagChanged for the viewer, and touching the flag opens
 * ChangeFlagWnd, whose button 1 opens the flag selector. SignInTip keeps at most one tip through
 * show and hide.
 */
using UnityEngine;
using Framework;
using Shared;
using com.renvoto.baselib;
using com.renvoto.baselib.datacenter;
using com.renvoto.social;
using Game;
using GuiView;

namespace GuiView
{
	public class UserWnd: Window, IDataLoaded<ISocialPhoto>
	{
		private float ratio;
		private IGuiTransform tUserPhoto;

		private IWndTransform changeFlagWnd;
		private IGuiTransform flagTr;
		private IGuiTransform flagButTr;

		private bool bHasPhoto;

		public UserWnd(uint _z): base(0, _z)
		{
			ratio = WndSizes.getGameRatio();

			positioning();

			SignInTip.show(trnsfrm);

			FW.addCmdListener<CmdQidLoaded>(onCmdQidLoaded);
			// bHasPhoto is set when the photo is requested, so touches stop opening the selector
			// before the photo has loaded.
			addTouchZoneGuiTexture(trnsfrm.FindGui("photoBack").guiTexture).addTouchListener<CmdTouchWndBegins>((_c)=>{
				if(!bHasPhoto) Window.stage.FindWnd("SocialSelect").hasParent = true;
			});

			// init flag texture
			string flagId = FlagsPlus.get().getViewerFlag();
			Texture2D flagTx = FlagsPlus.get().getFlag(flagId);
			flagTr.guiTexture.texture = flagTx;

			// if flag changed update the flag in user wnd
			FW.addCmdListener<CmdFlagChanged>((_cmd)=>{
				if( _cmd.getFlagIsVwr()) flagTr.guiTexture.texture = FlagsPlus.get().getFlag( _cmd.getFlagId() );
			});

			// display flags selector if click on flag or flag button
			ITouchZone tzFlag = addTouchZoneGuiTexture(flagTr.guiTexture, -20 * ratio, -10 * ratio, 145 * ratio, 80 * ratio);
			tzFlag.addTouchListener<CmdTouchWndBegins>( (_c)=> {
				changeFlagWnd.hasParent = true;
			} );

			// flag change listener
			changeFlagWnd = StartScreen.get().trnsfrm.FindWnd("ChangeFlagWnd");
			changeFlagWnd.addEventListener<EventButPressed>((EventButPressed _ev)=>{
				if(_ev.butId == 1) FlagsPlus.get().displayFlagsSelectorMenu();
			});
		}

		void onCmdQidLoaded( CmdQidLoaded _cmd )
		{
			if(_cmd.getAlias() != "viewer") return;

			// Both the alias check and the ignore flag must pass before a photo is requested and
			// the tip hidden.
			if(_cmd.isIgnoreInStartScreen()) return;

			BelvoNo.getMisc().debugLog("UserWnd::onCmdQidLoaded");

			ISocialServiceInstance.get().loadPhoto( _cmd.getQid(), "viewer", this);
			bHasPhoto = true;
			SignInTip.hide();
		}

		public void onDataLoaded(string dataId, string dataAlias, ISocialPhoto photo)
		{
			BelvoNo.getMisc().debugLog("UserWnd::onDataLoaded");

			tUserPhoto.guiTexture.enabled = true;
			tUserPhoto.guiTexture.texture = photo.getTexture();

			flagTr.guiTexture.enabled = true;
			flagButTr.guiTexture.enabled = true;
		}

		private void positioning()
		{
			float x = 185 * ratio;
			// Screen-pixel coordinates: the photo sits 185 scaled px from the left and 120 scaled
			// px below the top bar.
			float y = Screen.height - WndSizes.getGameTopBarHeight() - 120 * ratio;

			// photo back, image to show when user is undefined
			IGuiTransform back = trnsfrm.FindGui("photoBack");
			back.guiTexture.sizes = MyVector2.set(200 * ratio, 200 * ratio, CoordSpace.CS_SCREEN);
			back.localPosition = MyVector2.set(x, y, CoordSpace.CS_SCREEN);

			// photo background, when user is loaded
			tUserPhoto = trnsfrm.FindGui("photoCont");
			tUserPhoto.guiTexture.sizes = MyVector2.set(165 * ratio, 165 * ratio, CoordSpace.CS_SCREEN);
			tUserPhoto.localPosition = MyVector2.set(x, y, CoordSpace.CS_SCREEN);

			// hide while user data is loading
			tUserPhoto.guiTexture.enabled = false;

			// flag
			flagTr = trnsfrm.FindGui("flag");
			flagTr.guiTexture.scaleRect(ratio*1.3f);
			flagTr.localPosition = MyVector2.set(x + 67*ratio, y - 152*ratio, CoordSpace.CS_SCREEN);
			
			flagButTr = trnsfrm.FindGui("flag_but");
			flagButTr.guiTexture.scaleRect(ratio);
			flagButTr.localPosition = MyVector2.set(x + 85*ratio, y - 147*ratio, CoordSpace.CS_SCREEN);
			
			// Flag and button stay hidden until onDataLoaded shows them along with the photo.
			flagTr.guiTexture.enabled = false;
			flagButTr.guiTexture.enabled = false;
		}

	}

	public class SignInTip : GuiTransform
	{
		protected static SignInTip inst;

		private SignInTip(IGuiTransform _parent, string _name):base(

			TutorialScript.get().prefabBankTip,	// prefab
			null, 								// parent
			_name)								// name
		{
			// Scale that fits 1024×768 into the screen; multiplying by 180 and 425 and dividing by
			// the screen size turns those reference pixels into viewport coordinates.
			float vptScale = Mathf.Min(Screen.width /1024f, Screen.height / 768f );

			float posX =  vptScale / Screen.width;
			float posY =  vptScale / Screen.height;
			float x = 180 * posX;
			float y = 425 * posY;

			SimpleTip.placeTutorial(this, x, y, vptScale, SaleLocalize.GetText("SignInTip"), TipType.TIP_TOP, TipType.TIP_LEFT, false);
			GuiTransformService.setParent(this, _parent);
		}

		public static void show(IWndTransform _wnd)
		{
			// Repeated show calls keep the existing tip; hide destroys it so the next show builds
			// a new one.
			inst = inst ?? new SignInTip(_wnd, "SignInTip");
		}

		public static void hide()
		{
			if(inst != null) inst.destroy();
			inst = null;
		}
	}

}
