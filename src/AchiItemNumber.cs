/*
 * Handles a tap on one achievement entry: an open entry reports its number to MultiMenu, plays the
 * new-item sound only on first view, marks it seen and hides its "new" marker; a locked entry
 * reports through TouchAchiLockItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchiItemNumber : MonoBehaviour {
    public MultiMenu multiMenu;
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
        if (isOpen)
        {
            multiMenu.TouchAchiItem(number);
            if (GameData.IsAchievementNewFg(number) != 1)
            {
                GameData.GetSoundCtrl().PlaySE(GameSEType.UISelectNew);
            }
            GameData.SetAchievementNewFg(number, 1);

            transform.FindChild("new").GetComponent<Image>().color = new Color(255,255,255,0);
        }
        else
        {
            multiMenu.TouchAchiLockItem(number);
        }
    }
}
