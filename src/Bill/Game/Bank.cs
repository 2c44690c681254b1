using System.Collections.Generic;

namespace Bill.Game
{
	public enum GameCurrency
	{
		CASH,
		GOLD
	}

	public class GamePrice
	{
		private int value;
		private GameCurrency currency;

		public GamePrice(int _value, GameCurrency _currency)
		{
			value = _value;
			currency = _currency;
		}

		public int getValue() { return value; }
		public GameCurrency getCurrency() { return currency; }
	}

	/// <summary>
	/// A pack of game currency sold for real money under its billing id. The amount credited
	/// already holds the free part.
	/// </summary>
	public class PotOfCurrency
	{
		private static Dictionary<string, PotOfCurrency> pots = new Dictionary<string, PotOfCurrency>();

		private string id;
		private GameCurrency currency;
		private int amount;
		private int freeAmount;
		private int icoId;

		public PotOfCurrency(string _id, GameCurrency _currency, int _amount, int _freeAmount, int _icoId)
		{
			id = _id;
			currency = _currency;
			amount = _amount;
			freeAmount = _freeAmount;
			icoId = _icoId;
			pots[_id] = this;
		}

		public string getID() { return id; }
		public GameCurrency getCurrency() { return currency; }
		public int getAmount() { return amount; }
		public int getFreeAmount() { return freeAmount; }
		public int getIcoId() { return icoId; }

		public static PotOfCurrency getById(string _id)
		{
			PotOfCurrency pot;
			return pots.TryGetValue(_id, out pot) ? pot : null;
		}
	}

	/// <summary>
	/// The six cash and six gold pots of the bank, smallest first.
	/// </summary>
	public class Bank
	{
		private static Bank singleton;

		private PotOfCurrency[] cash;
		private PotOfCurrency[] gold;

		public Bank()
		{
			singleton = this;

			cash = new PotOfCurrency[] {
				new PotOfCurrency("cash_1", GameCurrency.CASH,  1000,     0, 1),
				new PotOfCurrency("cash_2", GameCurrency.CASH,  3500,   500, 2),
				new PotOfCurrency("cash_3", GameCurrency.CASH,  6000,  1000, 3),
				new PotOfCurrency("cash_4", GameCurrency.CASH, 13000,  3000, 4),
				new PotOfCurrency("cash_5", GameCurrency.CASH, 28000,  8000, 5),
				new PotOfCurrency("cash_6", GameCurrency.CASH, 75000, 25000, 6)
			};
			gold = new PotOfCurrency[] {
				new PotOfCurrency("gold_1", GameCurrency.GOLD,   20,    0, 1),
				new PotOfCurrency("gold_2", GameCurrency.GOLD,   70,   10, 2),
				new PotOfCurrency("gold_3", GameCurrency.GOLD,  120,   20, 3),
				new PotOfCurrency("gold_4", GameCurrency.GOLD,  260,   60, 4),
				new PotOfCurrency("gold_5", GameCurrency.GOLD,  560,  160, 5),
				new PotOfCurrency("gold_6", GameCurrency.GOLD, 1500,  500, 6)
			};
		}

		public static Bank get()
		{
			return singleton;
		}

		public PotOfCurrency getPot(int _i0based, bool _bGold)
		{
			return _bGold ? gold[_i0based] : cash[_i0based];
		}

		/// <summary>
		/// Null when the balance covers the price; otherwise the smallest pot that covers the
		/// shortfall, or the biggest one when none does.
		/// </summary>
		public PotOfCurrency getMinPotLacking(GamePrice _price)
		{
			long lacking = _price.getValue() - BillingGame.get().getBalance(_price.getCurrency());
			if (lacking <= 0) return null;

			PotOfCurrency[] list = _price.getCurrency() == GameCurrency.GOLD ? gold : cash;
			foreach (PotOfCurrency pot in list)
			{
				if (pot.getAmount() >= lacking) return pot;
			}
			return list[list.Length - 1];
		}
	}
}
