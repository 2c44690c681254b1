/*
 * Displays the waiting-for-opponent panel: a title, a status text, viewer and opponent photo slots
 * with names, up to two buttons and a spinning loader. setState picks one of three layouts and
 * cancels any pending delayed call first, so a delayed switch from an earlier state cannot fire
 * later. Button presses hide the window and re-dispatch EventButPressed with id 1 or 0 for
 * WaitOpponentScript to handle. Profile and photo data arrive asynchronously through the two
 * IDataLoaded callbacks, matched by the alias used in the request. positioning must run before
 * setState or the load calls, since it assigns the text, photo and loader references they use.
 */
using UnityEngine;

namespace GuiView
{
public class WaitOpponentWnd : Framework.Window, com.renvoto.baselib.datacenter.IDataLoaded<com.renvoto.social.ISocialPhoto>, com.renvoto.baselib.datacenter.IDataLoaded<com.renvoto.social.ISocialProfile>
{
	/// <summary>
	/// ratio, rx and ry are set in positioning and reused by the button and photo layout methods; h
	/// is half the menu height in design pixels.
	/// </summary>
	private float ratio;
	private float rx;
	private float ry;
	private float h;
	private float angleDeg;
	/// <summary>
	/// Holds the pending showOneBut call from the first-info state so that setState can cancel it.
	/// </summary>
	private  Shared.DelayedCall delayedCall;
	
	private  Framework.IGuiTransform tUserPhoto, tOppPhoto, tUserName, tOppName;
	private  Framework.IGuiTransform tfButAccept;
	private  Framework.IGuiTransform tfButReject;
	private  Framework.IGuiTransform tfAcceptText;
	private  Framework.IGuiTransform tfRejectText;
	private  Framework.IGuiTransform tfLoad;
	
	private  bool is1P1;
	
	public WaitOpponentWnd (uint _z) : base ((UnityEngine.Object)BehaviourScript.get().prefabMenuWaitOpponent, 0,_z)
	{
		// The buttons are looked up before positioning because positioning scales them and hides
		// them.
		tfButAccept = trnsfrm.FindGui("butAccept");
		tfButReject = trnsfrm.FindGui("butReject");
		
		addTouchZoneGuiTexture(tfButAccept.guiTexture, null, false, false).addTouchListener<Framework.CmdTouchWndBegins>(onBtn1);
		addTouchZoneGuiTexture(tfButReject.guiTexture, null, false, false).addTouchListener<Framework.CmdTouchWndBegins>(onBtn2);
		
		trnsfrm.localPosition = Framework.MyVector2.set (0.5f, 0.5f, Framework.CoordSpace.CS_VIEWPORT);
		positioning (PvpLocalize.GetText("waitOppOk"), SaleLocalize.GetText("ButLeave"));
	}
	
	public void setState (WaitOpponentWndState _state, int _socket)
	{
		if (delayedCall != null) {
			delayedCall.destroy ();
			delayedCall = null;
		}
        
		// A socket id of 5 switches every text to the partner variant and the "VS" label to "+".
		is1P1 = _socket == 5;
        
		if (_state == WaitOpponentWndState.SHOW_FIRST_INFO) // старт
		{
			showZeroBut ();
			trnsfrm.FindGui("tfText").guiText.text = is1P1 ? PvpLocalize.GetText("waitPartnerSearch") : PvpLocalize.GetText("waitOppSearch");
			trnsfrm.FindGui("tfVs").guiText.text = is1P1 ? "+" : "VS";
			trnsfrm.FindGui("tfTitle").guiText.text = is1P1	? PvpLocalize.GetText("waitPartnerTitle") : PvpLocalize.GetText("waitOppTitle");
			
            // After 3 seconds without another setState, showOneBut reveals the single accept
            // button and replaces the status text.
            delayedCall = new Shared.DelayedCall(showOneBut, 3.0f);
			showLoader(true);
			// Clears any name left from an earlier opponent when a new search starts.
			tOppName.guiText.text = string.Empty;
		} 
		else if (_state == WaitOpponentWndState.SHOW_LEAVE_ROOM) // показать 2 кнопки для комнаты
		{
			showTwoBut ();
			showLoader(true);
		} 
		else if (_state == WaitOpponentWndState.SHOW_PREPARE)
		{
			showZeroBut ();
			trnsfrm.FindGui("tfText").guiText.text = is1P1 ? PvpLocalize.GetText("waitPartnerPrepare") : PvpLocalize.GetText("waitOppPrepare");
			showLoader (false);
		}
	}
	
