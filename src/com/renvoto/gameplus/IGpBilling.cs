namespace com.renvoto.gameplus
{
	/// <summary>
	/// Purchase and currency service: item lookup, purchase start and per-currency balance reads,
	/// credits and debits.
	/// </summary>
	public interface IGpBilling : IGpService
	{
		bool isInitialized();
		void initiatePurchase(string purchasableId);
		PurchasableItem getPurchasableItemById(string unibillPurchasableId);
		long getCurrencyBalance(string currencyIdentifier);
		void creditBalance(string currencyIdentifier, long amount);
		/// <summary>
		/// Unlike creditBalance, debitBalance returns a bool for the caller to check.
		/// </summary>
		bool debitBalance(string currencyIdentifier, long amount);
		bool isViewerPaysInRoubles();
	}
}
