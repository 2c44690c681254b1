/*
 * Builds the top bar. TopBarView is a window that creates its children by id in createChild and
 * hides or shows itself by toggling hasParent on game-state, shop and game-mode commands.
 * TopBarCash shows animated cash and gold counters and holds back cash changes caused by mode
 * completion until a display-cash command arrives. BackWnd stretches the bar background across the
 * screen. TopBarEnergy places ten normal and four low energy cells, shows them for a progress
 * value and flashes a blue or red glow through a chain of tweens.
 */
using UnityEngine;
using Framework;
using Shared;
using Framework.Tweener;
using System.Collections.Generic;
using Bill.Game;
using GuiView;

namespace GuiView
{
	public class TopBarView : Window
	{
		private static TopBarView singleton;

		public TopBarView(uint _z):base(0, _z)
		{
			// keep the instance for global "get()" access
			singleton = singleton ?? this;

			FW.addCmdListener<CmdQGameStateSet>((_c)=>{
				// The bar is detached on the game screen and attached for every other state.
				trnsfrm.hasParent = (GameState.GAME_SCR != _c.getState());
			});

			FW.addCmdListener<CmdShopOfPropsOpen>((_c)=>{
				trnsfrm.hasParent = true;
			});

			FW.addCmdListener<CmdShopOfPropsClose>((_c)=>{
				// Closing the shop hides the bar again only if the cached game state is the game
				// screen, matching what the state listener sets.
				if(CmdSingleton<CmdQGameStateSet>.get().getState() == GameState.GAME_SCR)
					trnsfrm.hasParent = false;
			});

			FW.addCmdListener<CmdGameModeStartReq>(onCmdGameModeStartReq);
			FW.addCmdListener<CmdGameModeEndNot>(onCmdGameModeEndNot);
		}

		public static IWndTransform get()
		{
			// singleton is null until a TopBarView has been constructed, so calling this earlier
			// fails.
			return singleton.trnsfrm;
		}

		public override IWindow createChild(string _childId, int _i)
		{
			switch(_childId)
			{
				// Rank and cash children get z 10 and the background z 0; unknown ids return null.
				case "RankWnd":
					return new TopBarRank(10);

				case "CashWnd":

					return new TopBarCash(10);

				case "BackWnd":

					return new BackWnd(0);

				default:
					return null;
			}
		}

		void onCmdGameModeEndNot( CmdGameModeEndNot _cmd )
		{
			trnsfrm.hasParent = true;
		}

		void onCmdGameModeStartReq( CmdGameModeStartReq _cmd )
		{
			trnsfrm.hasParent = false;
		}

		public static float getHeightInVwprt()
		{
			// Bar height as a share of the screen: a 114 px bar on a 768 px screen gives about
			// 0.148.
			return (float) getHeightPxl() / Screen.height;
		}

		public static int getHeightPxl()
		{
			return Mathf.FloorToInt(WndSizes.getGameTopBarHeight());
		}
	}

	public class BackWnd: Window
	{
		public BackWnd(uint _z):base(0, _z)
		{
			positioning();
			addTouchZoneGuiTexture(trnsfrm.FindGui("top_bar_cell").guiTexture);
		}

		private void positioning()
		{
			IGuiTransform back = trnsfrm.FindGui("top_bar_cell");

			float vpx = Screen.width;
			float vpy = Screen.height;
			// Scales by screen height only: at 1536 px high the ratio is 2 and the strip is 228 px
			// tall, always as wide as the screen.
			float ratio = vpy/768;
			float wBack = 114 * ratio;
			back.guiTexture.sizes = MyVector2.set(vpx, wBack, CoordSpace.CS_SCREEN);
			// Centred horizontally and placed 32 scaled px past viewport y 1.
			back.localPosition =  MyVector2.set(0.5f, 1 + 32 * ratio/vpy);
			back.guiTexture.setVRange(1, 0.5f, 0);
		}
	}

	public class TopBarCash : Window
	{
		private IGuiText tfCash;
		private IGuiText tfGold;
		private NumericTextAnim2 cashAnim;
		private NumericTextAnim2 goldAnim;
		private float ratio;
		/// <summary>
		/// Zero means nothing is pending, so onCmdDisplayCash skips when the stored value is 0.
		/// </summary>
		private long postponedCashVal = 0;

