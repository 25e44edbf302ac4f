/*
 * Loads a bottom banner and an interstitial from Google Mobile Ads, and retries interstitial loads
 * up to a limit. RequestInterstitial replaces any earlier interstitial and attaches the loaded,
 * failed and closed handlers. A successful load resets requestCnt, and each failure counts up and
 * retries until the limit is reached. InterAdView shows the ad when it is loaded and remembers its
 * argument, which the close handler casts to AdManager.CloseEvent and sends to AdManager.
 */
using UnityEngine;

using GoogleMobileAds.Api;

//AdMobクラス
public class AdMob : MonoBehaviour {

    /// <summary>
    /// Trace of failures in a row: requestCnt goes from 0 to 1 and on up to 5, with a retry each
    /// time, so five automatic retries follow the first request. The sixth failure finds 5 &lt; 5
    /// false, leaves the count at 6 and stops.
    /// </summary>
    private const int requestMax = 5;

	//Android
	public string Android_Banner_ID;
	public string Android_Interstitial_ID;
	//iOS
	public string iOS_Banner_ID;
	public string iOS_Interstitial_ID;
   
	private InterstitialAd interstitial;
	private AdRequest request;

	//動画が見終わったかどうか
	private int exitNum;
	//動画を取得を試した回数
	private int requestCnt;
	// Use this for initialization
	void Start () {
	
	}

	public void Init()
	{
		RequestInterstitial();
		RequestBanner();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void RequestBanner()
	{
		//バナーID
		string adUnitId = Android_Banner_ID;
		    
		BannerView bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
	}

	public void RequestInterstitial()
    {
        Debug.Log("インタースティシャル読み込み");
        //インタースティシャルID
        string adUnitId = Android_Interstitial_ID;
        if (this.interstitial != null) {
			this.interstitial.Destroy ();
			Debug.Log("インタースティシャル破棄");
		}

        // Create an interstitial.
        interstitial = new InterstitialAd(adUnitId);

        request = new AdRequest.Builder().Build();
        
        // Register for ad events.             
        this.interstitial.AdClosed += HandleAdClosed;
        this.interstitial.AdLoaded += HandleAdLoaded;
        this.interstitial.AdFailedToLoad += this.HandleAdFailedToLoad;

        // Load an interstitial.
        interstitial.LoadAd(request);

        Debug.Log("インタースティシャル読み込みおわり");
    }

    void HandleAdLoaded(object sender, System.EventArgs e)
    {
        Debug.Log("広告読み込み成功");
        requestCnt = 0;
    }

    //インタースティシャル
    public bool InterAdView(int i)
    {
        Debug.Log("インタースティシャル開く" + i);
        exitNum = (int)i;

        Debug.Log("isLoaded:" + interstitial.IsLoaded());

        //広告表示
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            return true;
        }
        else
        {
            // Opening the ad starts a fresh load only once the automatic retries are used up.
            // While the count is 1 to 4, a retry is already pending.
            if(requestCnt >= requestMax)
                RequestInterstitial();
            return false;
        }
    }

    void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        if(requestCnt++ < requestMax){
            RequestInterstitial();
            Debug.Log("再取得回数:" + requestCnt);
        }
    }
    //動画を閉じた時        
    void HandleAdClosed(object sender, System.EventArgs e)
    {
        Debug.Log("閉じる" + exitNum);
		AdManager.Instance.SendCloseDelegate((AdManager.CloseEvent)exitNum);
		// An argument of EXIT (1) keeps the closed ad without loading a new one; any other value
		// loads the next interstitial.
		if (exitNum != (int)AdManager.CloseEvent.EXIT)
				RequestInterstitial();
    }
}
