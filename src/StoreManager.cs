/*
 * Defines six single-use purchasable items for the Soomla store, and a component that initializes
 * the store and turns purchase events into one of three results for its caller. StoreItem supplies
 * the asset list Soomla reads at initialization: version 1, with no currencies, packs or
 * categories. StoreManager subscribes to the store events before Initialize. BuyItem then maps a
 * menu index to a product id and starts the purchase, and the outcome arrives later through the
 * event handlers and storeDelegate.
 */
using UnityEngine;
using System.Collections.Generic;

using Soomla.Store;

public class StoreItem : IStoreAssets {

	public const string ITEM_ID_TOMATO1 = @"purchase_item_001";
	public const string ITEM_ID_TOMATO2 = @"purchase_item_002";
	public const string ITEM_ID_TOMATO3 = @"purchase_item_003";
	public const string ITEM_ID_TOMATO4 = @"purchase_item_004";
	public const string ITEM_ID_TOMATO5 = @"purchase_item_005";
	public const string ITEM_ID_TOMATO6 = @"purchase_item_006";

	/// <summary>
	/// Each good uses its product id both as its item id and as its market product id, with 99 as
	/// the market price argument.
	/// </summary>
	public static VirtualGood Item1 = new SingleUseVG(
		       "Item1", "", ITEM_ID_TOMATO1, new PurchaseWithMarket(new MarketItem(ITEM_ID_TOMATO1, 99)));

	public static VirtualGood Item2 = new SingleUseVG(
		"Item2","", ITEM_ID_TOMATO2, new PurchaseWithMarket(new MarketItem(ITEM_ID_TOMATO2, 99)));

	public static VirtualGood Item3 = new SingleUseVG(
		"Item3","", ITEM_ID_TOMATO3, new PurchaseWithMarket(new MarketItem(ITEM_ID_TOMATO3, 99)));

	public static VirtualGood Item4 = new SingleUseVG(
		"Item4","", ITEM_ID_TOMATO4, new PurchaseWithMarket(new MarketItem(ITEM_ID_TOMATO4, 99)));

	public static VirtualGood Item5 = new SingleUseVG(
		"Item5","", ITEM_ID_TOMATO5, new PurchaseWithMarket(new MarketItem(ITEM_ID_TOMATO5, 99)));

	public static VirtualGood Item6 = new SingleUseVG(
		"Item6","", ITEM_ID_TOMATO6, new PurchaseWithMarket(new MarketItem(ITEM_ID_TOMATO6, 99)));

	public int GetVersion ()
	{
		return 1;
	}

	public VirtualCurrency[] GetCurrencies ()
	{
		return new VirtualCurrency[]{};
	}

	public VirtualCurrencyPack[] GetCurrencyPacks ()
	{
		return new VirtualCurrencyPack[]{};
	}

	public VirtualGood[] GetGoods ()
	{
		
		return new VirtualGood[]{Item1, Item2, Item3, Item4, Item5, Item6};
	}

	public VirtualCategory[] GetCategories()
	{
		return new VirtualCategory[]{};
	}
}

/// <summary>
/// ストアマネージャ
/// </summary>
public class StoreManager : MonoBehaviour {

    static bool s_InitFg = false;

	public enum StoreEvent{
		USECONDITION,  //利用制限 or 端末 
		SUCCESS,	//成功
		FAILD,	//失敗
	};

	//マネージャーの呼び出し元に課金結果を通知するデリゲート
	public delegate void StoreDelegate(StoreEvent storeEvent);
	public StoreDelegate storeDelegate;

    void Start()
    {
        InitSoomla();
    }

    void Update()
    {

    }

	//Soomla初期化
	public void InitSoomla(){
		// Handlers are added with +=, so each further call to InitSoomla adds another
		// subscription, and each event then reaches storeDelegate once per call.
		SetStoreEvent();
		Soomla.Store.SoomlaStore.Initialize (new StoreItem ());
	}

	//ストアイベント
	void SetStoreEvent()
	{
		StoreEvents.OnMarketPurchase += OnMarketPurchase;
		StoreEvents.OnUnexpectedErrorInStore += OnUnexpectedErrorInStore;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
	}

    public void BuyItem(int itemId)
	{
		//使用制限
		if (GameData.IsBuyAccountingItem(itemId))
		{
			string itemName = string.Empty;
			// Indexes 0 through 5 select the product ids in order; for example, itemId 2 buys
			// purchase_item_003.
			switch (itemId)
			{
				case 0:
					itemName = StoreItem.ITEM_ID_TOMATO1;
					break; 
				case 1:
					itemName = StoreItem.ITEM_ID_TOMATO2;
					break; 
				case 2:
					itemName = StoreItem.ITEM_ID_TOMATO3;
					break; 
				case 3:
					itemName = StoreItem.ITEM_ID_TOMATO4;
					break; 
				case 4:
					itemName = StoreItem.ITEM_ID_TOMATO5;
					break; 
				case 5:
					itemName = StoreItem.ITEM_ID_TOMATO6;
					break; 
			}
			StoreInventory.BuyItem(itemName);
            Debug.Log("アイテム購入 ID:" + itemId);
		}
		else
		{
			storeDelegate (StoreEvent.USECONDITION);
		}
	}

	public void OnMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
	{
        if (storeDelegate != null)
        {
            storeDelegate(StoreEvent.SUCCESS);

        }
	}

	public void OnUnexpectedErrorInStore(string message)
	{
        if (storeDelegate != null)
        {
            // An unexpected store error and a cancelled purchase both report FAILD, so the caller
            // cannot tell them apart.
            storeDelegate(StoreEvent.FAILD);
        }
	}

	public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
	{
        if (storeDelegate != null) 
		{
			storeDelegate(StoreEvent.FAILD);
		}
	}
}
