/*
 * Builds and owns one game: the physics world with its field and starting balls, the controller
 * and rules containers, the turn flow and the view. Players are registered through addPlayer or
 * add2Player, which also create an AiManager for each AI controller and remember the user
 * controller. start then hands control to GameFlow. Win and lose events from the rules are
 * dispatched again to this object's own listeners, and destroy shuts all of it down.
 */
using System.Collections.Generic;
using Framework;
using View;
using Phys;
using Interaction;
using Rules;
using Ai;
using MelviNix;

namespace Game
{
	public class GameMain : EventDispatcher
	{
		public PhysWorld world;
		private GameView gameView;
		public ContainerController ctrl;
		private ContainerRules rules;
		private GameFlow gameFlow;
		private List<AiManager> aiManagers = new List<AiManager>();
		private IController userController;
		
		public GameMain(List<FirstBallInfo> _firstBalls, List<Dictionary<string, object>> _collisionInfo, int _rid)
		{
			world = new PhysWorld();
			
			world.createField(_collisionInfo);
			ctrl = new ContainerController();
			rules = new ContainerRules();
			rules.addEventListener<EventRulesWin>(onWin, -1);
			rules.addEventListener<EventRulesLoose>(onLoose, -1);
			gameFlow = new GameFlow(rules, ctrl);
			
			gameView = new View.GameView(world, rules, ctrl, _rid);
			// Each ball is created first and then placed, with its graphId used as the physics id.
			for(int i = 0; i < _firstBalls.Count; i++)
			{
				world.createBall(_firstBalls[i].graphId, true);
				world.setBallPosition3(_firstBalls[i].graphId, _firstBalls[i].pos.x, _firstBalls[i].pos.y);
			}
		}

		public void setCueHelp(int _cueHelp)
		{
			gameView.setCueHelp(_cueHelp);
		}
		
		public IController getVwrCtrl()
		{
			return ctrl.getVwrCtrl();
		}

		public IController getCtrl()
		{
			return ctrl;
		}
		
		public IGameRules getVwrRules()
		{
			return rules.getVwrRules();
		}
		
		public IGameRules getOppRules()
		{
			return rules.getOppRules();
		}
		
		public IGameRules getRules()
		{
			return rules;
		}
	
		public void replaceOppController(IController _newCtrl)
		{
			ctrl.replaceOppController(_newCtrl);
			IGameRules oppRules = rules.getOppRules();
			oppRules.replaceCtrl(_newCtrl);
			// A new AI controller gets its own AiManager bound to the opponent's rules; earlier
			// managers stay in the list until destroy.
			if (_newCtrl is AiController) aiManagers.Add(new AiManager(world, oppRules, _newCtrl as AiController));
			
			// If the replacement is already active, the current move is restarted so that it takes
			// over.
			if (_newCtrl.isActive())
			{
				gameFlow.restartMove();
			}
		}
		
		public void addPlayer(IController _ctrl, IGameRules _rules)
		{
			ctrl.addController(_ctrl);
			rules.addRules(_rules);
			if (_ctrl is AiController) aiManagers.Add(new AiManager(world, _rules, _ctrl as AiController));
			if (_ctrl is UserController) userController = _ctrl;
		}
		
		public void add2Player(IController _ctrl1, IController _ctrl2, IGameRules _rules)
		{
			ctrl.addController(_ctrl1);
			ctrl.addController(_ctrl2);
			// Both controllers are added, but only one rules object, which they share.
			rules.addRules(_rules);
			if (_ctrl1 is AiController) aiManagers.Add(new AiManager(world, _rules, _ctrl1 as AiController));
			if (_ctrl2 is AiController) aiManagers.Add(new AiManager(world, _rules, _ctrl2 as AiController));
			if (_ctrl1 is UserController) userController = _ctrl1;
			// If both controllers are user controllers, the second one is kept.
			if (_ctrl2 is UserController) userController = _ctrl2;
		}
		
		public IController getUserController()
		{
			return userController;
		}

		public void start(bool _vwrFirst)
		{
			gameFlow.startGame(_vwrFirst);
		}

		void onWin(EventRulesWin _ev)
		{
			dispatchEvent(_ev);
		}

		void onLoose(EventRulesLoose _ev)
		{
			dispatchEvent(_ev);
		}
		
		public void destroy()
		{
			world.destroy();
			gameView.destroy();
			ctrl.destroy();
			rules.removeEventListener<EventRulesWin>(onWin);
			rules.removeEventListener<EventRulesLoose>(onLoose);
			rules.destroy();
			gameFlow.destroy();
			foreach(AiManager ai in aiManagers)
			{
				ai.destroy();
			}
			aiManagers.Clear();
		}
	}
}