	void onBtn1 (Framework.CmdTouchWndBegins _e)
	{
		// Stopping the loader also removes its per-frame update listener before the window is
		// detached.
		showLoader (false);
		trnsfrm.hasParent = false;
		trnsfrm.dispatchEvent (new EventButPressed (1));
	}
	
	void onBtn2 (Framework.CmdTouchWndBegins _e)
	{
		showLoader (false);
		trnsfrm.hasParent = false;
		trnsfrm.dispatchEvent (new EventButPressed (0));
	}
	
	/// <summary>
	/// Hides the viewer photo and clears the name until the "viewer" callbacks fill them in again.
	/// </summary>
	public void loadVwrInfo (string _qid)
	{
		tUserPhoto.guiTexture.enabled = false;
		tUserName.guiText.text = string.Empty;
		com.renvoto.social.ISocialServiceInstance.get().loadProfile (_qid, "viewer", this);
		com.renvoto.social.ISocialServiceInstance.get().loadPhoto (_qid, "viewer", this);
	}
	
	/// <summary>
	/// Only the opponent's profile is requested, so the opponent photo slot stays hidden.
	/// </summary>
	public void loadOppInfo (string _qid)
	{
		tOppName.guiText.text = string.Empty;
		com.renvoto.social.ISocialServiceInstance.get().loadProfile (_qid, "opponent", this);
	}
	
	public void onDataLoaded (string dataId, string dataAlias, com.renvoto.social.ISocialProfile data)
	{
		if (dataAlias == "viewer")
		{
			tUserName.guiText.text = data.getFullname();
		}
		else if (dataAlias == "opponent")
		{
			tOppName.guiText.text = data.getFullname();
		}
	}
	
	/// <summary>
	/// Photos are applied only for the viewer alias, and the texture is shown once it has arrived.
	/// </summary>
	public void onDataLoaded (string dataId, string dataAlias, com.renvoto.social.ISocialPhoto data)
	{
		if (dataAlias == "viewer")
		{
			tUserPhoto.guiTexture.texture = data.getTexture();
			tUserPhoto.guiTexture.enabled = true;
		}
	}
	
	private void positioning (string _acceptStr, string _rejectStr)
	{
		// Uses the smaller of the width and height factors so the 1024x768 design fits; for
		// example, at 1280x720 ratio is min(1.25, 0.9375) = 0.9375.
		ratio = Mathf.Min (WndSizes.sw/1024.0f, WndSizes.sh/768.0f);
		rx = ratio / WndSizes.sw;
		ry = ratio / WndSizes.sh;
		
		// menu
		h = 270;
		float w = 380;
		
		// The menu background is 760x540 design pixels, centred on the window origin.
		Rect r = new Rect ( -w, -h, w*2, h*2);
		Shared.UsefulFunc.scaleRect2 (ref r, ratio);
		Slice7Scale.placeItemBack (trnsfrm.FindGui("menu_back"), ref r, "menu");
		
		Framework.IGuiTransform t;
		
		// buttons
		Shared.UsefulFunc.scaleRect (tfButAccept.guiTexture, ratio);
		tfButAccept.guiTexture.enabled = false;
		
		Shared.UsefulFunc.scaleRect (tfButReject.guiTexture, ratio);
		tfButReject.guiTexture.enabled = false;
		
		tfAcceptText = trnsfrm.FindGui("tfAccept");
		tfAcceptText.guiText.fontSize = (int)(40*ratio);
		tfAcceptText.guiText.text = _acceptStr;
		tfAcceptText.guiText.material.color = new Color(0,0,0);
		
		tfRejectText = trnsfrm.FindGui("tfReject");
		tfRejectText.guiText.fontSize = (int)(40*ratio);
		tfRejectText.guiText.text = _rejectStr;
		
		t = trnsfrm.FindGui("tfTitle");
		// The title sits 238 design pixels above centre (h-32) and the status text 170 below it
		// (-h+100).
		t.localPosition = Framework.MyVector2.set (0, (h-32)*ry);
		t.guiText.fontSize = (int)(ratio*60);
		
		t = trnsfrm.FindGui("tfText");
		t.localPosition = Framework.MyVector2.set (0, (-h + 100)*ry);
		t.guiText.fontSize = (int)(ratio*38);
		t.guiText.material.color = new Color(0.9f,0.9f,0.9f); 
		
		t = trnsfrm.FindGui("tfVs");
		t.localPosition = Framework.MyVector2.set (0, 35*ry);
		t.guiText.fontSize = (int)(ratio*58);
		t.guiText.text = "VS";
		
		// съёмки
		tUserPhoto = trnsfrm.FindGui("photo_vwr");
		tOppPhoto = trnsfrm.FindGui("photo_opp");
		tUserName = trnsfrm.FindGui("tfVwrName");
		tOppName = trnsfrm.FindGui("tfOppName");
		
		// The viewer and opponent photo slots are placed symmetrically, 165 design pixels either
		// side of centre and 70 above it.
		posPhotoCont (-165*rx, 70*ry, trnsfrm.FindGui("photo_cont_vwr"), tUserPhoto, tUserName);
		posPhotoCont (165*rx, 70*ry, trnsfrm.FindGui("photo_cont_opp"), tOppPhoto, tOppName);
		
		// лоадер
		tfLoad = trnsfrm.FindGui("load");
		Shared.UsefulFunc.scaleRect (tfLoad.guiTexture, ratio);
	}
	
