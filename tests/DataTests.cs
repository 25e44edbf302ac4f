using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void BothTablesLoadThroughTheGameLoaderWithEveryLengthAndRangeTheCodeIndexes()
	{
		GameParameter.m_BodyParam = null;
		GameParameter.m_UpgradeParam = null;
		GameParameter.XLSParamSetup();
		var body = GameParameter.m_BodyParam;
		Assert.NotNull(body);
		Assert.NotNull(GameParameter.m_UpgradeParam);

		Assert.True(body.Itemlist.Count >= SaveLoadData.GetItemCntMax());
		Assert.All(body.Itemlist, i => Assert.InRange(i.FarmID, 0, 12));
		Assert.True(body.Accountinglist.Count >= 8);
		Assert.True(body.Achievementlist.Count >= SaveLoadData.GetAchievementCntMax());
		Assert.All(body.Achievementlist, a => Assert.InRange(a.ConditionID, 0, 22));
		Assert.True(body.PlayerTitmelist.Count >= SaveLoadData.GetPlayerTitleCntMax());
		Assert.Equal(0UL, body.PlayerTitmelist[0].ReleaseCondition);
		Assert.True(body.Petslist.Count >= SaveLoadData.GetSpecialCntMax());
		Assert.All(body.Petslist, p => Assert.InRange(p.ReleaseCondition, 0, SaveLoadData.GetPlayerTitleCntMax() - 1));
		Assert.True(body.Farmlist.Count >= SaveLoadData.GetUpgradeCntMax());
		Assert.True(body.NewsTextlist.Count >= 13 * 27 + 1);
		Assert.True(body.PetsTextlist.Count >= SaveLoadData.GetSpecialCntMax() * 5);
		Assert.Equal(SaveLoadData.GetBGImageCntMax(), body.BackGroundlist.Count);
		Assert.Equal(7, body.Daialoglist.Count);
		// Two buttons where the code sets a No handler, one where it doesn't.
		foreach (var d in new[] { Dialog.DIALOG_ID.CHECK_OLD, Dialog.DIALOG_ID.CHECK_PARENT, Dialog.DIALOG_ID.CHECK_BUY })
			Assert.NotEqual(0, body.Daialoglist[(int)d].NoID);
		foreach (var d in new[] { Dialog.DIALOG_ID.ERROR, Dialog.DIALOG_ID.ERROR_MOVIE, Dialog.DIALOG_ID.BONUS_ERROR })
			Assert.Equal(0, body.Daialoglist[(int)d].NoID);

		for (int f = 0; f < SaveLoadData.GetUpgradeCntMax(); f++)
		{
			var rows = GameParameter.GetUpgradeParamList(f);
			Assert.True(rows.Count >= SaveLoadData.GetUpgradeLevelMax());
			Assert.All(rows, r => Assert.True(0 < r.NextWaitA && r.NextWaitA <= r.NextWaitB && r.APLifeTimeA <= r.APLifeTimeB));
			for (int l = 1; l < rows.Count; l++)
				Assert.True(rows[l].RikopinValue >= rows[l - 1].RikopinValue);
			Assert.True(rows.Max(r => r.RikopinValue) <= GameParameter.GetValueMax());
		}
		// A new game's crops come within seconds and its first upgrade by tapping within minutes.
		Assert.True(GameParameter.GetFAPWait(0, 1) < 10f);
		Assert.True(GameParameter.GetFarNextLevelValue(0, 1) <= 120 * GameParameter.GetFarTapTomatoValue(1));
	}
}
