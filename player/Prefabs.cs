// Stands in for the Unity player's prefabs: those the code loads by Resources path, and the inspector
// prefabs of the menus (registered under "Inspector/..." so the scene can hold them as assets).
// Prefab buttons call method groups of the prefab's own components, so clones call their own copies.
using UnityEngine;
using UnityEngine.UI;

// Stands in for an image that catches the finger: buttons drawn under it cannot be clicked (Commands.Covered).
public class Cover : MonoBehaviour { public bool wholeScreen; }

public static partial class Scenes
{
	const string ShopNodePath = "Inspector/ShopNode", ShopItemPath = "Inspector/shopItem", StatsItemPath = "Inspector/statsItem",
		AchiItemPath = "Inspector/achiItem", PetItemPath = "Inspector/petItem";

	static void RegisterPrefabs()
	{
		EngineHost.RegisterPrefab("Prefabs/FruitPanel", FruitPanel);
		EngineHost.RegisterPrefab("Prefabs/ValueTextEffect", () => ValueText("ValueTextEffect"));
		EngineHost.RegisterPrefab("Prefabs/ValueTextEffect2", () => ValueText("ValueTextEffect2"));
		EngineHost.RegisterPrefab("Prefabs/BonusChara", BonusChara);
		EngineHost.RegisterPrefab("MenuAssets/Prefabs/Dialog", Dialog);
		EngineHost.RegisterPrefab(ShopNodePath, ShopNode);
		EngineHost.RegisterPrefab(ShopItemPath, ShopItem);
		EngineHost.RegisterPrefab(StatsItemPath, StatsItem);
		EngineHost.RegisterPrefab(AchiItemPath, AchiItem);
		EngineHost.RegisterPrefab(PetItemPath, PetItem);
		// Sprite sheets the code searches by name: dialog buttons and the digit sprites.
		EngineHost.RegisterSprites("Sprite/UI", new[] { "button_007", "button_008", "button_011", "button_012", "button_013" });
		EngineHost.RegisterSprites("Image", new[] { "num00", "num01", "num02", "num03", "num04", "num05", "num06", "num07", "num08", "num09" });
	}

	// A crop on the farm. The root button stands in for its EventTrigger (pointer down -> EventRangeIn).
	static GameObject FruitPanel()
	{
		var g = Ui("FruitPanel", null);
		var f = g.AddComponent<FruitCtrl>();
		g.AddComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
		g.AddComponent<Button>().onClick.AddListener(f.EventRangeIn);
		foreach (var n in new[] { "tom_upg_00_flo", "tom_upg_01_tom0", "tom_upg_02_tom1", "tom_upg_03_eff", "tom_upg_04_tom0", "tom_upg_05_tom1" })
			Img(n, g.transform);
		return g;
	}

	static GameObject ValueText(string name)
	{
		var g = Ui(name, null);
		g.AddComponent<Text>();
		g.AddComponent<ValueTextCtrl>();
		return g;
	}

	static GameObject BonusChara()
	{
		var g = Ui("BonusChara", null);
		var b = g.AddComponent<BonusCharaCtrl>();
		b.m_Ob00 = Btn("Chara00", g.transform, b.OnTouch).gameObject;
		b.m_Ob01 = Btn("Chara01", g.transform, b.OnTouch).gameObject;
		return g;
	}

	// Listeners are added by Dialog.cs.
	static GameObject Dialog()
	{
		var g = Ui("Dialog", null);
		g.AddComponent<Cover>().wholeScreen = true;
		var w = Img("window", g.transform).transform;
		Txt("Title", w);
		Txt("Text", w);
		Img("1Button", w, false).gameObject.AddComponent<Button>();
		var two = Ui("2Buttons", w, false).transform;
		Btn("Yes", two);
		Btn("No", two);
		return g;
	}

	static GameObject ShopNode()
	{
		var g = Ui("ShopNode", null);
		var t = g.transform;
		var n = g.AddComponent<ShopNode>();
		n.UIIcon = Img("Icon", t);
		n.UIInfo1 = Txt("Info1", t);
		n.UIInfo2 = Txt("Info2", t);
		n.UIPrice = Txt("Price", t);
		n.tomatoValue = Txt("Price2", t);
		Btn("Button", t, n.OnTapBuyBtn);
		Img("lock", t).gameObject.AddComponent<Cover>();
		Img("lock2", t, false).gameObject.AddComponent<Cover>();
		return g;
	}

	static GameObject ShopItem()
	{
		var g = Ui("shopItem", null);
		var item = Img("item", g.transform);
		var num = item.gameObject.AddComponent<ShopItemNumber>();
		item.gameObject.AddComponent<Button>().onClick.AddListener(num.ShowItemDetail);
		Img("Image", item.transform);
		Img("new", item.transform).color = new Color(1f, 1f, 1f, 0f);
		return g;
	}

	static GameObject StatsItem()
	{
		var g = Ui("statsItem", null);
		g.AddComponent<Image>();
		Txt("number", g.transform);
		Txt("Text", g.transform);
		return g;
	}

	static GameObject AchiItem()
	{
		var g = Ui("achiItem", null);
		g.AddComponent<Image>();
		var num = g.AddComponent<AchiItemNumber>();
		g.AddComponent<Button>().onClick.AddListener(num.ShowItemDetail);
		Img("shadow", g.transform);
		Img("Image", g.transform);
		Img("new", g.transform).color = new Color(1f, 1f, 1f, 0f);
		return g;
	}

	static GameObject PetItem()
	{
		var g = Ui("petItem", null);
		g.AddComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
		var num = g.AddComponent<PetItemNumber>();
		g.AddComponent<Button>().onClick.AddListener(num.ShowItemDetail);
		Img("back", g.transform);
		Img("Image", g.transform);
		Img("new", g.transform).color = new Color(1f, 1f, 1f, 0f);
		return g;
	}
}
