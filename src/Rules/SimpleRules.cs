/*
 * Runs a simple round on the physics world. Its constructor subscribes to ball-stop and
 * ball-pocketed events, and destroy removes those listeners. While setRulesActive(true) holds,
 * pocketing ball 0 raises a foul, and a stop with only other balls pocketed raises a success.
 * finalizeMove keeps a running count of pocketed balls to pick the next turn or a loss.
 */
using Phys;
using UnityEngine;
using Interaction;

namespace Rules
{
	/// <summary>
	/// \brief Класс, содержищий правила простой игры.
	/// \~Class containing the rules simple game.
	/// </summary>
	public class SimpleRules: IGameRules
	{
		private CalcInsideBall calcInsideBall;
		private int startCount;
		private int insideCount;
		private PhysWorld world;
		private IController ctrl;
		private bool tmpFoul;
		private bool isActive;

		public SimpleRules(PhysWorld _world, IController _ctrl, CalcInsideBall _calcInsideBall) : base("left")
		{
			this.world = _world;
			world.addEventListener<EventBallAllStop>(onBallAllStop);
			world.addEventListener<EventBallInside>(onBallInside);
			this.ctrl = _ctrl;
			// finalizeMove sends EventRulesLoose once seven balls have been pocketed in total.
			this.startCount = 7;
			this.insideCount = 0;
			this.calcInsideBall = _calcInsideBall;
		}

		public override void destroy()
		{
			world.removeEventListener<EventBallAllStop>(onBallAllStop);
			world.removeEventListener<EventBallInside>(onBallInside);
			this.world = null;
			this.calcInsideBall = null;
		}

		public override void replaceCtrl(IController _ctrl)
		{
			this.ctrl = _ctrl;
		}

		public override void setFoulAfterShoot(bool _b)
		{
			tmpFoul = _b;
		}

		public override void startGame_rules()
		{
		}

		public override void startMove_rules()
		{
			if (tmpFoul)
			{
				// Uses the flag from setFoulAfterShoot, so that flag must be set before this call;
				// ball 0 is created again before the cue is attached.
				world.createBall(0, false);
				world.setBallPosition3(0,150,250);
				tmpFoul = false;
			}
			ctrl.attachCue(0, false, false);
		}

		public override void rollBack()
		{
		}

		private void onBallAllStop(EventBallAllStop _ev)
		{
			if (isActive)
			{
				if (!calcInsideBall.isBallInside(0) && calcInsideBall.getBallsInsideCount() != 0)
				{
					dispatchEvent<EventRulesSuccess>(new EventRulesSuccess(SuccessState.SUCCESS_STATE_GOOD, 0, 0, calcInsideBall.getBallsInside()));
				}
			}

			// The movement-finish event is sent only for a stop after a hit, whether or not the
			// rules are active.
			if (_ev.state == PhysState.PHYS_STATE_HIT)
			{
				dispatchEvent<EventRulesMovementFinish>(new EventRulesMovementFinish());
			}

		}


		private void onBallInside(EventBallInside _ev)
		{
			if (!isActive)
			{
				return;
			}
			// Scratch  
			if (_ev.id == 0) 
			{
				dispatchEvent<EventRulesFoul>(new EventRulesFoul(1, FoulPriority.FOUL_PRIORITY_MIN, 0, 0, null));
			}
		}

		public override void finalizeMove()
		{
			int totalBalls = calcInsideBall.getBallsInsideCount(); 
			insideCount += totalBalls;

			// White Is Inside
			if (calcInsideBall.isBallInside(0)) 
			{
				// Ball 0 is not counted. For example, with insideCount 3, a shot that pockets ball
				// 0 and one other adds 2 and then removes 1, giving 4.
				insideCount--;
				dispatchEvent<EventRulesNextPlayer>(new EventRulesNextPlayer(true, userSitLeft()));							
			} 
			else if (insideCount >= startCount) 
			{
				dispatchEvent<EventRulesLoose>(new EventRulesLoose(true, 0, null));
			} 
			else if (totalBalls != 0) 
			{
				// Balls were pocketed and the count is still below seven, so no turn event is
				// sent.
				return;
			} 
			else 
			{
				dispatchEvent<EventRulesNextPlayer>(new EventRulesNextPlayer(false, userSitLeft()));
			}
		}

		public override void endFirstMoveRules()
		{

		}

		public override void setRulesActive(bool _b)
		{
			isActive = _b;
		}
	}
}
