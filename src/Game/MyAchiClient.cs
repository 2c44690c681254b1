/*
 * An empty achievements-client subclass, plus TestAch, whose constructor adds 1 to achievement 0
 * without checking sign-in.
 */
using com.renvoto.gameplus;
using Achive;
using Framework;

namespace Game
{
	public class MyAchiClient : com.renvoto.gameplus.GpAchievementsClient
	{
		public MyAchiClient()
		{}
	}
	
	
	public class TestAch
	{
		public TestAch()
		{
			Gameplus.getAchievement().incrementAchievement(0, 1);
		}
	}
}
