/*
 * Prompts the player to rate the app after set numbers of completed games. RateMenuScript keeps a
 * persisted win count and queues itself on LobbyMenusShow at chosen counts. showMenu3 attaches the
 * dialog. Accepting opens the rating, stores a flag and unhooks every listener. SimpleWnd is a
 * generic two-button dialog that reports the pressed button through EventButPressed and detaches
 * itself; RateMenuWnd fills it with the rating texts.
 */
using Framework;
using Game;
using UnityEngine;
using Shared;
using Bill.Game;

namespace GuiView
{
	public class RateMenuScript: ILobbyMenuDesc
	{
		string key;
		string key2;
		private LobbyMenusShow menusShow;
		IWndTransform rateMenuWnd;
		int numTotalWin;

		public RateMenuScript(LobbyMenusShow _menusShow)
		{
			// The key is suffixed with a config value, so each value of that setting keeps its own
			// flag and count.
			key= "Rate_occur"+Config.getValue<string>("PLAYER_PREFS_TUTORIAL_SHOWNED");
			int num= Store.get().getInt(key);
			// A nonzero flag means the player already rated; returning here leaves menusShow and
			// rateMenuWnd null and registers no listener, so the object stays inert.
			if(num!=0)
				return;

			key2= "Rate_win_count"+Config.getValue<string>("PLAYER_PREFS_TUTORIAL_SHOWNED");
			numTotalWin= Store.get().getInt(key2);

			menusShow= _menusShow;
			rateMenuWnd= Window.stage.FindWnd("RateMenu", -1);
			rateMenuWnd.addEventListener<EventButPressed>(onEventButPressed);

			FW.addCmdListener<CmdGameModeEndNot>(onCmdGameModeEndNot);
		}
		void onCmdGameModeEndNot(CmdGameModeEndNot _cmd)
		{
			if(_cmd.getStatus()==CmdGameModeEndNot.STATUS.COMPLETED)	{
				numTotalWin++;
				Store.get().setInt(key2, numTotalWin);

				// The counts are exact matches, so the prompt is queued on the 5th, 15th and 35th
				// completed game only; the count keeps being stored after that.
				if(numTotalWin==5 || numTotalWin==15 || numTotalWin==35)	{
					if(menusShow!=null)
						menusShow.addMenu2(this, 0);
				}
			}
		}
		// Callback of ILobbyMenuDesc
		public override void showMenu3(LobbyMenuCallback _callFunc)
		{
			if(rateMenuWnd!=null)
				rateMenuWnd.hasParent= true;
		}
		private void onEventButPressed(EventButPressed _e)
		{
			// Button 0 (reject) does nothing here: SimpleWnd has already hidden the window, and
			// the script keeps counting wins for the next threshold.
			if(_e.butId==1)	{
				BelvoNo.getMisc().rateApp();
				Store.get().setInt(key, 1);
				destruct();
			}
		}
		private void destruct()
		{
			// Removing the listeners and nulling the fields stops any further prompt for this
			// object; the stored flag stops it on later runs.
			FW.removeCmdListener<CmdGameModeEndNot>(onCmdGameModeEndNot);
			menusShow= null;
			if(rateMenuWnd!=null)
			{
				rateMenuWnd.removeEventListener<EventButPressed>(onEventButPressed);
				rateMenuWnd= null;
			}
		}
	}

	public class RateMenuWnd: SimpleWnd
	{
		public RateMenuWnd(uint _z): base(_z, UnlockedDesc.GetText("locationRateBut"), UnlockedDesc.GetText("rateLaterBut"),
			UnlockedDesc.GetText("rateTitle"), UnlockedDesc.GetText("rateDesc"))
		{
		}
	}

