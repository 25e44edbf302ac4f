using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game the way the player does (its scenes, prefabs and commands) on a fresh PlayerPrefs
// folder, with frames run as fast as they go, and keeps what the game prints.
static class GameRun
{
	public static readonly List<string> Output = new List<string>();

	public static void Start(string prefs = null, bool network = false)
	{
		EngineHost.Reset();
		Commands.Reset();
		Commands.RealTime = false;
		EngineHost.PrefsFolder = prefs ?? Directory.CreateTempSubdirectory().FullName;
		EngineHost.Network = network;
		GameData.m_PraceListData = null;
		GameData.m_debug_add_day = 0;
		Output.Clear();
		EngineHost.Output = Output.Add;
		Scenes.Register();
		EngineHost.LoadScene("title");
	}

	// Starts and lets the intro end, so that taps count.
	public static void StartPlaying(string prefs = null, bool network = false)
	{
		Start(prefs, network);
		Run("wait 15");
	}

	public static void Run(params string[] lines)
	{
		foreach (var l in lines) Commands.Run(l);
	}

	public static SaveLoadData Save => GameData.GetSaveLoadData();
	public static ulong Stored => Save.GetCountData().GetStorageTomat();
}
