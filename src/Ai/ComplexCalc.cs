/*
 * Scores how hard a simulated AI shot is by building a running cost per ball from the physics
 * world's collision and pocket events. startAi subscribes to movement start and stop. A start in
 * the AI state resets the tallies and subscribes to ball-ball, ball-wall and ball-pocket events,
 * and the matching stop unsubscribes them. Each event updates one ball's cost through
 * setupComplex, which recomputes the lowest cost and raises EventAiComplexExeed once even that
 * exceeds the limit. After the rules report a result, callers read the costs through
 * getMinComplex.
 */
using System;
using System.Collections.Generic;
using Phys;
using Framework;

namespace Ai
{
	public class ComplexCalc : EventDispatcher
	{
		private PhysWorld world;
		/// <summary>
		/// Running cost per ball id; every reader treats a ball missing from it as cost 0.
		/// </summary>
		private Dictionary<int, int> ballsComplex;
		private int minComplex;
		private int complexLimit;
		/// <summary>
		/// Wall cost collected before the first ball-ball contact; returned when nothing was potted
		/// and there is no foul.
		/// </summary>
		private int whiteCollideComplex;
		private bool whiteBallCollide;

		public ComplexCalc(PhysWorld _world, int _complexLimit)
		{
			complexLimit = _complexLimit;
			world = _world;
		}
		
		public void destroy()
		{
			world.removeEventListener<EventMovementStart>(onAiStart);
			world.removeEventListener<EventBallAllStop>(onAiStop);
			world.removeEventListener<EventBallBallCollide>(onBallBallCollide);
			world.removeEventListener<EventBallWallCollide>(onBallWallCollide);
			world.removeEventListener<EventBallInside>(onBallInside);
		}
		
		public void startAi(bool _b)
		{
			if (_b)
			{
				world.addEventListener<EventMovementStart>(onAiStart);
				world.addEventListener<EventBallAllStop>(onAiStop);
			}
			else
			{
				world.removeEventListener<EventMovementStart>(onAiStart);
				world.removeEventListener<EventBallAllStop>(onAiStop);
			}
		}

		void newMove2()
		{
			ballsComplex = new Dictionary<int, int>();
			minComplex = 0;
			whiteCollideComplex = 0;
			whiteBallCollide = false;
		}

		void onAiStart(EventMovementStart _ev)
		{
			if (_ev.state != PhysState.PHYS_STATE_AI) return;
			newMove2();
			world.addEventListener<EventBallBallCollide>(onBallBallCollide);
			world.addEventListener<EventBallWallCollide>(onBallWallCollide);
			world.addEventListener<EventBallInside>(onBallInside);
		}
		
		void onAiStop(EventBallAllStop _ev)
		{
			if (_ev.state != PhysState.PHYS_STATE_AI) return;
			world.removeEventListener<EventBallBallCollide>(onBallBallCollide);
			world.removeEventListener<EventBallWallCollide>(onBallWallCollide);
			world.removeEventListener<EventBallInside>(onBallInside);
		}

		void onBallBallCollide(EventBallBallCollide _ev)
		{
			// Any ball-ball contact ends the phase counted in whiteCollideComplex, even one
			// between two object balls.
			whiteBallCollide = true;
			int minC1 = 0;
			int minC2 = 0;
			if (ballsComplex.ContainsKey(_ev.id1)) minC1 = ballsComplex[_ev.id1];
			if (ballsComplex.ContainsKey(_ev.id2)) minC2 = ballsComplex[_ev.id2];
			// Both balls get the higher of their two costs plus 20; for example, costs 10 and 30
			// give each ball 50.
			int curMax = Math.Max(minC1, minC2);
			setupComplex(_ev.id1, curMax + 20);
			setupComplex(_ev.id2, curMax + 20);
		}

		void onBallWallCollide(EventBallWallCollide _ev)
		{
			// A wall hit costs 10 by default. A near-type collision is free except for ball 0, and
			// any other collision type with fi below 0.1 is free.
			int complex = 10;
			if (_ev.collType == CollisionType.COLLISION_NEAR)
			{
				if (_ev.id != 0) complex = 0;
			}
			else if (_ev.fi < 0.1)
			{
				complex = 0;
			}
			// Ball 0 hitting a Dot shape costs 1.5 times as much, so 10 becomes 15.
			if (_ev.shapeType == "Dot" && _ev.id == 0) complex = (int)(complex * 1.5);
				
			if (!whiteBallCollide) whiteCollideComplex += complex;
				
			int curC = 0;
			if (ballsComplex.ContainsKey(_ev.id)) curC = ballsComplex[_ev.id];
			setupComplex(_ev.id, curC+complex);
		}
		
		void onBallInside(EventBallInside _ev)
		{
			int curC = 0;
			if (ballsComplex.ContainsKey(_ev.id)) curC = ballsComplex[_ev.id];
			setupComplex(_ev.id, curC + 10);
		}
		
		void setupComplex(int _ballId, int _d)
		{
			ballsComplex[_ballId] = _d;
			// -1 means no value has been read yet; the dictionary always has at least one entry
			// here because the line above writes into it.
			int min = -1;
			foreach(KeyValuePair<int, int> kvp in ballsComplex)
			{
				if (min == -1) min = kvp.Value;
				else if (kvp.Value < min) min = kvp.Value;
			}
			
			minComplex = min;
			// Raised on every update while the minimum stays above the limit, so listeners may
			// receive it more than once per trial.
			if (minComplex > complexLimit) dispatchEvent(new EventAiComplexExeed());
		}
		
		public int getMinComplex(Dictionary<int, string> _balls, int _foulState)
		{
			// Balls in _balls that have no recorded cost are skipped, so if none has one the
			// result stays Int32.MaxValue.
			int minC = Int32.MaxValue;
			if (_balls.Count == 0)
			{
				// Nothing potted: a foul state of 0 or less returns the pre-contact wall cost,
				// otherwise 0.
				if (_foulState <= 0) return whiteCollideComplex;
				return 0;
			}
			
			foreach(KeyValuePair<int, string> kvp in _balls)
			{
				int sucBall = kvp.Key;
				if (ballsComplex.ContainsKey(sucBall) && ballsComplex[sucBall] < minC)
				{
					minC = ballsComplex[sucBall];
				}
			}
			return minC;
		}
		
		public int getMinComplex(int _ballId)
		{
			int minC = 0;
			if (ballsComplex.ContainsKey(_ballId)) minC = ballsComplex[_ballId];
			return minC;
		}
	}
}
