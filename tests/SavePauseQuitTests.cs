using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Saving and loading through PlayerPrefs, pause and resume with the offline pay, the back key and
// quitting, through the player's scenes.
public class SavePauseQuitTests
{
	const string Menu = "UIPac/MenuCanvas/", Nodes = Menu + "Contents/FarmMenu/Scroll/Grid/ShopNode(Clone)/Button",
		Dialog = Menu + "Dialog(Clone)/window/2Buttons/";

	static string Paid => GameRun.Output.Last(l => l.StartsWith(" ReStartAPP() ")).Substring(14);
	static bool Floating(ulong v) => GameData.ValueEffectObject().GetComponentsInChildren<Text>().Any(t => t.text == "+" + v.ToString("#,0"));
	static int Dialogs => GameObject.Find("MenuCanvas").transform.Cast<Transform>().Count(t => t.name == "Dialog(Clone)");

	[Fact]
	public void TheCountsLevelsUnlocksPetBackgroundVolumesAndHarvestTimesComeBackAfterAQuit()
	{
		GameRun.StartPlaying();
		string dir = EngineHost.PrefsFolder, opt = Menu + "Contents/OptionMenu/Panel/option/";
		GameRun.Save.GetCountData().AddTomat(1000);
		GameRun.Run("touch 360 640", "click UIPac/MainCanvas/MenuButtons/FarmBtn", "click " + Nodes + "[0]", "click " + Nodes + "[1]",
			"click " + Menu + "Contents/CloseBtn", "click UIPac/MainCanvas/MenuButtons/OptionBtn");
		Assert.Equal(0.85f, GameObject.Find(opt + "BGM").GetComponent<Slider>().value);
		GameRun.Run("slide " + opt + "SE 0.3", "slide " + opt + "BGM 0.4", "click " + Menu + "Contents/CloseBtn");
		Assert.Equal(0.4f, GameData.GetBGMVolume());
		Assert.Equal(0.3f, GameData.GetSEVolume());
		GameRun.Save.GetSystemData().m_SpecialCurrent = 3;
		GameRun.Save.GetSystemData().m_BgCurrent = 2;
		ulong stored = GameRun.Stored, sec = GameData.GetSECTotalTomatoValue();
		int taps = GameRun.Save.GetCountData().m_TapCount;
		GameData.m_debug_add_day = -100f / 86400;	// the quit save and the farms' harvest times are stamped 100 s back
		GameRun.Run("quit");	// saves on quit: no frame ran since the pet and background were set
		GameData.m_debug_add_day = 0;

		GameRun.Start(dir);
		// The game's load stamps the harvest times anew before anything reads them: load the quit save as it does.
		var saved = new SaveLoadData();
		saved.LoadDataAll();
		Assert.InRange((DateTime.Now - saved.GetUpgradeData(4).m_HarvestTime).TotalSeconds, 99, 102);
		GameRun.Run("wait 4");
		Assert.InRange(GameRun.Stored, stored + 100 * sec, stored + 103 * sec);	// + the pay for the time away
		Assert.Equal(0.4f, GameData.GetBGMVolume());
		Assert.Equal(taps, GameRun.Save.GetCountData().m_TapCount);
		Assert.Equal(2, GameRun.Save.GetUpgradeData(0).m_Level);
		Assert.Equal(1, GameRun.Save.GetUpgradeData(1).m_Level);
		Assert.Equal(3, GameData.GetGameSceneManager().m_SpriteAnimation.ImageType);
		Assert.NotNull(GameObject.Find("3DGameObject/BGSet/bg02"));
		Assert.Null(GameObject.Find("3DGameObject/BGSet/bg00"));
		GameRun.Run("wait 11", "click UIPac/MainCanvas/MenuButtons/OptionBtn");
		Assert.Contains("play BGM01_D", GameRun.Output);	// background 2's music
		Assert.Equal(0.3f, GameObject.Find(opt + "SE").GetComponent<Slider>().value);
		Assert.Equal(0.4f, GameObject.Find(opt + "BGM").GetComponent<Slider>().value);
	}

	[Fact]
	public void AResumePaysTheSecondsAwayAsAFloatingValueAndAColdStartPaysTheTimeSinceTheLastSave()
	{
		GameRun.StartPlaying();
		string dir = EngineHost.PrefsFolder;
		ulong sec = GameData.GetSECTotalTomatoValue();
		GameRun.Save.GetCountData().m_TapCount = 42;
		GameRun.Run("pause");
		Assert.Equal(42, PlayerPrefs.GetInt("CCountData_m_TapCount"));	// saved on pause
		GameRun.Save.GetSystemData().m_SaveTime = DateTime.Now.AddSeconds(-100);
		ulong before = GameRun.Stored;
		GameRun.Run("resume", "wait 0.1");
		ulong paid = ulong.Parse(Paid);
		Assert.InRange(paid, sec * 100, sec * 101);
		Assert.InRange(GameRun.Stored - before, paid, paid + 3 * sec);	// + a tick or a harvest
		Assert.True(Floating(paid));

		GameData.m_debug_add_day = -200f / 86400;	// the quit save is stamped 200 s back
		GameRun.Run("quit");
		GameData.m_debug_add_day = 0;
		GameRun.Start(dir);
		GameRun.Run("wait 12");
		Assert.InRange(ulong.Parse(Paid), sec * 200, sec * 202);	// the saved time keeps whole seconds
		Assert.True(Floating(ulong.Parse(Paid)));
	}

