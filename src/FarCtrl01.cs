/*
 * Controls farm 0 on top of FarCtrlBase. StartFar restarts the frame-swing coroutine, which rocks
 * m_Bard back and forth about z.
 */
using UnityEngine;
using System.Collections;

//---------------------------------------------
//	その1 白ネズ+BG
//---------------------------------------------
public class FarCtrl01 : FarCtrlBase {

	public GameObject	m_Bard;			//ファーム中央枠

	//上下動作フラグ
	bool	rot_fg = true;

	void Awake () {
		base.Awake();
	}

	//------------------------------------------------

	// Use this for initialization
	void Start () {
		base.Start();

		// Set after base.Start, so the base sees the default id during its own Start.
		m_FarID = 0;	//ファーム番号
	}

	//------------------------------------------------

	// Update is called once per frame
	void Update () {
		base.Update();
	}

	public override void FormatFar() {
	}

	public override void StartFar() {
		base.StartFar();
		//stopall
		StopCoroutine(BardAnimeIE());
		StopCoroutine(HatiueAnimeIE());
		//startall
		StartCoroutine(BardAnimeIE());		//中央枠アニメ
		StartCoroutine(HatiueAnimeIE());
	}

	//---------------------------------------------------
	//	ファーム中央枠を揺らす
	//---------------------------------------------------
	IEnumerator BardAnimeIE() {
		if( m_Bard == null ) {
			//中央枠アニメ
			yield break;
		}
		while(true) {
			// About 20 degrees per second.
			float rot = Time.deltaTime * 20;
			Vector3 rot_vec = m_Bard.transform.localEulerAngles;

			if( rot_fg == true )
			{
				rot = -rot;
			}

			// localEulerAngles.z lies in 0 to 360: starting at 0 with rot_fg true, z falls to
			// 259.x and flips, rises past 350 and flips, so it swings between those bounds.
			if( rot_fg == false && rot_vec.z > 350 )
			{
				rot_fg = true;
			}
			if( rot_fg == true && rot_vec.z < 260 )
			{
				rot_fg = false;
			}

			m_Bard.transform.Rotate(new Vector3(0f, 0f, rot));
			yield return null;
		}
	}

	IEnumerator HatiueAnimeIE() {
		yield return null;
	}
}
