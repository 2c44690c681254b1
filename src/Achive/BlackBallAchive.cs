/*
 * Empty class with only a parameterless constructor; it holds no state or behaviour.
 */
namespace Achive
{
	public class BlackBallAchive 
	{
		public BlackBallAchive()
		{
		}
	}
}
