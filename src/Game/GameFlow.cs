/*
 * Controls turn order by switching the rules and controller containers together. startGame selects
 * the first entries, advances once when the viewer does not move first, and then starts the game
 * and the first move. After that, a next-player event from the rules advances both containers, and
 * a movement-finish event starts the next move.
 */
using Rules;
using Interaction;
using Framework;

namespace Game
{
	public class GameFlow
	{
		private ContainerRules rules;
		private ContainerController ctrl;

		public GameFlow(ContainerRules _rules, ContainerController _ctrl)
		{
			ctrl = _ctrl;
			rules = _rules;
			rules.addEventListener<EventRulesNextPlayer>(onNextPlayer);
			rules.addEventListener<EventRulesMovementFinish>(onMovementFinish);
		}
		
		public void startGame(bool _vwrFirst)
		{
			rules.takeFirstRules();
			ctrl.takeFirstCtrl();
			if (!_vwrFirst)
			{
				rules.takeNextRules(false);
				ctrl.takeNextCtrl();
			}
			rules.startGame_rules();
			rules.startMove_rules();
		}

		void onNextPlayer(EventRulesNextPlayer _ev)
		{
			rules.takeNextRules(_ev.foulAfterShoot);
			ctrl.takeNextCtrl();
		}
		
		void onMovementFinish(EventRulesMovementFinish _ev)
		{
			rules.startMove_rules();
		}
		
		public void restartMove()
		{
			rules.startMove_rules();
		}
		
		public void destroy()
		{
			rules.removeEventListener<EventRulesNextPlayer>(onNextPlayer);
			rules.removeEventListener<EventRulesMovementFinish>(onMovementFinish);
			rules = null;
			ctrl = null;
		}
	}
}