		public TopBarCash(uint _z):base(0, _z)
		{
			ratio = WndSizes.getGameTopBarRatio();

			positioning();

			cashAnim = new NumericTextAnim2(trnsfrm.FindGui("cashTf").guiText, trnsfrm.FindGui("cash"), ratio);
			goldAnim = new NumericTextAnim2(trnsfrm.FindGui("goldTf").guiText, trnsfrm.FindGui("gold"), ratio);
			FW.addCmdListener<CmdCurrencyCash>(onCash);
			FW.addCmdListener<CmdCurrencyGold>(onGold);

			FW.dispatchCmd( Test.CmdTestText.init("TopBarCash::TopBarCash " + (CmdSingleton<CmdCurrencyCash>.get() != null).ToString()));
			// Currency commands sent before this window existed are replayed from their cached
			// singletons so the counters start with current values.
			if(CmdSingleton<CmdCurrencyCash>.get() != null) onCash(CmdSingleton<CmdCurrencyCash>.get());
			if(CmdSingleton<CmdCurrencyGold>.get() != null) onGold(CmdSingleton<CmdCurrencyGold>.get());

			FW.addCmdListener<CmdDisplayCash>(onCmdDisplayCash);

			addTouchZoneGuiTexture(trnsfrm.FindGui("add_cash_but").guiTexture).addTouchListener<CmdTouchWndBegins>(
				(_c)=>{ FW.dispatchCmd( CmdBankOpen.init()); }
				);

		}

		private void positioning()
		{
            float vpx = Screen.width;
            float vpy = Screen.height;

			// positining cash/gold
			tfGold = trnsfrm.FindGui("goldTf").guiText;
			tfGold.fontSize = (int) (40 * ratio);
			// Vertical centre of the bar in viewport units; items are then placed at scaled pixel
			// offsets from the right edge.
			float y = 1 - WndSizes.getGameTopBarHeight() / 2 / vpy;
			tfGold.trnsfrm.localPosition = MyVector2.set(1 - 125 * ratio / vpx, y + 0 * ratio / vpy);

			tfCash = trnsfrm.FindGui("cashTf").guiText;
			tfCash.fontSize = (int) (40 * ratio);
			tfCash.trnsfrm.localPosition = MyVector2.set(1 - 265 * ratio / vpx, y + 0 * ratio / vpy);

			// add cash button position
			IGuiTransform myObj = trnsfrm.FindGui("add_cash_but");
			float wo = 59, ho = 70;
			myObj.guiTexture.sizes = MyVector2.set(wo * ratio, ho * ratio, CoordSpace.CS_SCREEN);
			myObj.localPosition = MyVector2.set(1 - 60 * ratio / vpx, y + 8  * ratio / vpy);

			// cash icon scale and position
			IGuiTransform myObj2 = trnsfrm.FindGui("cash");
			myObj2.guiTexture.scaleRect(ratio);
			myObj2.localPosition = MyVector2.set(1 - 290 * ratio / vpx, y + 8 * ratio / vpy);

			// gold icon bucks scale and position
			myObj2 = trnsfrm.FindGui("gold");
			myObj2.guiTexture.scaleRect(ratio);
			myObj2.localPosition = MyVector2.set(1 - 150 * ratio / vpx, y + 8 * ratio / vpy);
		}

		private void onCash( CmdCurrencyCash _cmd )
		{
			FW.dispatchCmd( Test.CmdTestText.init("TopBarCash::onCash"));
			// A cash change from finishing a mode is stored, not shown; any later ordinary change
			// clears it and is shown at once.
			if(_cmd.getIsCashChangedBecauseOfModeCompletion())
			{
				postponedCashVal = _cmd.getValue();
				return;
			}

			postponedCashVal = 0;
			setCashVal(_cmd.getValue(), 1);
		}

		void onCmdDisplayCash( CmdDisplayCash _cmd )
		{
			// Shows the stored value with animation time 1 and clears it, so repeated display
			// commands do nothing until another value is stored.
			if(postponedCashVal == 0) return;
			setCashVal(postponedCashVal, 1);
			postponedCashVal = 0;
		}

		private void onGold( CmdCurrencyGold _cmd )
		{
			setGoldVal(_cmd.getValue(), 1);
		}

		private void setCashVal(long _val, float t)
		{
			cashAnim.setVal( _val, t );
		}

		private void setGoldVal(long _val, float t)
		{
			goldAnim.setVal( _val, t );
		}
	}

	public class TopBarEnergy
	{
		/// <summary>
		/// prg counts down from 10; the number of lit cells is prg + 1.
		/// </summary>
		private int prg = 10;
		/// <summary>
		/// -1 marks that nothing has been shown yet, so the first changeProgress skips the glow and
		/// decrease animations.
		/// </summary>
		private int prevPrgVal = -1;
		private Transform mainEng;
		Transform glow;
		private Transform glowBlue;
		private Transform glowRed;
		private List<TweenParams> anims = new List<TweenParams>();
		private Color color = new Color(0.5f,0.5f,0.5f);

