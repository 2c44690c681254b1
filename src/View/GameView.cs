/*
 * Turns controller input and rule events for one table into cue animation calls and framework
 * commands. The constructor builds the cue, ball, foul and prediction helpers on the shared
 * PhysWorld and subscribes handlers to the controller and the rules. destroy undoes both and nulls
 * every field, so it must run exactly once before the view is dropped; a second call would fail on
 * the first helper. Rotate, force and shoot events only drive CueGraph, while place, attach, spin
 * and pocket events also send commands through FW.
 */
using System;
using Framework;
using Shared;
using Interaction;
using Phys;
using Rules;
using Bill.Game;
using Bill.Ui;
using GuiView;

namespace View

{
	public class GameView
	{
		
		CueGraph cueGraph;
		BallGraphics ballGraphics;
		PredictionView predictionView;
		FoulInformer foulInformer;
		
		IController ctrl;
		IGameRules rules;
		PhysWorld world;
		
		
		/** _rid - ранг номер комнаты */
		public GameView(PhysWorld _world,IGameRules _rules, IController _c,int _rid){
			world = _world;
			cueGraph = new CueGraph(world);
			ballGraphics=new BallGraphics(_world);
			
			ctrl = _c;
			ctrl.addEventListener<EventCtrlRotate>(onCtrlRotate, 0);
			ctrl.addEventListener<EventCtrlForce>(onCtrlForce, 0);
			ctrl.addEventListener<EventCtrlShoot>(onCtrlShoot, 0);
			ctrl.addEventListener<EventCtrlAttachBall>(onCtrlAttachBall, 0);
			ctrl.addEventListener<EventCtrlPlace>(onEventCtrlPlace, 0);
			ctrl.addEventListener<EventCtrlSpin>(onEventCtrlSpin, 0);
			ctrl.addEventListener<EventCtrlPocket>(onEventCtrlPocket, 0);
			
			rules = _rules;
			rules.addEventListener<EventRulesTypeChoose>(onEventRulesBallType, 0);
			rules.addEventListener<EventQuestInfo>(onEventQuestInfo, 0);
			rules.addEventListener<EventRulesNextPlayer>(onEventRulesNextPlayer, 0);
			
			
			foulInformer=new FoulInformer(rules,world);
			// _rid is passed on to PredictionView, where it selects the base length of the aiming
			// help line.
			predictionView = new PredictionView(world,_rules,_c,_rid);
		}
		
		public void setCueHelp(int _cueHelp){
			predictionView.setCueHelp(_cueHelp);
		}
		
		public void destroy(){
			cueGraph.destroy();
			cueGraph = null;
			foulInformer.destroy();
			foulInformer = null;
			ballGraphics.destroy();/*слабое место, зависимость от BallGraphics*/
			ballGraphics=null;
			predictionView.destroy();
			predictionView = null;


			ctrl.removeEventListener<EventCtrlRotate>(onCtrlRotate);
			ctrl.removeEventListener<EventCtrlForce>(onCtrlForce);
			ctrl.removeEventListener<EventCtrlAttachBall>(onCtrlAttachBall);
			ctrl.removeEventListener<EventCtrlShoot>(onCtrlShoot);
			ctrl.removeEventListener<EventCtrlPlace>(onEventCtrlPlace);
			ctrl.removeEventListener<EventCtrlSpin>(onEventCtrlSpin);
			ctrl.removeEventListener<EventCtrlPocket>(onEventCtrlPocket);
			ctrl = null;

			rules.removeEventListener<EventRulesTypeChoose>(onEventRulesBallType);
			rules.removeEventListener<EventQuestInfo>(onEventQuestInfo);
			rules.removeEventListener<EventRulesNextPlayer>(onEventRulesNextPlayer);
			rules = null;
			world = null;
		}
		
		private void onCtrlRotate(EventCtrlRotate _ev){
			cueGraph.setRotation(_ev.ang);
		}
		
		private void onCtrlForce(EventCtrlForce _ev){
			cueGraph.setForce(_ev.force);
		}
		
