using UnityEngine;
using com.renvoto.gameplus;
using com.renvoto.baselib;



namespace Bill.Game
{
    /// <summary>
    /// Real bank, mooney, crystals
    /// </summary>
    public class BillingReal
    {

    }
}
