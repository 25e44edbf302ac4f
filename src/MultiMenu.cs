/*
 * Drives three menu panels: stats, achievements and pets. SetStatsMenu builds one row per stat and
 * keeps each row's value label in statsDataText, which UpdateStatsMenu rewrites every frame from
 * Update, so the rows must be built before values appear. SetAchiMenu and SetPetMenu rebuild their
 * grids and give each item its index, whether it is unlocked, and this menu, so a tapped pet item
 * can call back TouchPetItem or TouchPetLockItem to fill the detail window. TouchPetItem records
 * selectPet, which ChangePet later applies.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiMenu : MonoBehaviour {

	public Sprite lockItemSprite;
	public Sprite openItemSprite;

	public Transform statsGrid;
	public GameObject statsItem;
	public Color statsGridColor1;
	public Color statsGridColor2;
	/// <summary>
	/// Value labels of the stat rows, indexed by stat number; SetStatsMenu fills it and
	/// UpdateStatsMenu writes it, so entries stay null until the rows are built.
	/// </summary>
	Text[] statsDataText = new Text[9];
	public string[] statsName = new string[9];
	public Text lycopinStatsText;
	public Text statName;

	public Transform achiGrid;
	public GameObject achiItem;
	public Sprite[] achiSprite = new Sprite[3];
	public Image achiItemIcon;
	public Text achiItemName;
	public Text achiDetailText;
	public Sprite lockAchievementSprite;
	public Sprite achievementShadow;
	public GameObject achiWindowChild;
	public Text lycopinAchiText;

	public Transform petGrid;
	public GameObject petItem;
	public Sprite[] petSprite = new Sprite[20];
	public Image petItemIcon;
	public Text petItemName;
	public Text petDetailText;
	public Image petChangeButton;
	/// <summary>
	/// Index of the pet last opened with TouchPetItem; ChangePet applies it when it differs from
	/// the current pet.
	/// </summary>
	int selectPet;
	public GameObject petWindowChild;
	public Text lycopinPetText;
	public SpriteAnimation petSpriteAnimation;


    void Start()
    {
    }
	
	// Update is called once per frame
	void Update () {
	
		// The stored tomato total is shown on all three panels every frame. The format groups
		// thousands with the current culture's separator and keeps at least one digit, e.g.
		// 1234567 becomes "1,234,567" and 0 becomes "0".
		lycopinStatsText.text = string.Format("{0:#,###0}",GameData.GetSaveLoadData().GetCountData().GetStorageTomat());
		lycopinAchiText.text = string.Format("{0:#,###0}",GameData.GetSaveLoadData().GetCountData().GetStorageTomat());
		lycopinPetText.text = string.Format("{0:#,###0}",GameData.GetSaveLoadData().GetCountData().GetStorageTomat());

		// Refreshes the stat values every frame; relies on SetStatsMenu having filled
		// statsDataText.
		UpdateStatsMenu();
	}

	/// <summary>
	/// 称号メニューのオブジェクト生成.
	/// </summary>
	public void SetStatsMenu()
	{
		// Nothing is rebuilt unless GameData.IsOperation() is true.
		if(GameData.IsOperation()){
		//生成
		Debug.Log("スタッツ生成");

		// Old rows are removed before rebuilding; Destroy takes effect at the end of the frame, so
		// they are still children while this loop runs.
		foreach (Transform n in statsGrid.transform) {
			GameObject.Destroy(n.gameObject);
		}
		//数値オブジェクト
		for(int i = 0, isize = (int)StatsType.MAX;i < isize - 1 ;i++){
			GameObject statsObject = GameObject.Instantiate(statsItem).gameObject;
			statsObject.transform.parent = statsGrid;
			// Setting transform.parent keeps the world transform, which can change the local
			// scale, so it is reset to 1 here.
			statsObject.transform.localScale = new Vector3(1f,1f,1f);
			statsObject.GetComponent<RectTransform>().position = new Vector3(0f,0f,0f);
			statsObject.transform.FindChild("number").GetComponent<Text>().text = statsName[i];
			// The value label is kept so UpdateStatsMenu can write it every frame without
			// searching the hierarchy.
			statsDataText[i] = statsObject.transform.FindChild("Text").GetComponent<Text>();
			//色の設定
			if (i % 2 == 0) {
				// Rows alternate colours: even indices 0, 2, 4 get statsGridColor1, odd ones
				// statsGridColor2.
				statsObject.GetComponent<Image>().color = statsGridColor1;
			}else {
				statsObject.GetComponent<Image>().color = statsGridColor2;
			}
		}
		//称号
		statName.text = GameParameter.m_BodyParam.PlayerTitmelist[GameData.ReleasePlayerTitleCnt()-1].Name;
		}
	}
	
	/// <summary>
	/// 称号メニュー更新
	/// </summary>
	public void UpdateStatsMenu()
	{
		// Gated like SetStatsMenu, so values are only written while IsOperation() holds.
		if(GameData.IsOperation()){
		int tmpint = 0;
		//値の変更
		for(int i = 0; i < (int)StatsType.MAX-1 ; i++)
		{
			// The loop index is matched against StatsType values; an index with no case keeps its
			// current text.
			switch (i) {
			case (int) StatsType.TOTALTOMAT:
				statsDataText[i].text = string.Format("{0:#,###0}",GameData.GetSaveLoadData().GetCountData().GetStorageTomat());
				break;
			case (int)StatsType.TAPATTACK:
				statsDataText[i].text = string.Format("{0:#,###0}",GameData.GetSaveLoadData().GetCountData().m_TapTomatoValue);
				break;
			case (int)StatsType.TOTALSEC:
				statsDataText[i].text = string.Format("{0:#,###0}",GameData.GetSaveLoadData().GetCountData().m_SecTomat);
				break;
			case (int)StatsType.TAPCOUNT:
				statsDataText[i].text = string.Format("{0:#,###0}",GameData.GetSaveLoadData().GetCountData().m_TapCount);
				break;
			case (int)StatsType.AUTOPICKING:
				// Auto-picking shows the sum of every upgrade's level, e.g. levels 3, 0 and 5 give
				// 8.
				tmpint = 0;
				for(int j = 0;j < SaveLoadData.GetUpgradeCntMax();j++)
				{
					tmpint += GameData.GetSaveLoadData().GetUpgradeData(j).m_Level;
				}
				statsDataText[i].text =  string.Format("{0:#,###0}",tmpint);
				break;
			case (int)StatsType.SPECIALPLANT:
				statsDataText[i].text = string.Format("{0:#,###0}",GameData.ReleasePetCnt() );
				break;
			case (int)StatsType.ACHIEVEMENT:
				// Counts the achievements whose release condition holds, recomputed on every call.
				tmpint = 0;
				for(int j = 0;j < SaveLoadData.GetAchievementCntMax();j++)
				{
					if(GameData.IsAchievementReleaseCondition(j)){
						tmpint ++;
					}
				}
				statsDataText[i].text = string.Format("{0:#,###0}",tmpint);
				break;
			case (int)StatsType.EVENTTAP:
				statsDataText[i].text = string.Format("{0:#,###0}",GameData.GetSaveLoadCountData().m_EventTapCount);
				break;
			default:
				break;
			}
		}
		}
	}

	/// <summary>
	/// アチーブメントメニュー生成
	/// </summary>
	public void SetAchiMenu()
	{
		//アイテムの設定
		foreach (Transform n in achiGrid.transform) {
			GameObject.Destroy(n.gameObject);
		}

		Debug.Log(SaveLoadData.GetAchievementCntMax());
		// Every achievement gets a grid item whether unlocked or not; only its look and isOpen
		// differ.
		for(int i = 0,size = SaveLoadData.GetAchievementCntMax(); i < size ; i ++ )
		{
			GameObject tmpobj;
			//解放されているか
			if(GameData.IsAchievementReleaseCondition(i)){
				//解放
				tmpobj = GameObject.Instantiate(achiItem).gameObject;
				tmpobj.transform.parent = achiGrid;
				// The item keeps its index, unlocked state and this menu so its tap handler can
				// report back here.
				tmpobj.GetComponent<AchiItemNumber>().number = i;
				tmpobj.GetComponent<AchiItemNumber>().isOpen = true;
				tmpobj.GetComponent<AchiItemNumber>().multiMenu = GetComponent<MultiMenu>();
				tmpobj.transform.FindChild("Image").GetComponent<Image>().sprite = achiSprite[GameData.GetAchievementIconID(i)];
				tmpobj.transform.FindChild("shadow").GetComponent<Image>().sprite = achievementShadow;
				// Alpha 255 makes the icon fully visible; the locked branch hides with alpha 0
				// instead.
				tmpobj.transform.FindChild("Image").GetComponent<Image>().color = new Color(255,255,255,255);
				tmpobj.transform.localScale = new Vector3(1f,1f,1f);
				tmpobj.GetComponent<RectTransform>().position = new Vector3(0f,0f,0f);
				// A new-flag of 0 turns the "new" badge visible; otherwise the badge keeps its
				// prefab colour.
				if(GameData.IsAchievementNewFg(i) == 0){
					tmpobj.transform.FindChild("new").GetComponent<Image>().color = new Color(255,255,255,255);
				}

			}else{
				//アイコンのみのロック
				tmpobj = GameObject.Instantiate(achiItem).gameObject;
				tmpobj.transform.parent = achiGrid;
				tmpobj.GetComponent<AchiItemNumber>().isOpen = false;
				tmpobj.GetComponent<AchiItemNumber>().number = i;
				tmpobj.GetComponent<AchiItemNumber>().multiMenu = GetComponent<MultiMenu>();
				tmpobj.transform.FindChild("Image").GetComponent<Image>().sprite = lockAchievementSprite;
				// Locked items hide the item's own Image with zero alpha, while the icon child
				// shows the lock sprite.
				tmpobj.GetComponent<Image>().color = new Color(255,255,255,0);
				tmpobj.transform.localScale = new Vector3(1f,1f,1f);
				tmpobj.GetComponent<RectTransform>().position = new Vector3(0f,0f,0f);
			}
		}
		//詳細ウィンドウを閉じる
		achiWindowChild.SetActive(false);
	}

	/// <summary>
	/// アチーブメントメニュー・アイテムタッチ
	/// </summary>
	/// <param name="num">Number.</param>
	public void TouchAchiItem(int num)
	{
		// Opens the detail window for an unlocked achievement; its three text parts are joined on
		// separate lines.
		achiWindowChild.SetActive(true);
		achiItemIcon.sprite = achiSprite[GameData.GetAchievementIconID(num)];
		achiItemName.text = GameData.GetAchievementParam(num).Name;
		achiDetailText.text = GameData.GetAchievementParam(num).Text00 +
						"\n"+
						GameData.GetAchievementParam(num).Text01 +
						"\n"+
						GameData.GetAchievementParam(num).Text02;
		GameData.GetSoundCtrl().PlaySE(GameSEType.HIT);
	}

	/// <summary>
	/// アチーブメントメニュー・アイテムタッチ
	/// </summary>
	/// <param name="num">Number.</param>
	public void TouchAchiLockItem(int num)
	{
		achiWindowChild.SetActive(true);
		achiItemIcon.sprite = lockAchievementSprite;
		string tmpstr = string.Empty;
		// Padding an empty string gives a row of full-width question marks as long as the hidden
		// text, e.g. a 6-character name shows 6 marks; the detail uses only Text00's length.
		achiItemName.text = tmpstr.PadLeft(GameData.GetAchievementParam(num).Name.Length,'？');
		achiDetailText.text = tmpstr.PadLeft(GameData.GetAchievementParam(num).Text00.Length,'？');
		GameData.GetSoundCtrl().PlaySE(GameSEType.HIT);
	}

	/// <summary>
	/// ペットメニュー生成
	/// </summary>
	public void SetPetMenu()
	{
		//アイテムの設定
		foreach (Transform n in petGrid.transform) {
			GameObject.Destroy(n.gameObject);
		}

		//現在のペットを表示する
		TouchPetItem(GameData.GetCurrentPet());

		// The current pet was just shown in the detail window, which also set selectPet to it and
		// greyed the change button. One item is built per special index.
		for(int i = 0,size = SaveLoadData.GetSpecialCntMax(); i < size ; i ++ )
		{
			GameObject tmpobj;
			//解放されているか
			if(GameData.IsPetReleaseCondition(i)){
				//解放
				tmpobj = GameObject.Instantiate(petItem).gameObject;
				tmpobj.transform.parent = petGrid;
				tmpobj.GetComponent<PetItemNumber>().number = i;
				tmpobj.GetComponent<PetItemNumber>().isOpen = true;
				tmpobj.GetComponent<PetItemNumber>().multiMenu = GetComponent<MultiMenu>();
				// The icon sprite is chosen by the pet's icon ID, not by its index.
				tmpobj.transform.FindChild("Image").GetComponent<Image>().sprite = petSprite[GameData.GetPetIconID(i)];
				tmpobj.transform.FindChild("back").GetComponent<Image>().sprite = openItemSprite;
				tmpobj.transform.FindChild("Image").GetComponent<Image>().color = new Color(255,255,255,255);
				tmpobj.transform.localScale = new Vector3(1f,1f,1f);
				tmpobj.GetComponent<RectTransform>().position = new Vector3(0f,0f,0f);
				// Flag 0 shows the "new" badge; PetItemNumber.ShowItemDetail sets the flag to 1
				// and hides the badge when the item is tapped.
				if(GameData.IsPetNewFg(i) == 0){
					tmpobj.transform.FindChild("new").GetComponent<Image>().color = new Color(255,255,255,255);
				}
			}else{
				//アイコンのみのロック
				tmpobj = GameObject.Instantiate(petItem).gameObject;
				tmpobj.transform.parent = petGrid;
				tmpobj.GetComponent<PetItemNumber>().number = i;
				tmpobj.GetComponent<PetItemNumber>().isOpen = false;
				tmpobj.GetComponent<PetItemNumber>().multiMenu = GetComponent<MultiMenu>();
				// Locked pets show the lock background and hide the icon child with zero alpha.
				tmpobj.transform.FindChild("back").GetComponent<Image>().sprite = lockItemSprite;
				tmpobj.transform.FindChild("Image").GetComponent<Image>().color = new Color(255,255,255,0);
				tmpobj.transform.localScale = new Vector3(1f,1f,1f);
				tmpobj.GetComponent<RectTransform>().position = new Vector3(0f,0f,0f);
			}
		}

	}

	/// <summary>
	/// ペットメニュー
	/// </summary>
	/// <param name="num">Number.</param>
	public void TouchPetItem(int num)
	{
		petWindowChild.SetActive(true);
		petItemIcon.sprite = petSprite[GameData.GetPetIconID(num)];
		// Turns animation on and shows both clips, then sets ImageType to this pet's index before
		// SetImages is called.
		petSpriteAnimation.SetIsAnimation(true);
		petSpriteAnimation.ShowAnimation((int)PetAniType.IDLE);
		petSpriteAnimation.ShowAnimation((int)PetAniType.EVOLVE);
		petSpriteAnimation.ImageType = num;
		petSpriteAnimation.SetImages();
		petItemName.text = GameData.GetPetParam(num).Name;
		petDetailText.text = GameData.GetPetParam(num).Text00 +
			"\n"+
				GameData.GetPetParam(num).Text01 +
			"\n"+
				GameData.GetPetParam(num).Text02;
		selectPet = num;
		// The change button is full colour only when this pet is not already current; grey means a
		// change would do nothing.
		if(GameData.GetCurrentPet() != num){
			petChangeButton.color = new Color(1f,1f,1f);
		}else{
			petChangeButton.color = new Color(0.5f,0.5f,0.5f);
		}
		GameData.GetSoundCtrl().PlaySE(GameSEType.HIT);
	}
	
	/// <summary>
	/// ペットメニュー
	/// </summary>
	/// <param name="num">Number.</param>
	public void TouchPetLockItem(int num)
	{
		petWindowChild.SetActive(true);
		// Stops the animation and hides the evolve clip so the lock sprite shows alone.
		petSpriteAnimation.SetIsAnimation(false);
		petSpriteAnimation.HideAnimation((int)PetAniType.EVOLVE);
		petItemIcon.sprite = lockItemSprite;
		string tmpstr = string.Empty;
		// Name and detail are masked with question marks of matching length.
		petItemName.text = tmpstr.PadLeft(GameData.GetPetParam(num).Name.Length,'？');
		petDetailText.text = tmpstr.PadLeft(GameData.GetPetParam(num).Text00.Length,'？');
		// selectPet is not touched here, so ChangePet still refers to the last unlocked pet
		// opened.
		petChangeButton.color = new Color(0.5f,0.5f,0.5f);
		GameData.GetSoundCtrl().PlaySE(GameSEType.HIT);
	}

	/// <summary>
	/// 変身
	/// </summary>
	public void ChangePet()
	{
		// Changes only when the selection differs from the current pet, then greys the button
		// because the selection is now current; otherwise the NG sound plays.
		if(GameData.GetCurrentPet() != selectPet)
		{
			GameData.DoChangePet(selectPet,true);
			petChangeButton.color = new Color(0.5f,0.5f,0.5f);
			GameData.GetSoundCtrl().PlaySE(GameSEType.StatsChenge);
		}else{
			GameData.GetSoundCtrl().PlaySE(GameSEType.NG);
		}
	}
}
