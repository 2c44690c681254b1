namespace com.renvoto.gameplus
{
	/// <summary>
	/// Achievement service addressed by int index: show, complete, increment by a step count and
	/// unhide.
	/// </summary>
	public interface IGpAchievement : IGpService
	{
		void displayAchievements();
		void setAchievementCompleted(int achIndex);
		void incrementAchievement(int achIndex, int numSteps);
		void unhideAchievement(int achIndex);
	}
}
