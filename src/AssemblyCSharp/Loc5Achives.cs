/*
 * Declares a class that has only an empty constructor and no descriptors.
 */
using Framework;
using Achive;

namespace AssemblyCSharp
{
	public class Loc5Achives
	{
		public Loc5Achives()
		{
		}
	}
}
