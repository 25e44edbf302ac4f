/*
 * Starts the game from its title scene and checks that, within 4 s, the game scene replaces it
 * with farm 0 at level 1 and a save folder under the prefs folder. It then checks that a touch on
 * the tomato counts only after the intro, and only once per bounce.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheGameSceneLoadsFromTheTitleAndATomatoTouchAfterTheIntroAddsTheTapValueOncePerBounce()
	{
		GameRun.Start();
		Assert.NotNull(GameObject.Find("TitleSceneManager"));
		GameRun.Run("wait 4");
		Assert.Null(GameObject.Find("TitleSceneManager"));
		Assert.Equal(1, GameRun.Save.GetUpgradeData(0).m_Level);
		Assert.True(Directory.Exists(Path.Combine(EngineHost.PrefsFolder, "savedata")));	// the settings folder is the app's own

		// During the intro a touch does nothing.
		var counts = GameRun.Save.GetCountData();
		GameRun.Run("touch 360 640", "wait 1");
		Assert.Equal(0, counts.m_TapCount);

		// Two touches within one bounce count once.
		GameRun.Run("wait 11");
		// sec bounds the per-second income that the two one-second waits add on top of the two
		// taps: 2 × tap, plus up to three per-second pays.
		ulong before = GameRun.Stored, sec = GameData.GetSECTotalTomatoValue(), tap = GameData.GetFarTapTomatoValue(1);
		GameRun.Run("touch 360 640", "touch 360 640", "wait 1", "touch 360 640", "wait 1");
		Assert.Equal(2, counts.m_TapCount);
		Assert.Equal(2, GameRun.Output.Count(l => l == "play A5_05158"));
		Assert.Equal(2 * tap, counts.m_TapTomatoValue);
		Assert.InRange(GameRun.Stored - before, 2 * tap, 2 * tap + 3 * sec);
		Assert.Equal(GameRun.Stored.ToString("#,0"), GameObject.Find("UIPac/MainCanvas/Total00").GetComponent<Text>().text);
	}
}
