using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bill.Game;
using Framework;
using UnityEngine;
using Xunit;
using com.renvoto.gameplus;

public class SocialTests
{
	public SocialTests() { Harness.boot(); }

	static void tap(IWndTransform _wnd, string _gui)
	{
		Rect r = _wnd.FindGui(_gui).guiTexture.GetScreenRect();
		Harness.tap(r.x + r.width / 2, r.y + r.height / 2);
	}

	[Fact]
	public void ExploreRate()
	{
		StreamWriter log = new StreamWriter("/tmp/testsc/trace2.txt");
		log.AutoFlush = true; Console.SetOut(log); Console.SetError(log);
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.START_SCR));
		Harness.frames(3);
		IWndTransform soc = GuiView.StartScreen.get().trnsfrm.FindWnd("SocialWnd");
		log.WriteLine("soc " + soc.hasParent + " " + soc.FindGui("info_back").FindGui("tut_c_c").guiTexture.GetScreenRect() + " sss " + GuiView.StartScreenSocialScript.get());
		log.WriteLine("gold " + BillingGame.get().getBalance(GameCurrency.GOLD));
		tap(soc.FindGui("info_back") as IWndTransform ?? soc, "info_back");
		Harness.frames(5);
		log.WriteLine("gold " + BillingGame.get().getBalance(GameCurrency.GOLD));
		Rect rr = soc.FindGui("info_back").FindGui("tut_c_c").guiTexture.GetScreenRect();
		Harness.tap(rr.x + rr.width / 2, rr.y + rr.height / 2);
		Harness.frames(5);
		log.WriteLine("gold2 " + BillingGame.get().getBalance(GameCurrency.GOLD));

		string key2 = "Rate_win_count" + Config.getValue<string>("PLAYER_PREFS_TUTORIAL_SHOWNED");
		int n = Store.get().getInt(key2);
		log.WriteLine("wins " + n);
		while (Store.get().getInt(key2) < 5) {
			BillingGame.get().creditBalance(10, GameCurrency.GOLD);
			FW.dispatchCmd(CmdQGameStateSet.init(GameState.GAME_SCR));
			FW.dispatchCmd(CmdGameModeStartReq.init(Bill.Game.Game.get().getLocationByIndex(1).getMode(1), true, 0));
			Harness.frames(2);
			IWndTransform skip = Bill.Ui.WndGame.get().FindWnd("SkipMenu", -1);
			skip.hasParent = true;
			FW.dispatchCmd(CmdBuyGameModeSkipQ.init());
			Harness.frames(3);
			log.WriteLine("wins " + Store.get().getInt(key2) + " " + string.Join("|", Harness.texts()));
		}
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
		Harness.frames(3);
		IWndTransform rm = Window.stage.FindWnd("RateMenu");
		log.WriteLine("rate " + rm.hasParent + " " + rm.FindGui("but_accept").guiTexture.GetScreenRect());
		tap(rm, "but_accept");
		Harness.frames(2);
		log.WriteLine("rate " + rm.hasParent);
		log.WriteLine(string.Join("|", Harness.texts()));
		log.Close();
	}
}
