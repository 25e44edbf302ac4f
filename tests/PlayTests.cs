using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tomato's swipes, the farms' crops and income, counters and news, bonus characters, unlocks, the ending.
public class PlayTests
{
	const string Canvas = "UIPac/MainCanvas/";


	static string Text(string path) => GameObject.Find(Canvas + path).GetComponent<Text>().text;
	static int Count<T>(GameObject root) where T : Component => root.GetComponentsInChildren<T>().Length;
	static SaveLoadData.CUpgradeData Farm(int i) => GameRun.Save.GetUpgradeData(i);
	// Moves the game's clock (GameData's own debug offset) on, for the crops' wait and life times.
	static void Later(double seconds) => GameData.m_debug_add_day += (float)(seconds / 86400);
	// No crop grows on farm 0 for a day, so only the per-second income and taps move the count.
	static void NoCrops() { for (int i = 0; i < Farm(0).m_TomatoTime.Length; i++) Farm(0).m_TomatoTime[i] = DateTime.Now.AddDays(1); }
	static void OpenFarm(int i, int level) { Farm(i).m_Fg = true; Farm(i).m_Level = level; }

	static string[] Show(string path)
	{
		int from = GameRun.Output.Count;
		GameRun.Run("show " + Canvas + path);
		return GameRun.Output.Skip(from).ToArray();
	}

	// A floating value (or message) under ValueEffect, whichever copy it is.
	static bool Floats(string text) => Show("ValueEffect").Any(l => l.StartsWith(Canvas + "ValueEffect/ValueTextEffect") && l.EndsWith(" = " + text));

	[Fact]
	public void OneSwipeSpinsTheTomatoAndALongSwipeChangesTheBackground()
	{
		GameRun.StartPlaying();
		// A long swipe is swipes kept up for 1.5 s.
		var sys = GameRun.Save.GetSystemData();
		sys.m_BgRelease = 1;
		GameRun.Run("swipe 200 640 540 640", "wait 2");
		Assert.Equal(0, sys.m_BgCurrent);
		for (int i = 0; i < 8; i++) GameRun.Run("swipe 200 640 540 640");
		Assert.Equal(0, sys.m_BgCurrent);
		GameRun.Run("wait 1.5");
		Assert.Equal(1, sys.m_BgCurrent);

		// A change forced over a running fade stops that fade, which would end first and set its own background.
		var tomato = GameData.GetTomatObject().GetComponent<TomatoCtrl>();
		tomato.ChangeBG(0);
		GameRun.Run("wait 0.5");
		Assert.True(tomato.ChangeBG(2, true));
		GameRun.Run("wait 0.7");
		Assert.Equal(1, sys.m_BgCurrent);
		GameRun.Run("wait 0.5");
		Assert.Equal(2, sys.m_BgCurrent);
	}

	[Fact]
	public void CropsAppearAreHarvestedByAClickAndExpire()
	{
		GameRun.StartPlaying();
		Assert.Equal(0, Count<FruitCtrl>(GameData.GetFurtsObject()));
		Later(10);
		GameRun.Run("wait 5");
		var fruits = GameData.GetFurtsObject().GetComponentsInChildren<FruitCtrl>();
		Assert.NotEmpty(fruits);
		Assert.Contains(SaveLoadData.CUpgradeData.STTYPE.Wait, Farm(0).m_TomatoStatus);

		int ripe = Array.FindIndex(fruits, f => f.m_Motion == FruitCtrl.MotionType.Wait);
		var picked = fruits[ripe];
		ulong before = GameRun.Stored;
		GameRun.Run("click " + Canvas + "Furts/FruitPanel(Clone)" + (fruits.Length > 1 ? "[" + ripe + "]" : ""), "wait 0.5");
		Assert.Equal(FruitCtrl.MotionType.GetDisappear, picked.m_Motion);
		Assert.True(Floats("+" + GameData.GetFarSECTomatoValue(0, 1)));
		Assert.True(GameRun.Stored - before >= GameData.GetFarSECTomatoValue(0, 1));
		GameRun.Run("wait 1");
		Assert.True(picked == null);

		// Past their life time the crops left go.
		Later(60);
		GameRun.Run("wait 2.5");
		Assert.All(fruits, f => Assert.True(f == null));
	}

