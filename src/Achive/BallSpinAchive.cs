/*
 * Adds one progress per pocketed ball on successful, foul-free shots whose last shoot event from
 * the controller carried spin.
 */
using UnityEngine;

namespace Achive
{
	public class BallSpinAchive : GameAchive
	{
		private Rules.IGameRules rules;
		private Interaction.IController ctrl;
		private bool spinUsed;
		
		public BallSpinAchive(Rules.IGameRules _rules, Interaction.IController _ctrl)
            : base()
		{
			rules = _rules;
			rules.addEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
			
			ctrl = _ctrl;
			ctrl.addEventListener<Interaction.EventCtrlShoot>(onShoot);
		}
		
		private void onShoot(Interaction.EventCtrlShoot _ev)
		{
			// spin used
			spinUsed = (Mathf.Abs(_ev.dx) + Mathf.Abs(_ev.dy))  > 0;
		}

		private void onEventRulesSuccess(Rules.EventRulesSuccess _ev)
		{
			if(_ev.successState <= 0 || _ev.foulState > 0)
			{
				return;
			}
			
			if(!spinUsed)
			{
				return;	
			}
				
			increaseProgress(_ev.successBalls.Count);
		}

		public override void destroy()
		{
			rules.removeEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
			rules = null;
			
			ctrl.removeEventListener<Interaction.EventCtrlShoot>(onShoot);
			ctrl = null;
		}
	}
}
