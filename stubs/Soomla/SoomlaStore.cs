// Stand-in for the SOOMLA store plugin (Soomla.Store) as StoreManager.cs uses it. There is no
// billing: BuyItem prints and answers "cancelled" unless a test set StoreInventory.TestPays, and an
// item the initialized assets do not hold answers with a store error.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		VirtualGood[] GetGoods();
	}

	// Every good here is bought through the app store, so the market item is not kept.
	public class MarketItem
	{
		public MarketItem(string productId, double price) { }
	}

	public abstract class PurchaseType { }

	public class PurchaseWithMarket : PurchaseType
	{
		public PurchaseWithMarket(MarketItem marketItem) { }
	}

	public class PurchasableVirtualItem
	{
		public string ItemId;

		public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
		{
			ItemId = itemId;
		}
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCurrency { }
	public class VirtualCurrencyPack { }
	public class VirtualCategory { }

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<string> OnUnexpectedErrorInStore;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
	}

	public static class SoomlaStore
	{
		internal static IStoreAssets Assets;

		public static void Initialize(IStoreAssets assets) { Assets = assets; }
	}

	public static class StoreInventory
	{
		// Set only by tests: when true a purchase is paid instead of cancelled.
		public static bool TestPays;

		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem item = null;
			if (SoomlaStore.Assets != null)
				foreach (VirtualGood good in SoomlaStore.Assets.GetGoods())
					if (good.ItemId == itemId) item = good;
			if (item == null)
			{
				EngineHost.Output("store error " + itemId);
				if (StoreEvents.OnUnexpectedErrorInStore != null) StoreEvents.OnUnexpectedErrorInStore("unknown item " + itemId);
			}
			else if (TestPays)
			{
				EngineHost.Output("store paid " + itemId);
				if (StoreEvents.OnMarketPurchase != null) StoreEvents.OnMarketPurchase(item, string.Empty, new Dictionary<string, string>());
			}
			else
			{
				EngineHost.Output("store cancelled " + itemId);
				if (StoreEvents.OnMarketPurchaseCancelled != null) StoreEvents.OnMarketPurchaseCancelled(item);
			}
		}
	}
}
