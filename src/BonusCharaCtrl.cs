/*
 * A bonus character that, once SetData starts it, waits a random 0 to 0.75 s, shows one of two
 * child visuals chosen from GameData, slides from x -640 to x 640 over the given time and then
 * destroys itself. A touch during that run plays the sound for the shown character, reports a tap
 * bonus to the scene manager and starts a half-second shrink and fade that also ends in Destroy.
 * m_TouchFg lets the touch path run at most once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BonusCharaCtrl : MonoBehaviour {

	public GameObject m_Ob00;
	public GameObject m_Ob01;

	//タッチフラグ
	bool m_TouchFg = false;

	//キャラフラグ0=白ネズミ
	int m_CharaFg = 0;

	//アニメーション制御フラグ
	bool Animation_fg = false;

	void Awake () {}

	// Use this for initialization
	void Start () {}

	// Update is called once per frame
	void Update () {}

	/// <summary>
	/// Nothing moves until this is called; with 5 s the object lives 5 s plus the random start
	/// delay unless touched.
	/// </summary>
	public void SetData() {
		StartCoroutine( AnimeIE(5.0f) );
	}

	//タッチされたらタップ0.5秒間スケールとアルファ値を変更して消える
	public void OnTouch() {
		// Later taps return here, so one character never plays two sounds or counts two bonuses.
		if( m_TouchFg == true ) {
			return;
		}
		m_TouchFg = true;

		//音を鳴らす
		if( m_CharaFg == 0 ) {
			// m_CharaFg is still 0 until MoveIE sets it, so a tap in the start delay plays this
			// sound.
			GameData.GetSoundCtrl().PlaySE( GameSEType.GetBonus00 );
		} else {
			GameData.GetSoundCtrl().PlaySE( GameSEType.GetBonus01 );
		}

		//カウント増加
		GameData.GetGameSceneManager().GameUpdate(GameUpdateType.TAP_BONUS);
		// MoveIE keeps running during the fade, and AnimeIE's own Destroy still fires if it comes
		// first; either way the object is removed.
		StartCoroutine( EndAnimeIE( 0.5f ) );
	}

//-----------------------------------------------------------------

	IEnumerator AnimeIE( float time ) {
		Animation_fg = true;
		// Both visuals stay hidden during the random delay, so nothing is seen until MoveIE turns
		// one on.
		m_Ob00.SetActive(false);
		m_Ob01.SetActive(false);
		yield return new WaitForSeconds(Random.Range(0f,0.75f));

		//アニメスタート
		StartCoroutine( MoveIE( time ) );

		yield return new WaitForSeconds( time );
		Animation_fg = false;

		//無くす
		Destroy(this.gameObject);
		yield return null;
	}

	IEnumerator EndAnimeIE( float time ) {
		//アニメスタート
		StartCoroutine( FadeOutIE(time));
		StartCoroutine( ScaleIE( time ) );

		yield return new WaitForSeconds( time );

		//無くす
		Destroy(this.gameObject);
		yield return null;
	}

	//左から右に動かす。
	IEnumerator MoveIE(float interval) {
		// A value of 1 shows m_Ob01; any other value shows m_Ob00 and plays the first sound on
		// touch.
		m_CharaFg = GameData.GetBonusChara();
		if( m_CharaFg == 1 ) {
			m_Ob01.SetActive(true);
		} else {
			m_Ob00.SetActive(true);
		}

		Vector3 pos_vec = transform.localPosition;
		pos_vec.x = -640;
		pos_vec.y = Random.Range(0f,400f);
		transform.localPosition = pos_vec;

		float yy = pos_vec.y;
		if( m_CharaFg == 1 ) {
			// Character 0 crosses level at its random height; character 1 gets a second random y,
			// so its path slants.
			yy = Random.Range(0f,400f);
		}
		Vector3 target_vec = new Vector3( 640 , yy , pos_vec.z );
		float time = 0f;
		while( time <= interval) {
			// t is sampled before time grows, so the first frame is the start point; with interval
			// 5 and time 2.5, x is 0.
			Vector3 set_vec = Vector3.Lerp(pos_vec, target_vec, time/interval);
			time += Time.smoothDeltaTime;
			transform.localPosition = set_vec;
			yield return null;
		}
		yield return null;
	}

	//スケール制御
	IEnumerator ScaleIE(float interval) {
		Vector3 c_vec	= transform.localScale;
		// Only x and y shrink toward 0.1; z keeps its current scale.
		Vector3 t_vec	= new Vector3( 0.1f , 0.1f , c_vec.z );
		float 	time	= 0f;
		while( time <= interval) {
			Vector3 set_vec = Vector3.Lerp(c_vec, t_vec, time/interval);
			time += Time.smoothDeltaTime;
			transform.localScale = set_vec;
			yield return null;
		}
		yield return null;
	}

	IEnumerator FadeOutIE(float interval) {
		float fadeAlpha	= 1f;
		float time		= 0f;

		while(time <= interval) {
			fadeAlpha = Mathf.Lerp( 1f , 0f, time/interval);
			// Uses deltaTime while ScaleIE uses smoothDeltaTime, so the fade and the shrink need
			// not end on the same frame.
			time += Time.deltaTime;
			ItemAlphaChenge(fadeAlpha);
			yield return 0;
		}
		yield return null;
	}

	void ItemAlphaChenge(float alpha) {
		// Passing true includes inactive children, so the hidden visual's alpha changes too.
		RawImage[] images = GetComponentsInChildren<RawImage>(true);
		Image[] images2 = GetComponentsInChildren<Image>(true);
		Text[] texts = GetComponentsInChildren<Text>(true);
		foreach (var image in images2) {
			Color color = image.color;
			color.a = alpha;
			image.color = color;
		}
		foreach (var image in images) {
			Color color = image.color;
			color.a = alpha;
			image.color = color;
		}
		foreach (var text in texts) {
			Color color = text.color;
			color.a = alpha;
			text.color = color;
		}
	}
}
