namespace com.renvoto.gameplus
{
	/// <summary>
	/// Loads and updates a string state under an int key that defaults to 0.
	/// </summary>
	public interface IGpCloudsave : IGpService
	{
		void loadState(int key = 0);
		void updateState(string state, int key = 0);
	}
}
