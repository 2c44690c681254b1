/*
 * Moves the balls by jumping between predicted collisions. doHit sets the cue ball moving, finds
 * the first collision and subscribes onUpdate to frame commands. Each frame, update resolves every
 * collision due by then, places the moving balls and dispatches every ball's position. Once no
 * ball moves, it unsubscribes, calls changeT0(0) on every ball and sends EventBallAllStop.
 */
using System.Collections.Generic;
using Framework;
using Shared;

namespace Phys
{
	public class Simulation : EventDispatcher
	{
		private CollisionResolver		resolver;
		private CollisionManager		collision;
		private List<IndBall>			ballsArr;
		private CollisionPoint			nearestCp;
		/// <summary>
		/// Set only in doHit, so onUpdate measures time from the hit, not from the previous frame.
		/// </summary>
		private float					prevTime;		
		
		public Simulation(CollisionResolver _resolver, CollisionManager _collision, List<IndBall> _balls)
		{
			ballsArr = _balls;
			resolver = _resolver;
			collision = _collision;
			nearestCp = new CollisionPoint(0);
		}
		
		public void doHit(int _id, float _cueRotate, float _cueForce, MyVector2D _spin, float _t)
		{
			prevTime = _t;
			
			for (int i = 0; i < ballsArr.Count; ++i)
			{
				PhysBall ball = ballsArr[i].ball;
				ball.setVelocity(0, 0);
			}
			
			PhysBall lightBall = collision.getBallById(_id);
			// Converts degrees to radians: 90 degrees gives velocity (0, _cueForce) and 0 degrees
			// gives (_cueForce, 0).
			lightBall.setVelocity(_cueForce*UnityEngine.Mathf.Cos(_cueRotate/180*UnityEngine.Mathf.PI), _cueForce*UnityEngine.Mathf.Sin(_cueRotate/180*UnityEngine.Mathf.PI));
			lightBall.setRotation2(_spin);

			collision.updateAllBall(0);
			nearestCp.copy(collision.findNearestCollisionThrowBalls());
					
			FW.addCmdListener<CmdNUnityUpdate>(onUpdate);
		}
		
		private void onUpdate(CmdNUnityUpdate _cmd)
		{
			float currTime = FW.getTimeSecs();
			float deltaTime = UsefulFunc.toPrecision(currTime - prevTime, 6);
			update(deltaTime);
		}
		
		public void update(float t)
		{
			// Resolves collisions in time order until the next one lies beyond t, updating the
			// ball bodies of each resolved contact before searching again.
			while (t > nearestCp.t)
			{
				resolver.resolveContact(nearestCp, false);
				
				PhysBall pb;
				
				if (nearestCp.bodyA.shapeType == "Ball")
				{
					pb = nearestCp.bodyA as PhysBall;
					collision.updateBallCollision(pb, nearestCp.t);
				}
				
				if (nearestCp.bodyB.shapeType == "Ball")
				{
					pb = nearestCp.bodyB as PhysBall;
					collision.updateBallCollision(pb, nearestCp.t);
				}
				
				CollisionPoint temp = collision.findNearestCollisionThrowBalls();
				
				if (temp != null)
				{
					nearestCp.copy(temp);
				}
				else
				{
					// With no collision left, a next time of 20000 ends the loop for any t up to
					// that value.
					nearestCp.t = 20000;
				}
			}
			
			bool allBallsFinishedMovement = true;
			
			for (int i = 0 ; i < ballsArr.Count; ++i)
			{
				PhysBall pb = ballsArr[i].ball;
				// A ball whose stop time is not -10000 counts as moving and is placed at time t,
				// but positions are dispatched for every ball.
				if (pb.getStopTime2() != -10000)
				{
					pb.calcPosition(t);
					allBallsFinishedMovement = false;
				}
				
				dispatchEvent(new EventBallPosition(ballsArr[i].id, pb.r.x, pb.r.y));
			}
			
			if (allBallsFinishedMovement)
			{
				FW.removeCmdListener<CmdNUnityUpdate>(onUpdate);
				
				stopProcess2();
				dispatchEvent(new EventBallAllStop());
			}
		}
		
		private void stopProcess2()
		{
			for (int i = 0; i < ballsArr.Count; ++i)
			{
				PhysBall ball = ballsArr[i].ball;
				ball.changeT0(0);
			}
		}
		
		public bool isBallsInside()
		{
			// Two balls count as overlapping when closer than 90% of a diameter, that is 1.8
			// radii. Squared distances are compared, so no square root is needed. Returns false
			// for fewer than two balls.
			float dist0 = 2.0f*PhysWorld.BALL_RADIUS*(1 - 0.1f);
			
			for (int i = 0; i < ballsArr.Count - 1; ++i)
			{
				for (int j = i + 1; j < ballsArr.Count; ++j)
				{
					float dd = ballsArr[i].ball.r0.distSqr2(ballsArr[j].ball.r0);
					if (dd < dist0*dist0)
					{
						return true;
					}
				}
			}
			return false;
		}
		
		public float calcCheckSumm()
		{
			float summ = 0.0f;
			for (int i = 0; i < ballsArr.Count; ++i)
			{
				PhysBall ball = ballsArr[i].ball;
				summ += ball.r.x;
				summ += ball.r.y;
			}
			return summ;
		}
		
		public void destroy()
		{
			FW.removeCmdListener<CmdNUnityUpdate>(onUpdate);
			
			resolver = null;
			ballsArr = null;
			nearestCp = null;
		}
	}
}
