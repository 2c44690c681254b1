/*
 * Command that collects achievements from its handlers into two static lists, split by each
 * achievement's global type. init clears both lists before returning the command, so results from
 * an earlier query are dropped. The lists are read through the static getters after the handlers
 * have called addAchives.
 */
using System.Collections.Generic;
using Framework;

namespace Achive
{
	public class CmdCurrentAchivements : CmdSingleton<CmdCurrentAchivements>
	{
		public CmdCurrentAchivements()
		{
		}
		
		private static List<AchiveBase> achives = new List<AchiveBase>();
		public static List<AchiveBase> getAllAchivements()
		{
			return achives;
		}

		private static List<AchiveBase> gameOnlyAchives = new List<AchiveBase>();
		public static List<AchiveBase> getGameOnlyAchivements()
		{
			return gameOnlyAchives;
		}

		public static CmdCurrentAchivements init()
		{
			achives.Clear();
			gameOnlyAchives.Clear();
			return CmdSingleton<CmdCurrentAchivements>.get() ?? new CmdCurrentAchivements();
		}
		
		public void addAchives(List<AchiveBase> _achives)
		{
			foreach(AchiveBase ach in _achives)
			{
				// Type NONE and type GAME go into the full list; only NONE also goes into the
				// game-only list.
				if(ach.getDesc().achiveGlobal == AchiveGlobalType.ACHIVE_GLOBAL_NONE ||
                   ach.getDesc().achiveGlobal == AchiveGlobalType.ACHIVE_GLOBAL_GAME)
				{
					achives.Add(ach);
				}
				
				if(ach.getDesc().achiveGlobal == AchiveGlobalType.ACHIVE_GLOBAL_NONE)
				{
					gameOnlyAchives.Add(ach);
				}	
			}
		}
	}
}