	public class SimpleWnd: Window
	{
		public SimpleWnd(uint _z, string _acceptStr, string _rejectStr, string _titleTf, string _descTf): base(BehaviourScript.get().prefabMenuLeaveSale, 0, _z)
		{
			ITouchZone but3= addTouchZoneGuiTexture(trnsfrm.FindGui("but_accept").guiTexture);
			but3.addTouchListener<CmdTouchWndBegins>(onBtnShop);
			ITouchZone but4= addTouchZoneGuiTexture(trnsfrm.FindGui("but_reject").guiTexture);
			but4.addTouchListener<CmdTouchWndBegins>(onBtnCancel);
			// The dialog is centred in the viewport.
			trnsfrm.localPosition= MyVector2.set(0.5f, 0.5f, CoordSpace.CS_VIEWPORT);

			positioning(_acceptStr, _rejectStr, _titleTf, _descTf);
		}
		public void setDescText(string _str)
		{
			IGuiTransform gui= trnsfrm.FindGui("tfText");
			gui.guiText.text= _str;
		}

		void onBtnShop(CmdTouchWndBegins _cmd)
		{
			trnsfrm.dispatchEvent<EventButPressed>(new EventButPressed(1));
			trnsfrm.hasParent= false;
		}
		void onBtnCancel(CmdTouchWndBegins _cmd)
		{
			trnsfrm.dispatchEvent<EventButPressed>(new EventButPressed(0));
			trnsfrm.hasParent= false;
		}
		private void positioning(string _acceptStr, string _rejectStr, string _titleTf, string _descTf)
		{
			MyVector2 mv2= new MyVector2();
			float width= Screen.width;
			float height= Screen.height;
			// Scales the 1024x768 design layout to fit the screen; 1280x720 gives min(1.25,
			// 0.9375) = 0.9375.
			float ratio= Mathf.Min(width/1024, height/768);
			// ar and at turn a design-pixel offset, already scaled by ratio, into a viewport
			// fraction of the width and height.
			float ar= ratio/width;
			float at= ratio/height;
			float w0= 315, h0= 170;
			// The back plate is a 630x340 design-pixel rect centred on the window origin.
			Rect rect= new Rect(-w0, -h0, 2*w0, 2*h0);
			UsefulFunc.scaleRect2(ref rect, ratio);
			Slice7Scale.placeItemBack(trnsfrm.FindGui("menu_back"), ref rect, "menu");

			float hoff= 172.5f;
			IGuiTransform gui2= trnsfrm.FindGui("but_accept");
			UsefulFunc.scaleRect(gui2.guiTexture, ratio);
			// Accept sits 150 design px right of centre and reject 150 px left; each label is
			// placed 8 px below its button.
			mv2.Set(150f*ar, (-hoff+52)*at);
			gui2.localPosition= mv2;
			gui2= trnsfrm.FindGui("tfAccept");
			gui2.guiText.fontSize= (int)(40*ratio);
			mv2.Set(150f*ar, (-hoff+44)*at);
			gui2.localPosition= mv2;
			gui2.guiText.text= _acceptStr;
			gui2.guiText.material.color= new Color(0,0,0);

			gui2= trnsfrm.FindGui("but_reject");
			UsefulFunc.scaleRect(gui2.guiTexture, ratio);
			mv2.Set(-150f*ar, (-hoff+52)*at);
			gui2.localPosition= mv2;
			gui2= trnsfrm.FindGui("tfReject");
			gui2.guiText.fontSize= (int)(40*ratio);
			mv2.Set(-150f*ar, (-hoff+44)*at);
			gui2.localPosition= mv2;
			gui2.guiText.text= _rejectStr;

			gui2= trnsfrm.FindGui("tfTitle");
			mv2.Set(0, (hoff-32)*at);
			gui2.localPosition= mv2;
			gui2.guiText.fontSize= (int)(ratio*60);
			gui2.guiText.text= _titleTf;

			gui2= trnsfrm.FindGui("tfText");
			mv2.Set(0, (hoff-120)*at);
			gui2.localPosition= mv2;
			gui2.guiText.fontSize= (int)(ratio*38);
			gui2.guiText.material.color= new Color(0.9f, 0.9f, 0.9f);
			gui2.guiText.text= _descTf;
		}
	}
}
