/*
 * Searches for an AI cue shot by trying simulated hits one after another. onStartAi fixes the
 * start angle and maximum force, then subscribes to rule success and foul events and to per-frame
 * updates. Each update runs world.doAi for the next angle; during that run the rules and
 * ComplexCalc fire events that fill successState, foulState and currentShoot.complex, and
 * checkCurrentShoot then keeps the better shot. The sweep covers a full turn spread over frames,
 * or stops early on a cheap success. finish then bisects the force for the chosen angle and hands
 * the angle, the force and, for pocket shots, the target pocket to the controllers.
 */
using System;
using UnityEngine;
using Interaction;
using Phys;
using Framework;
using Shared;
using Rules;

namespace Ai
{
	public class ShootAi
	{
		private AiCueController cueController;
		private AiSpinController spinController;
		private AiPocketController pocketController;
		private PhysWorld world;
		private IGameRules rules;
		private ComplexCalc complexCalc;
		/// <summary>
		/// Best result so far; its profit is reset to -1 before each search, so the first scored
		/// trial always replaces it.
		/// </summary>
		private ShootParams bestShoot = new ShootParams(0, 0, -1, 0);
		private ShootParams currentShoot = new ShootParams(0, 0, -1, 0);
		private SuccessState successState;
		private int foulState;
		private bool pocketShoot;
		private string successPocketId = string.Empty;
		private string currentPocketId = string.Empty;
		/// <summary>
		/// A fixed seed of 0 means every new ShootAi draws the same sequence of iteration counts.
		/// </summary>
		private System.Random rand = new System.Random(0);
		/// <summary>
		/// Point the start angle is measured from; only the cue ball's offset from it matters.
		/// </summary>
		private MyVector2D cuePosCentral = new MyVector2D(387, 250);
		private MyVector2D cuePos0 = new MyVector2D(0, 0);

		public ShootAi(PhysWorld _world, IGameRules _rules, AiController _aiCtrl)
		{
			cueController = _aiCtrl.getCueController();
			cueController.addEventListener<EventCtrlStartAi>(onStartAi);
			// The limit is read once here, while checkCurrentShoot reads getAiComplex again for
			// every trial.
			complexCalc = new ComplexCalc(_world, cueController.getAiComplex());
			complexCalc.addEventListener<EventAiComplexExeed>(onComplexExeed);
			
			spinController = _aiCtrl.getSpinController();
			
			pocketController = _aiCtrl.getPocketController();
			pocketController.addEventListener<EventCtrlStartPocketAi>(onStartPocketAi);
			
			world = _world;
			rules = _rules;
		}
		
		public void destroy()
		{
			complexCalc.removeEventListener<EventAiComplexExeed>(onComplexExeed);
			complexCalc.destroy();
			cueController.removeEventListener<EventCtrlStartAi>(onStartAi);
			rules.removeEventListener<EventRulesSuccess>(onSuccessOccur);
			rules.removeEventListener<EventRulesFoul>(onFoulOccur);
			
			pocketController.removeEventListener<EventCtrlStartPocketAi>(onStartPocketAi);
			
			FW.removeCmdListener<CmdNUnityUpdate>(onUpdate);
			
			rand = null;
		}
		
		void onStartPocketAi(EventCtrlStartPocketAi _ev)
		{
			pocketShoot = true;
			// The pocket stays "any" until finish chooses one from the search result.
			pocketController.setTargetPocket("any");
		}
		
		void onStartAi(EventCtrlStartAi _ev)
		{
			float minAng = takeMinAng2();
			
			float maxForce = cueController.takeMaxForce();
			currentShoot.ang = minAng;
			bestShoot.ang = minAng;
			bestShoot.force = maxForce;
			bestShoot.profit = -1;
			bestShoot.complex = 0;
			successPocketId = string.Empty;
			
			rules.addEventListener<EventRulesSuccess>(onSuccessOccur);
			rules.addEventListener<EventRulesFoul>(onFoulOccur);
			complexCalc.startAi(true);
			
			FW.addCmdListener<CmdNUnityUpdate>(onUpdate);
		}
		
		void onUpdate(CmdNUnityUpdate _ev)
		{
			// Derived from the cue ball position on every frame; while the ball is still, it
			// equals the start angle plus 360.
			float maxAng = takeMaxAng2();
			currentShoot.force = cueController.takeMaxForce();
			float dAng = cueController.takeDang();
			// Limits this frame to angles below ang + dAng, so with a positive step each frame
			// simulates one angle; for example, a step of 2 spreads the full turn over 180 frames.
			float curMaxAng = Mathf.Min(maxAng, currentShoot.ang+dAng);
			while (currentShoot.ang < curMaxAng)
			{
				// Per-trial results are cleared first, because the rule handlers write them only
				// when an event fires.
				currentShoot.profit = -1;
				currentShoot.complex = 0;
				successState = SuccessState.SUCCESS_STATE_NONE;
				foulState = 0;
				currentPocketId = string.Empty;
				world.doAi(0, currentShoot.ang, currentShoot.force, spinController.getSpinVector().mult(2.2f));
				rules.rollBack();
				checkCurrentShoot();
	
				// A success with cost at most 30 ends the search at once, without trying the
				// remaining angles.
				if (bestShoot.profit >= 1 && bestShoot.complex <= 30)
				{
					finish();
					return;
				}
				
				currentShoot.ang += dAng;
			}
			
			// Once the cap has reached the final angle, the whole turn has been tried.
			if (curMaxAng >= maxAng)
			{
				finish();
				return;
			}
		}
		
