/*
 * Tests that drive the game's menus the way a player would. Each test starts the game on a fresh
 * PlayerPrefs folder through GameRun, then sends click, touch and wait commands by hierarchy path.
 * It then checks three things: the texts and sprites in the scene, the live save data, and the
 * "play …" and "open …" lines the game prints into GameRun.Output. The small helpers resolve paths
 * with GameObject.Find, read Text components and pick the n-th prefab copy under a grid, because
 * copies share one name. The tests share static engine and game state, so they rely on GameRun's
 * assembly-wide switch that runs them one at a time.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menus (farms, farm switching, item shop, stats/achievements/pets, help, sharing,
// the test canvas), used through the player's scene.
public class MenuTests
{
	/// <summary>
	/// Path prefixes for the menu canvas contents and the main bar's menu buttons; the other
	/// constants are built from them.
	/// </summary>
	const string Menu = "UIPac/MenuCanvas/Contents/", Bar = "UIPac/MainCanvas/MenuButtons/";
	/// <summary>
	/// Node and Cell name a prefab copy's child, and a trailing "[N]" in a command picks the N-th
	/// copy: Node + "Button[1]" is the Button of the second farm row.
	/// </summary>
	const string Node = Menu + "FarmMenu/Scroll/Grid/ShopNode(Clone)/", Farms = Menu + "FarmMenu/Scroll/Grid", Cell = Menu + "ShopMenu/Tomato/Scroll/Grid/shopItem(Clone)/item";
	const string TomatoWin = Menu + "ShopMenu/Tomato/window/windowChild/", Multi = Menu + "MultiMenu/";

	/// <summary>
	/// Tests use the null result for an object that is not in the scene, for example a closed Help
	/// panel or a missing NextBtn.
	/// </summary>
	static GameObject Go(string path) { return GameObject.Find(path); }
	static string Text(string path) { return Go(path).GetComponent<Text>().text; }
	// A path as the player prints it: "GRID/COPY/CHILD[N]" is CHILD of the N-th copy under GRID.
	static string Text(string grid, int n, string child) { return Copy(grid, n).FindChild(child).GetComponent<Text>().text; }
	/// <summary>
	/// Reads the save fresh on each call, so a value set on the returned data is what the game sees
	/// next frame.
	/// </summary>
	static SaveLoadData.CUpgradeData Farm(int i) { return GameRun.Save.GetUpgradeData(i); }
	/// <summary>
	/// Counts exact "play &lt;clip&gt;" lines over the whole run, so counts add up across steps;
	/// SE12_b is the refusal sound these tests expect.
	/// </summary>
	static int Count(string clip) { return GameRun.Output.Count(l => l == "play " + clip); }
	// The n-th copy under a grid (prefab copies share a path).
	static Transform Copy(string grid, int n) { return Go(grid).transform.Cast<Transform>().ElementAt(n); }

	[Fact]
	public void FarmMenuShowsEachFarmAndBuysOnlyWithEnoughTomatoes()
	{
		GameRun.StartPlaying();
		GameRun.Run("click " + Bar + "FarmBtn", "wait 1");
		// One row per farm, up to the upgrade count maximum.
		Assert.Equal(SaveLoadData.GetUpgradeCntMax(), Go(Menu + "FarmMenu/Scroll/Grid").transform.Cast<Transform>().Count());
		Assert.Equal(GameData.GetFarmParam(1).Name, Text(Farms, 1, "Info1"));
		Assert.Equal("ー", Text(Farms, 1, "Info2"));
		Assert.Equal("100", Text(Farms, 1, "Price2"));
		Assert.True(Copy(Menu + "FarmMenu/Scroll/Grid", 10).FindChild("lock").gameObject.activeSelf);

		// Too few tomatoes: NG, nothing changes.
		ulong before = GameRun.Stored;
		// The first buy comes straight after start, when the stock is below the 100 price.
		GameRun.Run("click " + Node + "Button[1]");
		Assert.Equal(1, Count("SE12_b"));
		Assert.Equal(0, Farm(1).m_Level);
		// The range allows for the few tomatoes the farms produce while the click runs.
		Assert.InRange(GameRun.Stored, before, before + 10);

		GameRun.Save.GetCountData().AddTomat(1000);
		before = GameRun.Stored;
		GameRun.Run("click " + Node + "Button[1]");
		Assert.Equal(1, Farm(1).m_Level);
		Assert.Contains("play SE13_a", GameRun.Output);
		// 100 paid, less up to 10 grown meanwhile: from 1000 stored the result lies between 900
		// and 910.
		Assert.InRange(GameRun.Stored, before - 100, before - 90);
		Assert.Equal("1", Text(Farms, 1, "Info2"));
		// Farm 2 opens on the first tick with no menu open.
		Assert.False(Farm(2).m_Fg);
		// Closing the menu and waiting 1.5 s gives the unlock its tick.
		GameRun.Run("click " + Menu + "CloseBtn", "wait 1.5");
		Assert.True(Farm(2).m_Fg);
		GameRun.Run("click " + Bar + "FarmBtn", "wait 1", "click " + Node + "Button[1]");
		Assert.Equal(2, Farm(1).m_Level);
		Assert.Contains("play SE13_b", GameRun.Output);

		// The level cap: no level past 100 however many tomatoes are stored.
		Farm(0).m_Level = 100;
		GameRun.Save.GetCountData().AddTomat(999999999999);
		before = GameRun.Stored;
		GameRun.Run("click " + Node + "Button[0]");
		Assert.Equal(100, Farm(0).m_Level);
		Assert.Equal(2, Count("SE12_b"));
		// Nothing is paid, so the stock only grows, by up to 1000 from production.
		Assert.InRange(GameRun.Stored, before, before + 1000);
	}

	[Fact]
	public void TheArrowsSwitchOnlyToAnOpenFarmWithALevelAndShowTheCropsItGrewHidden()
	{
		GameRun.StartPlaying();
		// With no other farm open there is no arrow yet.
		Assert.Null(Go("UIPac/MainCanvas/FarmPanel/NextBtn"));
		GameRun.Save.GetCountData().AddTomat(100);
		GameRun.Run("click " + Bar + "FarmBtn", "wait 1", "click " + Node + "Button[1]", "click " + Menu + "CloseBtn", "wait 1");
		// The hidden farm 1 grows one crop on its own once its wait has passed on the game's clock.
		GameRun.Save.GetUpgradeData(1).m_HarvestTime = GameData.GetNowDayTime();
		GameData.m_debug_add_day = 60f / 86400;
		GameRun.Run("wait 1.5");
		Assert.Equal(1, Farm(1).m_LastHarvestCnt);
		GameData.m_debug_add_day = 0;	// back on the real clock, which the switch counts the time away on
		GameRun.Run("wait 1", "click UIPac/MainCanvas/FarmPanel/NextBtn", "wait 1");
		Assert.Equal(1, GameRun.Save.GetSystemData().m_UpgradeCurrent);
		Assert.NotNull(Go("UIPac/MainCanvas/FarmPanel/FarmSet/far02"));
		Assert.Null(Go("UIPac/MainCanvas/FarmPanel/FarmSet/far01"));
		// The crop grown while hidden appears as a fruit tagged with farm 1.
		Assert.Contains(GameData.GetFurtsObject().GetComponentsInChildren<FruitCtrl>(), f => f.m_FarID == 1);
		// Farm 3 has no level: no way on.
		GameRun.Run("click UIPac/MainCanvas/FarmPanel/NextBtn", "wait 1");
		Assert.Equal(1, GameRun.Save.GetSystemData().m_UpgradeCurrent);
		GameRun.Run("click UIPac/MainCanvas/FarmPanel/PrevBtn", "wait 1");
		Assert.Equal(0, GameRun.Save.GetSystemData().m_UpgradeCurrent);
	}

	[Fact]
	public void TheItemShopSellsAnOpenItemOnceAndRaisesItsFarm()
	{
		GameRun.StartPlaying();
		// Farm 0 is set to level 10 before the item is bought, and sec holds its per-second yield
		// at that level without the item.
		Farm(0).m_Level = 10;
		ulong sec = GameData.GetFarSECTomatoValue(0, 10);
		GameRun.Run("click " + Bar + "ShopBtn", "wait 1");
		string grid = Menu + "ShopMenu/Tomato/Scroll/Grid";
		Assert.Equal(SaveLoadData.GetItemCntMax(), Go(grid).transform.Cast<Transform>().Count());
		// Sprite names carry the cell state: open, lock, and after a purchase soldout.
		Assert.Equal("item_open", Copy(grid, 0).FindChild("item").GetComponent<Image>().sprite.name);
		Assert.Equal("item_lock", Copy(grid, 1).FindChild("item").GetComponent<Image>().sprite.name);

		GameRun.Run("click " + Cell + "[1]");
		// A locked cell hides its price and name behind full-width question marks.
		Assert.Equal("？？？？", Text(TomatoWin + "Price"));
		Assert.Matches("^？+$", Text(TomatoWin + "Name"));
		GameRun.Run("click " + Cell + "[0]");
		Assert.Equal("じょうろ", Text(TomatoWin + "Name"));
		Assert.Equal("300", Text(TomatoWin + "Price"));
		Assert.Contains("収穫量が50%アップ", Text(TomatoWin + "Detail"));

		// Short balance, then a buy, then a second buy.
		GameRun.Run("click " + TomatoWin + "BuyButton");
		Assert.Equal(1, Count("SE12_b"));
		Assert.False(GameRun.Save.GetItemData(0).m_UseFg);
		GameRun.Save.GetCountData().AddTomat(1000);
		ulong before = GameRun.Stored;
		GameRun.Run("click " + TomatoWin + "BuyButton", "wait 0.1");
		Assert.Contains("buy item", GameRun.Output);
		Assert.True(GameRun.Save.GetItemData(0).m_UseFg);
		// 300 paid, plus up to two seconds of yield produced by the click and the 0.1 s wait.
		Assert.InRange(GameRun.Stored, before - 300, before - 300 + 2 * sec);
		Assert.Equal(50, Farm(0).m_AccumulationEffect);
		// The 50% effect adds half the yield with integer division: a sec of 7 becomes 7 + 3 = 10.
		Assert.Equal(sec + sec / 2, GameData.GetFarSECTomatoValue(0, 10));
		Assert.Equal("item_soldout", Copy(grid, 0).FindChild("item").GetComponent<Image>().sprite.name);
		before = GameRun.Stored;
		// A sold-out item refuses a second purchase, and the effect stays at 50.
		GameRun.Run("click " + Cell + "[0]", "click " + TomatoWin + "BuyButton");
		Assert.Equal(2, Count("SE12_b"));
		Assert.InRange(GameRun.Stored, before, before + 2 * sec);
		Assert.Equal(50, Farm(0).m_AccumulationEffect);
	}

	[Fact]
	public void StatsShowTheCountsAndAchievementAndPetCellsOpenTheirDetail()
	{
		GameRun.StartPlaying();
		GameRun.Save.GetCountData().m_TapCount = 42;
		GameRun.Save.GetCountData().m_EventTapCount = 6;
		Farm(1).m_Level = 3;
		GameRun.Run("click " + Bar + "MultiBtn", "wait 1");
		string row = Multi + "Stats/Scroll/Grid";
		// Eight stats rows. Row 3 is the tap count, row 7 the bonus-character taps, and row 0 the
		// stock.
		Assert.Equal(8, Go(row).transform.Cast<Transform>().Count());
		Assert.Equal("42", Text(row, 3, "Text"));
		Assert.Equal("6", Text(row, 7, "Text"));	// the bonus-character taps
		Assert.Equal("4", Text(row, 4, "Text"));
		// Group separators, as in 1234567 shown as "1,234,567".
		Assert.Equal(GameRun.Stored.ToString("#,0"), Text(row, 0, "Text"));

		GameRun.Run("click " + Multi + "Tabs/AchiTab", "wait 1", "click " + Multi + "Achievements/Scroll/Grid/achiItem(Clone)[0]");
		Assert.Equal(GameData.GetAchievementParam(0).Name, Text(Multi + "Achievements/window/windowChild/Name"));
		GameRun.Run("click " + Multi + "Achievements/Scroll/Grid/achiItem(Clone)[81]");
		// Cell 81 is still locked on a fresh save, so its name is masked.
		Assert.Matches("^？+$", Text(Multi + "Achievements/window/windowChild/Name"));
	}

	[Fact]
	public void ChangePetSwitchesOnlyToAnUnlockedPetThatIsNotTheCurrentOne()
	{
		GameRun.StartPlaying();
		GameRun.Save.GetCountData().AddTomat(1000);	// titles up to index 3 -> pet 1 joins
		// The two-second wait lets the title and pet unlock take effect before the pet tab opens.
		GameRun.Run("wait 2", "click " + Bar + "MultiBtn", "wait 1", "click " + Multi + "Tabs/PetTab", "wait 1");
		string pet = Multi + "Pets/Scroll/Grid/petItem(Clone)[", win = Multi + "Pets/window/windowChild/";
		GameRun.Run("click " + pet + "1]");
		Assert.Equal(GameData.GetPetParam(1).Name, Text(win + "Name"));
		GameRun.Run("click " + win + "ChangeButton", "wait 1");
		Assert.Equal(1, GameRun.Save.GetSystemData().m_SpecialCurrent);
		// The character animation follows the chosen pet.
		Assert.Equal(1, GameData.GetGameSceneManager().m_SpriteAnimation.ImageType);

		// The current pet, then a locked one: NG, no change.
		GameRun.Run("click " + win + "ChangeButton");
		Assert.Equal(1, Count("SE12_b"));
		// Pet 19 is locked, so its detail is masked and a change is refused.
		GameRun.Run("click " + pet + "19]");
		Assert.Matches("^？+$", Text(win + "Name"));
		GameRun.Run("click " + win + "ChangeButton", "wait 1");
		Assert.Equal(2, Count("SE12_b"));
		Assert.Equal(1, GameRun.Save.GetSystemData().m_SpecialCurrent);
	}

	[Fact]
	public void HelpOpensAndClosesTheCloseButtonClosesTheMenuAndTapsWaitForIt()
	{
		GameRun.StartPlaying();
		GameRun.Run("click " + Bar + "FarmBtn", "wait 1", "click " + Menu + "HelpBtn");
		Assert.NotNull(Go("UIPac/MenuCanvas/Help"));
		GameRun.Run("click UIPac/MenuCanvas/Help/CloseBtn");
		Assert.Null(Go("UIPac/MenuCanvas/Help"));

		// A tap while a menu is open must not count.
		GameRun.Run("touch 360 640", "wait 0.5");
		Assert.Equal(0, GameRun.Save.GetCountData().m_TapCount);
		GameRun.Run("click " + Menu + "CloseBtn", "wait 1");
		Assert.False(MenuCanvas.GetIsOpenMenu());
		// Closing removes the menu contents from the scene; only then does the next tap count.
		Assert.Null(Go("UIPac/MenuCanvas/Contents"));
		GameRun.Run("touch 360 640", "wait 0.5");
		Assert.Equal(1, GameRun.Save.GetCountData().m_TapCount);
	}

	[Fact]
	public void TheShareButtonsOpenATextWithTheAchievementsTheLevelSumAndTheTitle()
	{
		GameRun.StartPlaying();
		Farm(0).m_Level = 3;
		Farm(1).m_Level = 2;
		GameRun.Save.GetAchievementData(5).m_Fg = true;
		// The expected count is taken from the game's own release condition, so it matches
		// whatever the fresh save and achievement 5 unlock.
		int achi = Enumerable.Range(0, SaveLoadData.GetAchievementCntMax()).Count(GameData.IsAchievementReleaseCondition);
		string s = Menu + "OptionMenu/Panel/Social/";
		GameRun.Run("click " + Bar + "OptionBtn", "wait 1", "click " + s + "Twitter", "click " + s + "Line", "click " + s + "Website");
		var opened = GameRun.Output.Where(l => l.StartsWith("open ")).Select(l => l.Substring(5)).ToList();
		Assert.Equal(3, opened.Count);
		Assert.StartsWith("http://twitter.com/intent/tweet?text=", opened[0]);
		Assert.StartsWith("http://line.naver.jp/R/msg/text/?", opened[1]);
		foreach (var url in opened.Take(2))
		{
			string text = Uri.UnescapeDataString(url.Substring(url.IndexOf('?') + 1).Replace('+', ' '));
			Assert.Contains("アチーブメント" + achi + "取得", text);
			// The level sum is 3 + 2 = 5 from the two farms set above.
			Assert.Contains("所有している設備5取得", text);
			Assert.Contains(GameData.CurrentPlayerTitleName(), text);
		}
	}

	[Fact]
	public void TheTestCanvasOpensMenusLogsAndTogglesDebugDrawOnlyInADebugStart()
	{
		GameRun.StartPlaying();
		Assert.Null(Go("UIPac/TestCanvas"));
		// In a normal start there is no test canvas and DebugDraw is disabled.
		Assert.False(Go("SceneManager").GetComponent<DebugDraw>().enabled);

		// The flag is static and outlives the game run, so the finally block clears it to keep
		// later tests on a normal start.
		GameSceneManager.m_DebugFg = true;
		try
		{
			GameRun.StartPlaying();
			var draw = Go("SceneManager").GetComponent<DebugDraw>();
			Assert.True(draw.enabled);
			Assert.EndsWith(":開始\n", Text("UIPac/TestCanvas/Scroll/LogText"));
			GameRun.Run("click UIPac/TestCanvas/TestBtn2", "wait 1");
			Assert.NotNull(Go(Multi + "Stats"));
			// The test canvas log records the menu-open request for menu 2, the stats menu checked
			// above.
			Assert.Contains(":MEvt:RequestOpen:2\n", Text("UIPac/TestCanvas/Scroll/LogText"));
			GameRun.Run("click UIPac/TestCanvas/DebugBtn");
			Assert.False(draw.enabled);
			Assert.Contains("DebugDraw off", GameRun.Output);
			GameRun.Run("click UIPac/TestCanvas/DebugBtn");
			Assert.True(draw.enabled);
		}
		finally { GameSceneManager.m_DebugFg = false; }
	}
}
