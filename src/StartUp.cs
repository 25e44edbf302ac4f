/*
 * Runs the AppPro video-ad start-up in stages. Init registers both platform app keys and starts
 * initialization; success moves on to preparing the ad, and success there waits three seconds
 * before calling trigger.Init. At each failing stage the error message is kept and, while
 * AdManager.isFirstInit is set, AdManager is asked to reinitialize Unity Ads.
 */
using UnityEngine;

public class StartUp : MonoBehaviour {

	public string iOS_AppID;
	public string Android_AppID;
	public Trigger trigger;

	private GUIStyle labelStyle;
	private string errorMsg = string.Empty;
	private static bool isSuccess = false;
	private static string objectName;

	// Use this for initialization
	void Start () {
	}

	//動画広告の初期化
	public void Init()
	{
		// The GameObject name is given to the plugin as the object its callbacks go to. The field
		// is static, so the last StartUp to run Init sets it.
		objectName = this.name;
		//appIDをセットする
		APUnityPluginSetting setting = new APUnityPluginSetting();
       	setting.setParam(APUnityPluginSetting.iOSVideoAdAppkey, iOS_AppID);
       	setting.setParam(APUnityPluginSetting.AndroidVideoAdAppKey, Android_AppID);
       	setting.setParam(APUnityPluginSetting.callbackInitVideoAdObject, objectName);

		//appIDをセットして、動画広告の初期化する
      	APUnityPlugin.InitVideoAdd(setting, InitVideoAdSuccess, InitVideoAdFailure);

		// Reset after the request is issued; it turns true only in PrepareAdSuccess.
		isSuccess = false;
	
		labelStyle = new GUIStyle();
		labelStyle.fontSize = 30;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void InitVideoAdSuccess()
	{
		Debug.Log("Success InitVideoAdCallback On Unity");
		// Ready AD
		APUnityPluginSetting setting = new APUnityPluginSetting();
		setting.setParam(APUnityPluginSetting.callbackPrepareAdDelegateObject, objectName);
		APUnityPlugin.PrepareAdDelegate(setting, PrepareAdSuccess, PrepareAdFailure);
	}

	private void InitVideoAdFailure(string error)
	{
		errorMsg = error;
		Debug.Log("失敗 StartIni:" + error);
		if (AdManager.Instance.isFirstInit == true) {
			AdManager.Instance.ReloadUnityAds ();
		}
	}

	private void PrepareAdSuccess()
	{
		Debug.Log("Success PrepareAdCallback On Unity");
		isSuccess = true;
		Invoke("DelayMethod", 3f);
	}

	private void PrepareAdFailure(string error)
	{
		errorMsg = error;
		Debug.Log("失敗 StartPre:" + error);
		if (AdManager.Instance.isFirstInit == true) {
			AdManager.Instance.ReloadUnityAds ();
		}
	}

	private void DelayMethod()
	{
		trigger.Init ();
	}
}
