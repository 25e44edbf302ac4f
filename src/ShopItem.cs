/*
 * Holds one shop entry's two info strings, price, tomato value and icon name; SetData fills all
 * five fields at once, and the getters return them, with text variants adding thousands
 * separators.
 */
using UnityEngine;

public class ShopItem {

	public string Info1;
	public string Info2;
	public long Price;
	public long TomatoValue;
	public string IconName;

	//Constructor;
	public ShopItem()
	{
	}

	//set;
	public void SetData(string info1,string info2,long price,long tomatoValue,string iconname)
	{
		Info1 = info1;
		Info2 = info2;
		Price = price;
		TomatoValue = tomatoValue;
		IconName = iconname;
	}

	//get;
	public string GetInfo1()
	{
		return Info1;
	}
	public string GetInfo2()
	{
		return Info2;
	}
	public long GetPrice()
	{
		return Price;
	}
	public string GetPriceText()
	{
		// For example, a price of 1500 gives "1,500".
		return string.Format ("{0:#,0}",Price);
	}
	public long GetTomatovalue()
	{
		return TomatoValue;
	}
	public string GetTomatovalueText()
	{
		return string.Format ("{0:#,0}",TomatoValue);
	}
	public string GetIconName()
	{
		return IconName;
	}
}
