// Stand-in for the Unibill plugin's PurchasableItem: one item of unibillInventory.txt.
public class PurchasableItem
{
	public string Id { get; private set; }
	public string localizedPriceString { get; private set; }

	public PurchasableItem(string _id, string _localizedPriceString)
	{
		Id = _id;
		localizedPriceString = _localizedPriceString;
	}
}
