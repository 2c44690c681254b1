/*
 * Mutable record of one candidate shot: its angle, force, profit score and complexity cost.
 */
namespace Ai
{
	public class ShootParams
	{
		public float ang;
		public float force;
		public int profit;
		public int complex;

		public ShootParams(float _ang, float _force, int _profit, int _complex)
		{
			ang = _ang;
			force = _force;
			profit = _profit;
			complex = _complex;
		}
	}
}
