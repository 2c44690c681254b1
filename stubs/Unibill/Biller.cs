// Stand-in for the Unibill plugin's Biller and its currency manager: which currency each item credits.
using System.Collections.Generic;

namespace Unibill
{
	public class Biller
	{
		private static CurrencyManager currencyManager = new CurrencyManager();
		public static CurrencyManager getCurrencyManager() { return currencyManager; }
	}

	public class CurrencyManager
	{
		public Dictionary<string, string> itemCurrencyMap = new Dictionary<string, string>();
	}
}
