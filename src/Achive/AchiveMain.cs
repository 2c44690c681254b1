/*
 * Keeps the achievements assigned for the current location and drives them through framework
 * commands. An assigned achievement is built from its location's description table and watched for
 * progress events, and the first completion of each id dispatches CmdAchivementComplete once. When
 * a game mode starts, the list is displayed. When it ends, each achievement's progress is
 * dispatched, completed ones are removed and destroyed, and what remains is displayed again.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Framework;
using Bill.Game;

namespace Achive
{
	public class AchiveMain
	{
		private List<AchiveBase> achives = new List<AchiveBase>();
		/// <summary>
		/// Ids already reported as complete, so repeated progress events do not dispatch a second
		/// completion; an id is removed from here when its achievement is dropped at game end.
		/// </summary>
		private List<int> completeIds = new List<int>();
		
		/// <summary>
		/// Maps a location id to its LocAchives table, filled lazily by createAch.
		/// </summary>
		private Hashtable locsAchive = new Hashtable();

		public AchiveMain()
		{
			FW.addCmdListener<CmdAchiAssigned>(onCmdAchiAssigned);
			FW.addCmdListener<CmdCurrentAchivements>(onCmdCurrentAchivements);
			
			FW.addCmdListener<CmdGameModeStartReq>(onCmdGameModeStartReq);
			FW.addCmdListener<CmdGameModeEndNot>(onCmdGameModeEndNot);
		}
		
		private void onCmdAchiAssigned(CmdAchiAssigned _cmd)
		{
			createAch(Bill.Game.Game.get().getHighLocation().getID(),
				_cmd.getAchiID(),
				_cmd.getProgress());
		}
		
		private void createAch(int _lid, int _aid, int _prg)
		{
			// Only location ids 0 to 4 get a table; any other id returns without creating an
			// achievement.
			if(!locsAchive.ContainsKey(_lid))
			{
				if(_lid == 0)
				{
					locsAchive.Add(0, new Loc0Achives());		
				} else if(_lid == 1)
				{
					locsAchive.Add(1, new Loc1Achives());	
				} else if(_lid == 2)
				{
					locsAchive.Add(2, new Loc2Achives());	
				} else if(_lid == 3)
				{
					locsAchive.Add(3, new Loc3Achives());	
				} else if(_lid == 4)
				{
					locsAchive.Add(4, new Loc4Achives());	
				} else
				{
					return;
				}
			}

			LocAchives locs = (LocAchives)locsAchive[_lid];
			// An achievement id with no description in that location's table is ignored.
			if(locs.getAchiveDesc(_aid) == null)
			{
				return;
			}
			AchiveBase achive = new AchiveBase(_aid, locs.getAchiveDesc(_aid), _prg);
			
			achive.addEventListener<EventAchiveProgress>(onEventAchiveProgress);
			achives.Add(achive);
		}
		
		private void onCmdCurrentAchivements(CmdCurrentAchivements cmd)
		{
			cmd.addAchives(achives);	
		}
		
		private void onEventAchiveProgress(EventAchiveProgress _ev)
		{
			if(_ev.complete && !completeIds.Contains(_ev.achiveId))
			{
				FW.dispatchCmd(CmdAchivementComplete.init(_ev.titleId, _ev.prgMax, _ev.rulesParam1));
				completeIds.Add(_ev.achiveId);
			}
		}
		
		private void onCmdGameModeStartReq(CmdGameModeStartReq _cmd)
		{
			// A parent mode id of 0 is treated as single player.
			bool singleplayer = _cmd.getMode().getParent().getID() == 0;
			FW.dispatchCmd(GuiView.CmdDisplayAchivements.init(achives,
						GuiView.DisplayAcniveContext.START_INFO, singleplayer));
		}
		
		private void onCmdGameModeEndNot(CmdGameModeEndNot _cmd)
		{
			// now check progress for achivements
			int len = achives.Count;
			for(int i = 0; i < len; ++i)
			{
				AchiveBase achive = achives[i];
				FW.dispatchCmd(CmdAchiSetProgr.init(achive.getId(),
					achive.getProgress(), achive.isComplete()));
			}
			
			// all achivements with complete state make delete in list
			for(int i = 0; i < len; ++i)
			{
				AchiveBase achive = achives[i];
				if(achive.isComplete())
				{
					completeIds.Remove(achive.getId());
					
					achives.Remove(achive);
					achive.removeEventListener<EventAchiveProgress>(onEventAchiveProgress);
					achive.destroy();
					// Steps back after a removal so the element shifted into slot i is still
					// checked; with [A complete, B], A is removed, i becomes -1 and then 0, and B
					// is examined.
					i--;
					len--;
				}
			}
			
			// display complete and progress achives
			bool singleplayer = _cmd.getMode().getParent().getID() == 0;
			FW.dispatchCmd(GuiView.CmdDisplayAchivements.init(achives,
					GuiView.DisplayAcniveContext.MENU_WIN, singleplayer));
		}
	}
}
