/*
 * Floating "+value" popup: SetData writes the text, optionally shifts it sideways, and starts
 * AnimeIE. Over m_time seconds, three parallel coroutines move it up 200 units, shrink x and y
 * toward 0.1, and fade every Image, RawImage and Text under it. AnimeIE then destroys the object,
 * which ends them.
 */
using UnityEngine;
using UnityEngine.UI;     //[追加]UI
using System.Collections;
using System.Collections.Generic;

public class ValueTextCtrl : MonoBehaviour 
{
	bool Animation_fg;
	private float m_rand_value = 100f;
	private float m_time = 5f;
	private float m_dist = 200f;

	void Awake ()
	{
	}

	void Start () 
	{
	}

	void Update () 
	{
	}

	public void SetData(ulong value, bool rand_fg, float time)
	{
		// Uses the current culture's grouping, e.g. 1234567 becomes "+1,234,567" where the
		// separator is a comma.
		GetComponent<Text>().text = "+" + value.ToString("#,0");

		m_time = time;
		if( rand_fg )
		{
			Vector3 tr = this.transform.localPosition;
			// Float Random.Range gives a shift in [-100, 100].
			tr.x += Random.Range(-m_rand_value, m_rand_value);
			this.transform.localPosition = tr;
		}
		StartCoroutine(AnimeIE());
	}

	public void SetData(string value, bool rand_fg)
	{
		GetComponent<Text>().text = value;
		// Opaque yellow; the fade still takes alpha to 0, and the lifetime is fixed at 10 s.
		GetComponent<Text>().color = new Color(255 / 255f, 221 / 255f, 10 / 255f, 255 / 255f);

		m_time = 10;
		if( rand_fg )
		{
			Vector3 tr = this.transform.localPosition;
			tr.x += Random.Range(-m_rand_value, m_rand_value);
			this.transform.localPosition = tr;
		}
		StartCoroutine(AnimeIE());
	}

	IEnumerator AnimeIE()
	{
		Animation_fg = true;
		StartCoroutine(FadeOutIE(m_time));
		StartCoroutine(MoveIE(m_time));
		StartCoroutine(ScaleIE(m_time));

		// Destruction at m_time ends the other coroutines; since their loops step by frame time,
		// they may not reach their last values first.
		yield return new WaitForSeconds(m_time);
		Animation_fg = false;
		Destroy(this.gameObject);
		yield return null;
	}

	//移動
	IEnumerator MoveIE(float interval)
	{
		Vector3 pos_vec = this.transform.localPosition;
		Vector3 target_vec = new Vector3(pos_vec.x ,pos_vec.y + m_dist, pos_vec.z);
		float time = 0f;
		while (time <= interval)
		{
			Vector3 set_vec = Vector3.Lerp(pos_vec, target_vec, time/interval);
			time += Time.smoothDeltaTime;
			this.transform.localPosition = set_vec;
			yield return null;
		}
		yield return null;
	}

	//スケール
	IEnumerator ScaleIE(float interval)
	{
		Vector3 c_vec = this.transform.localScale;
		// Only x and y shrink; z keeps its scale.
		Vector3 t_vec = new Vector3(0.1f ,0.1f, c_vec.z);
		float time = 0f;
		while (time <= interval)
		{
			Vector3 set_vec = Vector3.Lerp(c_vec, t_vec, time/interval);
			time += Time.smoothDeltaTime;
			this.transform.localScale = set_vec;
			yield return null;
		}
		yield return null;
	}

	//フェードアウト
	IEnumerator FadeOutIE(float interval)
	{
		float fadeAlpha = 1;//透明度
		float time = 0f;
		while (time <= interval)
		{
			fadeAlpha = Mathf.Lerp(1f, 0f, time/interval);
			time += Time.deltaTime;
			ItemAlphaChenge(fadeAlpha);
			yield return 0;
		}
		yield return null;
	}

	//アイテム画像の透明度を設定します。
	private void ItemAlphaChenge(float alpha)
	{
		// Covers this object's own components and inactive children.
		RawImage[] im_render = this.GetComponentsInChildren<RawImage>(true);
		Image[] render = this.GetComponentsInChildren<Image>(true);
		Text[] te_render = this.GetComponentsInChildren<Text>(true);
		foreach( Image item in render )
		{
			Color c = item.color;
			c.a = alpha;
			item.color = c;
		}
		foreach( RawImage item in im_render )
		{
			Color c = item.color;
			c.a = alpha;
			item.color = c;
		}
		foreach( Text item in te_render )
		{
			Color c = item.color;
			c.a = alpha;
			item.color = c;
		}
	}
}