		void finish()
		{
			FW.removeCmdListener<CmdNUnityUpdate>(onUpdate);
			
			cueController.resultRotation(bestShoot.ang);
			// Whether the best shot scored above 0 decides which controller setting sets the
			// number of force bisection steps.
			findForce(bestShoot.profit > 0);
			
			rules.removeEventListener<EventRulesSuccess>(onSuccessOccur);
			rules.removeEventListener<EventRulesFoul>(onFoulOccur);
			complexCalc.startAi(false);

            if (pocketShoot == true)
            {
                // A pocket is chosen only for a profit of exactly 3 with a recorded ball-8 pocket;
                // otherwise "p4" is used.
                if (bestShoot.profit == 3 && successPocketId != string.Empty)
                {
                    pocketController.setTargetPocket(successPocketId);
                }
                else
                {
                    pocketController.setTargetPocket("p4");
                }
                successPocketId = string.Empty;
                pocketShoot = false;
            }

		    // Sent last, because findForce may have lowered bestShoot.force.
		    cueController.resultForce(bestShoot.force);
		}
		
		void checkCurrentShoot()
		{
			// A foul makes the profit the negated foul state, so state 2 gives -2. Otherwise the
			// success state counts only if the cost is within the controller's limit, and 0 is
			// used if it is not.
			if (foulState != 0)
			{
				currentShoot.profit = -foulState;
			}
			else if (currentShoot.complex <= cueController.getAiComplex())
			{
				currentShoot.profit = (int)(successState);
			}
			else
			{
				currentShoot.profit = 0;
			}
		
			// On equal profit, an equal or lower cost wins, so a later trial with the same profit
			// and cost replaces the earlier one.
			if (currentShoot.profit > bestShoot.profit
			    ||  (currentShoot.profit == bestShoot.profit && currentShoot.complex <= bestShoot.complex))
			{
				bestShoot.profit = currentShoot.profit;
				bestShoot.complex = currentShoot.complex;
				bestShoot.ang = currentShoot.ang;
				bestShoot.force = currentShoot.force;
				successPocketId = currentPocketId;
			}
		}
		
		void findForce(bool _success)
		{
			int iter = getForceIter(_success);
			float leftForce = 0;
			// Bisection runs between 0 and the best force. A trial that becomes the new best, so
			// that bestShoot.force now equals its force, becomes the upper bound; otherwise it
			// raises the lower bound. With a best force of 100: if 50 is adopted the next trial is
			// 25, and if it is rejected the next is 75.
			float rightForce = bestShoot.force;
			currentShoot.ang = bestShoot.ang;
			while (iter-- > 0)
			{
				currentShoot.force = (leftForce + rightForce) / 2f;
				currentShoot.profit = -1;
				currentShoot.complex = 0;
				successState = SuccessState.SUCCESS_STATE_NONE;
				foulState = 0;
				currentPocketId = string.Empty;
				world.doAi(0, bestShoot.ang, currentShoot.force, spinController.getSpinVector().mult(2.2f));
				rules.rollBack();
				checkCurrentShoot();
				if (bestShoot.force == currentShoot.force) rightForce = currentShoot.force;
				else leftForce = currentShoot.force;
			}
		}
		
		void onComplexExeed(EventAiComplexExeed _ev)
		{
			// Stops the simulation early once every recorded ball cost is over the limit.
			world.stopAi();
		}
		
		void onSuccessOccur(EventRulesSuccess _ev)
		{
			successState = _ev.successState;
			currentShoot.complex = complexCalc.getMinComplex(_ev.successBalls, _ev.foulState);
			// A pocket id is recorded only for ball 8.
			if (_ev.successBalls.ContainsKey(8)) currentPocketId = _ev.successBalls[8];
		}
		
		void onFoulOccur(EventRulesFoul _ev)
		{
			int minComplex = complexCalc.getMinComplex(_ev.foulBall);
			// A foul on a ball whose cost is already over the limit is ignored, and the simulation
			// goes on.
			if (minComplex > cueController.getAiComplex()) return;
			foulState = _ev.foulState;
			  
			// A counted foul ends the trial at once.
			world.stopAi();
		}
		
		private float takeMinAng2()
		{
			cuePos0 = world.getBallPosition(0);
			// Angle in degrees between the cue ball's offset from cuePosCentral and the x axis,
			// negated and then turned by 90.
			float ang = -cuePos0.minus(cuePosCentral).angle(new MyVector2D(1, 0))*180f/(float)Math.PI;
			ang += 90;
			return ang;
		}
		
		private float takeMaxAng2()
		{
			return takeMinAng2() + 360;
		}
		
		private int getForceIter(bool _success)
		{
			int iter = RandFunc.randProb(_success ? cueController.getForceSuccessUse() : cueController.getForceFoulUse(), 3, rand);
			return iter;
		}
	}
}
