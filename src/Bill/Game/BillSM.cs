/*
 * Sets up the game session and reacts to framework commands. The constructor records itself as the
 * static instance, builds five locations with their modes for a new Game, restores saved XP and
 * rank, and subscribes to turn, mode-end and achievement commands. The static turn getters read
 * through that instance. A completed mode credits currency and saves mode progress, and each
 * completed achievement advances rank. The turn commands defined below reuse one instance per
 * type.
 */
using System.Collections.Generic;

using UnityEngine;

using Bill.Game;
using Framework;

namespace Bill.Game
{
	///<summary>Bill State Machine, state-object model</summary>
	public class BillSM
	{
		private readonly string PREF_XP   = "xp";
		private readonly string PREF_RANK =	"rn" + Config.getValue<string>("PLAYER_PREFS_RANK");

		private static BillSM singleton = null;
		public BillSM()
		{
			////init
			if(singleton==null)
			{
				// Only the first instance becomes the static one. Later instances still build a
				// Game and subscribe, but the static getters keep reading the first.
				singleton = this;
			}

			////create game locations and game modes
			List<GameLocation> l = new List<GameLocation>();
			{
				// tutorial location
				List<GameMode> modes0 =  new List<GameMode>();
				// tutorial mode
				modes0.Add(new GameMode(0,  3,  10,  10,  10));
				l.Add( new GameLocation(modes0,  1));

				List<GameMode> modes4 =  new List<GameMode>();
				modes4.Add(new GameMode(0,  5,   50, 100, 150));
				modes4.Add(new GameMode(1, -1,   80,   0,   0));
				modes4.Add(new GameMode(2,  3,  150, 200, 250));
				modes4.Add(new GameMode(3, -1,  200,   0,   0));
				modes4.Add(new GameMode(6, -1,  200,   0,   0));
				modes4.Add(new GameMode(7, -1,   50,   0,   0));
				l.Add( new GameLocation(modes4, 12));

				List<GameMode> modes5 =  new List<GameMode>();
				modes5.Add(new GameMode(0,  6,  100, 150, 200));
				modes5.Add(new GameMode(2,  3,  200, 250, 300));
				modes5.Add(new GameMode(3, -1,  300,   0,   0));
				modes5.Add(new GameMode(4,  5,  150, 200, 250));
				modes5.Add(new GameMode(6, -1, 2000,   0,   0));
				modes5.Add(new GameMode(9, -1,  100,   0,   0));
				l.Add( new GameLocation(modes5, 17));

				List<GameMode> modes6 =  new List<GameMode>();
				modes6.Add(new GameMode(0,  7,  150, 200, 250));
				modes6.Add(new GameMode(2,  3,  250, 300, 350));
				modes6.Add(new GameMode(3, -1,  400,   0,   0));
				modes6.Add(new GameMode(4,  6,  200, 250, 300));
				modes6.Add(new GameMode(5,  5,  300, 400, 500));
				modes6.Add(new GameMode(6, -1, 10000,  0,   0));
				modes6.Add(new GameMode(9, -1,  100,   0,   0));
				l.Add( new GameLocation(modes6, 19));

				List<GameMode> modes7 =  new List<GameMode>();
				modes7.Add(new GameMode(0,  6,  200, 250, 300));
				modes7.Add(new GameMode(2,  3,  300, 350, 400));
				modes7.Add(new GameMode(3, -1,  500,   0,   0));
				modes7.Add(new GameMode(4,  7,  250, 300, 350));
				modes7.Add(new GameMode(5,  5,  400, 500, 600));
				modes7.Add(new GameMode(6, -1, 50000,  0,   0));
				modes7.Add(new GameMode(9, -1,  100,   0,   0));
				l.Add( new GameLocation(modes7, 18));
			}
			// The new Game is not stored here; CmdNGameStateChanged later reaches it through
			// Game.get().
			new Game(l);

			////send dispatch to HUD: XP panel and Rank panel
			FW.dispatchCmd(CmdXP.deserialize(Store.get().getString(PREF_XP, null)));
			FW.dispatchCmd(CmdRank.deserialize(Store.get().getString(PREF_RANK, null)));

			/** @see #getTurn() */
			FW.addCmdListener<CmdNTurnBegins>(delegate(CmdNTurnBegins cmd)
			{
				// Holds the latest turn-begin command until a turn-end command sets it back to
				// null.
				turn = cmd;
			});
			FW.addCmdListener<CmdNTurnEnds>(delegate(CmdNTurnEnds cmd)
			{
				turn = null;
			});
			
			////subscribe to Gdm event
			FW.addCmdListener<CmdGameModeEndNot>(onCmdGameModeEndNot);
			
			////subscribe to ACHIVEMENT PROGRESS event
			FW.addCmdListener<CmdAchiSetProgr>(onCmdAchiSetProgr);
		}
		
		public static bool getIsTurnOnViewer()
		{
			// Returns false between turns, while turn is null. It needs a constructed BillSM,
			// because it reads through the static instance.
			return singleton.turn != null  &&  singleton.turn.getIsTurnOnViewer();
		}
		
