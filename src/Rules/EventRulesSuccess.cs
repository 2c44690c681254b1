/*
 * Reports a move's outcome: a SuccessState, the foul state and description id, and a map from ball
 * id to string. TotalMoveLimit treats successState 0 or below, or foulState 1 or more, as a spent
 * shot.
 */
using System.Collections.Generic;
using Framework;

namespace Rules
{
	public class EventRulesSuccess
	{
		public SuccessState					successState;
		public Dictionary<int, string>		successBalls;
		public int							foulState;
		public int							foulDescId;

		
		public EventRulesSuccess(SuccessState _successState, int _foulState, int _foulDesc, Dictionary<int, string> _successBalls)
		{
			successState = _successState;
			successBalls = _successBalls;
			foulState = _foulState;
			foulDescId = _foulDesc;
		}
	}
}
