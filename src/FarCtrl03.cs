/*
 * Controls farm 2 on top of FarCtrlBase: scrolls two clouds leftward with wraparound and runs a
 * locomotive across the screen in a cycle while its wheel bobs and spins. Awake saves home
 * positions that FormatFar restores; StartFar restarts both coroutines.
 */
using UnityEngine;
using System.Collections;

//---------------------------------------------
//	その3 機関車用
//---------------------------------------------
public class FarCtrl03 : FarCtrlBase {

	public GameObject	m_kumo00;		//雲オブジェ
	public GameObject	m_kumo01;		//
	public GameObject	m_track;		//機関車
	public GameObject	m_taiya;		//タイヤ

	Vector3				m_track_Vec;	//機関車座標
	Vector3				m_taiya_Vec;	//タイヤ座標

	/// <summary>
	/// 0 drives left to the edge, 1 returns from the right edge to home, 2 pauses 10 s; it is
	/// public, so the start phase can be set outside.
	/// </summary>
	public int			lr_fg;			//左右制御
	/// <summary>
	/// Shared by the wheel bob and the track's vertical drift, which move in opposite directions.
	/// </summary>
	public bool			up_fg = true;	//上下制御

	void Awake () {
		base.Awake();

		//基本値保存
		m_track_Vec = m_track.transform.localPosition;
		// m_track and m_taiya must be assigned here, before the coroutine's null check is reached.
		m_taiya_Vec = m_taiya.transform.localPosition;
	}

	// Use this for initialization
	void Start () {
		base.Start();

		m_FarID = 2;	//ファーム番号
	}

	// Update is called once per frame
	void Update () {
		base.Update();
	}

	//再構築時のみ呼ばれる
	public override void FormatFar() {
		m_track.transform.localPosition = m_track_Vec;
		m_taiya.transform.localPosition = m_taiya_Vec;
	}

	//スタート
	public override void StartFar() {
		base.StartFar();
		//stopall
		StopCoroutine(KumoAnime());
		StopCoroutine(TrackAnime());
		//startall
		StartCoroutine(KumoAnime());
		StartCoroutine(TrackAnime());
	}

	//-----------------------------------//雲を制御
	//---------------------------------------------------
	//	右から左に雲オブジェを流す
	//---------------------------------------------------
	IEnumerator KumoAnime() {
		if( m_kumo00 == null ) {
			yield break;
		}

		float startTime = Time.time;
		//画面左右サイドの値
		float offset_speed = 0.25f;
		yield return new WaitForSeconds(0.25f);

		//画面左右サイドの値
		float side_value = 640 - 180;	//右サイド
		while(true) {
			offset_speed = Time.deltaTime* 10;
			if( m_kumo00 != null ) {
				var vec = m_kumo00.transform.localPosition;
				vec.x -= offset_speed;
				if( vec.x < -side_value ) {
					vec.x = side_value;
				}
				m_kumo00.transform.localPosition = vec;
			}
			if( m_kumo01 != null ) {
				var vec = m_kumo01.transform.localPosition;
				vec.x -= offset_speed;
				if( vec.x < -side_value ) {
					vec.x = side_value;
				}
				m_kumo01.transform.localPosition = vec;
			}
			yield return null;
		}
	}

	//-----------------------------------//Track＋タイヤを制御
	//---------------------------------------------------
	//	機関車を右から左に流す
	//---------------------------------------------------
	IEnumerator TrackAnime() {
		if( m_track == null || m_taiya == null ) {
			yield break;
		}

		//画面左右サイドの値
		float offset_speed = 0.25f;
		yield return new WaitForSeconds(0.25f);

		//画面左右サイドの値
		float side_value = 640 - 180;	//右サイド
		Vector3 def_track_vec = m_track.transform.localPosition;
		Vector3 def_taiya_vec = m_taiya.transform.localPosition;
		while(true) {
			var vec = Vector3.zero;
			// 20 units per second; with home x 0: 23 s to -460, jump to 460, 23 s back to 0, then
			// the pause.
			offset_speed = Time.deltaTime * 20;
			vec = m_track.transform.localPosition;
			if( lr_fg == 0 )
			{
				vec.x -= offset_speed;
				if( vec.x < -side_value ) {
					vec.x = side_value;
					lr_fg = 1;
				}
			}
			else if( lr_fg == 1 )
			{
				vec.x -= offset_speed;
				// Snaps to the home x saved when the coroutine started, so a later FormatFar home
				// is not used.
				if( vec.x < def_track_vec.x ) {
					vec.x = def_track_vec.x;
					lr_fg = 2;
				}
			}
			else if( lr_fg == 2 )
			{
				// The whole coroutine waits here, so the wheel neither bobs nor spins during the
				// pause.
				yield return new WaitForSeconds(10.0f);
				lr_fg = 0;
			}

			if(lr_fg != 2)
			{
				offset_speed = Time.deltaTime * 5;
				// Track y drifts at 5 units per second, against the wheel's direction.
				if( up_fg == false ) {
					vec.y += offset_speed;
				} else {
					vec.y -= offset_speed;
				}
			}
			m_track.transform.localPosition = vec;

			//-----------------------------------
			//タイヤ回転
			float rot = 0.75f;
			offset_speed = Time.deltaTime* 12;
			vec = m_taiya.transform.localPosition;
			if( up_fg == true ) {
				vec.y += offset_speed;
			} else {
				vec.y -= offset_speed;
			}
			// The wheel moves between its start y and 2.5 above at 12 units per second, flipping
			// up_fg at each bound.
			if( vec.y > def_taiya_vec.y + 2.5f ) {
				up_fg = false;
			}
			else if( vec.y < def_taiya_vec.y ) {
				up_fg = true;
			}

			m_taiya.transform.localPosition = vec;
			// 0.75 degrees per frame, so spin speed follows frame rate.
			m_taiya.transform.Rotate(new Vector3(0f, 0f, rot));

			yield return null;
		}
	}
}
