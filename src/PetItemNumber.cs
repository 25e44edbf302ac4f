using UnityEngine;
using UnityEngine.UI;

public class PetItemNumber : MonoBehaviour {

	public MultiMenu multiMenu;
	public int number;
	public bool isOpen;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ShowItemDetail()
	{
		// Only unlocked items clear their new-flag; a value of 1 marks the item as viewed, both in
		// saved data and by hiding the badge.
		if (isOpen) {
			//解放している
			multiMenu.TouchPetItem (number);
			GameData.SetPetNewFg(number,1);
			transform.FindChild ("new").GetComponent<Image>().color = new Color(255,255,255,0);
		}else
		{
			multiMenu.TouchPetLockItem(number);
		}
	}
}
