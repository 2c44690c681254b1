using System;
using System.Collections.Generic;
using Bill.Game;
using Framework;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop and the game-currency purchases, in the booted game: each test sets the
/// balances it needs and buys items no other test buys. The rank only ever rises in the game, so
/// the tests raise it and never lower it; gold prices are those of items ranked above it.
/// </summary>
public class ShopTests : IDisposable
{
	readonly GameProperty[] selected = new GameProperty[3];

	public ShopTests()
	{
		Harness.boot();
		for (int t = 0; t < 3; t++) selected[t] = GameProps.getSelectedByType((GamePropertyType)t);
		FW.dispatchCmd(CmdPropertyWithActionPriceChanged.initNoAction());
		closePopups();
	}

	/// The cue, table and ball set that were in use before, selected again; no pop-up left open.
	public void Dispose()
	{
		foreach (GameProperty p in selected) FW.dispatchCmd(CmdPropertySelected.init(p));
		closePopups();
	}

	static void rankAtLeast(int _level)
	{
		if (CmdSingleton<CmdRank>.get().getLevel() < _level) FW.dispatchCmd(CmdRank.init(_level, 0));
	}

	/// Pop-ups that earlier tests may have left open over the screen.
	internal static void closePopups()
	{
		foreach (string w in new[] { "RankMenu", "moneyBuy", "BuyCueMenu", "BuyTableMenu", "BuyBallMenu", "UnlockedCueMenu", "UnlockedTableMenu", "UnlockedBallMenu",
			"RateMenu", "SocialSelect", "MenuLeaveSale", "MenuNewModeUnlocked", "MenuBarUnlocked", "MenuSignIn",
			"WaitWnd", "OnlineWaitWnd", "InvitePanel", "MenuWaitOpponent", "MenuLeavePvp2", "MenuQuitApp" })
			Window.stage.FindWnd(w).hasParent = false;
	}

	internal static void setBalance(GameCurrency _c, long _v)
	{
		BillingGame.get().debitBalance(BillingGame.get().getBalance(_c), _c);
		BillingGame.get().creditBalance(_v, _c);
	}

	static long balance(GameCurrency _c) { return BillingGame.get().getBalance(_c); }

	/// Taps the centre of a window's button as the player would.
	internal static void tap(IWndTransform _wnd, string _button)
	{
		Rect r = _wnd.FindGui(_button).guiTexture.GetScreenRect();
		Harness.tap(r.x + r.width / 2, r.y + r.height / 2);
	}

	/// Starts a mode and taps away the achievements panel of the match start, with no pop-up
	/// left over it.
	static void play(GameMode _mode)
	{
		AchiveTests.start(_mode);
		Harness.frames(2);
		closePopups();
		Harness.tap(Screen.width / 2, Screen.height / 2);
	}

	static string prefsKey(string _prefix)
	{
		return _prefix + Config.getValue<string>("PLAYER_PREFS_PROPS_OWNED");
	}

	[Fact]
	public void BuyingACueTableOrBallSetChargesItsPriceSelectsItAndSavesBoth()
	{
		var buys = new[] {
			new { type = GamePropertyType.CUES, id = 6, menu = "BuyCueMenu", curr = GameCurrency.GOLD, price = 180 },
			new { type = GamePropertyType.TABLES, id = 1, menu = "BuyTableMenu", curr = GameCurrency.CASH, price = 1000 },
			new { type = GamePropertyType.BALLS, id = 3, menu = "BuyBallMenu", curr = GameCurrency.GOLD, price = 150 },
		};
		rankAtLeast(2);
		foreach (var b in buys)
		{
			setBalance(b.curr, b.price + 5);
			GameProperty prop = GameProps.getByID(b.type, b.id);
			Assert.False(prop.getIsOwned());

			FW.dispatchCmd(CmdPropertyBuyQ.init(prop));
			IWndTransform menu = Window.stage.FindWnd(b.menu);
			Assert.True(menu.hasParent);
			tap(menu, "but_accept");

			Assert.False(menu.hasParent);
			Assert.Equal(5, balance(b.curr));
			Assert.True(prop.getIsOwned());
			Assert.Same(prop, GameProps.getSelectedByType(b.type));
		}
		Assert.Same(GameProps.getByID(GamePropertyType.CUES, 6), GameProps.getSelected<GamePropertyCue>());

		// What the next start reads back: the selection per type and the owned list.
		PlayerPrefs.reload();
		List<string> owned = new List<string>();
		for (int i = 0; i < 64; i++)
			owned.Add(Store.get().getString(prefsKey("po") + i, null));
		foreach (var b in buys)
		{
			Assert.Equal(b.id, Store.get().getInt(prefsKey("ps") + (int)b.type, -1));
			Assert.Contains(((int)b.type).ToString() + b.id, owned);
		}
	}