		private void onCtrlShoot(EventCtrlShoot _ev){
			cueGraph.shootAnim(_ev);
		}
		
		private void onEventCtrlPlace(EventCtrlPlace _ev){ 
			// Ball 0 is the ball placed by hand, and the same ball that PredictionView simulates.
			// The position is read back from the world rather than taken from _ev, so the cue
			// attaches to whatever the world stored.
			world.setBallPosition3(0, _ev.x, _ev.y);
			MyVector2D v = world.getBallPosition(0);
			cueGraph.attach(v);
		}
		
		private void onCtrlAttachBall(EventCtrlAttachBall _ev)
		{
			MyVector2D v = world.getBallPosition(_ev.ballId);
			
			// The turn-start command carries the attached ball's position plus the event's drag,
			// viewer and pocket-select flags. The cue is attached only after the command is sent.
			FW.dispatchCmd(CmdNTurnBegins.init(v.x,v.y,_ev.dragOn,_ev.isVwr,_ev.pocketSelect));
			cueGraph.attach(v);
		}
		private void onEventCtrlSpin(EventCtrlSpin _ev)
		{
			MyVector2D ballMove = new MyVector2D(_ev.dx, _ev.dy);
			// ball move amp must never exceed graph radius
			ballMove.clampMax(_ev.graphRad);
			FW.dispatchCmd(CmdNSpinChanged.init(ballMove.x, ballMove.y, _ev.graphRad));
			
		}
		

		
		private void onEventCtrlPocket(EventCtrlPocket _ev){
			// A pocket id is "p" followed by a one-based number and is sent on as zero-based, so
			// "p3" becomes 2. Ids starting with any other character are ignored. An empty id makes
			// Substring throw, and a non-numeric suffix makes Convert.ToInt32 throw.
			if(_ev.pocketId.Substring(0,1) == "p"){
				string str = _ev.pocketId.Substring(1);
				int _pocketId = Convert.ToInt32(str)-1;
				FW.dispatchCmd(CmdNPocketSelected.init(_pocketId));
			}
		}
		
		private void onEventRulesBallType(EventRulesTypeChoose _ev){
			// For the left seat, each listed rules ball type maps to its UI counterpart. For the
			// other seat only black is reported, as OPP_BLACK, and every other type sends nothing.
			if(_ev.userSitLeft){
				switch(_ev.ballType){
				case Rules.BallType.BALL_SOLID:
					FW.dispatchCmd(CmdNVwrBallTypeChanged.init(Bill.Game.BallType.MONOCHROMATIC));
					break;
				case Rules.BallType.BALL_STRIPE:
					FW.dispatchCmd(CmdNVwrBallTypeChanged.init(Bill.Game.BallType.DICHROMATIC));
					break;
				case Rules.BallType.BALL_BLACK:
					FW.dispatchCmd(CmdNVwrBallTypeChanged.init(Bill.Game.BallType.BLACK));
					break;
				case Rules.BallType.BALL_WHITE:
					FW.dispatchCmd(CmdNVwrBallTypeChanged.init(Bill.Game.BallType.WHITE));
					break;
				case Rules.BallType.BALL_NONE:
					FW.dispatchCmd(CmdNVwrBallTypeChanged.init(Bill.Game.BallType.NONE));
					break;
				}
			}
			if(!_ev.userSitLeft && _ev.ballType == Rules.BallType.BALL_BLACK){
				FW.dispatchCmd(CmdNVwrBallTypeChanged.init(Bill.Game.BallType.OPP_BLACK));
			}
		}
		
		private void onEventQuestInfo(EventQuestInfo _ev){
			FW.dispatchCmd(CmdNQuestStateChanged.init(_ev.type,_ev.max,_ev.n,_ev.pos,_ev.mp));
		}
		
		private void onEventRulesNextPlayer(EventRulesNextPlayer _ev){
			// The mover-changed command is skipped when the container holds exactly one
			// controller.
			if((ctrl as ContainerController).getCtrlCount() != 1){
				FW.dispatchCmd(CmdNMoverChanged.init(_ev.userSitLeft,_ev.foulAfterShoot));
			}
			
		}


		
		
	}
}
