/*
 * Loads the AppPro trigger through the plugin and, once it arrives, stores it in TriggerInfo and
 * starts VideoPlay. The success callback only records the parsed response and raises a static
 * flag. Update picks the flag up on the next frame, clears it and does the hand-off, which must
 * store the response before videoPlay.Init reads it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class Trigger : MonoBehaviour {

	public string iOS_GuideID;
	public string Android_GuideID;
	public VideoPlay videoPlay;
	public StartUp startUp;
	
	private bool isInit;//ガイドとイメージの取得が終わったか
	private static bool nextSceneGo = false;
	private static object loadTriggerResponse;

	public void Init()
	{
		nextSceneGo = false;
		loadTriggerResponse = null;
		isInit = true;
		LoadTrigger ();
	}
	
	// Update is called once per frame
	void Update () {
		if (nextSceneGo == true) {
			nextSceneGo = false;
			TriggerInfo.LoadLevelWithObject("VideoScene", loadTriggerResponse);
			videoPlay.Init();
		}	
	}

	//トリガー用のガイド情報をロードする
	private void LoadTrigger(){
		
		//適切なガイドキーをセットする
		APUnityPluginSetting setting = new APUnityPluginSetting();
		
		
		setting.setParam(APUnityPluginSetting.iOSVideoAdTriggerKey, iOS_GuideID);
		setting.setParam(APUnityPluginSetting.AndroidVideoAdTriggerKey, Android_GuideID);
		setting.setParam(APUnityPluginSetting.callbackLoadTriggerObject, this.name);
		
		
		APUnityPlugin.LoadTrigger(setting, LoadTriggerSuccess, LoadTriggerFailure);
	}
	
	//ガイド読み込み成功
	private void LoadTriggerSuccess(string responseText){
		Dictionary<string, string> receivedTrigger = APUnityPlugin.parseObjectToDictionary(responseText);
		loadTriggerResponse = receivedTrigger;
 	nextSceneGo = true;
	}
	
	//ガイド取得失敗
	private void LoadTriggerFailure(string error){
		Debug.Log("失敗 Trigger:" + error);
		// A failure triggers a Unity Ads reload only while AdManager.isFirstInit is still set.
		if (AdManager.Instance.isFirstInit == true) {
			AdManager.Instance.ReloadUnityAds ();
		}
	}
}
