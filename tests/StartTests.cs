using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheGameSceneLoadsFromTheTitleAndATomatoTouchAfterTheIntroAddsTheTapValue()
	{
		GameRun.Start();
		Assert.NotNull(GameObject.Find("TitleSceneManager"));
		GameRun.Run("wait 4");
		Assert.Null(GameObject.Find("TitleSceneManager"));
		Assert.NotNull(GameData.GetGameSceneManager());
		Assert.NotNull(GameData.GetTomatoCamera());
		Assert.NotNull(GameData.GetMainCameraObject());
		Assert.NotNull(GameData.GetTomatObject());
		Assert.NotNull(GameData.GetGameCanvasCtrl());
		Assert.NotNull(GameData.GetDispTextCtrl());
		Assert.NotNull(GameData.GetFurtsObject());
		Assert.NotNull(GameData.ValueEffectObject());
		Assert.NotNull(GameData.BonusObject());
		Assert.NotNull(GameData.Present00Object());
		Assert.NotNull(GameData.Present01Object());
		Assert.NotNull(GameData.GetFarObject(0));
		Assert.NotNull(GameData.GetFieldObject());
		Assert.Equal(1, GameRun.Save.GetUpgradeData(0).m_Level);

		// During the intro a touch does nothing.
		GameRun.Run("touch 360 640", "wait 1");
		Assert.Equal(0, GameRun.Save.GetCountData().m_TapCount);

		GameRun.Run("wait 11");
		ulong before = GameRun.Stored;
		ulong sec = GameData.GetSECTotalTomatoValue();
		GameRun.Run("touch 360 640", "wait 1");
		Assert.Equal(1, GameRun.Save.GetCountData().m_TapCount);
		Assert.Contains("play A5_05158", GameRun.Output);
		ulong tap = GameData.GetFarTapTomatoValue(1);
		Assert.InRange(GameRun.Stored - before, tap, tap + 2 * sec);
		Assert.Equal(GameRun.Stored.ToString("#,0"), GameObject.Find("UIPac/MainCanvas/Total00").GetComponent<Text>().text);
	}
}

public class EngineRuleTests
{
	// GameData keeps the objects it finds in statics and finds them again once they compare equal to
	// null: that holds only because a destroyed object does, as in Unity.
	[Fact]
	public void AfterTheGameSceneIsLoadedAgainATapsFloatingValueGoesUnderTheNewCanvas()
	{
		GameRun.StartPlaying();
		GameObject old = GameData.ValueEffectObject();
		EngineHost.LoadScene(GameData.GAME_SCENE_FNAME);
		GameRun.Run("wait 15", "touch 360 640", "wait 0.5");
		Assert.True(old == null);
		Assert.NotEmpty(GameObject.Find("UIPac/MainCanvas/ValueEffect").GetComponentsInChildren<ValueTextCtrl>());
	}
}
