/*
 * Runs the tomato item shop and the money shop panels. Each frame, Update writes the stored tomato
 * count into the lycopin label and re-tints the buy button for the current selection.
 * SetMenuTomato rebuilds the item grid, giving every item one tile in one of three states. The
 * Touch methods fill a detail window and record the chosen index in selectItem or itemType. The
 * matching Buy method reads that index back, so a touch has to come before a purchase. Purchases
 * and ad requests go through GameData, AdManager, Dialog and MoneyShop.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMenu : MonoBehaviour {
	/// <summary>
	/// Parent of the item tiles; SetMenuTomato destroys all of its children before adding new ones.
	/// </summary>
	[SerializeField]public Transform tomatoGrid;
	[SerializeField]public GameObject shopItem;
	/// <summary>
	/// Indexed by GameData.GetShopItemIconID(i), not by the item number itself.
	/// </summary>
	[SerializeField]public Sprite[] itemSprite = new Sprite[25];
	[SerializeField]public Sprite lockItemSprite;
	[SerializeField]public Sprite openItemSprite;
	[SerializeField]public Sprite soldoutItemSprite;

	[SerializeField]public Image  tomatoItemIcon;
	[SerializeField]public Text   tomatoItemName;
	[SerializeField]public Text   tomatoLycoText;
	[SerializeField]public Text   tomatoDetailText;
	[SerializeField]public Image  buyButtonImage;
	
	[SerializeField]public GameObject tomatoWindowChild;
	[SerializeField]public Text lycopinText;
	/// <summary>
	/// Last touched tomato item, read by UpdateTomatoItem and BuyTomatoItem; it starts at 0, so
	/// item 0 is checked every frame before any touch.
	/// </summary>
	private int selectItem;


	//お金の販売
	[SerializeField]public Image  moneyItemIcon;
	[SerializeField]public Text   moneyItemName;
	[SerializeField]public Text   moneyLycoText;
	[SerializeField]public Text   moneyDetailText;
	
	
	[SerializeField]public GameObject moneyWindowChild;
	
	[SerializeField]public Sprite[] moneySprite = new Sprite[3];


	/// <summary>
	/// Money item index recorded by TouchMoneyItem and used by BuyMoneyItem.
	/// </summary>
	private int itemType;

	[SerializeField]public GameObject moneydispob;
	[SerializeField]public Text moneydisptext;
	[SerializeField]public Sprite buybuttonSprite;
	[SerializeField]public Sprite playbuttonSprite;

	/// <summary>
	/// Values match money item indices: MONEY1 to MONEY6 are 0 to 5, MOVIE1 is 6 and MOVIE2 is 7,
	/// the same literals TouchMoneyItem tests.
	/// </summary>
	public enum MONEYSHOP_TYPE{
		MONEY1 = 0,		
		MONEY2,		
		MONEY3,		
		MONEY4,		
		MONEY5,		
		MONEY6,		
		MOVIE1,		
		MOVIE2,	

	};

	// Use this for initialization
	void Start () {
	


	
	}
	
	// Update is called once per frame
	void Update () {

		// The pattern adds thousands separators, so 1234567 shows as "1,234,567", and the trailing
		// 0 placeholder makes an empty stock show "0".
		lycopinText.text = string.Format("{0:#,###0}", GameData.GetSaveLoadData().GetCountData().GetStorageTomat());
		
		
		
		
		//トマトアイテムショップの更新
		UpdateTomatoItem();
	}
	
	
	
	
	
	/// <summary>
	/// ※トマトショップメニューを設定
	/// </summary>
	public void SetMenuTomato(){
		//操作可能フラグが有効の場合のみ
		if(GameData.IsOperation() == true){
		
			//今いるる子供オブジェクトを削除
			foreach (Transform child in tomatoGrid.transform) { 
				// Destroy takes effect at the end of the frame, so the old tiles still sit under
				// the grid while this call adds the new ones.
				Destroy(child.gameObject);
			}
		
			
			// Each index gets exactly one tile, added in index order, so grid order follows item
			// number.
			for (int i = 0; i < SaveLoadData.GetItemCntMax(); i++) { //全てのアイテム数分
				if(GameData.GetShopItemUseCondition(i) == true && GameData.GetShopItemReleaseCondition(i) == true){//購入済みかつ解放済みのアイテム
					var go = (GameObject)Instantiate(shopItem);
					// Assigning parent keeps the world scale, which is why localScale is reset to
					// 1 just below.
					go.transform.parent = tomatoGrid;
					go.transform.FindChild("item").GetComponent<ShopItemNumber>().number = i;
					go.transform.FindChild("item").GetComponent<ShopItemNumber>().isOpen = true;
					go.transform.FindChild("item").GetComponent<ShopItemNumber>().shopMenu = GetComponent<ShopMenu>();
					go.transform.FindChild ("item/Image").GetComponent<Image> ().sprite = itemSprite [GameData.GetShopItemIconID (i)];
					// The sold-out frame marks items that are both owned and released.
					go.transform.FindChild("item").GetComponent<Image>().sprite = soldoutItemSprite;//影
					go.transform.FindChild("item/Image").GetComponent<Image>().color = new Color( 255, 255, 255, 255);
					go.transform.localScale = new Vector3(1,1,1);
					go.GetComponent<RectTransform>().position = new Vector3(0,0,0);
	
					
					// For owned items the New badge is hidden only when the flag is 0; any other
					// value leaves the prefab's badge as it is.
					if(GameData.IsShopItemNewFg(i) == 0){
						go.transform.FindChild("item/new").GetComponent<Image>().color = new Color( 255, 255, 255,0);
					}
				}else if(GameData.GetShopItemReleaseCondition(i) == true){
					var go = (GameObject)Instantiate(shopItem);
					go.transform.parent = tomatoGrid;
					go.transform.FindChild("item").GetComponent<ShopItemNumber>().number = i;
					go.transform.FindChild("item").GetComponent<ShopItemNumber>().isOpen = true;
					go.transform.FindChild("item").GetComponent<ShopItemNumber>().shopMenu = GetComponent<ShopMenu>();
					go.transform.FindChild ("item/Image").GetComponent<Image> ().sprite = itemSprite [GameData.GetShopItemIconID (i)];
					go.transform.FindChild("item").GetComponent<Image>().sprite = openItemSprite;//影
					go.transform.FindChild("item/Image").GetComponent<Image>().color = new Color( 255, 255, 255, 255);
					go.transform.localScale = new Vector3(1,1,1);
					go.GetComponent<RectTransform>().position = new Vector3(0,0,0);
	
					//未読ならNewを表示
					if(GameData.IsShopItemNewFg(i) == 0){
						go.transform.FindChild("item/new").GetComponent<Image>().color = new Color( 255, 255, 255,255);
					}
				}else{//解放条件が満たされていないアイテム
					// Locked tile: it gets the lock frame and a fully transparent icon, no icon
					// sprite is assigned, and the New badge is left untouched.
					var go = (GameObject)Instantiate(shopItem);
					go.transform.parent = tomatoGrid;
					go.transform.FindChild("item").GetComponent<ShopItemNumber>().number = i;
					go.transform.FindChild("item").GetComponent<ShopItemNumber>().isOpen = false;
					go.transform.FindChild("item").GetComponent<ShopItemNumber>().shopMenu = GetComponent<ShopMenu>();
					go.transform.FindChild("item").GetComponent<Image>().sprite = lockItemSprite;//影
					go.transform.FindChild("item/Image").GetComponent<Image>().color = new Color( 255, 255, 255,0);
					go.transform.localScale = new Vector3(1,1,1);
					go.GetComponent<RectTransform>().position = new Vector3(0,0,0);
				}
			}



			//紹介ウィンドウを非表示
			tomatoWindowChild.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// ※トマトショップメニューをタッチした際に、トマトアイテム情報を表示する
	/// </summary>
	public void TouchTomatoItem(int num){
		
		
		//紹介ウィンドウを表示
		tomatoWindowChild.SetActive(true);
		tomatoItemIcon.sprite = itemSprite[GameData.GetShopItemIconID(num)];
		tomatoItemName.text = GameData.GetShopItemPrameter(num).Name;
		tomatoLycoText.text = string.Format("{0:#,###0}", GameData.GetShopItemPrameter(num).RikopinValue);
		// Joins the three text fields into three lines.
		tomatoDetailText.text = GameData.GetShopItemPrameter(num).Text00 + "\n" + GameData.GetShopItemPrameter(num).Text01 + "\n" + GameData.GetShopItemPrameter(num).Text02;
		// This tint lasts only until the next Update, where UpdateTomatoItem also checks price and
		// release state.
		if(GameData.GetShopItemUseCondition(num) == false){//まだ持っていない場合は購入ボタンを通常表示に変更

			buyButtonImage.color = new Color( 1.0f, 1.0f, 1.0f);
			
		}else{//持っている場合は購入ボタンを暗く表示
			
			buyButtonImage.color = new Color( 0.5f, 0.5f, 0.5f);
			
		}		
		
		//選択した番号を記録
		selectItem = num;
		
		GameData.GetSoundCtrl().PlaySE(GameSEType.HIT);
	}
	
	
	/// <summary>
	/// ※トマトショップメニューで、ロックアイテムをタッチした際に、アイテム情報を表示する
	/// </summary>
	public void TouchTomatoLockItem(int num){
		//紹介ウィンドウを表示
		tomatoWindowChild.SetActive(true);
		tomatoItemIcon.sprite = lockItemSprite;
		string sampletext = string.Empty;
		// PadLeft on an empty string returns only pad characters, so a name of 4 characters
		// becomes four full-width question marks; the length shows but the text stays hidden.
		tomatoItemName.text = sampletext.PadLeft(GameData.GetShopItemPrameter(num).Name.Length,'？')  ;
		tomatoLycoText.text = "？？？？";
		// The mask length comes from Text01 alone, even though TouchTomatoItem displays all three
		// text lines.
		tomatoDetailText.text = sampletext.PadLeft(GameData.GetShopItemPrameter(num).Text01.Length,'？')  ;
		
		buyButtonImage.color = new Color( 0.5f, 0.5f, 0.5f);//暗く表示
		
		//選択した番号を記録
		selectItem = num;
		
		

		GameData.GetSoundCtrl().PlaySE(GameSEType.HIT);
	}
	
	/// <summary>
	/// ※トマトショップメニューの更新
	/// </summary>
	void UpdateTomatoItem(){

		//条件を満たしている場合
		if(GameData.GetSaveLoadCountData().GetStorageTomat() >= GameData.GetShopItemPrameter(selectItem).RikopinValue && 
			GameData.GetShopItemUseCondition(selectItem) == false && 
			GameData.GetShopItemReleaseCondition(selectItem) == true){//まだ持っていなく、解禁済みであれば 

			// Full tint needs all three conditions; with 500 in storage and a price of 600, the
			// button stays dim.
			buyButtonImage.color = new Color( 1.0f, 1.0f, 1.0f);//ボタンを通常表示
			
		}else{//条件を満たしていない場合
			
			buyButtonImage.color = new Color( 0.5f, 0.5f, 0.5f);//ボタンを暗く表示
			
		}
		
	}
	
	
	
	/// <summary>
	/// ※トマトアイテムの購入
	/// </summary>
	public void BuyTomatoItem(){
		
		// Same three checks as UpdateTomatoItem; the actual purchase happens in
		// GameData.Itempurchase.
		if(GameData.GetShopItemReleaseCondition(selectItem) == true && 
		   GameData.GetShopItemUseCondition(selectItem) == false && 
		   GameData.GetSaveLoadCountData ().GetStorageTomat() >= GameData.GetShopItemPrameter(selectItem).RikopinValue){//条件を満たしている場合
			// On success the grid is rebuilt so the bought item's tile changes to the sold-out
			// frame; a false result does nothing and plays no sound.
			if(GameData.Itempurchase(selectItem) == true){

				//最新の情報に更新
				SetMenuTomato();
				GameData.GetSoundCtrl().PlaySE(GameSEType.DoBuy);
				Debug.Log("buy item");
				
			}
		}else if(GameData.GetShopItemUseCondition(selectItem)== true || GameData.GetSaveLoadCountData ().GetStorageTomat() < GameData.GetShopItemPrameter(selectItem).RikopinValue){//条件を満たしていない場合
			// NG plays only for owned or unaffordable items, so a locked item that is affordable
			// and not owned falls through both branches silently.
			GameData.GetSoundCtrl().PlaySE(GameSEType.NG);
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// ※お金メニューを初期化する
	/// </summary>
	public void SetMenuMoney(){
		//購入ウィンドウを非表示
		moneyWindowChild.SetActive(false);
	}	
	
	/// <summary>
	/// ※マネーメニューをタッチした際に、マネーアイテム情報を表示する
	/// </summary>
	public void TouchMoneyItem(int num){
		//紹介ウィンドウを表示
		moneyWindowChild.SetActive(true);
		// The icon is looked up by the raw money index, so moneySprite needs an entry for every
		// index that can be touched, including 6 and 7.
		moneyItemIcon.sprite = moneySprite[num];
		moneyItemName.text = GameData.GetAccountingPrameter(num).Name;
		moneyDetailText.text = GameData.GetAccountingPrameter(num).Text00+ "\n" + GameData.GetAccountingPrameter(num).Text01 + "\n" + GameData.GetAccountingPrameter(num).Text02;
		
		// 6 and 7 are MOVIE1 and MOVIE2; the ad items hide the price panel and show no price.
		if(num == 6 || num == 7){
			moneydispob.SetActive(false);
		}else{
			moneydispob.SetActive(true);
			moneydisptext.text = GameData.GetDispPrice(num);
		}
		
		GameData.GetSoundCtrl().PlaySE(GameSEType.HIT);
		itemType = num;
		
		//動画ボタンであれば
		if(num == (int)ShopMenu.MONEYSHOP_TYPE.MOVIE1 || num == (int)ShopMenu.MONEYSHOP_TYPE.MOVIE2){
			// The button is found through a path relative to this object, so the hierarchy must
			// keep that exact child chain.
			transform.FindChild ("Money/window/windowChild/BuyButton").GetComponent<Image> ().sprite = playbuttonSprite;
		}else{
			transform.FindChild ("Money/window/windowChild/BuyButton").GetComponent<Image> ().sprite = buybuttonSprite;
		}
		
		// The same IsBuyAccountingItem check also decides whether BuyMoneyItem acts or plays NG.
		if(GameData.IsBuyAccountingItem(num) == true){
			transform.FindChild ("Money/window/windowChild/BuyButton").GetComponent<Image> ().color = new Color( 1.0f, 1.0f, 1.0f);;//ボタンを通常表示
		}else{
			transform.FindChild ("Money/window/windowChild/BuyButton").GetComponent<Image> ().color = new Color( 0.5f, 0.5f, 0.5f);;//ボタンを暗く表示		
		}
		
	}
	
	
	public void BuyMoneyItem(){
		
		if(GameData.IsBuyAccountingItem(itemType) == true){
			
			switch((MONEYSHOP_TYPE)itemType){
				//動画広告
			case MONEYSHOP_TYPE.MOVIE1:	
				
				
				//プレゼント予約がされていない場合
				if(GameData.IsPresentItemReserv(6)== false){
					
					//動画広告をを表示			
					if (SingletonMonoBehaviour<AdManager>.Instance.ShowUnityAds () == false) {
						
						// When the ad cannot be shown, the ads are reloaded, the icon is hidden,
						// and an error dialog opens.
						SingletonMonoBehaviour<AdManager>.Instance.ReloadUnityAds ();
						SingletonMonoBehaviour<AdManager>.Instance.Hideicon ();
						Dialog SampleDialog = new Dialog();
						SampleDialog.Create (Dialog.DIALOG_ID.ERROR_MOVIE);
						// The handler clears isEvent, restores the icon and deletes the dialog
						// through the captured local, then sets that local to null.
						SampleDialog.dialogYesEvent = () =>{
							SingletonMonoBehaviour<MenuCanvas>.Instance.isEvent = false;
							SingletonMonoBehaviour<AdManager>.Instance.Showicon();
							SampleDialog.Delete();
							SampleDialog = null;
						};
						
					}else{
					}
					
				}else{
					
					//プレゼント報酬中
					
					//☆ダイアログ
					SingletonMonoBehaviour<AdManager>.Instance.Hideicon();
					Dialog SampleDialog = new Dialog();
					SampleDialog.Create(Dialog.DIALOG_ID.BONUS_ERROR);
					Dialog.DialogYesEvent dialogevent = () =>{
						SingletonMonoBehaviour<MenuCanvas>.Instance.isEvent = false;
						SampleDialog.Delete();
						SampleDialog = null;
						SingletonMonoBehaviour<AdManager>.Instance.Showicon();
					};
					SampleDialog.dialogYesEvent = dialogevent;
					
					
				}
				
				// Sent whichever branch ran, including a failed ad or a bonus error.
				GameData.SetAnalyticsData(2,1);

				break;
				
				
				//動画広告
			case MONEYSHOP_TYPE.MOVIE2:		
				
				
				//プレゼント予約がされていない場合
				
				if(GameData.IsPresentItemReserv(7)== false){
					//動画広告をを表示			
					if (SingletonMonoBehaviour<AdManager>.Instance.ShowAppPro () == false) {
						
						SingletonMonoBehaviour<AdManager>.Instance.ReloadAppPro ();
						SingletonMonoBehaviour<AdManager>.Instance.Hideicon ();
						Dialog SampleDialog = new Dialog();
						SampleDialog.Create (Dialog.DIALOG_ID.ERROR_MOVIE);
						SampleDialog.dialogYesEvent = () =>{
							SingletonMonoBehaviour<MenuCanvas>.Instance.isEvent = false;
							SingletonMonoBehaviour<AdManager>.Instance.Showicon();
							SampleDialog.Delete();
							SampleDialog = null;
						};
						
					}else{
					}
				}else{
					
					//☆ダイアログ
					SingletonMonoBehaviour<AdManager>.Instance.Hideicon();
					Dialog SampleDialog = new Dialog();
					SampleDialog.Create(Dialog.DIALOG_ID.BONUS_ERROR);
					Dialog.DialogYesEvent dialogevent = () =>{
						SingletonMonoBehaviour<MenuCanvas>.Instance.isEvent = false;
						SampleDialog.Delete();
						SampleDialog = null;
						SingletonMonoBehaviour<AdManager>.Instance.Showicon();
						
					};
					SampleDialog.dialogYesEvent = dialogevent;
					
				}
				
				GameData.SetAnalyticsData(3,2);
				
				break;
			// Every non-movie index is handed to the MoneyShop component on this same GameObject.
			default:
				//トマト購入SE
				GameData.GetSoundCtrl().PlaySE(GameSEType.HIT);
				
				//旧ショップへ処理を渡す
				GetComponent<MoneyShop>().CheckOld(itemType);

				//バナーを透明に
				SingletonMonoBehaviour<AdManager>.Instance.Hideicon();	

				//アナリティクスにプラチナチケット数を送信
				GameData.SetAnalyticsData(1,itemType);

				break;
				
			}
			
			
			// isEvent is set after every allowed purchase or ad request; the dialog handlers
			// that end the flow clear it.
			SingletonMonoBehaviour<MenuCanvas>.Instance.isEvent = true;
			
			
		}else{
			// A blocked item only plays NG; isEvent is left unchanged.
			GameData.GetSoundCtrl().PlaySE(GameSEType.NG);
		}
		
	}
	
	
}
