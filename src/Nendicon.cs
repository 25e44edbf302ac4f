/*
 * Finds the left and right icon ad children, lays them out in pixels scaled to the screen height,
 * and starts them hidden. Showicon and Hideicon then toggle both icons together. Init must run
 * before either of them, since the icon fields are filled there.
 */
using UnityEngine;
using NendUnityPlugin.AD;
using NendUnityPlugin.Layout;
using NendUnityPlugin.Common;

public class Nendicon : MonoBehaviour {

	public NendAdIcon iconAd_L;
	public NendAdIcon iconAd_R;

	// Use this for initialization
	void Start () {
	
	}

	public void Init(){
		iconAd_L = this.transform.FindChild("nendadicon_L").GetComponent<NendAdIcon>();
		iconAd_R = this.transform.FindChild("nendadicon_R").GetComponent<NendAdIcon>();
		
		// Scales against a reference screen 1980 pixels tall: on a 990-pixel screen rate is 0.5,
		// giving 75-pixel icons, a 100-pixel top margin and a 35-pixel side margin.
		float rate = Screen.height / 1980f;

		// AdIconの表示設定
		NendAdIconLayoutBuilder layoutBuilder_L = new NendAdIconLayoutBuilder();
		layoutBuilder_L.Unit(ComplexUnit.PIXEL);
		layoutBuilder_L.Orientation(Orientation.VERTICAL);
		layoutBuilder_L.Gravity(3);
		layoutBuilder_L.Size(0, (int)(rate * 150));
		layoutBuilder_L.TitleVisible(0,false);
		layoutBuilder_L.SpaceEnabled(0,false);
		layoutBuilder_L.MarginTop(rate * 200);
		layoutBuilder_L.MarginLeft(rate * 70);
		// AdViewにLayoutを設定する
		iconAd_L.Layout(layoutBuilder_L);

		iconAd_L.Hide ();
		
		// AdIconの表示設定
		NendAdIconLayoutBuilder layoutBuilder_R = new NendAdIconLayoutBuilder();
		layoutBuilder_R.Unit(ComplexUnit.PIXEL);
		layoutBuilder_R.Orientation(Orientation.VERTICAL);
		// Same layout as the left icon except for the gravity value and a right margin in place of
		// a left one.
		layoutBuilder_R.Gravity(6);
		layoutBuilder_R.Size(0, (int)(rate * 150));
		layoutBuilder_R.TitleVisible(0,false);
		layoutBuilder_R.SpaceEnabled(0,false);
		layoutBuilder_R.MarginTop(rate * 200);
		layoutBuilder_R.MarginRight(rate * 70);
		// AdViewにLayoutを設定する
		iconAd_R.Layout(layoutBuilder_R);

		iconAd_R.Hide ();

		Debug.Log ("ScreenW:" + Screen.width);
		Debug.Log ("ScreenH:" + Screen.height);

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Hideicon(){
		iconAd_L.Hide();
		iconAd_R.Hide();
	}
	
	public void Showicon(){
		iconAd_L.Show();
		iconAd_R.Show ();
	}
}
