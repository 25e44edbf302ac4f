// Stand-in for the video-ad plugin (global APUnityPluginSetting, APUnityPlugin) as StartUp.cs,
// Trigger.cs and VideoPlay.cs use it. Every call answers at once through its callbacks. Setup
// succeeds; a trigger loads when an Android trigger key is set, and its answer names the key, a
// creative id and an image URL on a host that does not exist (WWW reaches it only when
// EngineHost.WwwHost points it at this machine). A clicked trigger plays its video to the end:
// playOk, then the end card closes if its events were asked for.
using System;
using System.Collections.Generic;
using UnityEngine;

public class APUnityPluginSetting
{
	public static readonly string iOSVideoAdAppkey = "iOSVideoAdAppkey";
	public static readonly string AndroidVideoAdAppKey = "AndroidVideoAdAppKey";
	public static readonly string iOSVideoAdTriggerKey = "iOSVideoAdTriggerKey";
	public static readonly string AndroidVideoAdTriggerKey = "AndroidVideoAdTriggerKey";
	public static readonly string iOSVideoAdCreativeId = "iOSVideoAdCreativeId";
	public static readonly string AndroidVideoAdCreativeId = "AndroidVideoAdCreativeId";
	public static readonly string iOSVideoAdUserId = "iOSVideoAdUserId";
	public static readonly string AndroidVideoAdUserId = "AndroidVideoAdUserId";
	public static readonly string iOSVideoAdSecretKey = "iOSVideoAdSecretKey";
	public static readonly string AndroidVideoAdSecretKey = "AndroidVideoAdSecretKey";
	public static readonly string callbackInitVideoAdObject = "callbackInitVideoAdObject";
	public static readonly string callbackPrepareAdDelegateObject = "callbackPrepareAdDelegateObject";
	public static readonly string callbackLoadTriggerObject = "callbackLoadTriggerObject";
	public static readonly string callbackOnTriggerClickObject = "callbackOnTriggerClickObject";
	public static readonly string isReceiveEndcardEventNotification = "isReceiveEndcardEventNotification";

	readonly Dictionary<string, object> param = new Dictionary<string, object>();

	public void setParam(string key, object value) { param[key] = value; }

	internal object Get(string key)
	{
		object value;
		return param.TryGetValue(key, out value) ? value : null;
	}
}

public static class APUnityPlugin
{
	const string UrlKey = "url", TriggerKeyKey = "trigger_key", CreativeIdKey = "creative_id";

	public static void InitVideoAdd(APUnityPluginSetting setting, Action success, Action<string> failure) { success(); }

	public static void PrepareAdDelegate(APUnityPluginSetting setting, Action success, Action<string> failure) { success(); }

	public static void LoadTrigger(APUnityPluginSetting setting, Action<string> success, Action<string> failure)
	{
		string key = (string)setting.Get(APUnityPluginSetting.AndroidVideoAdTriggerKey);
		if (string.IsNullOrEmpty(key)) { failure("no trigger key"); return; }
		success(UrlKey + "=http://video-ad.example/trigger/" + Uri.EscapeDataString(key) + ".png\n"
			+ TriggerKeyKey + "=" + key + "\n" + CreativeIdKey + "=0");
	}

	// Parses the "name=value" lines of LoadTrigger's answer.
	public static Dictionary<string, string> parseObjectToDictionary(string response)
	{
		Dictionary<string, string> d = new Dictionary<string, string>();
		foreach (string line in response.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq > 0) d[line.Substring(0, eq)] = line.Substring(eq + 1);
		}
		return d;
	}

	static string Get(Dictionary<string, string> trigger, string key)
	{
		string value;
		return trigger != null && trigger.TryGetValue(key, out value) ? value : string.Empty;
	}

	public static string getTriggerUrl(Dictionary<string, string> trigger) { return Get(trigger, UrlKey); }

	public static string getTriggerKey(Dictionary<string, string> trigger) { return Get(trigger, TriggerKeyKey); }

	public static string getCreativeId(Dictionary<string, string> trigger) { return Get(trigger, CreativeIdKey); }

	public static string CreateRegisteredUserId(int length)
	{
		const string chars = "abcdefghijklmnopqrstuvwxyz0123456789";
		char[] id = new char[length];
		for (int i = 0; i < length; i++) id[i] = chars[UnityEngine.Random.Range(0, chars.Length)];
		return new string(id);
	}

	public static void OnTriggerClick(APUnityPluginSetting setting, Action<string> playOk, Action<string> playFail,
		Action endcardClose, Action<string> endcardFail)
	{
		string key = (string)setting.Get(APUnityPluginSetting.AndroidVideoAdTriggerKey);
		EngineHost.Output("ad reward video shown " + key);
		playOk(key);
		if (Equals(setting.Get(APUnityPluginSetting.isReceiveEndcardEventNotification), true)) endcardClose();
	}
}
