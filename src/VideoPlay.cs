/*
 * Prepares and plays the AppPro video for a loaded trigger. Init reads the trigger dictionary that
 * Trigger stored in TriggerInfo, takes its image URL, trigger key and creative id, and downloads
 * the image. A successful download sets the static isDownloadDone, which is the only gate
 * PlayVideo checks. The plugin's callbacks report APP_SUCCESS or APP_FAILD through AdManager, and
 * a reported play success clears the flag, so another image load is needed before the next play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VideoPlay : MonoBehaviour {

	public string iOS_RewardKey;
	public string Android_RewardKey;
	public StartUp startUp;

	private string imageUrl = string.Empty;
	private string triggerKey = string.Empty;
	private string creativeId = string.Empty;
	Texture buttonTexture;
	private GUIStyle labelStyle;

	private string resultText = string.Empty;

	string endcardText = string.Empty;

	private static bool isDownloadDone = false;

	// Use this for initialization
	public void Init () {
		//デバッグ用
		endcardText = string.Empty;

		Dictionary<string, string> currentTrigger = (Dictionary<string, string>)TriggerInfo.getInstance().Param;		
		imageUrl = APUnityPlugin.getTriggerUrl(currentTrigger) ;
		triggerKey = APUnityPlugin.getTriggerKey(currentTrigger);
		creativeId = APUnityPlugin.getCreativeId(currentTrigger);
		
		Debug.Log("imageUrl====>" + imageUrl + ", triggerKey====>" + triggerKey + ", creativeId====>" + creativeId);

		GameObject triggerObject = GameObject.Find("TriggerObject");		
		// Removes the scene object named TriggerObject once the trigger data has been read.
		Destroy(triggerObject);
	
		StartCoroutine("ImageLoad");
	}

	//イメージの取得
	IEnumerator ImageLoad(){
		WWW www = new WWW(imageUrl);
		yield return www;
		// On a download error nothing changes: isDownloadDone keeps its earlier value and no
		// reload is requested.
		if(string.IsNullOrEmpty(www.error)) {
			// Frees the previous texture before replacing it, so repeated loads do not keep old
			// textures alive.
			Destroy(buttonTexture);
      		buttonTexture = www.texture;
   		isDownloadDone = true;
			Debug.Log ("失敗 してない");
			if (AdManager.Instance.isFirstInit == true) {
				AdManager.Instance.ReloadUnityAds ();
			}
		}
	}
	// Update is called once per frame
	void Update () {
	
	}

	void Awake () {
	}

	void OnGUI()
	{
		labelStyle = new GUIStyle();
		labelStyle.fontSize = 30;
	}



	/// <summary>
	/// Plays the video.
	/// </summary>
	/// <returns><c>true</c>, if video was ready to play, <c>false</c> otherwise.</returns>
	public bool PlayVideo () {
		if (isDownloadDone == true)//表示する準備は出来ている
		{
			buttonTexture.hideFlags = HideFlags.HideAndDontSave;
			//動画がROGWになるのを防ぐ
			Screen.orientation = ScreenOrientation.Portrait;

			APUnityPluginSetting setting = new APUnityPluginSetting();
			// A new user id is generated for every play request and sent for both platforms.
			string userId = APUnityPlugin.CreateRegisteredUserId(15);

			setting.setParam(APUnityPluginSetting.iOSVideoAdTriggerKey, triggerKey);
			setting.setParam(APUnityPluginSetting.iOSVideoAdCreativeId, creativeId);
			setting.setParam(APUnityPluginSetting.iOSVideoAdUserId, userId);
			setting.setParam(APUnityPluginSetting.iOSVideoAdSecretKey, iOS_RewardKey);

			setting.setParam(APUnityPluginSetting.AndroidVideoAdTriggerKey, triggerKey);
			setting.setParam(APUnityPluginSetting.AndroidVideoAdCreativeId, creativeId);
			setting.setParam(APUnityPluginSetting.AndroidVideoAdUserId, userId);
			setting.setParam(APUnityPluginSetting.AndroidVideoAdSecretKey, Android_RewardKey);

			setting.setParam(APUnityPluginSetting.callbackOnTriggerClickObject, this.name);
			setting.setParam(APUnityPluginSetting.isReceiveEndcardEventNotification, true);

			APUnityPlugin.OnTriggerClick(setting, VideoAdPlaySuccess, VideoAdPlayFailure, VideoAdEndcardClose, VideoAdEndcardFailure);
			// True means only that the request was handed to the plugin; the outcome comes later
			// through the four callbacks.
			return true;
		}

		return false;
	}

	private void VideoAdPlaySuccess(string responseText)
	{
		isDownloadDone = false;
	}
	
	private void VideoAdPlayFailure(string error)
	{
			Debug.Log("失敗 Play:" + error);
			// This goes through SendMovieDelegate, which drops the event when AdManager has no
			// UnityAds component; the end-card callbacks use ResAppPro, which does no such check.
			AdManager.Instance.SendMovieDelegate (AdManager.MovieEvent.APP_FAILD);
	}
	
	private void VideoAdEndcardClose()
	{
		endcardText = "エンドカードを閉じました。";
		Debug.Log ("エンドカードを閉じました。");

		AdManager.Instance.ResAppPro (AdManager.MovieEvent.APP_SUCCESS);
	}
	
	private void VideoAdEndcardFailure(string error)
	{
		Debug.Log("失敗 End:" + error);
		AdManager.Instance.ResAppPro (AdManager.MovieEvent.APP_FAILD);
	}
}
