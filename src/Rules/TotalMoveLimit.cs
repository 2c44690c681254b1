/*
 * Limits shots by counting spent results from the rules' EventRulesSuccess for its whole life; its
 * move hooks do nothing.
 */
using Framework;
using Interaction;
using System.Collections.Generic;

namespace Rules
{
	public class TotalMoveLimit : IFoulCase
	{
		private int 							count;
		private IGameRules						rules;
		private int								count0;
		private bool							onlySolid;
		
		public TotalMoveLimit(IGameRules _rules, int _foulCount, bool _onlySolid)
		{
			onlySolid = _onlySolid;
			count = _foulCount;
			count0 = _foulCount;
			rules = _rules;
			rules.addEventListener<EventRulesSuccess>(onCheckState);
		}
		
		private void onCheckState(EventRulesSuccess _ev)
		{
			// A result counts as spent when successState is 0 or less or foulState is 1 or more.
			if ((int)_ev.successState <= 0 || _ev.foulState >= 1)
			{
				count--;
			}

			// With _foulCount 2, the third spent shot makes count -1 and fouls with needCount 3,
			// and every later success event fouls again. descId is 211 when onlySolid is set, else
			// 11.
			if (count < 0)
			{
				dispatchEvent(new EventRulesFoul(2, FoulPriority.FOUL_PRIORITY_TOTAL_LIMIT, onlySolid?211:11, -1, new Dictionary<string, int>{{"needCount", count0 + 1}}));
			}
		}
		
		public override void moveStart()
		{
			
		}
		
		public override void moveFinish2()
		{
			
		}
		
		public override void setBallType(BallType _ballType)
		{}
		
		public override void endFirstMoveFoul()
		{}
		
		public override void replaceCtrl(IController _ctrl)
		{
		}

		public override void destroy()
		{
			rules.removeEventListener<EventRulesSuccess>(onCheckState);
			rules = null;
		}
		
		public int getShootLimit()
		{
			return count0;
		}
		
		public int getLastShoots()
		{
			return count;
		}
	}
}