	private void posPhotoCont (float cx, float cy, Framework.IGuiTransform _tr, Framework.IGuiTransform _trPhoto, Framework.IGuiTransform _trName)
	{
		// The frame is drawn 1.35 times larger; the photo is a 118-pixel square at the same scale,
		// offset 4 left and 3 up inside the frame, and hidden until a texture loads; the name sits
		// 86 pixels below the frame centre.
		Shared.UsefulFunc.scaleRect (_tr.guiTexture, ratio * 1.35f);
		_tr.localPosition = Framework.MyVector2.set (cx, cy);
		_trPhoto.guiTexture.sizes = Framework.MyVector2.set (118*ratio * 1.35f, 118*ratio * 1.35f, Framework.CoordSpace.CS_SCREEN);
		_trPhoto.localPosition = Framework.MyVector2.set (cx-4*rx, cy+3*ry);
		_trPhoto.guiTexture.enabled = false;
		_trName.guiText.fontSize = (int)(28*ratio);
		_trName.guiText.material.color = new Color(0.84f,0.84f,0.84f);
		_trName.localPosition = Framework.MyVector2.set (cx, cy - 86*ry);
	}
	
	private  void showZeroBut ()
	{
		tfButAccept.guiTexture.enabled = false;
		tfAcceptText.guiText.enabled = false;
		
		tfButReject.guiTexture.enabled = false;
		tfRejectText.guiText.enabled = false;
	}
	
	private  void showOneBut ()
	{
		// A single accept button is centred 218 design pixels below centre (-h+52), with its label
		// 8 pixels lower.
		tfButAccept.localPosition = Framework.MyVector2.set (0*rx, (-h + 52)*ry);
		tfButAccept.guiTexture.enabled = true;
		
		tfAcceptText.localPosition = Framework.MyVector2.set (0*rx, (-h + 44)*ry);
		tfAcceptText.guiText.enabled = true;
		
		tfButReject.guiTexture.enabled = false;
		tfRejectText.guiText.enabled = false;
		
		trnsfrm.FindGui("tfText").guiText.text = is1P1 ? PvpLocalize.GetText("waitPartnerDesc") : PvpLocalize.GetText("waitOppDesc");
	}
	
	private  void showTwoBut ()
	{
		// The two buttons sit 150 design pixels either side of centre: accept on the right and
		// reject on the left.
		tfButAccept.localPosition = Framework.MyVector2.set (150*rx, (-h + 52)*ry);
		tfButReject.localPosition = Framework.MyVector2.set (-150*rx, (-h + 52)*ry);
		
		tfAcceptText.localPosition = Framework.MyVector2.set (150*rx, (-h + 44)*ry);
		tfRejectText.localPosition = Framework.MyVector2.set (-150*rx, (-h + 44)*ry);
		
		tfButAccept.guiTexture.enabled = true;
		tfButReject.guiTexture.enabled = true;
		
		tfAcceptText.guiText.enabled = true;
		tfRejectText.guiText.enabled = true;
	}
	
	private void rotateLoad (Framework.CmdNUnityUpdate _cmd)
	{
		// Runs every frame while the loader is shown, lowering the angle by 180 degrees per second
		// so the rate does not depend on frame rate.
		angleDeg -= 180.0f * Time.deltaTime;
		tfLoad.angleDeg = angleDeg;
	}
	
	private void showLoader (bool _b)
	{
		// Showing the loader subscribes rotateLoad to the Unity update command, and hiding it
		// unsubscribes, so the loader only spins while it is visible.
		if (_b)
		{
			tfLoad.guiTexture.enabled = true;
			Framework.FW.addCmdListener<Framework.CmdNUnityUpdate>(rotateLoad);
		}
		else
		{
			tfLoad.guiTexture.enabled = false;
			Framework.FW.removeCmdListener<Framework.CmdNUnityUpdate>(rotateLoad);
		}
	}
}
}