	[Fact]
	public void CountersFollowTheSaveDataAndNoticesReplaceTheNews()
	{
		GameRun.Start();
		GameRun.Run("wait 4");
		var counts = GameRun.Save.GetCountData();
		// During the intro: a news line of the table, the saved per-second count (0 in a new game).
		var news = GameParameter.m_BodyParam.NewsTextlist.Take(27).Select(n => n.Text);
		Assert.Contains(Text("NewsText"), news);
		Assert.Equal(0UL, counts.GetSecTomatValue());
		Assert.Equal("0", Text("SecValue"));

		GameRun.Run("wait 11");
		NoCrops();
		Assert.Equal("ニュース速報：新しい称号を得ました", Text("NewsText"));
		Assert.Equal(GameParameter.m_BodyParam.PlayerTitmelist[0].Name, Text("PlayerTitle"));
		var seen = new System.Collections.Generic.List<ulong>();
		for (int i = 0; i < 4; i++)
		{
			// About one tap a second: the per-second count is the farm's value and the tap's.
			GameRun.Run("touch 360 640", "wait 1");
			Assert.True(Follows(), "shown " + Text("Total00") + " / " + Text("SecValue") + ", saved " + GameRun.Stored + " / " + counts.GetSecTomatValue());
			seen.Add(counts.GetSecTomatValue());
		}
		Assert.Contains(2UL, seen);
	}

	// The shown counts reach the saved ones within a few frames.
	static bool Follows()
	{
		for (int i = 0; i < 6; i++, GameRun.Run("wait 0.034"))
		{
			string stored = GameRun.Stored.ToString("#,0");
			if (Text("Total00") == stored && Text("Total01") == stored && Text("SecValue") == GameRun.Save.GetCountData().GetSecTomatValue().ToString("#,0"))
				return true;
		}
		return false;
	}

	[Fact]
	public void BonusCharactersComeAtTheFaceRateAndPayOncePerClick()
	{
		GameRun.StartPlaying();
		NoCrops();
		var sys = GameRun.Save.GetSystemData();
		sys.m_FaceChengeTime = DateTime.Now.AddDays(1);
		// Face level 0 gives a rate of 0: no bonus character in two chances (one a minute).
		GameRun.Run("wait 125");
		Assert.Equal(0, Count<BonusCharaCtrl>(GameData.BonusObject()));
		// Face level 3 gives 70 %.
		sys.m_FaceFg = 3;
		for (int i = 0; i < 605 && Count<BonusCharaCtrl>(GameData.BonusObject()) == 0; i++) GameRun.Run("wait 1");
		Assert.NotEqual(0, Count<BonusCharaCtrl>(GameData.BonusObject()));
		Assert.Contains("play SE26_B", GameRun.Output);

		GameRun.Run("wait 1");
		var counts = GameRun.Save.GetCountData();
		ulong before = GameRun.Stored, bonus = GameData.GetSECTotalTomatoValue() * GameParameter.GetBonusRa();
		int events = counts.m_EventTapCount;
		GameRun.Run("click UIPac/MainCanvas/Bonus/BonusChara(Clone)/Chara00", "click UIPac/MainCanvas/Bonus/BonusChara(Clone)/Chara00");
		Assert.Equal(events + 1, counts.m_EventTapCount);
		Assert.True(counts.m_EventTap00);
		Assert.InRange(GameRun.Stored - before, bonus, bonus + 1);
		Assert.True(Floats("+" + bonus));
	}

	[Fact]
	public void TheOneSecondTickPaysEachOpenFarmOnce()
	{
		GameRun.StartPlaying();
		NoCrops();
		OpenFarm(1, 1);
		OpenFarm(2, 0);
		Farm(3).m_Level = 1; // not open
		GameRun.Run("wait 2.1");
		var counts = GameRun.Save.GetCountData();
		ulong expected = GameData.GetFarSECTomatoValue(0, 1) + GameData.GetFarSECTomatoValue(1, 1);
		Assert.Equal(expected, counts.GetSecTomatValue());
		ulong before = GameRun.Stored;
		GameRun.Run("wait 3");
		Assert.InRange(GameRun.Stored - before, 2 * expected, 3 * expected);
	}

	[Fact]
	public void ABackgroundUnlockHeldOffByAnOpenMenuIsMadeOnALaterTick()
	{
		GameRun.StartPlaying();
		var sys = GameRun.Save.GetSystemData();
		GameRun.Run("click " + Canvas + "MenuButtons/FarmBtn", "wait 0.5");
		OpenFarm(1, 1);
		GameRun.Run("wait 3");
		Assert.Equal(0, sys.m_BgRelease);
		GameRun.Run("click UIPac/MenuCanvas/Contents/CloseBtn", "wait 3");
		Assert.Equal(1, sys.m_BgRelease);
		Assert.Equal(1, sys.m_BgCurrent);
	}

