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

	static bool BillGame_turnVwr() { return BillSM.getIsTurnOnViewer(); }

	[Fact]
	public void Explore()
	{
		StreamWriter log = new StreamWriter("/tmp/playb/trace.txt");
		CmdGameModeEndNot end = null;
		FW.addCmdListener<CmdGameModeEndNot>(c => { end = c; log.WriteLine("END " + c.getStatus()); });
		FW.addCmdListener<CmdNTurnBegins>(c => log.WriteLine("TURN vwr=" + c.getIsTurnOnViewer() + " t=" + UnityEngine.Time.time));
		FW.dispatchCmd(CmdQGameStateSet.init(GameState.GAME_SCR));
		int loc = int.Parse(Environment.GetEnvironmentVariable("XLOC") ?? "1"), mode = int.Parse(Environment.GetEnvironmentVariable("XMODE") ?? "2");
		FW.dispatchCmd(CmdGameModeStartReq.init(Bill.Game.Game.get().getLocationByIndex(loc).getMode(mode), true, 0));
		GameMain g = currentGame();
		log.WriteLine("game " + g);
		g.getRules().addEventListener<EventRulesNextPlayer>(e => log.WriteLine("NEXT foul=" + e.foulAfterShoot));
		g.getRules().addEventListener<EventRulesFoul>(e => log.WriteLine("FOUL " + e.foulState));
		g.world.addEventListener<Phys.EventBallInside>(e => { if (e.state == Phys.PhysState.PHYS_STATE_HIT) log.WriteLine("INSIDE " + e.id + " " + e.id2); });
		g.getRules().addEventListener<EventRulesTypeChoose>(e => log.WriteLine("TYPE " + e.ballType + " isMe=" + e.isMe + " left=" + e.userSitLeft));
		g.getRules().addEventListener<EventRulesSuccess>(e => { if (g.world.getState() == Phys.PhysState.PHYS_STATE_HIT) log.WriteLine("SUCC " + e.successState + " foul=" + e.foulState + " desc=" + e.foulDescId); });
		g.getRules().addEventListener<EventRulesWin>(e => log.WriteLine("WIN left=" + e.userSitLeft));
		g.getRules().addEventListener<EventRulesLoose>(e => log.WriteLine("LOOSE left=" + e.userSitLeft + " desc=" + e.descId));
		FW.addCmdListener<CmdNQuestStateChanged>(c => log.WriteLine("QSTATE"));
		Harness.frames(30);
		log.WriteLine(string.Join("|", Harness.texts()));
		// player shot
		FW.dispatchCmd(CmdCueAngleSetReq.init(0.3f, TOUCH_STATE.TOUCH_BEGINS));
		FW.dispatchCmd(CmdNCueTensionSetReq.init(0.5f));
		FW.dispatchCmd(CmdNCueHitRq.init());
		float a = 0.3f;
		for (int i = 0; i < 400 && end == null; i++) {
			Harness.frames(30);
			if (BillGame_turnVwr()) {
				a += 1.1f;
				log.WriteLine("SHOOT " + a + " " + string.Join("|", Harness.texts()));
				FW.dispatchCmd(CmdNPocketSelectReq.init(0));
				FW.dispatchCmd(CmdCueAngleSetReq.init(a, TOUCH_STATE.TOUCH_BEGINS));
				FW.dispatchCmd(CmdNCueTensionSetReq.init(0.7f));
				FW.dispatchCmd(CmdNCueHitRq.init());
			}
		}
		log.WriteLine("time " + UnityEngine.Time.time);
		log.WriteLine(string.Join("|", Harness.texts()));
		log.Close();
	}
}
