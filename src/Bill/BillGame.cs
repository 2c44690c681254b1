/*
 * Runs one match at a time in response to framework commands. A mode start request tears down any
 * running match and builds the game for the mode's id. It then attaches a gadget handler, cue
 * settings and sound, creates achievement trackers for the viewer and reports for each achievement
 * whether it is active. End handlers call destroy before they send the end notice, so trackers and
 * listeners are released first. mode1P1 outlives single matches and is cleared only on the return
 * to the lobby.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Bill
{
	class BillGame
	{
		global::Game.GameMain game;
		MelviNix.GameSound sound;
		Gadget gadget;
		CueProp vwrCueProp;
		OppCue oppCueProp;	
		Game.GameMode currMode;
		/// <summary>
		/// Trackers for the current match; destroy releases each one and empties the list.
		/// </summary>
		List<Achive.GameAchive> gameAchives = new List<Achive.GameAchive>();
		
		global::Game.GameNetSend gameNetSend;
		GameNetReceive gameNetReceive;

		/// <summary>
		/// Kept across matches, so takeNext moves its sequence forward on each start; only the
		/// lobby state clears it.
		/// </summary>
		Mode1P1Script mode1P1;

		public BillGame()
		{
			View.FoulDesc fd = new View.FoulDesc();
			View.TaskDesc td = new View.TaskDesc();

			vwrCueProp = new CueProp();			
			oppCueProp = new OppCue();			
			gameNetReceive = new GameNetReceive();

			Framework.FW.addCmdListener<Framework.CmdQGameStateSet>(onCmdQGameStateSet);
			Framework.FW.addCmdListener<Game.CmdGameModeStartReq>(onCmdGameModeStartReq);
			Framework.FW.addCmdListener<GuiView.CmdSkip>(onCmdSkip);	
			Framework.FW.addCmdListener<global::Game.CmdVwrTimeOut>(onVwrTimeOut);	
			Framework.FW.addCmdListener<global::Game.CmdOppTimeOut>(onOppTimeOut);		
			Framework.FW.addCmdListener<Game.CmdGameSwapOpponentAi>(onCmdGameSwapOpponentAi);
		}

		void onCmdGameModeStartReq(Game.CmdGameModeStartReq _cmd)
		{
			Framework.FW.dispatchCmd(Test.CmdTestText.init("BillGame::onCmdGameModeStartReq", -1));
			// Releases the previous match's listeners and trackers before the new match is built.
			destroy();	
			currMode = _cmd.getMode();

			create(currMode.getParent().getID(), currMode.getID(), currMode.getProgress(), 
				currMode.getComplexity(), _cmd.getIsVwrMoveFirst(), _cmd.getRand0());

			Achive.CmdCurrentAchivements cca = Achive.CmdCurrentAchivements.init();
			Framework.FW.dispatchCmd(cca);

			// The list is read only after the command above has been dispatched.
			List<Achive.AchiveBase> all = Achive.CmdCurrentAchivements.getAllAchivements();
			if(all != null) {
				foreach(Achive.AchiveBase ab in all) {
					Achive.GameAchive achive = null;
					Rules.IGameRules rules = game.getVwrRules();
					Interaction.IController ctrl = game.getVwrCtrl();

					// When the viewer has no rules object no tracker is made, and the achievement
					// is reported below with false.
					if(rules != null) {
						int reward = 0;
						Game.GameCurrency curr = 0;
						_cmd.getMode().getAwardCurrency(out reward, out curr);
                        // Location is the parent's id and mode is the mode's id, the same values
                        // create received. The viewer's cue, table and ball ids come from
                        // vwrCueProp.
                        achive = Achive.CreateGameAchive.createGameAchive(ab.getId(), ab.getDesc(), currMode.getParent().getID(), currMode.getID(), currMode.getComplexity(), reward, vwrCueProp.cueId, vwrCueProp.tableId, vwrCueProp.ballsId, vwrCueProp.force, game.world, rules, ctrl, game.getRules());
					}

					if(achive != null)
						gameAchives.Add(achive);

					// Sent for every achievement: true if a tracker now watches it, and false if
					// it was filtered out or not created.
					Framework.FW.dispatchCmd(Achive.CmdAchivementDeactivate.init(ab.getId(), achive != null));
				}
			}
		}

		/// <summary>
		/// mode picks the game factory: 0, 4 and 5 use Quest, 1 uses Training, 2 uses GameAiSimple,
		/// 3 uses Game8kaAi, 6 and 7 use Game8kaOpp, and 9 uses Game1P1. Only 6, 7 and 9 create
		/// gameNetSend.
		/// </summary>
		void create(int location, int mode, int num, int complex, bool _vwrShotFirst, int _rand0)
		{
			// game
			if(mode == 0 || mode == 4 || mode == 5)
				game = MelviNix.Quest.createGame(location, mode, num, complex);
			else if(mode == 1)
				game = MelviNix.Training.createGame(location, complex);
			else if(mode == 2) 
				game = MelviNix.GameAiSimple.createGame(location, num, complex);
			else if(mode == 3)
				game = MelviNix.Game8kaAi.createGame(location, MelviNix.Game8kaType.GAME8KA_NORMAL);
			else if(mode == 6 || mode == 7) {
				game = MelviNix.Game8kaOpp.createGame(location, oppCueProp.getOppCueId(), gameNetReceive, _rand0);
				gameNetSend = new global::Game.GameNetSend(game.getVwrCtrl());
			} else if(mode == 9) {
				if(mode1P1 == null)
					mode1P1 = new Mode1P1Script(_rand0);

				mode1P1.takeNext();

				game = MelviNix.Game1P1.createGame(mode1P1.getNum(), mode1P1.getLastShoots(), mode1P1.getRound(), gameNetReceive, oppCueProp.getOppCueId());
				gameNetSend = new global::Game.GameNetSend(game.getVwrCtrl());
			}

			// Mode 9 gives the gadget handler game.getCtrl() and true; the other modes pass the
			// user controller and false.
			gadget = new Gadget(mode == 9 ? game.getCtrl() : game.getUserController(), mode == 9);
			gadget.giveFreeGadget(location, mode, num, complex);

			// параметры пользовательского кия			
			game.getVwrCtrl().setSpinCapability(vwrCueProp.spin);
			game.getVwrCtrl().setForceCapability(vwrCueProp.force);
			game.setCueHelp(vwrCueProp.help);

			// подписываемся на события
			game.addEventListener<Rules.EventRulesWin>(onWin);
			game.addEventListener<Rules.EventRulesLoose>(onLoose);
			game.start(_vwrShotFirst);

			sound = new MelviNix.GameSound(game.world, game.ctrl);
		}


		void onCmdQGameStateSet(Framework.CmdQGameStateSet _cmd)
		{
			// Leaving for the lobby also drops the 1P1 script, so the next mode 9 start builds a
			// new one from its random seed.
			if(_cmd.getState() == Framework.GameState.LOBBY_SCR) {
				if(mode1P1 != null) {
					mode1P1.destroy();
					mode1P1 = null;
				}
				
				Framework.FW.dispatchCmd(Game.CmdNTurnEnds.init(true));
				destroy();
			}
		}	

		int getCashBonus() {
			GuiView.CmdBonusValue cb = GuiView.CmdBonusValue.init();
			Framework.FW.dispatchCmd(cb);
			return cb.getBonusReward();
		}

		void onWin(Rules.EventRulesWin _ev)
		{
			Framework.FW.dispatchCmd(Test.CmdTestText.init("BillGame::onWin", -1));
			destroy();
			// When userSitLeft is true, COMPLETED is sent with the cash bonus, tagged 1P1_COMPLETE
			// when every 1P1 task is done. Otherwise FAILED is sent with no bonus and the 1P1
			// extra is granted.
			if(_ev.userSitLeft) {
				string userWin = string.Empty;

				if(mode1P1 != null && mode1P1.checkCompleteAllTasks()) {
					userWin = "1P1_COMPLETE";
				}

				Framework.FW.dispatchCmd(Game.CmdGameModeEndNot.init(currMode, Game.CmdGameModeEndNot.STATUS.COMPLETED, userWin, getCashBonus()));
			} else {
				Framework.FW.dispatchCmd(Game.CmdGameModeEndNot.init(currMode, Game.CmdGameModeEndNot.STATUS.FAILED, GuiView.GameLocalize.GetText("opponentWin"), 0));
				if(mode1P1 != null)
					mode1P1.give1P1Extra();
			}
		}

		void onLoose(Rules.EventRulesLoose _ev)
		{
			Framework.FW.dispatchCmd(Test.CmdTestText.init("BillGame::onLoose", -1));
			destroy();
			// Mirrors onWin: a loss with userSitLeft true is the viewer's failure and carries the
			// foul text; otherwise the viewer completes and gets the cash bonus.
			if(_ev.userSitLeft) {
				Framework.FW.dispatchCmd(Game.CmdGameModeEndNot.init(currMode, Game.CmdGameModeEndNot.STATUS.FAILED, View.FoulDesc.getFoulById(_ev.descId, _ev.extInfo, _ev.userSitLeft), 0));
				if(mode1P1 != null)
					mode1P1.give1P1Extra();
			} else {
				Framework.FW.dispatchCmd(Game.CmdGameModeEndNot.init(currMode, Game.CmdGameModeEndNot.STATUS.COMPLETED, string.Empty, getCashBonus()));
			}
		}		

		/// <summary>
		/// Achievement trackers go first, then the sound, then the game's listeners before
		/// game.destroy, then the gadget and the network sender. Each part is null-checked, so this
		/// can run again after a match has already ended.
		/// </summary>
		void destroy()
		{
			Framework.FW.dispatchCmd(Game.CmdQOnTableObjectsClear.init());
			foreach(Achive.GameAchive a in gameAchives)
				a.destroy();
			gameAchives.Clear();
			
			if(sound != null) { 
				sound.destroy(); 
				sound = null; 
			}
			
			if(game != null) { 
				game.removeEventListener<Rules.EventRulesWin>(onWin);
				game.removeEventListener<Rules.EventRulesLoose>(onLoose);
				game.destroy(); 
				game = null;
			}
			
			if(gadget != null) {
				gadget.destroy();
				gadget = null;
			}

			if(gameNetSend != null) {
				gameNetSend.destroy();
				gameNetSend = null;
			}

			gameNetReceive.pause2(false);
		}

		private void onCmdSkip(GuiView.CmdSkip _cmdSkip)
		{
			Framework.FW.dispatchCmd(Game.CmdNTurnEnds.init(true));
			// Skip forces a win for the viewer through its rules object, which needs a running
			// game.
			game.getVwrRules().doWin();
		}

		void onVwrTimeOut(global::Game.CmdVwrTimeOut _cmd) {
			Framework.FW.dispatchCmd(Test.CmdTestText.init("BillGame::onVwrTimeOut", -1));
			Framework.FW.dispatchCmd(Game.CmdNTurnEnds.init(true));
			destroy();
			Framework.FW.dispatchCmd(Game.CmdGameModeEndNot.init(currMode, Game.CmdGameModeEndNot.STATUS.FAILED, GuiView.GameLocalize.GetText("timeOut"), 0));
			if(mode1P1 != null)
				mode1P1.give1P1Extra();
		}

		void onOppTimeOut(global::Game.CmdOppTimeOut _cmd) {
			Framework.FW.dispatchCmd(Test.CmdTestText.init("BillGame::onOppTimeOut", -1));
			Framework.FW.dispatchCmd(Game.CmdNTurnEnds.init(true));
			// In 1P1 an opponent timeout ends the match as failed; in other modes it is a viewer
			// win.
			if(currMode.getID() == Game.GameMode.ID_1P1) {
				Framework.FW.dispatchCmd(Game.CmdNTurnEnds.init(true));
				destroy();
				Framework.FW.dispatchCmd(Game.CmdGameModeEndNot.init(currMode, Game.CmdGameModeEndNot.STATUS.FAILED, "timeOut", 0));
				if(mode1P1 != null)
					mode1P1.give1P1Extra();
			} else game.getVwrRules().doWin();
		}

		void onCmdGameSwapOpponentAi(Game.CmdGameSwapOpponentAi _cmd)
		{
			Framework.FW.dispatchCmd(Test.CmdTestText.init("BillGame::onCmdGameSwapOpponentAi", -1));
			if(gameNetSend != null) {
				gameNetSend.destroy();
				gameNetSend = null;
			}
			if(game != null) {
				// When the opponent leaves, a 1P1 match ends as failed, while other modes go on
				// with createAiController(1, game) on the running game.
				if(currMode.getID() == Game.GameMode.ID_1P1) {
					Framework.FW.dispatchCmd(Game.CmdNTurnEnds.init(true));
					destroy();
					Framework.FW.dispatchCmd(Game.CmdGameModeEndNot.init(currMode, Game.CmdGameModeEndNot.STATUS.FAILED, "oppLeft", 0));
				} else MelviNix.Game8kaAi.createAiController(1, game);
			}
		}
	}
}
