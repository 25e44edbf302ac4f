/*
 * Builds and keeps current a scrollable list of farm upgrade nodes, one per upgrade slot counted
 * by SaveLoadData. Start runs SetMenu, which, while GameData.IsOperation holds, reads each slot's
 * level and values into Items and instantiates a node per item; SetNode fills a node's labels,
 * button sprite and lock overlay from saved levels. Each frame Update refreshes the stored tomato
 * count and recolors every button by whether that count covers the next-level cost. OnTapByuBtn
 * upgrades a slot and redraws it and its successor.
 */
using UnityEngine;
using UnityEngine.UI;

public class FarmMenu : MonoBehaviour
{
    public GameObject ScrollConntent;

    public RectTransform ShopNodePrefab;

    public ShopItem[] Items;

    public Text lycopinText;
    public Sprite buyButton;
    public Sprite upgradeButton;

    public Sprite[] farmSprites = new Sprite[13];


    /// <summary>
    /// Sized 13, so the slot count from GetUpgradeCntMax must not exceed 13 or indexing fails in
    /// CreateNode and UpdateNodes.
    /// </summary>
    RectTransform[] shopNodes = new RectTransform[13];

    public Image[] shopNodeButtonImage = new Image[13];

    // Use this for initialization
    void Start()
    {
        SetMenu();
    }

    // Update is called once per frame
    void Update()
    {
        // The format adds thousand separators and keeps a single zero, e.g. 1234567 becomes
        // "1,234,567" and 0 becomes "0".
        lycopinText.text = string.Format("{0:#,###0}", GameData.GetSaveLoadData().GetCountData().GetStorageTomat());
        UpdateNodes();
    }
    /// <summary>
    /// Runs every frame after any SetNode call, so its choice overrides SetNode's colours: white
    /// when the stored count is at least the next-level cost for the slot's current level, grey
    /// otherwise.
    /// </summary>
    void UpdateNodes()
    {
        for (int i = 0; i < SaveLoadData.GetUpgradeCntMax(); ++i)
        {
            if (GameData.GetSaveLoadCountData().GetStorageTomat() >= GameParameter.GetFarNextLevelValue(i, GameData.GetSaveLoadData().GetUpgradeData(i).m_Level))
            {
                shopNodeButtonImage[i].color = new Color32(255, 255, 255, 255);

            }
            else
            {
                shopNodeButtonImage[i].color = new Color32(127, 127, 127, 255);
            }
        }
    }
    //メニュー初期設定
    public void SetMenu()
    {
        if (GameData.IsOperation())
        {
            LoadItemData();
            CreateNode();
        }
    }

    public void OnTapByuBtn(int index)
    {

        // These checks only pick the sound (NG, unlock or upgrade); GameData.UpgradeFarm below is
        // called in every case.
        if (GameData.GetSaveLoadCountData().GetStorageTomat() < GameParameter.GetFarNextLevelValue(index, GameData.GetSaveLoadData().GetUpgradeData(index).m_Level))
        {
            GameData.GetSoundCtrl().PlaySE(GameSEType.NG);
        }
        else if (GameData.GetSaveLoadData().GetUpgradeData(index).m_Level == 0)
        {
            GameData.GetSoundCtrl().PlaySE(GameSEType.UnlockFarm);
        }
        else
        {
            GameData.GetSoundCtrl().PlaySE(GameSEType.UpgradeFarm);
        }

        GameData.UpgradeFarm(index);
        SetNode(index);

        //次のアイテムをアップ可能表示に
        if (index < Items.Length - 1)
        {
            SetNode(index + 1);
        }

    }

    // アイテムのデータを読み込み設定
    public void LoadItemData()
    {
        // Rebuilt from saved data on each call, so order and count follow slot indices 0 to
        // GetUpgradeCntMax - 1.
        Items = new ShopItem[SaveLoadData.GetUpgradeCntMax()];
        for (int i = 0; i < SaveLoadData.GetUpgradeCntMax(); ++i)
        {
            Items[i] = new ShopItem();
            Items[i].SetData(GameData.GetFarmParam(i).Name, GameData.GetSaveLoadData().GetUpgradeData(i).m_Level.ToString(), GameParameter.GetFarSECTomatoValue(i, GameData.GetSaveLoadData().GetUpgradeData(i).m_Level), (long)GameParameter.GetFarNextLevelValue(i, GameData.GetSaveLoadData().GetUpgradeData(i).m_Level), "item");
        }
    }