		public TopBarEnergy()
		{
			FW.addCmdListener<CmdEnergy>(onCmdEnergy);
			positioning();
			changeProgress(10);
		}

		private void positioning()
		{
			float uh = 2;
			mainEng = GameObject.Find("Energy").transform;
			float vpx = Screen.width;
			float vpy = Screen.height;

			Vector3 v = new Vector3();
			for(int i=1; i<=10; i++)
			{
				// Cell i sits (i·9 − 319) px from the screen centre, 9 px after the previous one,
				// with z rising as 1.2 + 0.1·i.
				v.Set(0.5f + (i*9 - 319)/vpx, uh - 61/vpy, 1.2f + 0.1f * i);
				mainEng.Find("energy_full" + i.ToString()).localPosition = v;
			}

			for(int i=1; i<=4; i++)
			{
				v.Set(0.5f + (i*9 - 319)/vpx, uh - 61/vpy, 1.2f + 0.1f * i);
				mainEng.Find("energy_full_low" + i.ToString()).localPosition = v;
			}

			glowBlue = mainEng.Find("bar_blue_glow");
			v.Set(0.5f - 332/vpx, uh - 61/vpy, 2);
			glowBlue.localPosition = v;
			glowBlue.guiTexture.enabled = false;

			glowRed = mainEng.Find("bar_red_glow");
			v.Set(0.5f - 332/vpx, uh - 61/vpy, 2);
			glowRed.localPosition = v;
			glowRed.guiTexture.enabled = false;

			Transform bgBar = mainEng.Find("energy_rect_back");
			v.Set(0.5f - 324/vpx, uh - 78/vpy, 1.1f);
			bgBar.localPosition = v;
		}

		private void onTouch( CmdNTouch _cmd )
		{
			prg -- ;
			changeProgress(prg);
		}

		private void onCmdEnergy(CmdEnergy _cmd)
		{
		}

		private void changeProgress(int _prg)
		{
			// show red/blue glow animation
			if(prevPrgVal != -1)
			{
				if(glow != null) glow.guiTexture.enabled = false;
				// Progress above 3 flashes blue, otherwise red; the previous glow is hidden first
				// in case its sequence is still running.
				glow = _prg > 3 ? glowBlue : glowRed;
				glow.guiTexture.enabled = true;
				glowAnim();
				// Uses the same count as setCellsProgress: for progress 5, cell energy_full6 is
				// animated.
				animDecrease(_prg + 1);
			}

			// set cell value immediatly
			setCellsProgress(_prg + 1);
			prevPrgVal = _prg;
		}

		private void setCellsProgress(int n)
		{
			for(int i=1; i<=10; i++)
				mainEng.Find("energy_full" + i.ToString()).guiTexture.enabled = ((i <= n) && n > 4);
			for(int i=1; i<=4; i++)
				mainEng.Find("energy_full_low" + i.ToString()).guiTexture.enabled = ((i <= n) && ! (n > 4));
		}

		private void glowAnim()
		{
			// Four quarter-second tweens fade alpha up to 0.5 and back twice; only the first
			// starts here, and each completion starts the next.
			anims.Clear();
			anims.Add( new TweenParams(0, 0.5f, 0.25f, Transition.Type.LINEAR, onGlowUpdate, null, onGlowComplete, null) );
			anims.Add( new TweenParams(0.5f, 0, 0.25f, Transition.Type.LINEAR, onGlowUpdate, null, onGlowComplete, null) );
			anims.Add( new TweenParams(0, 0.5f, 0.25f, Transition.Type.LINEAR, onGlowUpdate, null, onGlowComplete, null) );
			anims.Add( new TweenParams(0.5f, 0, 0.25f, Transition.Type.LINEAR, onGlowUpdate, null, onGlowComplete, null) );
			Tweener.addTween(anims[0]);
			anims.RemoveAt(0);
		}

		private void onGlowUpdate(float _val, object _notused = null)
		{
			color.a = _val;
			glow.guiTexture.color = color;
		}

		private void onGlowComplete(object _notused = null)
		{
			if(anims.Count != 0)
			{
				Tweener.addTween(anims[0]);
				anims.RemoveAt(0);
			}
			else
			{
				// Once the last tween completes, the glow is hidden.
				glow.guiTexture.enabled = false;
			}
		}

		private void animDecrease(int _prg)
		{
			Transform t;
			if(_prg > 4)
			{
				t = mainEng.Find("energy_full" + _prg.ToString());
			}
			else
			{
				t = mainEng.Find("energy_full_low" + _prg.ToString());
			}

			// Looks up the cell by the same rule as setCellsProgress: numbers above 4 use the full
			// set, the rest the low set.
			new CellAnim(t);	// start refil anim
		}
	}
}
