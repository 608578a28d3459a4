// Stand-in for the in-app purchase service. It lists the loot crate but never completes a
// purchase by itself: only a test's own call raises onPurchased.
using System;

public class StoreItem
{
	/// <summary>
	/// The store lists this item.
	/// </summary>
	public bool available = true;

	/// <summary>
	/// Raised by the store when a purchase of this item completes.
	/// </summary>
	public Action onPurchased;
}

public static class SZ3IAP
{
	public static StoreItem lootCrate = new StoreItem();
}
