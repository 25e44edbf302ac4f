/*
 * Wraps Unity Ads video playback. Init initializes with the Android game id outside test mode.
 * ShowUnityAds plays the default placement when it is ready, or else reinitializes and returns
 * false. ResAds maps each result to an AdManager.MovieEvent.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsMovie : MonoBehaviour {

	//Android
	public string Android_UnityAds_ID;
	//iOS
	public string iOS_UnityAds_ID;

	// Use this for initialization
	void Start () {
	}
	
	//初期化
	public void Init(){
		string gameId = Android_UnityAds_ID;
		Advertisement.Initialize (gameId, false);
	}

	// Update is called once per frame
	void Update () {
	
	}

	//動画再生
	public bool ShowUnityAds(){
		if (Advertisement.IsReady()) {
			var options = new ShowOptions { resultCallback = ResAds };

            // Asks Unity Ads to pause the game while the video plays.
            options.pause = true;
			Advertisement.Show (null, options);
			return true;
		} else {
			Init ();
			return false;
		}
	}

	public void ResAds(ShowResult res){
		switch (res) {
		case ShowResult.Finished:
			Debug.Log("再生終了");
			// Each result is forwarded only when a movieDelegate is set.
			if (AdManager.Instance.movieDelegate != null) {
				AdManager.Instance.SendMovieDelegate(AdManager.MovieEvent.ADS_SUCCESS);
			}
			break;
		case ShowResult.Skipped:
			Debug.Log("再生中断");
			if (AdManager.Instance.movieDelegate != null) {
                AdManager.Instance.SendMovieDelegate(AdManager.MovieEvent.ADS_SKIP);
			}

			break;
		case ShowResult.Failed:
			Debug.Log("再生失敗");
			if (AdManager.Instance.movieDelegate != null) {
				AdManager.Instance.SendMovieDelegate(AdManager.MovieEvent.ADS_FAILD);
			}
			break;
		}
	}
}