	[Fact]
	public void TitlesPetsItemsAchievementsAndFarmsUnlockByTheirConditionsAndAreAnnounced()
	{
		GameRun.StartPlaying();
		NoCrops();
		var s = GameRun.Save;
		var counts = s.GetCountData();
		// Farm 1 opened when farm 0 reached level 1; farm 2 waits for farm 1's.
		Assert.True(s.GetUpgradeData(1).m_Fg);
		Assert.False(s.GetUpgradeData(2).m_Fg);
		// Titles by total profit (title 1: 100, 2: 210, 3: 450); pets by title (pet 1: title 2, pet 2: title 4).
		counts.AddTomat(97 - counts.GetProfitTomat(), 2);
		GameRun.Run("wait 1.1");
		Assert.False(s.GetPlayerTitleData(1).m_Fg);
		counts.AddTomat(111, 2);
		GameRun.Run("wait 1.1");
		Assert.True(s.GetPlayerTitleData(2).m_Fg);
		Assert.False(s.GetPlayerTitleData(3).m_Fg);
		Assert.True(s.GetSpecialData(1).m_Fg);
		Assert.False(s.GetSpecialData(2).m_Fg);

		// Items by their farm's level (10, 30, 60, 90); achievement 29: farm 0 at level 100.
		OpenFarm(0, 29);
		GameRun.Run("wait 1.1");
		Assert.True(s.GetItemData(0).m_Fg);
		Assert.False(s.GetItemData(13).m_Fg);
		Assert.False(s.GetAchievementData(29).m_Fg);
		OpenFarm(0, 100);
		OpenFarm(1, 1);
		OpenFarm(10, 90);
		GameRun.Run("wait 1.1");
		Assert.True(s.GetItemData(13).m_Fg);
		Assert.True(s.GetItemData(49).m_Fg); // farm 10 at level 90
		Assert.False(s.GetItemData(48).m_Fg); // farm 9 at level 90
		Assert.True(s.GetAchievementData(29).m_Fg);
		Assert.True(s.GetUpgradeData(2).m_Fg);
		Assert.True(s.GetUpgradeData(11).m_Fg);
		Assert.False(s.GetUpgradeData(3).m_Fg);
		OpenFarm(0, 1);
		OpenFarm(10, 1);

		// Each kind is announced in the ticker, one notice after another.
		var seen = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < 200 && seen.Count < 6; i++) { GameRun.Run("wait 1"); seen.Add(Text("NewsText")); }
		foreach (var n in new[] { "新しい称号を得ました", "新しいペットが増えました", "ショップに新しいアイテムが入荷しました", "新しいファームが追加されました", "アチーブメントを獲得しました！" })
			Assert.Contains("ニュース速報：" + n, seen);
	}

	[Fact]
	public void TheEndingPlaysOnceAtTheMaximumSavesFadesAndStartsOver()
	{
		GameRun.StartPlaying();
		// The title's FadeManager is kept across the load, and is the only one.
		var fade = SingletonMonoBehaviour<FadeManager>.Instance;
		Assert.Same(fade, EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<FadeManager>(true)).Single());
		Assert.False(fade.IsFade());
		string prefs = EngineHost.PrefsFolder;
		GameRun.Save.GetCountData().AddTomat(GameParameter.GetValueMax(), 2);
		GameRun.Run("wait 1.5");
		Assert.True(GameData.GetGameSceneManager().GetEndingFg());
		GameRun.Run("wait 5");
		Assert.Equal(GameParameter.m_BodyParam.NewsTextlist.Last().Text, Text("NewsText"));
		Assert.Equal("ー", Text("SecValue"));
		Assert.Equal(1, GameRun.Output.Count(l => l == "play BGM01_D"));
		GameRun.Run("wait 4");
		Assert.True(Floats("ありがとう！"));
		GameRun.Run("wait 25");
		Assert.True(Floats("これからもよろしくね"));
		Assert.Equal(0, GameRun.Save.GetSystemData().m_PlayStatus);
		GameRun.Run("wait 10");
		Assert.Equal(999, GameRun.Save.GetSystemData().m_PlayStatus);
		Assert.True(GameData.GetGameSceneManager().GetEndingFg());
		Assert.True(fade.IsFade());
		// The big bang: the tomato appears again.
		int bang = GameRun.Output.Count(l => l == "play SE09_b");
		GameRun.Run("wait 10");
		Assert.False(fade.IsFade());
		Assert.False(GameData.GetGameSceneManager().GetEndingFg());
		Assert.True(GameRun.Output.Count(l => l == "play SE09_b") > bang);
		// Still at the maximum once play goes on: it does not play again.
		GameRun.Run("wait 15");
		Assert.True(GameData.IsOperation());
		Assert.False(GameData.GetGameSceneManager().GetEndingFg());
		Assert.Equal(1, GameRun.Output.Count(l => l == "play BGM01_D"));
		Assert.DoesNotContain(GameRun.Output, l => l.Contains("Exception"));
		GameRun.Run("quit");
		GameRun.Start(prefs);
		Assert.Equal(999, GameRun.Save.GetSystemData().m_PlayStatus);
	}
}
