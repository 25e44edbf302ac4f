using UnityEngine;
using UnityEngine.UI;

public class ShopItemNumber : MonoBehaviour {

	public ShopMenu shopMenu;
	public int number;
	public bool isOpen;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void ShowItemDetail()
	{
		// Only unlocked items clear the badge and store a new-flag of 1; locked items only show
		// their locked detail.
		if (isOpen) {
			shopMenu.TouchTomatoItem (number);
			transform.FindChild ("new").GetComponent<Image>().color = new Color(255,255,255,0);
			GameData.SetShopItemNewFg(number,1);
		}else{
			shopMenu.TouchTomatoLockItem (number);
		}
	}
}
