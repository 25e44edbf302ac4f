/*
 * Acts as the one entry point through which game code drives several ad services. It holds one
 * component per service, initializes them all one frame after start, and forwards show, hide and
 * reload requests to whichever component is assigned. Results travel the other way: ad components
 * call SendCloseDelegate, SendMovieDelegate or ResAppPro, which pass them to the closeDelegate or
 * movieDelegate set by the caller. The isFirstInit flag is shared state that the AppPro callbacks
 * read to decide whether a failure should also reinitialize Unity Ads.
 */
using UnityEngine;
using System.Collections;

public class AdManager : SingletonMonoBehaviour<AdManager> {

    static bool s_InitFg = false;

	//広告終了
	public enum CloseEvent
	{
		CLOSE,//閉じた
		EXIT,//終わった
	}

	//動画再生の結果
	public enum MovieEvent
	{
		ADS_SUCCESS,//ads動画成功
		ADS_SKIP,//ads動画スキップ
		ADS_FAILD,//ads動画失敗
		APP_SUCCESS,//appPro動画成功
		APP_FAILD//appPro動画失敗
	}

	//AdMob
	public AdMob AdMob;
	public delegate void CloseDelegate(CloseEvent Event);
	public CloseDelegate closeDelegate;

	//Nendicon
	public Nendicon Nendicon;

	//Adcrops
	public AdcropsListing Adcrops;

	//ボタンUnityAds広告
	public UnityAdsMovie UnityAds;
	public delegate void MovieDelegate(MovieEvent movieEvent);
	public MovieDelegate movieDelegate;

	public VideoPlay AppPro;
	public StartUp AppProStart;

	public bool isFirstInit;

	void Start () {
		StartCoroutine ("AdInit");
	}
	
	IEnumerator AdInit(){
		// Waits one frame, then initializes AdMob, Nendicon, Adcrops, Unity Ads and the AppPro
		// start-up in that order.
		yield return 0;
		//落ちる対策　再生を何回か失敗した場合にtrue
		isFirstInit = true;
		this.AdMob.Init ();
		this.Nendicon.Init ();
		Adcrops.Init ();
		UnityAds.Init ();
		AppProStart.Init ();
	}

	/// <summary>
	/// リトライボタンを押し判定用
	/// </summary>
	public void SetisFirstInit(bool b){
		isFirstInit = b;
	}
		
	//インタースティシャル広告ボタン用
	public void RequestInterstitial()
	{
		// Unity's bool conversion of a component is false both when it is unassigned and when it
		// has been destroyed, so in either case the call is skipped and nothing is reported.
		if (this.AdMob)
			this.AdMob.RequestInterstitial();
	}

	//インタースティシャル広告を開く
	public bool InterAdView(int i)
	{
		if (this.AdMob)
			return this.AdMob.InterAdView(i);

		return false;
	}

	//広告が閉じた時
	public void SendCloseDelegate(CloseEvent eve)
	{
		closeDelegate (eve);
	}

	//クロスプロモーション非表示
	public void Hideicon()
	{
		if(this.Nendicon)
			this.Nendicon.Hideicon ();
	}

	//クロスプロモーション表示
	public void Showicon()
	{
		if (this.Nendicon)
			this.Nendicon.Showicon ();
	}

	//エールリスティング
	public void ShowListing()
	{
		if(Adcrops)
			Adcrops.ShowListing();
	}

	//UnityAds動画再生
	public bool ShowUnityAds()
	{
		if (UnityAds == null)
			return  false;

		return UnityAds.ShowUnityAds();
	}

	//UnityAdsの動画の結果
	public void SendMovieDelegate(MovieEvent ev)
	{
		//nullでの呼び出し回避
		if (UnityAds == null)
			return;
		// The guard checks UnityAds, not movieDelegate, so AppPro results routed here are also
		// dropped when no UnityAds component is assigned.
		movieDelegate (ev);
	}

	//UnityAdsリロード
	public void ReloadUnityAds()
	{
		if(UnityAds)
			UnityAds.Init ();
	}

	//AppPro動画再生
	public bool ShowAppPro()
	{
		if (AppPro == null)
			return  false;

		return AppPro.PlayVideo();
	}

	//VideoPlay動画終了
	public void ResAppPro(MovieEvent eve)
	{
		movieDelegate(eve);
	}

	//AppProリロード
	public void ReloadAppPro(){
		//落ちる対策　再生を何回か失敗した場合にtrue
		if (isFirstInit == true) {
			// Once this is cleared, later AppPro init, prepare, trigger or image callbacks stop
			// calling ReloadUnityAds.
			isFirstInit = false; 
		}
		if(AppProStart)
			AppProStart.Init ();
	}
}
