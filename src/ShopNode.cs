/*
 * One shop list row: SetItem fills its text from a ShopItem and stores an index and a FarmMenu,
 * and OnTapBuyBtn sends that index back to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopNode : MonoBehaviour {

	public Text UIInfo1;
	public Text UIInfo2;
	public Text UIPrice;
	public Text tomatoValue;

	public Image UIIcon;
	private int Index;

	public FarmMenu ParentMenu;
	
	//初期化
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {	
	}

	public void OnTapBuyBtn()
	{
		// Depends on SetItem having run first; before that, Index is 0.
		ParentMenu.OnTapByuBtn (Index);
	}

	public void SetItem(int index, ShopItem item, FarmMenu parentMenu)
	{
		Index = index;
		UIInfo1.text = item.GetInfo1 ();
		UIInfo2.text = item.GetInfo2 ();
		UIPrice.text = item.GetPriceText ();
		tomatoValue.text = item.GetTomatovalueText ();

		// Replaces any menu reference set in the inspector.
		ParentMenu = parentMenu;
	}
}
