using UnityEngine;
using Framework;

namespace Bill.Game
{
	/// <summary>
	/// Shop property kinds; the value is the one save digit of GameProperty.serealize().
	/// </summary>
	public enum GamePropertyType
	{
		NONE = -1,
		CUES = 0,
		TABLES,
		BALLS,
		GADGETS
	}

	public enum GADGET_ID : byte
	{
		NONE = 0,
		GUIDELINE = 1,
		SPIN = 2,
		SUPER = 3,
		PREDICTOR = 4
	}

	/// <summary>
	/// One shop item of txt/props. Its price is in cash from its cash rank on, in gold before.
	/// </summary>
	public abstract class GameProperty
	{
		private int id;
		private string name;
		private int priceGold;
		private int priceCash;
		private int priceCashRank;
		private int rating;
		private string graphID;
		private bool bOwned;

		public void init2(int _id, string _name, int _priceGold, int _priceCash, int _priceCashRank, int _rating, string _graphID, bool _bOwned)
		{
			id = _id;
			name = _name;
			priceGold = _priceGold;
			priceCash = _priceCash;
			priceCashRank = _priceCashRank;
			rating = _rating;
			graphID = _graphID;
			bOwned = _bOwned;
		}

		public abstract GamePropertyType getType();

		public int getID() { return id; }
		public string getName() { return name; }
		public int getRating() { return rating; }
		public int getPriceCashRank() { return priceCashRank; }

		public GamePrice getPrice()
		{
			// The property on sale costs its action price until the sale ends.
			CmdPropertyWithActionPriceChanged sale = CmdPropertyWithActionPriceChanged.get();
			if (sale != null && sale.getPropertyWithActionPrice() == this)
			{
				return sale.getActionPrice();
			}

			return CmdSingleton<CmdRank>.get().getLevel() >= priceCashRank ?
				new GamePrice(priceCash, GameCurrency.CASH) :
				new GamePrice(priceGold, GameCurrency.GOLD);
		}

		public bool getIsOwned() { return bOwned; }
		public void setIsOwned() { bOwned = true; }

		/// <summary>
		/// Type digit followed by the ID, e.g. "212" for balls 12.
		/// </summary>
		public string serealize()
		{
			return ((int)getType()).ToString() + id.ToString();
		}

		public Texture getTexShop()
		{
			return Resources.Load("materials/props/" + graphID) as Texture;
		}
	}

	public class GamePropertyCue : GameProperty
	{
		private int help;
		private int spin;
		private int force;

		public GamePropertyCue init(int _help, int _spin, int _force)
		{
			help = _help;
			spin = _spin;
			force = _force;
			return this;
		}

		public override GamePropertyType getType() { return GamePropertyType.CUES; }

		public int getHelp() { return help; }
		public int getSpin() { return spin; }
		public int getForce() { return force; }
	}

	public class GamePropertyTable : GameProperty
	{
		public override GamePropertyType getType() { return GamePropertyType.TABLES; }

		public string getGraphGameScr() { return "materials/props/tables/" + getID() + "/table"; }
		public string getGraphFloor() { return "materials/props/tables/" + getID() + "/floor"; }
	}

	public class GamePropertyBalls : GameProperty
	{
		public override GamePropertyType getType() { return GamePropertyType.BALLS; }
	}

	/// <summary>
	/// A pack of count gadgets of one kind; bought again and again, never owned.
	/// </summary>
	public class GamePropertyGadget : GameProperty
	{
		private GADGET_ID gid;
		private int count;

		public GamePropertyGadget init(GADGET_ID _gid, int _count)
		{
			gid = _gid;
			count = _count;
			return this;
		}

		public override GamePropertyType getType() { return GamePropertyType.GADGETS; }

		public GADGET_ID getGadgetID() { return gid; }
		public int getCount() { return count; }
	}
}
