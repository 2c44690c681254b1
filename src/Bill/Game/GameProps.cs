/*
 * Builds the shop catalog from the JSON text resource "txt/props" into one list per property type,
 * then restores from Store which items are owned, which item of each type is selected, and how
 * many of each gadget the player holds. Later, framework commands for purchases, selections,
 * gadget use and rank changes update that state and write it back to Store. All static accessors
 * go through the instance kept in singleton, so the constructor must run before any of them except
 * getSelectedByType. Purchases are recorded under consecutively numbered keys, which the
 * constructor reads back from index 0 until it finds an empty or missing value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using GuiView;
using Framework;

namespace Bill.Game
{
	public class GameProps
	{

		private const int GADGETS_FREE_COUNT = 0;
		/// <summary>
		/// Set by the first constructor call; later instances still load data and register
		/// listeners, but static accessors keep reading the first one.
		/// </summary>
		private static GameProps singleton;

		/// <summary>
		/// Number of consecutive purchase records in Store, and so the index at which the next
		/// non-gadget purchase is written.
		/// </summary>
		private int dOwnedPropsCount = 0;
		/// <summary>
		/// Sum of ratings of owned items: the default item of each of the four types, each restored
		/// purchase, and every purchase made later, with gadgets counted once per purchase.
		/// </summary>
		private int dRatingTotal = 0;
		
		private Dictionary<GamePropertyType, GameProperty> selected = new Dictionary<GamePropertyType, GameProperty>();
		private Dictionary<GamePropertyType, PropsList> props = new Dictionary<GamePropertyType, PropsList>();
		/// <summary>
		/// Gadget ids 1 to 4 mapped to the quantity the player currently holds.
		/// </summary>
		private Dictionary<GADGET_ID, int> gadgetCountsOwned = new Dictionary<GADGET_ID, int>();

		/// <summary>
		/// The three key prefixes share one configured suffix and differ only in their two-letter
		/// start; a numeric index or type number is appended to each.
		/// </summary>
		private readonly string PREF_PROP_OWN = "po" //own
			+ Config.getValue<string>("PLAYER_PREFS_PROPS_OWNED");
		private readonly string PREF_PROP_SEL = "ps" //selected
			+ Config.getValue<string>("PLAYER_PREFS_PROPS_OWNED");
		private readonly string PREF_GCNT_OWN = "gc" //gadget count
			+ Config.getValue<string>("PLAYER_PREFS_PROPS_OWNED");

		public GameProps()
		{
			singleton = singleton == null ? this : singleton;

			string sTxt = (Resources.Load("txt/props") as TextAsset).text;
			ArrayList a = (ArrayList) JSON.JsonDecode(sTxt);

			foreach (System.Object o in a)
			{
				// Entries that are not JSON objects are skipped.
				if (!(o is JsonHash)) continue;
				JsonHash jo = o as JsonHash;
				GamePropertyType type = (GamePropertyType)jo.getValue<int>("propType");
				GameProperty prop;
				switch (type)
				{
					case GamePropertyType.CUES: 
					{
						prop = new GamePropertyCue().init(
							jo.getValue<int>("help"),
							jo.getValue<int>("spin"),
							jo.getValue<int>("force")
						);
					} break;

					case GamePropertyType.TABLES: 
					{
						prop = new GamePropertyTable();
					} break;

					case GamePropertyType.BALLS: 
					{
						prop = new GamePropertyBalls();
					} break;

					case GamePropertyType.GADGETS: 
					{
						prop = new GamePropertyGadget().init(
							(GADGET_ID)(Byte)jo.getValue<int>("gid"),
							jo.getValue<int>("count")
						);
					} break;
					
					// Unknown property types are dropped; this continue applies to the enclosing
					// foreach, so the entry never reaches a list.
					default: continue;
				}

				// The graphID string serves both as the localization key for the display name and
				// as the raw graphics id.
				prop.init2(
					jo.getValue<int>("propID"),
					GuiView.ShopLocalize.GetText(jo.getValue<string>("graphID")),
					jo.getValue<int>("priceGold"), 
					jo.getValue<int>("priceCash"), 
					jo.getValue<int>("priceCashRank"), 
					jo.getValue<int>("rating"), 
					jo.getValue<string>("graphID"),
					false
				);

				PropsList list;
				if (props.ContainsKey(type))
				{
					list = props[type];
				}
				else
				{
					props.Add(type, list = new PropsList());
				}
				// Items go in catalog order; getByID treats a propID as a list position, so each
				// type's entries must appear with positions matching their propIDs, starting at 0.
				list.Add(prop);
			}

			//init all the props ever bought 
			dOwnedPropsCount = 0;
			while (true) {
				// Records are read from index 0 upward; the first missing or empty value ends the
				// loop, so a gap hides every later record.
				string sSerealizedProp = Store.get().getString(PREF_PROP_OWN + dOwnedPropsCount.ToString(), null);
				if (null == sSerealizedProp || sSerealizedProp.Length == 0) break;

				// The first character is the type digit and the rest is the id, so "215" gives
				// type 2 and id 15; this only parses types 0 to 9.
				GamePropertyType propType = (GamePropertyType) Convert.ToInt32(sSerealizedProp.Substring(0,1));
				int nPropID = Convert.ToInt32(sSerealizedProp.Substring(1));
				GameProperty prop = getByID(propType, nPropID);

				if (null != prop) 
				{
					prop.setIsOwned();
					dRatingTotal += prop.getRating();
				}
				// Counts the record even when no item was found, so the next purchase still goes
				// to the first unused index.
				dOwnedPropsCount++;
			}

			//init initial selected props
			for(int propType = 0; propType <= 3; propType++ ) 
			{
				//first property is set as owned 
				GameProperty p = getByID((GamePropertyType) propType, 0);
				// Item 0 of each of the types 0 to 3 is always owned, so every one of these four
				// types needs at least one catalog entry.
				p.setIsOwned();
				dRatingTotal += p.getRating();

				//select prop user was using or default one
				p = getByID((GamePropertyType) propType, Store.get().getInt(PREF_PROP_SEL + propType.ToString(), 0));
				// The selection listener is not registered yet, so this dispatch does not reach
				// this instance; selected is filled on the next line instead, and registering
				// earlier would make that Add throw on a duplicate key.
				FW.dispatchCmd(CmdPropertySelected.init(p));
				selected.Add(p.getType(), p);
			}

			//init gadgets counter
			for (int gid = 1; gid <= 4; gid++)
			{
				string key = PREF_GCNT_OWN + gid.ToString();
				// Gadgets never bought start at 0.
				gadgetCountsOwned[(GADGET_ID)((Byte)gid)] = Store.get().getInt(key, 0);
			}

			// Listeners are registered only after all state is loaded.
			FW.addCmdListener<CmdBuy4GameCurrencyA>(onCmdBuy4GameCurrencyA);
			FW.addCmdListener<CmdPropertySelected>(onCmdPropertySelected);
			FW.addCmdListener<CmdNGadgetActivateRequest>(onCmdNGadgetActivateRequest);
			FW.addCmdListener<CmdRank>(onCmdRank);
		}

		/// <summary>
		/// Only gadget ids 1 to 4 have entries.
		/// </summary>
		static public int getGadgetsCountOwned(GADGET_ID _gid)
		{
			return singleton.gadgetCountsOwned[_gid];
		}

		static public GameProperty getByID(GamePropertyType _type, int _propID)
		{
			// The propID is used directly as a list position.
			return getByOrdinal(_type, _propID);
		}

		static public GameProperty getByOrdinal(GamePropertyType _type, int _nOrdinal0based)
		{
			return singleton.props[_type].getProp(_nOrdinal0based);
		}

		static public IEnumerable<GameProperty> getOwnedProps(GamePropertyType _type)
		{
			return singleton.props[_type].getOwnedProps();
		}

		static public int getCountByType(GamePropertyType _type)
		{
			return singleton.props.ContainsKey(_type) ? singleton.props[_type].Count : 0;
		}

		static public GameProperty getSelectedByType(GamePropertyType _type)
		{
			// Returns null, instead of throwing, when called before construction or for a type
			// with nothing selected.
			return singleton == null ? null : singleton.selected.ContainsKey(_type) ? singleton.selected[_type] : null;
		}

		static public int getMaxPropIDAccessibleForCash(GamePropertyType _type)
		{
			// Returns the highest position of an unowned item the player's rank can buy with cash,
			// or -1. With cash ranks [0,1,3,5], only item 0 owned and rank 3, it skips 0, records
			// 1 and 2, stops at 3 and returns 2.
			int propID = -1;

			int rank = CmdSingleton<CmdRank>.get().getLevel();
			for(int i=0; i < getCountByType(_type); i++)
			{
				GameProperty prop = getByID(_type, i);

				//skip the item if its been bought already
				if (prop.getIsOwned()) continue;

				//if not bought but still not available exit the loop
				//because the property list is sorted by cash ranking
				if (prop.getPriceCashRank() > rank) break;

				//remember the max prop id avalable for cash with respect to current rank
				propID = i;
			}
			return propID;
		}

		static public T getSelected<T>()
		{
			// Any T other than the three named types maps to GADGETS.
			GamePropertyType type = (typeof(T) == typeof(GamePropertyTable)) ? GamePropertyType.TABLES :
				(typeof(T) == typeof(GamePropertyBalls)) ? GamePropertyType.BALLS :
				(typeof(T) == typeof(GamePropertyCue)) ? GamePropertyType.CUES :
				GamePropertyType.GADGETS;

			// Casting through object yields null when nothing is selected and throws if the
			// selected item is not a T.
			return (T)(System.Object)getSelectedByType(type);
		}

		static public int getRatingTotal()
		{
			return singleton.dRatingTotal;
		}

		//--------------------------------------------------------------
		// Cmd event handlers

		private void onCmdBuy4GameCurrencyA(CmdBuy4GameCurrencyA _cmd) {
			// Failed purchases change nothing.
			if (false == _cmd.getResult()) return;

			if (!(_cmd.getItemId() is GameProperty)) return;
			GameProperty prop = _cmd.getItemId() as GameProperty;

			//update our rating total
			dRatingTotal +=  prop.getRating();

			if (prop is GamePropertyGadget) {
				
				//update gadget count info
				GADGET_ID gid = (prop as GamePropertyGadget).getGadgetID();

				// The count grows by the pack size and the new total is stored; holding 2 and
				// buying a pack of 3 stores 5.
				Store.get().setInt(PREF_GCNT_OWN + ((byte)gid).ToString(), 
					gadgetCountsOwned[gid] += (prop as GamePropertyGadget).getCount());

			} else { //remeber which has been bought

				// Post-increment writes this record at the current index and moves the counter
				// past it, matching the read loop in the constructor.
				Store.get().setString(PREF_PROP_OWN + (dOwnedPropsCount++).ToString(), prop.serealize());

			}

		
			FW.dispatchCmd(CmdPropertyBuyed.init(prop));
			if (!(prop is GamePropertyGadget)) 
			{
				prop.setIsOwned();
				// A newly bought non-gadget item is also selected, and the selection handler then
				// saves that choice.
				FW.dispatchCmd(CmdPropertySelected.init(prop));
			}
		}

		private void onCmdPropertySelected(CmdPropertySelected _cmd) {

			GameProperty prop = _cmd.getCurrent();

			// Saved under the type's number, which is where the constructor reads the last
			// selection from.
			Store.get().setInt(PREF_PROP_SEL + ((int) prop.getType()).ToString(), prop.getID());

			if (selected.ContainsKey(prop.getType()))
			{
				selected[prop.getType()] = prop;
			}
			else
			{
				selected.Add(prop.getType(), prop);
			}

		}

		private void onCmdNGadgetActivateRequest(CmdNGadgetActivateRequest _cmd) {

			// Decrements the held count by one and stores the new value.
			Store.get().setInt(PREF_GCNT_OWN + ((byte)_cmd.getGadgetID()).ToString(), --gadgetCountsOwned[_cmd.getGadgetID()]);

		}

		/// <summary>
		/// After a rank change, announces every item whose cash rank equals the new level. It
		/// starts at the highest affordable position and walks down while ranks match: with ranks
		/// [0,2,3,3,5] and level 3 it unlocks positions 3 and 2, then stops at 2.
		/// </summary>
		private void onCmdRank(CmdRank _cmd)
		{
			foreach(KeyValuePair<GamePropertyType, PropsList> kv in props)
			{
				//skip gadgets since they dont have rank bound
				if (kv.Key == GamePropertyType.GADGETS) continue;

				//which item id does user sees first at the shop
				int i = GameProps.getMaxPropIDAccessibleForCash(kv.Key);
				if (-1 == i) continue;

				//walk shop backwards found all items
				//just have become available for user
				do
				{
					GameProperty prop = GameProps.getByID(kv.Key, i);
					// Relies on each list being sorted by cash rank, so the first lower rank ends
					// the run.
					if (prop.getPriceCashRank() != _cmd.getLevel()) break;

					FW.dispatchCmd(CmdPropertyUnlocked.init(prop));

				} while(--i >= 0);
			}
		}
	}

	/// <summary>
	/// Keeps every catalog item of one type in load order, owned or not; its typed enumeration
	/// yields only the owned ones.
	/// </summary>
	class PropsList : IEnumerable<GameProperty>
	{
		//we want to store all the available (not just the owned) properties
		//so user can see purchasing progress in the shop
		private List<GameProperty> props = new List<GameProperty>();

		//--------------------------------------------------------------
		//IEnumerable<T> / IEnumerable (System.Collections)
		//
		// http://msdn.microsoft.com/en-us/library/9eekhta0(VS.80).aspx
		//
		//This override allows to iterate through owned properties only

		IEnumerator<GameProperty> IEnumerable<GameProperty>.GetEnumerator()
		{
			// Ownership is checked during each enumeration, so an enumerable obtained earlier
			// reflects later purchases.
			foreach (GameProperty _p in props)
			{
				if (! _p.getIsOwned()) continue;
				yield return _p;
			}
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// Enumeration through the non-generic interface yields a single null and no items.
			yield return null; //dummy
		}
		//--------------------------------------------------------------

		public void Add(GameProperty _prop)
		{
			props.Add(_prop);
		}

		public int Count { get { return props.Count; } }

		public GameProperty getProp(int _i0based)
		{
			// Throws ArgumentOutOfRangeException for a position outside the list.
			return props[_i0based];
		}

		public IEnumerable<GameProperty> getOwnedProps()
		{
			// Returns the list itself, so a foreach uses the owned-only typed enumerator.
			return this;
		}
	}
}
