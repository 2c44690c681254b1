/*
 * Adds one progress each time a hit-state ball-inside event arrives, during a move opened by a
 * shoot event, for a ball whose type differs from the type chosen for the user sitting left. The
 * shoot event opens the window and the move-finish event closes it. Nothing is counted until such
 * a type has been chosen.
 */
using Phys;

namespace Achive
{
	public class OpponentBallAchive : GameAchive
	{
		private PhysWorld world;
		private Rules.IGameRules rules;
		private Interaction.IController ctrl;

		private bool vwrMove;
		/// <summary>
		/// Stays BALL_NONE until a type-choose event with userSitLeft set arrives; while it is
		/// BALL_NONE nothing is counted.
		/// </summary>
		private Rules.BallType vwrType = Rules.BallType.BALL_NONE;
		
		public OpponentBallAchive(Interaction.IController _ctrl, PhysWorld _world, Rules.IGameRules _rules)
            : base()
		{
			ctrl = _ctrl;
			ctrl.addEventListener<Interaction.EventCtrlShoot>(onShoot);
			
			world = _world;
			world.addEventListener<EventBallInside>(onEventBallInside);
			
			rules = _rules;
			rules.addEventListener<Rules.EventRulesTypeChoose>(onEventRulesBallType);
			rules.addEventListener<Rules.EventRulesMovementFinish>(onEventRulesMovementFinish);
		}
		
		private void onShoot(Interaction.EventCtrlShoot _e)
		{
			vwrMove = true;
		}
		
		private void onEventRulesMovementFinish(Rules.EventRulesMovementFinish _e)
		{
			vwrMove = false;
		}
		
		private void onEventRulesBallType(Rules.EventRulesTypeChoose _ev)
		{
			// Type choices for the other side are ignored.
			if(!_ev.userSitLeft)
			{
				return;
			}
			
			vwrType = _ev.ballType;
		}

		private void onEventBallInside(EventBallInside _ev)
		{
			if(_ev.state != Phys.PhysState.PHYS_STATE_HIT)
			{
				return;
			}
			
			if(!vwrMove)
			{
				return;
			}
            
            if(vwrType == Rules.BallType.BALL_NONE)
            {
                return;
            }
			
			// Each differing ball adds one, so two such balls in one move add 2.
			if(Rules.BallTypes.getBallType(_ev.id) != vwrType)
			{
				increaseProgress(1);
			}
		}
		
		public override void destroy()
		{
			world.removeEventListener<EventBallInside>(onEventBallInside);
			world = null;
			
			rules.removeEventListener<Rules.EventRulesMovementFinish>(onEventRulesMovementFinish);
			rules.removeEventListener<Rules.EventRulesTypeChoose>(onEventRulesBallType);
			rules = null;
			
			ctrl.removeEventListener<Interaction.EventCtrlShoot>(onShoot);
			ctrl = null;
		}
	}

	/// <summary>
	/// Empty class with only a parameterless constructor.
	/// </summary>
	public class OpponentFailAchive 
	{
		public OpponentFailAchive()
		{
		}
	}
}
