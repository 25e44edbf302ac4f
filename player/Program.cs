// Stands in for the Unity player's main loop: registers the scenes and prefabs, starts at "title" and runs
// frames in real time while it reads commands, one a line, from standard input or from a file (README.md).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		string script = null;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--prefs": EngineHost.PrefsFolder = args[++i]; break;
				case "--network": EngineHost.Network = true; break;
				case "--debug": GameSceneManager.m_DebugFg = true; break;
				case "--www-host": EngineHost.WwwHost = args[++i]; break;
				default: script = args[i]; break;
			}
		}
		TextReader input = script != null ? new StreamReader(script) : Console.In;
		var lines = new BlockingCollection<string>();
		new Thread(() =>
		{
			for (string l; (l = input.ReadLine()) != null; ) lines.Add(l);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		Scenes.Register();
		Commands.RealTime = true;
		EngineHost.LoadScene("title");
		while (!Commands.Done)
		{
			try
			{
				if (lines.TryTake(out string line)) Commands.Run(line);
				else if (lines.IsCompleted) Commands.Run("quit");
				else Commands.Frame();
			}
			catch (Exception e) { EngineHost.Output("error: " + e.Message); }
		}
		return 0;
	}
}
