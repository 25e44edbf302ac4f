using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Saving and loading through PlayerPrefs, pause and resume with the offline pay, the back key and
// quitting, and the fades, through the player's scenes.
public class SavePauseQuitTests
{
	const string Menu = "UIPac/MenuCanvas/", Nodes = Menu + "Contents/FarmMenu/Scroll/Grid/ShopNode(Clone)/Button",
		Dialog = Menu + "Dialog(Clone)/window/2Buttons/";

	// A save written before the game starts, stamped secondsBack ago (save time and harvest times).
	static string Saved(Action<SaveLoadData> set, double secondsBack = 0)
	{
		EngineHost.Reset();
		EngineHost.PrefsFolder = Directory.CreateTempSubdirectory().FullName;
		var d = new SaveLoadData();
		d.LoadDataAll();
		set(d);
		GameData.m_debug_add_day = (float)(-secondsBack / 86400);
		d.SaveDataAll();
		GameData.m_debug_add_day = 0;
		return EngineHost.PrefsFolder;
	}

	static string Paid => GameRun.Output.Last(l => l.StartsWith(" ReStartAPP() ")).Substring(14);
	static bool Floating(ulong v) => GameData.ValueEffectObject().GetComponentsInChildren<Text>().Any(t => t.text == "+" + v.ToString("#,0"));
	static int Dialogs => GameObject.Find("MenuCanvas").transform.Cast<Transform>().Count(t => t.name == "Dialog(Clone)");

	[Fact]
	public void TheCountsLevelsUnlocksPetBackgroundAndVolumesComeBackOnANewStart()
	{
		string dir = Saved(d => d.GetCountData().AddTomat(1000));
		GameRun.StartPlaying(dir);
		GameRun.Run("touch 360 640", "click UIPac/MainCanvas/MenuButtons/FarmBtn", "click " + Nodes + "[0]", "click " + Nodes + "[1]",
			"click " + Menu + "Contents/CloseBtn", "click UIPac/MainCanvas/MenuButtons/OptionBtn",
			"slide " + Menu + "Contents/OptionMenu/Panel/option/SE 0.3", "slide " + Menu + "Contents/OptionMenu/Panel/option/BGM 0.4",
			"click " + Menu + "Contents/CloseBtn");
		GameRun.Save.GetSystemData().m_SpecialCurrent = 3;
		GameRun.Save.GetSystemData().m_BgCurrent = 2;
		ulong stored = GameRun.Stored;
		int taps = GameRun.Save.GetCountData().m_TapCount;
		GameRun.Run("quit");	// saves on quit: no frame ran since the pet and background were set

		GameRun.Start(dir);
		GameRun.Run("wait 4");
		Assert.InRange(GameRun.Stored, stored, stored + 2 * GameData.GetSECTotalTomatoValue());	// + the pay for the second away
		Assert.Equal(taps, GameRun.Save.GetCountData().m_TapCount);
		Assert.Equal(2, GameRun.Save.GetUpgradeData(0).m_Level);
		Assert.Equal(1, GameRun.Save.GetUpgradeData(1).m_Level);
		Assert.Equal(3, GameData.GetGameSceneManager().m_SpriteAnimation.ImageType);
		Assert.NotNull(GameObject.Find("3DGameObject/BGSet/bg02"));
		Assert.Null(GameObject.Find("3DGameObject/BGSet/bg00"));
		GameRun.Run("wait 11", "click UIPac/MainCanvas/MenuButtons/OptionBtn");
		Assert.Contains("play BGM01_D", GameRun.Output);	// background 2's music
		Assert.Equal(0.3f, GameObject.Find("OptionMenu/Panel/option/SE").GetComponent<Slider>().value);
		Assert.Equal(0.4f, GameObject.Find("OptionMenu/Panel/option/BGM").GetComponent<Slider>().value);

		// Every second of play is saved: a start after a kill (no quit) keeps a tap made 1.5 s before.
		GameRun.Run("click " + Menu + "Contents/CloseBtn", "touch 360 640", "wait 1.5");
		GameRun.Start(dir);
		GameRun.Run("wait 4");
		Assert.Equal(taps + 1, GameRun.Save.GetCountData().m_TapCount);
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
		EngineHost.Reset();
		var saved = new SaveLoadData();
		saved.LoadDataAll();
		Assert.Equal(5, saved.GetCountData().m_TapCount);
	}

	[Fact]
	public void TheTitleLoadKeepsOneFadeManagerAndTheEndingFadesOutAndBackIn()
	{
		string dir = Saved(d => d.GetCountData().AddTomat(GameParameter.GetValueMax()));
		GameRun.Start(dir);
		var fade = SingletonMonoBehaviour<FadeManager>.Instance;
		GameRun.Run("wait 4");
		Assert.Single(EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<FadeManager>(true)));
		Assert.Same(fade, SingletonMonoBehaviour<FadeManager>.Instance);
		Assert.False(fade.IsFade());

		GameRun.Run("wait 55");	// the ending: its save, then the fade out
		Assert.Equal(999, GameRun.Save.GetSystemData().m_PlayStatus);
		Assert.True(fade.IsFade());
		GameRun.Run("wait 6");	// the fade back in
		Assert.False(fade.IsFade());
		Assert.DoesNotContain(GameRun.Output, l => l.Contains("Exception"));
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
	public void AStartRightAfterAPaidStartPaysNothingTwice()
	{
		string dir = Saved(d => { }, 300);
		GameRun.Start(dir);
		GameRun.Run("wait 4");
		ulong sec = GameData.GetSECTotalTomatoValue();
		Assert.True(ulong.Parse(Paid) >= 300 * sec);
		GameRun.Start(dir);	// killed before any tick saved
		GameRun.Run("wait 4");
		Assert.InRange(ulong.Parse(Paid), 0UL, 2 * sec);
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
		string dir = Saved(d =>
		{
			d.GetUpgradeData(0).m_LastHarvestCnt = 9;
			d.GetUpgradeData(1).m_Level = 1;
			d.GetUpgradeData(1).m_LastHarvestCnt = 3;
			d.GetSystemData().m_UpgradeCurrent = 1;
		});
		GameRun.Start(dir);
		GameRun.Run("wait 14");
		Assert.Equal(1, GameRun.Save.GetSystemData().m_UpgradeCurrent);
		Assert.Equal(3, GameData.GetFurtsObject().GetComponentsInChildren<FruitCtrl>().Length);
	}
}
