/*
 * Combines several rules objects into one. Every event they raise is re-dispatched from here, only
 * the current child is active, and a move ends only after every child reports movement finish. Add
 * all children with addRules before takeFirstRules or any start call, since those act on
 * currRules, which is set to the first child added.
 */
using System;
using System.Collections.Generic;
using Framework;
using Interaction;

namespace Rules
{
	public class ContainerRules : IGameRules
	{
		private IGameRules			currRules;
		private List<IGameRules>	listRules;
		/// <summary>
		/// Index of currRules in listRules; the starting 0 matches the first child added.
		/// </summary>
		private int					currInd;
		/// <summary>
		/// Number of children still expected to report movement finish in the current move.
		/// </summary>
		private int					trCount;
		
		public ContainerRules(): base(string.Empty)
		{
			listRules = new List<IGameRules>();
			currInd = 0;
		}

		public override void destroy()
		{
			foreach (IGameRules rules in listRules)
			{
				rules.removeEventListener<EventRulesMovementFinish>(onMovementFinish);
				rules.removeEventListener<EventRulesNextPlayer>(onEventRulesNextPlayer);
				rules.removeEventListener<EventRulesFoul>(onEventRulesFoul);
				rules.removeEventListener<EventQuestInfo>(onEventQuestInfo);
				rules.removeEventListener<EventRulesSuccess>(onEventRulesSuccess);
				rules.removeEventListener<EventRulesWin>(onEventRulesWin);
				rules.removeEventListener<EventRulesLoose>(onEventRulesLoose);
				rules.removeEventListener<EventRulesTypeChoose>(onEventRulesTypeChoose);
				rules.destroy();
			}
			
			listRules.Clear();
			listRules = null;
		}
		/// <summary>
		/// Returns the first child whose userSitLeft is false, or null; getVwrRules does the same
		/// for true.
		/// </summary>
		public IGameRules getOppRules()
		{
			foreach (IGameRules rules in listRules)
			{
				if (!rules.userSitLeft())
				{
					return rules;
				}
			}
			return null;
		}
		
		public override void replaceCtrl(IController _ctrl)
		{
			
		}
		
		public IGameRules getVwrRules()
		{
			foreach (IGameRules rules in listRules)
			{
				if (rules.userSitLeft())
				{
					return rules;
				}
			}
			return null;
		}
		
		public int getRulesCount()
		{
			// The list is null after destroy, and the count then reads 0.
			if (listRules != null)
			{
				return listRules.Count;
			}
			return 0;
		}

		public void addRules(IGameRules _rules)
		{
			listRules.Add(_rules);
			_rules.addEventListener<EventRulesMovementFinish>(onMovementFinish);
			_rules.addEventListener<EventRulesNextPlayer>(onEventRulesNextPlayer);
			_rules.addEventListener<EventRulesFoul>(onEventRulesFoul);
			_rules.addEventListener<EventQuestInfo>(onEventQuestInfo);
			_rules.addEventListener<EventRulesSuccess>(onEventRulesSuccess);
			_rules.addEventListener<EventRulesWin>(onEventRulesWin);
			_rules.addEventListener<EventRulesLoose>(onEventRulesLoose);
			_rules.addEventListener<EventRulesTypeChoose>(onEventRulesTypeChoose);
			// Children start inactive; takeFirstRules or takeNextRules switches one on.
			_rules.setRulesActive(false);
			if (currRules == null)
			{
				currRules = _rules;
			}
			trCount = listRules.Count;
		}

		private void onEventRulesTypeChoose(EventRulesTypeChoose _ev)
		{
			// A real type chosen by someone other than the local player is also set on every child
			// except the current one. The event is forwarded in every case.
			if (_ev.ballType != BallType.BALL_NONE && _ev.ballType != BallType.BALL_WHITE && !_ev.isMe)
			{
				foreach (IGameRules rules in listRules)
				{
					if (rules != currRules)
					{
						rules.setBallType(_ev.ballType);
					}
				}
			}
			
			dispatchEvent(_ev);
		}
		
		public override void endFirstMoveRules()
		{
			if (listRules != null)
			{
				foreach (IGameRules rules in listRules)
				{
					rules.endFirstMoveRules();
				}
			}
		}
		private void onEventRulesNextPlayer(EventRulesNextPlayer _ev)
		{
			dispatchEvent(_ev);
		}
		private void onEventRulesFoul(EventRulesFoul _ev)
		{
			dispatchEvent(_ev);
		}
		
		private void onEventQuestInfo(EventQuestInfo _ev)
		{
			dispatchEvent(_ev);
		}
		
		private void onEventRulesSuccess(EventRulesSuccess _ev)
		{
			dispatchEvent(_ev);
		}		
		
		private void onEventRulesWin(EventRulesWin _ev)
		{
			dispatchEvent(_ev);
		}	
		
		private void onEventRulesLoose(EventRulesLoose _ev)
		{
			dispatchEvent(_ev);
		}	
		
		public void takeFirstRules()
		{
			currRules.setRulesActive(true);
		}
		
		public void takeNextRules(bool _foulAfterShoot)
		{
			currInd++;
			// Cycles through the children in order; with two children the index goes 0, 1, 0.
			if (currInd >= listRules.Count)
			{
				currInd = 0;
			}
			// The old rules are switched off before the new ones are switched on and told whether
			// a foul followed the shot.
			currRules.setRulesActive(false);
			currRules = listRules[currInd];
			currRules.setRulesActive(true);
			currRules.setFoulAfterShoot(_foulAfterShoot);
		}
		
		private void onMovementFinish(EventRulesMovementFinish _ev)
		{
			trCount--;
			// With two children, trCount goes 2, 1, 0; at 0 it is refilled and the move is
			// finalized once.
			if (trCount == 0)
			{
				trCount = listRules.Count;
				finalize();
			}
		}
		
		private void finalize()
		{
			// The current rules finalize first, then every child leaves first-move mode, and only
			// then does the container's own finish event go out.
			currRules.finalizeMove();
			endFirstMoveRules();
			dispatchEvent(new EventRulesMovementFinish());
		}
		
		public override void setRulesActive(bool _b)
		{
		}
		
		public override void setFoulAfterShoot(bool _b)
		{
		}
		
		public override void startGame_rules()
		{
			currRules.startGame_rules();
		}
		
		public override void startMove_rules() 
		{
			currRules.startMove_rules();
		}
		
		public override void rollBack()
		{
			currRules.rollBack();
		}
	}
}