	/// The first window on stage of type T that matches.
	static T onStage<T>(IWndTransform _t, Func<T, bool> _match) where T : class
	{
		T w = _t.window as T;
		if (w != null && _t.isOnStage && _match(w)) return w;
		foreach (IWndTransform c in _t.getChilds())
		{
			w = onStage(c, _match);
			if (w != null) return w;
		}
		return null;
	}

	static Bill.Ui.WndShopItemBase shopItem(IWndTransform _t, GameProperty _prop)
	{
		return onStage<Bill.Ui.WndShopItemBase>(_t, _i => _i.property == _prop);
	}

	[Fact]
	public void ShopListScrollsOnADragAndStaysOnALaterTap()
	{
		FW.dispatchCmd(CmdShopOfPropsOpen.init(GamePropertyType.CUES, 0));
		Harness.frames(2);
		Bill.Ui.WndShopBase list = onStage<Bill.Ui.WndShopBase>(Window.stage, _l => true);
		float x = Screen.width * 0.6f, y = Screen.height * 0.5f;
		Harness.drag(x, y, x, y + 200, 3);
		Harness.frames(120);
		float pos = list.getPos();
		Assert.True(pos > 0);
		Harness.tap(x, y);
		Harness.frames(120);
		Assert.Equal(pos, list.getPos());
		FW.dispatchCmd(CmdShopOfPropsClose.init());
	}

	[Fact]
	public void GadgetPacksAddToTheCountAndUsingOneInAGameTakesOneOff()
	{
		// The spin gadget comes with rank 5.
		rankAtLeast(6);
		setBalance(GameCurrency.CASH, 1000);
		GamePropertyGadget pack = (GamePropertyGadget)GameProps.getByID(GamePropertyType.GADGETS, 1);
		int n = GameProps.getGadgetsCountOwned(GADGET_ID.SPIN);

		FW.dispatchCmd(CmdShopOfPropsOpen.init(GamePropertyType.GADGETS, 1));
		Harness.frames(2);
		Bill.Ui.WndShopItemBase item = shopItem(Window.stage, pack);
		item.onTouchEvent(ListItemState.SELECTED, "buy");
		item.onTouchEvent(ListItemState.SELECTED, "buy");
		FW.dispatchCmd(CmdShopOfPropsClose.init());

		Assert.Equal(n + 2, GameProps.getGadgetsCountOwned(GADGET_ID.SPIN));
		Assert.Equal(1000 - 2 * 150, balance(GameCurrency.CASH));
		Assert.False(Window.stage.FindWnd("BuyCueMenu").hasParent);

		// Its button rises from the bottom edge of the screen.
		play(Bill.Game.Game.get().getLocationByIndex(0).getMode(0));
		Bounds b = GameObject.Find("_root/GameScreen/GadgetsContainer/GadgetBut" + (int)GADGET_ID.SPIN + "/gadgetImg").GetComponent<Renderer>().bounds;
		Assert.True(Camera.main.WorldToScreenPoint(b.min).y >= 0);
		Vector3 c = Camera.main.WorldToScreenPoint(b.center);
		Harness.tap(c.x, c.y);
		Assert.Equal(n + 1, GameProps.getGadgetsCountOwned(GADGET_ID.SPIN));
		PlayerPrefs.reload();
		Assert.Equal(n + 1, Store.get().getInt(prefsKey("gc") + (int)GADGET_ID.SPIN, -1));
	}

