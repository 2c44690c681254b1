/*
 * Shows a notification for the foul in a shot. During a real hit it keeps the highest-priority
 * foul the rules report. On the next-player event, if the shot ended in a foul, it displays that
 * foul's description in pink or yellow depending on userSitLeft, then clears the stored foul for
 * the next shot.
 */
using Rules;
using Phys;
using Framework;
using Shared;
using UnityEngine;
using Bill.Game;


namespace View
{
	public class FoulInformer
	{
		private IGameRules rules;
		private PhysWorld world;
		private EventRulesFoul foulEv;
		
		public FoulInformer(IGameRules _rules, PhysWorld _world)
		{
			world = _world;
			rules = _rules;
			rules.addEventListener<EventRulesFoul>(onEventRulesFoul);
			rules.addEventListener<EventRulesNextPlayer>(onEventRulesNextPlayer);
		}
		
		public void destroy()
		{
			rules.removeEventListener<EventRulesNextPlayer>(onEventRulesNextPlayer);
			rules.removeEventListener<EventRulesFoul>(onEventRulesFoul);
			rules = null;
			world = null;
		}

		void onEventRulesFoul(EventRulesFoul _ev)
		{
			// Fouls raised in other physics states, such as AI trials, are ignored.
			if (world.getState() != PhysState.PHYS_STATE_HIT) return;
			if (foulEv == null) foulEv = _ev;
			// When two fouls have equal priority, the first one stays.
			if (foulEv.priority < _ev.priority) foulEv = _ev;
		}

		void onEventRulesNextPlayer(EventRulesNextPlayer _ev)
		{
			if (_ev.foulAfterShoot)
			{
				NotificationType foulType = _ev.userSitLeft ? NotificationType.pink : NotificationType.yellow;
				// userSitLeft is also passed as the viewer flag, so when it is true the plain text
				// is chosen instead of the "o" text.
				FW.dispatchCmd(CmdDisplayNotification.init(foulType, FoulDesc.getFoulById(foulEv.descId, foulEv.foulExtInfo, _ev.userSitLeft)));
			}
			foulEv = null;
		}
	}
}
