using UnityEngine;
using com.fennozo.soccermix;



namespace Bill.Game
{
	public class Club
	{
        public Club() { }
	}
}