		private CmdNTurnBegins turn = null;
		public static CmdNTurnBegins getTurn()
		{
			return singleton.turn;
		}
		
		///// INTERNAL HANLDERS //////////////////////////////////////
		/** Increment XP.
		    Award money.
		    progress for Mode */
		private void onCmdGameModeEndNot(CmdGameModeEndNot _cmd)
		{
			////XP
			CmdXP cmdXP = CmdSingleton<CmdXP>.get();
			// XP is increased on every mode end, passing true only when the status is COMPLETED.
			cmdXP.increase(_cmd.getMode().getAwardXP(CmdGameModeEndNot.STATUS.COMPLETED == _cmd.getStatus()));
			Store.get().setString(PREF_XP, cmdXP.serialize());
			FW.dispatchCmd(cmdXP);
			
			////Money of COMPLETED Mode
			if( _cmd.getStatus() == CmdGameModeEndNot.STATUS.COMPLETED ) {
				int baseMoney = 0;
				// GOLD is only a starting value, because getAwardCurrency must assign both out
				// parameters.
				GameCurrency realMoneyUsed = GameCurrency.GOLD;
				_cmd.getMode().getAwardCurrency(out baseMoney, out realMoneyUsed);
				if( realMoneyUsed == GameCurrency.CASH ) {
					// Cash awards add the command's cash bonus, so a base of 150 plus a bonus of
					// 20 credits 180. Gold awards credit the base alone, with false as the third
					// argument.
					BillingGame.get().creditBalance(baseMoney+_cmd.getCashBonus(), GameCurrency.CASH, true);
				}  else  if( realMoneyUsed == GameCurrency.GOLD ) {
					BillingGame.get().creditBalance(baseMoney, GameCurrency.GOLD, false);
				}
				
				_cmd.getMode().incProgress();
				
				// Progress is incremented before saving under the mode's full id, so the stored
				// record includes this completion.
				Store.get().setString(_cmd.getMode().getFullID(), _cmd.getMode().serialize());

				FW.dispatchCmd( CmdNGameStateChanged.init() );
			}
		}
		private void onCmdAchiSetProgr(CmdAchiSetProgr _cmd)
		{
			// Only completed achievements count here; any other progress update changes nothing.
			if( ! _cmd.getIsCompleted() ) {
				return;
			}
			CmdRank cmdR = CmdSingleton<CmdRank>.get();
			bool isRankReached = cmdR.increment();
			Store.get().setString(PREF_RANK, cmdR.serialize());
			FW.dispatchCmd(cmdR);
			
			if( isRankReached ) {
				// When increment reports a new rank, 5 gold is credited after the rank is saved
				// and dispatched.
				BillingGame.get().creditBalance(5, GameCurrency.GOLD, false);
			}
		}
	}


	public class CmdNTurnBegins : CmdSingleton<CmdNTurnBegins>
	{
		public float getXwCueCenter() { return BillCamera.gx2wx( xgCueCenter ); }
		public float getZwCueCenter() { return BillCamera.gy2wz( ygCueCenter ); }
		public float getXgCueCenter() { return xgCueCenter; }
		public float getYgCueCenter() { return ygCueCenter; }
		public bool getIsTurnOnViewer()   { return bVwr;        }
		public bool getIsSelectLooza()    { return bSelectLooza; }
		public bool getIsDragModeON()     { return bDragModeON;  }
		
		
		
		///////// INTERNAL ////////////////////////////////
		
		private bool bVwr;
		private bool bSelectLooza;
		private bool bDragModeON;
		private float xgCueCenter = 0;
		private float ygCueCenter = 0;
		
		public static CmdNTurnBegins init(float _xgCueCenter, float _ygCueCenter,  bool _bDragModeON = false,  bool _bVwr = true,  bool _bSelectLooza = false)
		{
			// Reuses the existing singleton instance when there is one, so every init overwrites
			// all five fields on the shared object.
			CmdNTurnBegins cmd = CmdSingleton<CmdNTurnBegins>.get()  ??  new CmdNTurnBegins();
			cmd.bVwr          = _bVwr;
			cmd.bSelectLooza  = _bSelectLooza;
			cmd.bDragModeON   = _bDragModeON;
			cmd.xgCueCenter   = _xgCueCenter;
			cmd.ygCueCenter   = _ygCueCenter;
			return cmd;
		}
		public CmdNTurnBegins() {}
	}

	public class CmdNTurnEnds : CmdSingleton<CmdNTurnEnds>
	{
		public bool getIsTurnWasOnViewer()   { return bVwr; }
		
		///////// INTERNAL ////////////////////////////////
		
		private bool bVwr;
		
		public static CmdNTurnEnds init(bool _bVwr = true)
		{
			CmdNTurnEnds cmd = CmdSingleton<CmdNTurnEnds>.get()  ??  new CmdNTurnEnds();
			cmd.bVwr = _bVwr;
			return cmd;
		}
		public CmdNTurnEnds() {}
	}
}
