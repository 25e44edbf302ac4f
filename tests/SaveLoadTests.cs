using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveLoadTests
{
	[Fact]
	public void SavedCountsLevelsAndTimesComeBackAfterARestart()
	{
		EngineHost.Reset();
		EngineHost.PrefsFolder = Directory.CreateTempSubdirectory().FullName;
		var data = new SaveLoadData();
		data.LoadDataAll();
		data.GetCountData().AddTomat(1234);
		data.GetCountData().m_TapCount = 7;
		data.GetUpgradeData(2).m_Level = 5;
		data.GetSystemData().m_BGM_Vol = 0.25f;
		data.GetItemData(3).m_UseFg = true;
		DateTime ad = new DateTime(2026, 1, 2, 3, 4, 5);
		data.GetEventData().m_MovieAdTime00 = ad;
		GameData.m_debug_add_day = -1;	// the harvest times are stamped a day back
		data.SaveDataAll();
		GameData.m_debug_add_day = 0;

		EngineHost.Reset();	// the PlayerPrefs file is read again, as after a restart
		var loaded = new SaveLoadData();
		loaded.LoadDataAll();
		Assert.Equal(1234UL, loaded.GetCountData().GetStorageTomat());
		Assert.Equal(1234UL, loaded.GetCountData().GetProfitTomat());
		Assert.Equal(7, loaded.GetCountData().m_TapCount);
		Assert.Equal(5, loaded.GetUpgradeData(2).m_Level);
		Assert.Equal(1, loaded.GetUpgradeData(0).m_Level);
		Assert.Equal(0.25f, loaded.GetSystemData().m_BGM_Vol);
		Assert.True(loaded.GetItemData(3).m_UseFg);
		Assert.Equal(ad, loaded.GetEventData().m_MovieAdTime00);
		Assert.InRange((DateTime.Now - loaded.GetUpgradeData(4).m_HarvestTime).TotalHours, 23.9, 24.1);
	}

	[Fact]
	public void ANewSaveStartsFromTheDefaults()
	{
		EngineHost.Reset();
		EngineHost.PrefsFolder = Directory.CreateTempSubdirectory().FullName;
		var data = new SaveLoadData();
		data.LoadDataAll();
		Assert.Equal(1, data.GetUpgradeData(0).m_Level);
		Assert.Equal(0, data.GetUpgradeData(1).m_Level);
		Assert.True(data.GetUpgradeData(1).m_Fg);
		Assert.False(data.GetUpgradeData(2).m_Fg);
		Assert.True(data.GetUpgradeData(10).m_LockFg);
		Assert.Equal(0.85f, data.GetSystemData().m_SE_Vol);
		Assert.True(data.GetEventData().TestAd(6));
	}
}
