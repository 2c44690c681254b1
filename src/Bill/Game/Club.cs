/*
 * Declares an empty class with a parameterless constructor and no state.
 */
using UnityEngine;



namespace Bill.Game
{
	public class Club
	{
        public Club() { }
	}
}
