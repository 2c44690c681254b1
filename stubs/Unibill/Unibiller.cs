// Stand-in for the Unibill plugin's Unibiller: items from unibillInventory.txt, balances in the game's IStorage, purchases answer unpaid.
using System;
using System.Collections.Generic;
using Framework;

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;

	private static IStorage storage;
	private static List<PurchasableItem> items = new List<PurchasableItem>();
	private static Dictionary<string, long> itemAmounts = new Dictionary<string, long>();
	private static HashSet<string> paid = new HashSet<string>();

	public static PurchasableItem[] AllPurchasableItems
	{
		get { return items.ToArray(); }
	}

	/// <summary>
	/// Each line of the inventory: item id, currency id, amount credited, localized price.
	/// </summary>
	public static void Initialise(IStorage _storage)
	{
		storage = _storage;
		items.Clear();
		itemAmounts.Clear();
		Dictionary<string, string> currencyMap = Unibill.Biller.getCurrencyManager().itemCurrencyMap;
		currencyMap.Clear();
		string text = (UnityEngine.Resources.Load("unibillInventory") as UnityEngine.TextAsset).text;
		foreach (string line in text.Split('\n'))
		{
			string[] f = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (f.Length < 4)
				continue;
			items.Add(new PurchasableItem(f[0], f[3]));
			currencyMap[f[0]] = f[1];
			itemAmounts[f[0]] = long.Parse(f[2]);
		}
		if (onBillerReady != null)
			onBillerReady(UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById(string _id)
	{
		return items.Find(_item => _item.Id == _id);
	}

	/// <summary>
	/// The store here takes no money: the purchase fails unless a test has called testPay for
	/// this item first.
	/// </summary>
	public static void initiatePurchase(string _id)
	{
		PurchasableItem item = GetPurchasableItemById(_id);
		if (!paid.Remove(_id))
			return;
		CreditBalance(Unibill.Biller.getCurrencyManager().itemCurrencyMap[_id], itemAmounts[_id]);
		if (onPurchaseComplete != null)
			onPurchaseComplete(item);
	}

	/// <summary>
	/// For tests only: the store answers the next purchase of this item as paid.
	/// </summary>
	public static void testPay(string _id)
	{
		paid.Add(_id);
	}

	public static long GetCurrencyBalance(string _currencyId)
	{
		return storage.getLong(key(_currencyId), 0);
	}

	public static void CreditBalance(string _currencyId, long _amount)
	{
		storage.setLong(key(_currencyId), GetCurrencyBalance(_currencyId) + _amount);
	}

	public static bool DebitBalance(string _currencyId, long _amount)
	{
		long balance = GetCurrencyBalance(_currencyId);
		if (balance < _amount)
			return false;
		storage.setLong(key(_currencyId), balance - _amount);
		return true;
	}

	private static string key(string _currencyId)
	{
		return "unibill.currency." + _currencyId;
	}
}
