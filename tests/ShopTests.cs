using System;
using System.Collections.Generic;
using Bill.Game;
using Framework;
using Xunit;
using Xunit.Abstractions;

public class ShopTests
{
	readonly ITestOutputHelper o;
	public ShopTests(ITestOutputHelper _o) { o = _o; Harness.boot(); }

	[Fact]
	public void Explore()
	{
		o.WriteLine("cash " + BillingGame.get().getBalance(GameCurrency.CASH) + " gold " + BillingGame.get().getBalance(GameCurrency.GOLD));
		o.WriteLine("rank " + CmdSingleton<CmdRank>.get().getLevel());
		o.WriteLine("hl " + Bill.Game.Game.get().getHighLocation().getID());
		o.WriteLine("texts " + string.Join("|", Harness.texts()));
		List<Achive.AchiveBase> l = new List<Achive.AchiveBase>();
		Achive.CmdCurrentAchivements c = Achive.CmdCurrentAchivements.init();
		FW.dispatchCmd(c);
		foreach (var a in Achive.CmdCurrentAchivements.getAllAchivements()) o.WriteLine("ach " + a.getId() + " " + a.getProgress() + " " + a.getDesc().titleId+" "+a.getDesc().prgMax);
	}
}
