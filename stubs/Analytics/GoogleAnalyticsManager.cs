// Stand-in for the analytics plugin (global GoogleAnalyticsManager) as GameData.cs uses it: each
// event is printed instead of sent.
using UnityEngine;

public class GoogleAnalyticsManager
{
	public static readonly GoogleAnalyticsManager Instance = new GoogleAnalyticsManager();

	public void EventPost(string category, string action, string label, long value)
	{
		EngineHost.Output("analytics " + category + "/" + action + "/" + label + "/" + value);
	}
}