	[Fact]
	public void AcceptedSaleOfferSellsTheItemAtHalfPrice()
	{
		GameProperty cue = GameProps.getByID(GamePropertyType.CUES, 5);
		Assert.Equal(120, cue.getPrice().getValue());
		setBalance(GameCurrency.GOLD, 60);

		// What the accepted offer sends (UnlockedMenuDesc): the sale price, then the shop at the item.
		FW.dispatchCmd(CmdPropertyWithActionPriceChanged.init(cue, new GamePrice(60, GameCurrency.GOLD)));
		FW.dispatchCmd(CmdShopOfPropsOpen.init(GamePropertyType.CUES, cue.getID()));
		Harness.frames(2);
		Bill.Ui.WndShopItemBase item = shopItem(Window.stage, cue);
		Assert.True(item.trnsfrm.FindGui("sale").guiTexture.enabled);
		Assert.Equal("60", item.trnsfrm.FindGui("tfPrice").guiText.text);
		item.onTouchEvent(ListItemState.SELECTED, "buy");
		tap(Window.stage.FindWnd("BuyCueMenu"), "but_accept");

		Assert.True(cue.getIsOwned());
		Assert.Equal(0, balance(GameCurrency.GOLD));
		FW.dispatchCmd(CmdShopOfPropsClose.init());
	}

	[Fact]
	public void RankUpUnlocksTheItemsOfTheNewRankForCash()
	{
		FW.dispatchCmd(CmdRank.init(6, 0));
		List<GameProperty> unlocked = new List<GameProperty>();
		EvListener<CmdPropertyUnlocked> l = _c => unlocked.Add(_c.getProperty());
		FW.addCmdListener(l);
		FW.dispatchCmd(CmdRank.init(7, 0));
		FW.removeCmdListener(l);

		// Of all items ranked 7 or lower only the ball set of rank 7 is new.
		GameProperty balls2 = GameProps.getByID(GamePropertyType.BALLS, 2);
		Assert.Equal(new[] { balls2 }, unlocked.ToArray());
		Assert.Equal(GameCurrency.CASH, balls2.getPrice().getCurrency());
		Assert.Equal(8000, balls2.getPrice().getValue());
	}

	[Fact]
	public void SkipInAGameCostsTenGoldAndWinsIt()
	{
		play(Bill.Game.Game.get().getLocationByIndex(0).getMode(0));
		setBalance(GameCurrency.GOLD, 10);
		// The quest bar's skip button opens the menu; the price's gold icon is on the price's line.
		IWndTransform menu = Bill.Ui.WndGame.get().FindWnd("SkipMenu");
		menu.hasParent = true;
		Rect price = menu.FindGui("tfInfo").guiText.GetScreenRect();
		Rect icon = menu.FindGui("gold").guiTexture.GetScreenRect();
		Assert.True(icon.x > price.x && icon.y < price.yMax && icon.yMax > price.y);
		List<string> seen = new List<string>();
		EvListener<CmdCurrencyGold> gold = _c => seen.Add("gold " + _c.getValue());
		EvListener<GuiView.CmdSkip> skip = _c => seen.Add("skip");
		EvListener<CmdGameModeEndNot> end = _c => seen.Add("end " + _c.getStatus());
		FW.addCmdListener(gold);
		FW.addCmdListener(skip);
		FW.addCmdListener(end);
		tap(menu, "but_accept");
		FW.removeCmdListener(gold);
		FW.removeCmdListener(skip);
		FW.removeCmdListener(end);

		// Paid first; a rank step that the won match brings may pay gold after.
		Assert.Equal("gold 0", seen[0]);
		Assert.Contains("skip", seen);
		Assert.Contains("end COMPLETED", seen);
	}

	/// The currency offer shown, as "shortfall|pot amount"; closes it.
	static string offer()
	{
		IWndTransform w = Window.stage.FindWnd("moneyBuy");
		if (!w.hasParent) return null;
		w.hasParent = false;
		return w.FindGui("tfText").guiText.text + "|" + w.FindGui("tfText2").guiText.text;
	}

	[Fact]
	public void ShortBalanceOpensTheCurrencyOfferAndChargesNothing()
	{
		GameProperty cue = GameProps.getByID(GamePropertyType.CUES, 7);
		IWndTransform menu = Window.stage.FindWnd("BuyCueMenu");

		// The shop checks the balance before it asks to confirm: 250 gold with 15 lacks 235, the
		// 260 gold pot covers that.
		setBalance(GameCurrency.GOLD, 15);
		FW.dispatchCmd(CmdPropertyBuyQ.init(cue));
		Assert.False(menu.hasParent);
		Assert.Equal("You need 235 more gold.|Buy 260?", offer());

		// The balance fell between the question and the confirmation.
		setBalance(GameCurrency.GOLD, 250);
		FW.dispatchCmd(CmdPropertyBuyQ.init(cue));
		setBalance(GameCurrency.GOLD, 200);
		tap(menu, "but_accept");
		Assert.Equal("You need 50 more gold.|Buy 70?", offer());
		Assert.Equal(200, balance(GameCurrency.GOLD));
		Assert.False(cue.getIsOwned());

		// The entry bid of 1000 cash with 100.
		GameMode pvp = Bill.Game.Game.get().getLocationByIndex(2).getMode(GameMode.ID_PVP);
		setBalance(GameCurrency.CASH, 100);
		Assert.False(GuiView.EnterScript.get().checkEnterBid(pvp));
		Assert.Equal("You need 900 more cash.|Buy 1 000?", offer());
		AchiveTests.start(pvp);
		Assert.Equal("You need 900 more cash.|Buy 1 000?", offer());
		Assert.Equal(100, balance(GameCurrency.CASH));
	}

