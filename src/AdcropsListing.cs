using UnityEngine;

public class AdcropsListing : MonoBehaviour {
	/// <summary>
	/// Static and shared by all instances. Init must run before pause, resume or ShowListing, which
	/// all call through it.
	/// </summary>
	private static AndroidJavaClass plugin;

	// Use this for initialization
	void Start () {
	
	}

	//クラスの取得・初期化
	public void Init(){
		
		plugin = new AndroidJavaClass ("net.adcrops.adcropsmultidemounity.MainActivity");
		plugin.CallStatic ("onCreatePopUp");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	/// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
	void OnApplicationPause(bool pauseStatus) {
		// Pause and resume are passed to the Android plugin so it follows the app's lifecycle, once
		// Init has made it.
		if (plugin == null) { return; }
		if (pauseStatus) {
			Debug.Log("applicationWillResignActive or onPause");
			plugin.CallStatic ("adcOnPause");
		}
		else {
			Debug.Log("applicationDidBecomeActive or onResume");
			plugin.CallStatic ("adcOnResume");
		}
	}

    /// <summary>
    /// エールリスティング
    /// </summary>
	public void ShowListing()
	{
		plugin.CallStatic ("adcrops");
		Debug.Log ("list");
	}
}