    // ノードを作成
    public void CreateNode()
    {
        //まずは取り除く
        foreach (Transform child in ScrollConntent.transform)
        {
            // Destroy takes effect at the end of the frame, so old children are still present
            // while the new nodes are added.
            GameObject.Destroy(child.gameObject);
        }

        for (int i = 0; i < Items.Length; ++i)
        {
            shopNodes[i] = Object.Instantiate(ShopNodePrefab);

            // Passing false keeps the prefab's local layout values instead of preserving its world
            // position under the scroll content.
            shopNodes[i].SetParent(ScrollConntent.transform, false);


            // Cached before the lock check so UpdateNodes can recolor locked nodes too.
            shopNodeButtonImage[i] = shopNodes[i].FindChild("Button").GetComponent<Image>();

            // A node with IsLockFg set keeps its lock overlay and gets no item and no SetNode
            // call.
            if (!GameData.IsLockFg(i))
            {
                shopNodes[i].FindChild("lock").gameObject.SetActive(false);
                shopNodes[i].FindChild("Icon").GetComponent<Image>().sprite = farmSprites[i];
                shopNodes[i].GetComponent<ShopNode>().SetItem(i, Items[i], this);

                SetNode(i);
            }
        }
    }

    public void SetNode(int i)
    {
        // Slots 0 and 1 never show lock2; from slot 2 on, the overlay shows while the previous
        // slot is still level 0, e.g. slot 3 stays behind lock2 until slot 2 is bought.
        if (i >= 2 && GameData.GetSaveLoadData().GetUpgradeData(i - 1).m_Level == 0)
        {
            shopNodes[i].FindChild("lock2").gameObject.SetActive(true);
        }
        else
        {
            shopNodes[i].FindChild("lock2").gameObject.SetActive(false);
        }

        if (GameData.GetSaveLoadData().GetUpgradeData(i).m_Level == 0)
        {
            shopNodeButtonImage[i].sprite = buyButton;
            shopNodes[i].FindChild("Info2").GetComponent<Text>().text = "ー";

            shopNodeButtonImage[i].color = new Color32(255, 255, 255, 255);

            shopNodes[i].FindChild("Price2").GetComponent<Text>().text = string.Format("{0:#,###0}", GameParameter.GetFarNextLevelValue(i, GameData.GetSaveLoadData().GetUpgradeData(i).m_Level));
        }
        else if (GameData.GetSaveLoadData().GetUpgradeData(i).m_Level == 100)
        {
            shopNodes[i].FindChild("Info2").GetComponent<Text>().text = "100";
            shopNodes[i].FindChild("Price2").GetComponent<Text>().text = "-";

            shopNodeButtonImage[i].color = new Color32(255, 255, 255, 255);
        }
        else
        {
            shopNodeButtonImage[i].color = new Color32(127, 127, 127, 255);

            shopNodes[i].FindChild("Price2").GetComponent<Text>().text = string.Format("{0:#,###0}", GameParameter.GetFarNextLevelValue(i, GameData.GetSaveLoadData().GetUpgradeData(i).m_Level));
            shopNodes[i].FindChild("Info2").GetComponent<Text>().text = GameData.GetSaveLoadData().GetUpgradeData(i).m_Level.ToString();
            shopNodeButtonImage[i].sprite = upgradeButton;
        }

        // Price always shows the GetFarSECTomatoValue result for the current level, while Price2
        // holds the next-level cost.
        shopNodes[i].FindChild("Price").GetComponent<Text>().text = string.Format("{0:#,###0}", GameParameter.GetFarSECTomatoValue(i, GameData.GetSaveLoadData().GetUpgradeData(i).m_Level));
    }
}