	[Fact]
	public void TournamentClosedAfterThisWeeksGameTakesAGoldEntry()
	{
		// This week's game of mode 2 at Bar 1, won by a skip; the versus tests play its first quest,
		// so its progress is put back at the end.
		GameMode tour = Bill.Game.Game.get().getLocationByIndex(1).getMode(GameMode.ID_TOURNAMENT);
		string progress = tour.serialize();
		AchiveTests.start(tour);
		setBalance(GameCurrency.GOLD, 10);
		FW.dispatchCmd(CmdBuyGameModeSkipQ.init());
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
		closePopups();
		IWndTransform lobby = Window.stage.FindWnd("LobbyScreen2"), panel = lobby.FindWnd("RModePanel");
		IEventDispatcher list = (IEventDispatcher)lobby.FindWnd("ListCont");
		// Bar 1 open in the lobby, as the bar-unlock notice sets it when pressed.
		GuiView.LobbyScreen.get().setHighestLocation(0);
		list.dispatchEvent(new GuiView.EventLocationSelect(0));
		list.dispatchEvent(new GuiView.EventButPressed(GameMode.ID_TOURNAMENT));
		Assert.False(panel.FindWnd("ButPlay").hasParent);
		Assert.True(panel.FindWnd("ButBuy").hasParent);

		setBalance(GameCurrency.GOLD, 5);
		tap(panel.FindWnd("ButBuy"), "but_back");
		Assert.Equal("You need 5 more gold.|Buy 20?", offer());
		Assert.Equal(5, balance(GameCurrency.GOLD));

		setBalance(GameCurrency.GOLD, 10);
		GameMode started = null;
		EvListener<CmdGameModeStartReq> l = _c => started = _c.getMode();
		FW.addCmdListener(l);
		tap(panel.FindWnd("ButBuy"), "but_back");
		FW.removeCmdListener(l);
		Assert.Equal(0, balance(GameCurrency.GOLD));
		Assert.Same(tour, started);
		tour.deserialize(progress);
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
	}

	[Fact]
	public void OwnedItemIsSelectedInsteadOfBoughtAgain()
	{
		setBalance(GameCurrency.GOLD, 1000);
		setBalance(GameCurrency.CASH, 1000);
		GameProperty cue0 = GameProps.getByID(GamePropertyType.CUES, 0), cue1 = GameProps.getByID(GamePropertyType.CUES, 1);
		FW.dispatchCmd(CmdPropertyBuyQ.init(cue1));
		tap(Window.stage.FindWnd("BuyCueMenu"), "but_accept");
		Assert.Same(cue1, GameProps.getSelected<GamePropertyCue>());
		long gold = balance(GameCurrency.GOLD), cash = balance(GameCurrency.CASH);

		FW.dispatchCmd(CmdShopOfPropsOpen.init(GamePropertyType.CUES, 0));
		Harness.frames(2);
		Bill.Ui.WndShopItemBase item = shopItem(Window.stage, cue0);
		Assert.False(item.trnsfrm.FindGui("btn_buy").guiTexture.enabled);
		Assert.True(item.trnsfrm.FindGui("btn_select").guiTexture.enabled);
		item.onTouchEvent(ListItemState.SELECTED, "select");
		Assert.True(item.trnsfrm.FindGui("selected").guiTexture.enabled);
		FW.dispatchCmd(CmdShopOfPropsClose.init());

		Assert.Same(cue0, GameProps.getSelected<GamePropertyCue>());
		Assert.False(Window.stage.FindWnd("BuyCueMenu").hasParent);
		Assert.Equal(gold, balance(GameCurrency.GOLD));
		Assert.Equal(cash, balance(GameCurrency.CASH));
	}
}
