/*
 * Records, per ball id, the path a simulated shot takes, from the moment activate(true) is called
 * until activate(false). It does this by listening to world collision, pocket and stop events and
 * to rule fouls. startPredict clears the result and seeds the chosen ball's current position. Each
 * event then appends a point to that ball's list and sets ballPredict to that point plus the
 * outgoing velocity, or to null once the ball is inside. A foul flag, set by the rules and reset
 * only by startPredict, is stamped on every point recorded after the foul.
 */
using System.Collections.Generic;
using Interaction;
using Phys;
using Shared;
using Rules;
using GuiView;

namespace View

{
	public class PredictInfo
	{
		
		private PhysWorld world;
		private IGameRules rules;
		
		/// <summary>
		/// The same instance is reused: endPredict returns it, and the next startPredict clears it,
		/// so callers must finish with it before predicting again.
		/// </summary>
		private Dictionary<int,BallInfo> resInfo = new Dictionary<int,BallInfo>();
		
		private bool foul;
		
		public PredictInfo(PhysWorld _world,IGameRules _rules){
			world = _world;
			rules = _rules;
		}
		
		public void destroy(){
			activate(false);
			world = null;
			rules = null;
			resInfo = null;
		}
		
		public void activate(bool _b){
			if(_b){
				rules.addEventListener<EventRulesFoul>(onEventRulesFoul, 0);
				world.addEventListener<EventBallBallCollide>(onBallBallCollide, -1);
				world.addEventListener<EventBallWallCollide>(onBallWallCollide, -1);
				world.addEventListener<EventBallInside>(onBallInside, -1);
				world.addEventListener<EventPredictBallStop>(onPredictBallStop, 0);
			}else{
				rules.removeEventListener<EventRulesFoul>(onEventRulesFoul);
				world.removeEventListener<EventBallBallCollide>(onBallBallCollide);
				world.removeEventListener<EventBallWallCollide>(onBallWallCollide);
				world.removeEventListener<EventBallInside>(onBallInside);
				world.removeEventListener<EventPredictBallStop>(onPredictBallStop);
				
			}
		}
		
		public void startPredict(int _bitokId){
			resInfo.Clear();
			foul = false;
			if(!resInfo.ContainsKey(_bitokId)){
				resInfo.Add(_bitokId,new BallInfo());
			}
			// The seed point is never marked as a foul, because foul was reset just above.
			resInfo[_bitokId].ballsPos.Add(new BallPos(world.getBallPosition(_bitokId),false));
		}
		
		public Dictionary<int,BallInfo> endPredict(){
			return resInfo;
		}

		private void onBallBallCollide(EventBallBallCollide _ev){
			if(!resInfo.ContainsKey(_ev.id1)) resInfo.Add(_ev.id1,new BallInfo());
			if(!resInfo.ContainsKey(_ev.id2)) resInfo.Add(_ev.id2,new BallInfo());
			
			BallInfo r1 =resInfo[_ev.id1];
			r1.ballsPos.Add(new BallPos(new MyVector2D(_ev.pAx,_ev.pAy),foul));
			// ballPredict is the collision point moved by one velocity step. For example, point
			// (100,50) with velocity (3,-4) gives (103,46).
			r1.ballPredict = new MyVector2D(_ev.pAx + _ev.vAx , _ev.pAy + _ev.vAy);
			
			BallInfo r2 = resInfo[_ev.id2];
			r2.ballsPos.Add(new BallPos(new MyVector2D(_ev.pBx,_ev.pBy),foul));
			r2.ballPredict = new MyVector2D(_ev.pBx + _ev.vBx , _ev.pBy + _ev.vBy);
		}
		
		private void onBallWallCollide(EventBallWallCollide _ev){
			if(!resInfo.ContainsKey(_ev.id))resInfo.Add(_ev.id,new BallInfo());
			BallInfo r1 = resInfo[_ev.id];
			
			r1.ballsPos.Add(new BallPos(new MyVector2D(_ev.r0x,_ev.r0y),foul));
			r1.ballPredict = new MyVector2D(_ev.r0x + _ev.v1x , _ev.r0y + _ev.v1y);
		}
		
		private void onBallInside(EventBallInside _ev){
			if(!resInfo.ContainsKey(_ev.id))resInfo.Add(_ev.id,new BallInfo());
			BallInfo r1 = resInfo[_ev.id];
			r1.ballsPos.Add(new BallPos(new MyVector2D(_ev.posX,_ev.posY),foul));
			// A ball that ends up inside gets no continuation point, so its drawn path ends here.
			r1.ballPredict = null;
		}
		
		private void onPredictBallStop(EventPredictBallStop _ev){
			if(!resInfo.ContainsKey(_ev.id))resInfo.Add(_ev.id,new BallInfo());
			BallInfo r1 = resInfo[_ev.id];
			// The stop is kept apart from ballsPos, so it adds a marker but no line segment.
			r1.ballStop = new BallStop(new MyVector2D(_ev.stopPos.x,_ev.stopPos.y),_ev.stopDist);
		}
		
		private void onEventRulesFoul(EventRulesFoul _ev){
			foul = true;
		}
		
	}
	
	public class BallInfo{
		public MyVector2D ballPredict ;
		public List<BallPos> ballsPos;
		public BallStop ballStop;
		public BallInfo(){
			ballsPos = new List<BallPos>();
			ballStop = null;
		}
	}
	
	public class BallPos{
		public MyVector2D pos;
		public bool foul;
		public BallPos(MyVector2D _pos,bool _foul){
			pos = _pos;
			foul = _foul;
		}
	}
	
	public class BallStop{
		public MyVector2D stopPos;
		public float stopDist;
		public BallStop(MyVector2D _stopPos,float _stopDist){
			stopPos = _stopPos;
			stopDist = _stopDist;
		}
	}
}
