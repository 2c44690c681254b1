using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Bill.Game;
using Framework;
using Game;
using Rules;
using Xunit;

public class VersusTests
{
	public VersusTests() { Harness.boot(); }

	static GameMain currentGame()
	{
		FieldInfo single = typeof(FW).GetField("singleton", BindingFlags.NonPublic | BindingFlags.Static);
		object fw = single.GetValue(null);
		FieldInfo dispsF = typeof(EventDispatcherBase).GetField("disps", BindingFlags.NonPublic | BindingFlags.Instance);
		var disps = (Dictionary<Type, object>)dispsF.GetValue(fw);
		object disp = disps[typeof(CmdGameModeStartReq)];
		FieldInfo ev = disp.GetType().GetField("evnt", BindingFlags.NonPublic | BindingFlags.Instance);
		Delegate d = (Delegate)ev.GetValue(disp);
		foreach (Delegate x in d.GetInvocationList())
			if (x.Target != null && x.Target.GetType().FullName == "Bill.BillGame")
				return (GameMain)x.Target.GetType().GetField("game", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(x.Target);
		return null;
	}

	[Fact]
	public void Explore()
	{
		StreamWriter log = new StreamWriter("/tmp/playb/trace.txt");
		CmdGameModeEndNot end = null;
		FW.addCmdListener<CmdGameModeEndNot>(c => { end = c; log.WriteLine("END " + c.getStatus()); });
		FW.addCmdListener<CmdNTurnBegins>(c => log.WriteLine("TURN vwr=" + c.getIsTurnOnViewer() + " t=" + UnityEngine.Time.time));
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.GAME_SCR));
		FW.dispatchCmd(CmdGameModeStartReq.init(Bill.Game.Game.get().getLocationByIndex(1).getMode(2), true, 0));
		GameMain g = currentGame();
		log.WriteLine("game " + g);
		g.getRules().addEventListener<EventRulesNextPlayer>(e => log.WriteLine("NEXT foul=" + e.foulAfterShoot));
		g.getRules().addEventListener<EventRulesFoul>(e => log.WriteLine("FOUL " + e.foulState));
		g.world.addEventListener<Phys.EventBallInside>(e => { if (e.state == Phys.PhysState.PHYS_STATE_HIT) log.WriteLine("INSIDE " + e.id); });
		Harness.frames(30);
		log.WriteLine(string.Join("|", Harness.texts()));
		// player shot
		FW.dispatchCmd(CmdCueAngleSetReq.init(0.3f, TOUCH_STATE.TOUCH_BEGINS));
		FW.dispatchCmd(CmdNCueTensionSetReq.init(0.5f));
		FW.dispatchCmd(CmdNCueHitRq.init());
		for (int i = 0; i < 200 && end == null; i++) { Harness.frames(30); }
		log.WriteLine("time " + UnityEngine.Time.time);
		log.WriteLine(string.Join("|", Harness.texts()));
		log.Close();
	}
}
