/*
 * Shows the rank-up popup. Once a lobby menu queue calls showMenu3, RankMenuDesc finds the
 * "RankMenu" window, attaches it by setting hasParent, writes the level into its first text and
 * listens for the window's button event. RankMenuWnd lays out its children in viewport coordinates
 * scaled from a 1024×768 reference, and a touch anywhere detaches the window and dispatches
 * EventButPressed with id 0. The descriptor then runs the ok callback and then the completion
 * callback; destroy drops the listener and both callbacks.
 */
using UnityEngine;
using Framework;
using Shared;

namespace GuiView
{
	public class RankMenuDesc: ILobbyMenuDesc
	{
		private IWndTransform trank;
		private int lvl;
		private LobbyMenuCallback funcOk;
		private LobbyMenuCallback funcShowComplete;

		/// <summary>
		/// Stores only the level and the ok callback; trank is looked up later in showMenu3, and
		/// destroy relies on that having run.
		/// </summary>
		public RankMenuDesc(int _lvl, LobbyMenuCallback _funcOk)
		{
			lvl = _lvl;
			funcOk = _funcOk;
		}

		public override void showMenu3(LobbyMenuCallback _callFunc)
		{
			funcShowComplete = _callFunc;
			trank = Window.stage.FindWnd("RankMenu");
			trank.hasParent = true;
			var rankMenu = trank.window as RankMenuWnd;
			rankMenu.setLevel2(lvl);
			trank.addEventListener<EventButPressed>(onEventButPressed);
		}

		/// <summary>
		/// funcOk runs before funcShowComplete, so whatever the ok callback changes is already done
		/// when completion is reported.
		/// </summary>
		void onEventButPressed( EventButPressed _e )
		{
			funcOk();
			funcShowComplete();
		}

		public override void destroy()
		{
			trank.removeEventListener<EventButPressed>(onEventButPressed);
			funcOk = null;
			funcShowComplete = null;
		}
	}

	public class RankMenuWnd: Window
	{
		public RankMenuWnd() : base(		BehaviourScript.get().prefabMenuRank,	// prefab
											0,								// priority
											20								// z
									)
		{
			positioning();
			addTouchZoneEverywhere(true).addTouchListener<CmdTouchWndBegins>(onHit);
		}

		public void setLevel2(int _lvl)
		{
			IGuiTransform tfl1 = trnsfrm.FindGui("tf1");
			tfl1.guiText.text = UnlockedDesc.GetText("rankUpDesc1") + _lvl;
		}

		/// <summary>
		/// Detaching first hides the window before listeners receive the event; id 0 is the only id
		/// this window sends.
		/// </summary>
		private void onHit(CmdTouchWndBegins _cmd)
		{
			trnsfrm.hasParent = false;
			trnsfrm.dispatchEvent(new EventButPressed(0));
		}

		private void positioning()
		{
			MyVector2 v = new MyVector2();

			float vpx = Screen.width;
			float vpy = Screen.height;
			// Uniform scale that fits the 1024×768 reference into the screen: on 2048×768 it is
			// min(2, 1) = 1.
			float vptRatio = Mathf.Min(vpx / 1024, vpy / 768);

			// back
			IGuiTransform back = trnsfrm.FindGui("menu_back");
			var rt = new Rect(-291, -150, 582, 299);
			UsefulFunc.scaleRect2(ref rt, vptRatio);
			Slice7Scale.placeItemBack(back, ref rt, "menu");
			
			float x0 = 0.5f;
			float y0 = 0.5f;
			back.localPosition =  MyVector2.set(x0, y0, CoordSpace.CS_VIEWPORT);

			// tf 1
			IGuiTransform tf1 = trnsfrm.FindGui("tf1");
			tf1.guiText.fontSize = (int) (60 * vptRatio);
			// Offsets are scaled pixels divided by screen height to become viewport fractions: at
			// 768 px high and ratio 1, 60 px adds about 0.078.
			v.Set(x0, (y0 + 60 * vptRatio/vpy));
			tf1.localPosition = v;

			// tf 2
			IGuiTransform tf2 = trnsfrm.FindGui("tf2");
			tf2.guiText.fontSize = (int) (40 * vptRatio);
			tf2.guiText.text = UnlockedDesc.GetText("rankUpDesc2");
			v.Set(x0, (y0 + 20 * vptRatio/vpy));
			tf2.localPosition = v;

			// tf3 gold
			IGuiTransform tf3 = trnsfrm.FindGui("tf3");
			tf3.guiText.fontSize = (int) (80 * vptRatio);
			tf3.guiText.text = "5";
			v.Set(x0 - 28 * vptRatio/vpx, (y0 - 85 * vptRatio/vpy));
			tf3.localPosition = v;

			// gold big
			back = trnsfrm.FindGui("gold_big");
			back.guiTexture.scaleRect(vptRatio);
			v.Set(x0 + 28 * vptRatio/vpx, (y0 - 20 * vptRatio/vpy));
			back.localPosition = v;
			
			// accept 
			IGuiTransform tfaccept = trnsfrm.FindGui("accept_tf");
			tfaccept.guiText.fontSize = (int) (40 * vptRatio);
			tfaccept.guiText.text = UnlockedDesc.GetText("rankUpBut");
			tfaccept.guiText.material.color = new Color(0,0,0);
			v.Set(x0, (y0 - 135 * vptRatio/vpy));
			tfaccept.localPosition = v;

			// share
			back = trnsfrm.FindGui("share_but");
			back.guiTexture.scaleRect(vptRatio);
			v.Set(x0, (y0 - 100 * vptRatio/vpy));
			back.localPosition = v;

			// hide inner wnds in pool option
			trnsfrm.FindGui("gold_ico").guiTexture.enabled = false;
			trnsfrm.FindGui("accept_but").guiTexture.enabled = false;
			trnsfrm.FindGui("share_ico").guiTexture.enabled = false;
			trnsfrm.FindGui("share_tf").guiText.enabled = false;
			trnsfrm.FindGui("share_desc").guiText.enabled = false;
		}
	}
}
