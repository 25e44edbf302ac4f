// Stands in for the Unity player's scene "gamemain_ad", menu part: the MenuCanvas with its four menus, the
// help and listing panels, and the main canvas buttons that open the menus.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Builds parent/Scroll/Grid and returns the Grid transform, so list items are added under the
	/// Grid. The ScrollViewEvent sits on the Grid, which is where the menu set-up calls fetch it to
	/// call SetPosition.
	/// </summary>
	static Transform Grid(Transform parent)
	{
		var g = Ui("Grid", Ui("Scroll", parent).transform);
		g.AddComponent<ScrollViewEvent>();
		return g.transform;
	}

	/// <summary>
	/// Returns the windowChild, which starts inactive under an active window. A detail view stays
	/// hidden until something switches windowChild on.
	/// </summary>
	static Transform Window(Transform parent) { return Ui("windowChild", Ui("window", parent).transform, false).transform; }

	// A panel whose "close" clip ends by deactivating it.
	static GameObject Panel(string name, Transform parent, UnityEngine.Events.UnityAction close)
	{
		// The panel starts inactive, and its CloseBtn only runs the given close action.
		var p = Img(name, parent, false).gameObject;
		Btn("CloseBtn", p.transform, close);
		// The lambda captures p, so the "close" trigger on this panel's Animator deactivates this
		// panel and no other.
		Clip(p, "close", () => p.SetActive(false));
		return p;
	}

	/// <summary>
	/// Fills MenuSetup as well as building the menus, so it must run before DebugCanvas, which
	/// indexes MenuSetup; Game keeps that order. Returns the MoneyShop on the ShopMenu object so
	/// Game can hand it the StoreManager afterwards.
	/// </summary>
	static MoneyShop MenuCanvas(Transform ui, Transform mainCanvas)
	{
		var g = CanvasGo("MenuCanvas", ui);
		var menu = g.AddComponent<MenuCanvas>();
		// Contents starts inactive, and the "Open" and "Close" triggers on the MenuCanvas Animator
		// toggle it at once instead of playing a clip.
		var contents = Ui("Contents", g.transform, false);
		Clip(g, "Open", () => contents.SetActive(true));
		Clip(g, "Close", () => contents.SetActive(false));
		var c = contents.transform;
		menu.MenuContents = contents;
		menu.ContentsRect = contents.GetComponent<RectTransform>();
		menu.MenuBG = Img("MenuBG", c).gameObject;
		var farm = FarmMenu(c);
		var shop = ShopMenu(c);
		var multi = MultiMenu(c);
		var option = OptionMenu(c);
		// The order farm, shop, multi, option matches the names array below, so button i calls
		// OpenMenu(i) with the part at Menuparts[i] and then runs MenuSetup[i].
		menu.Menuparts = new[] { farm.gameObject, shop.gameObject, multi.gameObject, option.gameObject };
		Btn("CloseBtn", c, menu.OnTapMenuCloseBtn);
		Btn("HelpBtn", c, menu.OpenHelp);
		Btn("AdcropsBtn", c, menu.OpenAdcrops).gameObject.AddComponent<OsDeleteObject>().canUseOs = OsDeleteObject.OStype.Android;
		// Help and Adcrops are children of the MenuCanvas rather than of Contents, so deactivating
		// Contents does not hide them.
		menu.helpObject = Panel("Help", g.transform, menu.CloseHelp);
		menu.adcropsObject = Panel("Adcrops", g.transform, menu.CloseAdcrops);

		// The open buttons: OpenMenu first (it activates the part), then the part's own set-up.
		var bar = Ui("MenuButtons", mainCanvas).transform;
		// The Tab components are fetched here so the SetTab lambdas capture them rather than
		// looking them up on each click.
		var shopTab = shop.GetComponent<Tab>();
		var multiTab = multi.GetComponent<Tab>();
		// UnityEvent listeners run in the order they were added, so a click on ShopBtn runs
		// OpenMenu(1), SetMenuTomato, SetTab(0) and then the tomato grid's SetPosition.
		MenuSetup = new[] {
			new UnityAction[] { farm.SetMenu, farm.ScrollConntent.GetComponent<ScrollViewEvent>().SetPosition },
			new UnityAction[] { shop.SetMenuTomato, () => shopTab.SetTab(0), shop.tomatoGrid.GetComponent<ScrollViewEvent>().SetPosition },
			new UnityAction[] { multi.SetStatsMenu, () => multiTab.SetTab(0), multi.statsGrid.GetComponent<ScrollViewEvent>().SetPosition },
			new UnityAction[] { option.SetOptionMenu } };
		string[] names = { "FarmBtn", "ShopBtn", "MultiBtn", "OptionBtn" };
		for (int i = 0; i < names.Length; i++)
		{
			// The copy gives each lambda its own index. Capturing the loop variable i would make
			// every button call OpenMenu(4) once the loop ends.
			int id = i;
			AddCalls(Btn(names[i], bar, () => menu.OpenMenu(id)), MenuSetup[i]);
		}
		return shop.GetComponent<MoneyShop>();
	}

	// Each menu's own set-up after OpenMenu(index), on its open button and on the test canvas button of that index.
	static UnityAction[][] MenuSetup;

	/// <summary>
	/// Appends the calls in array order, after any listeners the button already has.
	/// </summary>
	static void AddCalls(Button b, UnityAction[] calls) { foreach (var c in calls) b.onClick.AddListener(c); }

	static FarmMenu FarmMenu(Transform parent)
	{
		var g = Ui("FarmMenu", parent, false);
		var m = g.AddComponent<FarmMenu>();
		m.lycopinText = Txt("LycopinText", g.transform);
		m.ScrollConntent = Grid(g.transform).gameObject;
		// Depends on RegisterPrefabs having registered ShopNodePath before this scene is built.
		// Register does that before Program loads any scene.
		m.ShopNodePrefab = Resources.Load<GameObject>(ShopNodePath).GetComponent<RectTransform>();
		m.buyButton = Spr("farm_buy");
		m.upgradeButton = Spr("farm_upgrade");
		// The count comes from SaveLoadData.GetUpgradeCntMax, the same count Farms uses, giving
		// sprites farm00, farm01 and so on.
		m.farmSprites = Sprs("farm", SaveLoadData.GetUpgradeCntMax());
		return m;
	}

	static ShopMenu ShopMenu(Transform parent)
	{
		var g = Ui("ShopMenu", parent, false);
		var t = g.transform;
		// One object carries ShopMenu, MoneyShop and Tab, so GetComponent<Tab> and
		// GetComponent<MoneyShop> on the ShopMenu find these.
		var m = g.AddComponent<ShopMenu>();
		var money = g.AddComponent<MoneyShop>();
		var tab = g.AddComponent<Tab>();
		m.lycopinText = Txt("LycopinText", t);
		m.shopItem = Resources.Load<GameObject>(ShopItemPath);
		m.itemSprite = Sprs("item", SaveLoadData.GetItemCntMax());
		m.lockItemSprite = Spr("item_lock");
		m.openItemSprite = Spr("item_open");
		m.soldoutItemSprite = Spr("item_soldout");
		// Eight money sprites, matching the eight Money0 to Money7 buttons built below.
		m.moneySprite = Sprs("money", 8);
		m.buybuttonSprite = Spr("buy_button");
		m.playbuttonSprite = Spr("play_button");

		var tomato = Ui("Tomato", t);
		m.tomatoGrid = Grid(tomato.transform);
		var tw = Window(tomato.transform);
		m.tomatoWindowChild = tw.gameObject;
		m.tomatoItemIcon = Img("Icon", tw);
		m.tomatoItemName = Txt("Name", tw);
		m.tomatoLycoText = Txt("Price", tw);
		m.tomatoDetailText = Txt("Detail", tw);
		m.buyButtonImage = Btn("BuyButton", tw, m.BuyTomatoItem).GetComponent<Image>();

		var moneyPanel = Ui("Money", t, false);
		var items = Ui("Items", moneyPanel.transform).transform;
		for (int i = 0; i < 8; i++)
		{
			// The copy keeps each button's own item index; the loop variable itself would end at 8
			// for every lambda.
			int n = i;
			Btn("Money" + i, items, () => m.TouchMoneyItem(n));
		}
		var mw = Window(moneyPanel.transform);
		m.moneyWindowChild = mw.gameObject;
		m.moneyItemIcon = Img("Icon", mw);
		m.moneyItemName = Txt("Name", mw);
		m.moneyDetailText = Txt("Detail", mw);
		m.moneydispob = Img("PriceBack", mw).gameObject;
		m.moneydisptext = Txt("Price", m.moneydispob.transform);
		Btn("BuyButton", mw, m.BuyMoneyItem);

		// Loading is created after Tomato and Money, so while it is active its whole-screen Cover
		// makes Commands.Covered report their buttons as covered. Tabs, made after Loading, stay
		// clickable.
		money.loadingObject = Img("Loading", t, false).gameObject;
		money.loadingObject.AddComponent<Cover>().wholeScreen = true;
		var spin = Img("Spinner", money.loadingObject.transform).gameObject.AddComponent<RotateObject>();
		spin.rotateAngle = RotateObject.RotateAngle.zRight;
		spin.rotateSpeed = 6f;

		var tabs = Ui("Tabs", t).transform;
		// The order of TabObject and TabImage gives the indexes passed to SetTab, and the
		// two-entry tab sprite arrays below must match it.
		tab.TabObject = new[] { tomato, moneyPanel };
		tab.TabImage = new[] {
			Btn("TomatoTab", tabs, () => tab.SetTab(0), m.SetMenuTomato, m.tomatoGrid.GetComponent<ScrollViewEvent>().SetPosition).GetComponent<Image>(),
			Btn("MoneyTab", tabs, () => tab.SetTab(1), m.SetMenuMoney).GetComponent<Image>() };
		tab.normalTab = Sprs("tab_normal", 2);
		tab.openTab = Sprs("tab_open", 2);
		return m;
	}

	static MultiMenu MultiMenu(Transform parent)
	{
		// Stats starts active and Achievements and Pets start inactive, so tab 0 is the one shown
		// before any SetTab call.
		var g = Ui("MultiMenu", parent, false);
		var t = g.transform;
		var m = g.AddComponent<MultiMenu>();
		var tab = g.AddComponent<Tab>();
		m.lockItemSprite = Spr("item_lock");
		m.openItemSprite = Spr("item_open");

		var stats = Ui("Stats", t).transform;
		m.lycopinStatsText = Txt("LycopinText", stats);
		m.statName = Txt("PlayerTitle", stats);
		m.statsGrid = Grid(stats);
		m.statsItem = Resources.Load<GameObject>(StatsItemPath);
		m.statsGridColor1 = new Color(1f, 1f, 1f, 1f);
		m.statsGridColor2 = new Color(0.9f, 0.9f, 0.9f, 1f);
		m.statsName = new[] { "トマト総数", "タップ収穫", "毎秒収穫", "タップ回数", "設備レベル", "ペット", "アチーブメント", "イベントタップ" };
		var share = Ui("Share", stats).AddComponent<SocialButton>();
		Btn("Twitter", share.transform, share.PostTwitter);
		Btn("Line", share.transform, share.PostLine);

		var achi = Ui("Achievements", t, false).transform;
		m.lycopinAchiText = Txt("LycopinText", achi);
		m.achiGrid = Grid(achi);
		m.achiItem = Resources.Load<GameObject>(AchiItemPath);
		m.achiSprite = Sprs("achi", SaveLoadData.GetAchievementCntMax());
		m.lockAchievementSprite = Spr("achi_lock");
		m.achievementShadow = Spr("achi_shadow");
		var aw = Window(achi);
		m.achiWindowChild = aw.gameObject;
		m.achiItemIcon = Img("Icon", aw);
		m.achiItemName = Txt("Name", aw);
		m.achiDetailText = Txt("Detail", aw);

		var pets = Ui("Pets", t, false).transform;
		m.lycopinPetText = Txt("LycopinText", pets);
		m.petGrid = Grid(pets);
		m.petItem = Resources.Load<GameObject>(PetItemPath);
		m.petSprite = Sprs("petIcon", SaveLoadData.GetSpecialCntMax());
		var pw = Window(pets);
		m.petWindowChild = pw.gameObject;
		m.petItemIcon = Img("Icon", pw);
		m.petItemName = Txt("Name", pw);
		m.petDetailText = Txt("Detail", pw);
		// The detail window's pet stays still (animate false), unlike the main canvas pet, which
		// is built with animate true.
		m.petSpriteAnimation = PetAnimation("PetAnime", pw, false);
		m.petChangeButton = Btn("ChangeButton", pw, m.ChangePet).GetComponent<Image>();

		var tabs = Ui("Tabs", t).transform;
		// Index order Stats, Achievements, Pets, matching SetTab(0..2) on the three tab buttons
		// and the three-entry sprite arrays.
		tab.TabObject = new[] { stats.gameObject, achi.gameObject, pets.gameObject };
		tab.TabImage = new[] {
			Btn("StatsTab", tabs, () => tab.SetTab(0), m.SetStatsMenu, m.statsGrid.GetComponent<ScrollViewEvent>().SetPosition).GetComponent<Image>(),
			Btn("AchiTab", tabs, () => tab.SetTab(1), m.SetAchiMenu, m.achiGrid.GetComponent<ScrollViewEvent>().SetPosition).GetComponent<Image>(),
			Btn("PetTab", tabs, () => tab.SetTab(2), m.SetPetMenu, m.petGrid.GetComponent<ScrollViewEvent>().SetPosition).GetComponent<Image>() };
		tab.normalTab = Sprs("tab_normal", 3);
		tab.openTab = Sprs("tab_open", 3);
		return m;
	}

	static OptionMenu OptionMenu(Transform parent)
	{
		var g = Ui("OptionMenu", parent, false);
		var m = g.AddComponent<OptionMenu>();
		var panel = Ui("Panel", g.transform).transform;
		var option = Ui("option", panel).transform;
		// The SE and BGM sliders get no listeners here; the "slide" command only sets their value.
		Ui("SE", option).AddComponent<Slider>();
		Ui("BGM", option).AddComponent<Slider>();
		var social = Ui("Social", panel).AddComponent<SocialButton>();
		Btn("Twitter", social.transform, social.PostTwitter);
		Btn("Line", social.transform, social.PostLine);
		Btn("Website", social.transform, () => social.OpenWebsite("http://app.example/"));
		var credits = Img("Credits", panel, false).gameObject;
		// The button is built with no calls because the ActiveObject whose method is the listener
		// must be added to the same object first.
		var show = Btn("CreditsBtn", panel).gameObject.AddComponent<ActiveObject>();
		show.targetObject = credits;
		show.GetComponent<Button>().onClick.AddListener(show.ShowObject);
		// The credits' own CloseBtn targets the same credits object through a second ActiveObject,
		// wired to HideObject.
		var hide = Btn("CloseBtn", credits.transform).gameObject.AddComponent<ActiveObject>();
		hide.targetObject = credits;
		hide.GetComponent<Button>().onClick.AddListener(hide.HideObject);
		return m;
	}
}
