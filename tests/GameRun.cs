using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game the way the player does (its scenes, prefabs and commands) on a fresh PlayerPrefs
// folder, with frames run as fast as they go, and keeps what the game prints.
static class GameRun
{
	public static readonly List<string> Output = new List<string>();

	// Where WWW goes outside a test's own server: a free port on this machine that nothing listens on, so
	// every download fails at once and none reaches a host that may answer.
	public static readonly string NoServer = FreeHost();

	static GameRun() { EngineHost.WwwHost = NoServer; }

	public static string FreeHost()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return "127.0.0.1:" + port;
	}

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
