// Stand-in for the Unity Ads plugin (UnityEngine.Advertisements) as UnityAdsMovie.cs uses it:
// ready once initialized; a shown video is watched to the end at once and reported as Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string appId, bool testMode) { initialized = true; }

		public static bool IsReady() { return initialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			if (initialized) EngineHost.Output("ad video shown");
			if (options != null && options.resultCallback != null) options.resultCallback(initialized ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
