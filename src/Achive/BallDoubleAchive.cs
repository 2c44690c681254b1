/*
 * Adds one progress for each successful, foul-free shot that pockets at least numNeedBalls balls,
 * optionally only when those balls land in more than one pocket.
 */
using UnityEngine;

namespace Achive
{
	public class BallDoubleAchive : GameAchive
	{
		private Rules.IGameRules rules;
		private int numNeedBalls;
		private bool diffPockets;
		
		public BallDoubleAchive(Rules.IGameRules _rules, int _needNums = 2, bool _diffPockets = false)
            : base()
		{
			numNeedBalls = _needNums;
			diffPockets = _diffPockets;
			rules = _rules;
			rules.addEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
		}
		
		private void onEventRulesSuccess(Rules.EventRulesSuccess _ev)
		{
			if(_ev.successState <= 0 || _ev.foulState > 0)
			{
				return;
			}

			if(_ev.successBalls.Count < numNeedBalls)
				return;
			
			if(!diffPockets)
			{
				increaseProgress(1);
				return;
			}
			
			// The first ball's pocket is remembered, and the first later ball in a different
			// pocket adds one and returns, so a shot adds at most one.
			string currPocket = string.Empty;
			foreach(var ball in _ev.successBalls)
			{
				if(currPocket == string.Empty)
				{
					currPocket = ball.Value;
				} else if(currPocket != ball.Value)
				{
					increaseProgress(1);
					return;
				}
			}
		}
		
		public override void destroy()
		{
			rules.removeEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
			rules = null;
		}
	}
}