	[Fact]
	public void TheBackKeyClosesAMenuThenAsksToQuitNoPlaysOnAndYesQuitsAfterTheInterstitial()
	{
		GameRun.StartPlaying();
		string dir = EngineHost.PrefsFolder;
		GameRun.Run("click UIPac/MainCanvas/MenuButtons/ShopBtn", "key escape");
		Assert.False(GameData.IsUIMenu());
		Assert.Equal(0, Dialogs);

		GameRun.Run("key escape");
		Assert.Equal(1, Dialogs);
		GameRun.Run("click " + Dialog + "No", "touch 360 640", "wait 1");
		Assert.Equal(0, Dialogs);
		Assert.Equal(1, GameRun.Save.GetCountData().m_TapCount);

		GameRun.Run("key escape", "click " + Dialog + "Yes");
		Assert.Contains("ad interstitial shown", GameRun.Output);
		Assert.False(Commands.Done);	// the interstitial's close quits 1 s later
		GameRun.Save.GetCountData().m_TapCount = 5;
		GameRun.Run("wait 2");
		Assert.True(Commands.Done);
		GameRun.Start(dir);
		GameRun.Run("wait 1");
		Assert.Equal(5, GameRun.Save.GetCountData().m_TapCount);
	}

	[Fact]
	public void OfflinePayIsCappedAtTheSleepMaxAndShownOnlyOnceNoMenuIsOpen()
	{
		GameRun.StartPlaying();
		ulong cap = (ulong)(GameData.GetSECTotalTomatoValue() * GameParameter.GetSleepWaitMax());
		GameRun.Run("click UIPac/MainCanvas/MenuButtons/FarmBtn", "pause");
		GameRun.Save.GetSystemData().m_SaveTime = DateTime.Now.AddDays(-1);
		GameRun.Run("resume", "wait 1");
		Assert.Equal(cap.ToString(), Paid);
		Assert.False(Floating(cap));
		GameRun.Run("click " + Menu + "Contents/CloseBtn", "wait 0.1");
		Assert.True(Floating(cap));
	}

	[Fact]
	public void TheBackKeyDoesNothingWhileADialogIsUp()
	{
		GameRun.StartPlaying();
		GameRun.Run("key escape", "key escape");
		Assert.Equal(1, Dialogs);
		Assert.True(MenuCanvas.Incetance.isEvent);
		GameRun.Run("click " + Dialog + "No");

		// A purchase dialog over the shop: the menu stays open.
		GameRun.Run("click UIPac/MainCanvas/MenuButtons/ShopBtn", "click " + Menu + "Contents/ShopMenu/Tabs/MoneyTab",
			"click " + Menu + "Contents/ShopMenu/Money/Items/Money0", "click " + Menu + "Contents/ShopMenu/Money/window/windowChild/BuyButton");
		Assert.Equal(1, Dialogs);
		GameRun.Run("key escape");
		Assert.True(GameData.IsUIMenu());
		Assert.Equal(1, Dialogs);
	}

	[Fact]
	public void ARestartOnAnotherFarmShowsThatFarmsOwnCrops()
	{
		GameRun.StartPlaying();
		string dir = EngineHost.PrefsFolder;
		GameRun.Save.GetUpgradeData(0).m_LastHarvestCnt = 9;
		GameRun.Save.GetUpgradeData(1).m_Level = 1;
		GameRun.Save.GetUpgradeData(1).m_LastHarvestCnt = 3;
		GameRun.Save.GetSystemData().m_UpgradeCurrent = 1;
		GameData.m_debug_add_day = -20f / 86400;	// the quit save stamps the harvest times 20 s back
		GameRun.Run("quit");
		GameData.m_debug_add_day = 0;
		GameRun.Start(dir);
		GameRun.Run("wait 14");
		Assert.Equal(1, GameRun.Save.GetSystemData().m_UpgradeCurrent);
		// The 3 stored, and 1 or 2 owed for the 20 s away at a cycle of 7.3 to 13.4 s (its level 1 wait and life time).
		Assert.InRange(GameData.GetFurtsObject().GetComponentsInChildren<FruitCtrl>().Length, 4, 5);
	}
}
