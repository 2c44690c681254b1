/*
 * Two pocket kinds whose values start at one, so zero names neither.
 */
namespace Achive
{
	public enum BallPocketType
	{
		POCKET_CORNER = 1,
		POCKET_SIDE = 2
	}
}
