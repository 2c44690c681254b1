namespace Rules
{
	/// <summary>
	/// Places foul balls when asked and lets the owner dispose of the placer through destroy.
	/// </summary>
	public interface IFoulPlacer
	{
		void placeFoulBalls();
		void destroy();
	}
}
