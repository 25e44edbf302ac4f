using UnityEngine;
using System.Collections;

//---------------------------------------------
//	その2 水車
//---------------------------------------------
public class FarCtrl02 : FarCtrlBase {

	/// <summary>
	/// Farm 1: turns the water wheel at a steady speed.
	/// </summary>
	public GameObject	m_Bard;			//中央枠
	public GameObject	m_Suisha;		//水車

	void Awake () {
		base.Awake();
	}

	//------------------------------------------------

	// Use this for initialization
	void Start () {
		base.Start();

		// Farm number 1; set after base.Start.
		m_FarID = 1;	//ファーム番号
	}

	//------------------------------------------------

	// Update is called once per frame
	void Update () {
		base.Update();
	}

	public override void FormatFar() {
	}

	//スタート
	public override void StartFar() {
		base.StartFar();
		//stopall
		StopCoroutine(SuishaAnimeIE());
		//startall
		StartCoroutine(SuishaAnimeIE());
	}

	//---------------------------------------------------
	//	水車回転
	//---------------------------------------------------
	IEnumerator SuishaAnimeIE() {
		// The wheel turns clockwise at 20 degrees per second; a missing wheel ends the loop.
		while(true) {
			//水車がなければ終了
			if( m_Suisha == null ) {
				yield break;
			}
			//回転値
			float rot = Time.deltaTime * 20;
			// This reads m_Bard, so m_Bard must be set even though the value goes unused.
			Vector3 rot_vec = m_Bard.transform.localEulerAngles;
			//Zだけ０以下に減らすだけ
			rot = -rot;
			//実際に回転値を処理させる
			m_Suisha.transform.Rotate(new Vector3(0f, 0f, rot));
			yield return null;
		}
	}
}
