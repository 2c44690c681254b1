/*
 * Ball kinds numbered from zero in declared order, with NONE fifth and OPP_BLACK last.
 */
namespace Bill.Game
{
	public enum BallType
	{
		WHITE,
		MONOCHROMATIC,
		DICHROMATIC,
		BLACK,
		NONE,
		OPP_BLACK
	}
}
