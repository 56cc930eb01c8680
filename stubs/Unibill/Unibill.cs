// Stands in for Unibill: the items come from Resources/BillingItems.json; nothing is ever paid, every purchase fails.
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

public enum UnibillState
{
	SUCCESS
}

public class PurchasableItem
{
	public string Id { get; set; }
	public string name { get; set; }
	public string description { get; set; }
	public string localizedPriceString { get; set; }
}

namespace Unibill
{
	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem;
		public PurchaseEvent(PurchasableItem item) { PurchasedItem = item; }
	}

	public class PurchaseFailedEvent
	{
		public PurchasableItem PurchasedItem;
		public PurchaseFailedEvent(PurchasableItem item) { PurchasedItem = item; }
	}
}

// Tests make a purchase succeed by raising onPurchaseCompleteEvent through reflection.
public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<Unibill.PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<Unibill.PurchaseFailedEvent> onPurchaseFailed;

	static PurchasableItem[] items;

	public static PurchasableItem[] AllPurchasableItems
	{
		get
		{
			if (items == null)
			{
				string path = Path.Combine(AppContext.BaseDirectory, "Resources", "BillingItems.json");
				items = JsonSerializer.Deserialize<PurchasableItem[]>(File.ReadAllText(path));
			}
			return items;
		}
	}

	public static void Initialise(object runtimeProducts)
	{
		if (onBillerReady != null)
			onBillerReady(UnibillState.SUCCESS);
	}

	public static void initiatePurchase(PurchasableItem item, string developerPayload)
	{
		Debug.Log("Unibill: purchase of " + item.Id + " failed, no billing here");
		if (onPurchaseFailed != null)
			onPurchaseFailed(new Unibill.PurchaseFailedEvent(item));
	}

	/// <summary>
	/// Always 0 here, while the real Unibill counts the item's completed purchases;
	/// GetCurrencyBalance likewise gives 0 and DebitBalance changes nothing.
	/// </summary>
	public static int GetPurchaseCount(PurchasableItem item)
	{
		return 0;
	}

	public static decimal GetCurrencyBalance(string currencyId)
	{
		return 0;
	}

	public static void DebitBalance(string currencyId, decimal amount)
	{
	}
}
