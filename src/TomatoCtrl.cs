/*
 * Drives the central tomato: it spins its Rigidbody, turns sustained swipes into background
 * changes, pulses on taps, and runs the opening "big bang" and the ending darkening. Awake zeroes
 * the tomato and effect scales and makes the backgrounds transparent, so TomatBigBang has to run
 * to grow them back and fade the background in. The background index, unlock count and BGM go
 * through GameData's save data, and each tap is reported to the scene manager as TAP_TOMAT. The
 * flags m_tomatanime_fg, m_bg_change_fg and m_ParticleChengeFg keep a single tap pulse, background
 * fade and particle swap running at a time.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class TomatoCtrl : MonoBehaviour
{
	/// <summary>
	/// Angular velocity applied about Y each frame; SwipeTomat overwrites it and Update eases it
	/// halfway toward m_angularVelocityR every frame.
	/// </summary>
	public float m_angularVelocityC;
	/// <summary>
	/// Update recomputes this every frame before reading it, so the initial -3 is never used there.
	/// </summary>
	public float m_angularVelocityR = -3.0f;
	
	/// <summary>
	/// 1.5 seconds: how long a swipe spin must last before the background changes, and also the
	/// delay between the first two big-bang particle bursts.
	/// </summary>
	[SerializeField]
	const float m_BackspinCntTime = 1.5f;
	/// <summary>
	/// Index 9 is the material whose texture and tint get swapped; indices 2, 4, 5, 6, 7 and 8 are
	/// read as source textures, so at least ten entries are needed.
	/// </summary>
	public Material[] m_materiarls;
	public ParticleSystem m_particle00;
	public ParticleSystem m_particle01;
	public ParticleSystem m_particle02;
	public GameObject m_EffectOb00;
	public GameObject m_FlashOb00;
	public GameObject m_FlashOb01;
	public GameObject m_FlashOb02;
	public GameObject m_BGSetObject;
	/// <summary>
	/// One background per index; m_BgCurrent picks the visible one, so every index from 0 to
	/// m_BgRelease must exist.
	/// </summary>
	public GameObject[] m_BGObject;
	public GameObject m_BGColPanelObject;
	/// <summary>
	/// Scales captured in Awake before zeroing; they are the targets of the grow and pulse
	/// animations.
	/// </summary>
	Vector3 m_EffectObSC00;
	Vector3 m_ObSC;
	Texture m_ParticleTexture;
	/// <summary>
	/// Stays 0 until SwipeTomat makes it non-zero; Update then accumulates it and clears it as soon
	/// as the spin turns negative.
	/// </summary>
	public float m_BackspinTime;//スワイプタイマー
	/// <summary>
	/// Cleared by Update whenever the spin rises above -1.
	/// </summary>
	public float m_AdvancespinTime;//スワイプタイマー
	int chenge_pa; //パーティクル
	bool m_ParticleChengeFg;//パーティクル
	bool m_tomatanime_fg;
	float m_fadeAlpha;    //背景フェードフラグ
	bool m_bg_change_fg;
	/// <summary>
	/// Kept so a forced ChangeBG can stop the fade in progress.
	/// </summary>
	IEnumerator m_ChangeBgIE;	//実行中の背景フェード
	IEnumerator m_ParticleIE;	//実行中のパーティクル差し替え
	float m_fadeAlpha2;    //背景フェードフラグ

	void Awake()
	{
		//パーティクル、エフェクト類
		m_EffectObSC00 = m_EffectOb00.transform.localScale;
		// Nothing shows until TomatBigBangIE grows these back.
		m_EffectOb00.transform.localScale = Vector3.zero;
		m_EffectOb00.SetActive(false);
		m_ObSC = this.transform.localScale;
		this.transform.localScale = Vector3.zero;
		// Default particle texture, restored after every swap in PlayParticleIE.
		m_ParticleTexture = Resources.Load("Textures/testomato") as Texture;
		m_materiarls[9].mainTexture = m_ParticleTexture;
		m_materiarls[9].SetColor("_TintColor" , new Color(241 / 255f, 241 / 255f, 241 / 255f, 85 / 255f));
		m_particle00.playOnAwake = false;
		m_particle01.playOnAwake = false;
		m_particle02.playOnAwake = false;
		m_particle02.loop = false;
		m_FlashOb02.SetActive(false);
		m_BGColPanelObject.SetActive(false);
		foreach ( GameObject bg in m_BGObject ){
			bg.SetActive(false);
		}
		SaveLoadData save_data = GameData.GetSaveLoadData();
		// Only the saved background is enabled; alpha 0 keeps it invisible until BGFadeIn.
		m_BGObject[save_data.GetSystemData().m_BgCurrent].SetActive(true);
		BGAlphaChenge(0);
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		float cur_value = 1;
		int test = 0;
		// With test at 0 the target is -25 × smoothDeltaTime, about -0.42 at 60 fps: a slow idle
		// spin.
		cur_value = -(test + 1) * 25 * Time.smoothDeltaTime;
		m_angularVelocityR = cur_value;

		// Each frame halves the gap: a swipe setting 5 gives about 2.29, 0.94, 0.26, -0.08, so the
		// spin falls back to idle within a few frames unless swipes continue.
		m_angularVelocityC = Mathf.Lerp(m_angularVelocityC , m_angularVelocityR , 0.5f);
		GetComponent<Rigidbody>().angularVelocity = new Vector3(0f, m_angularVelocityC, 0f);

		// Idle spin (about -0.42) clears both timers, so only steady swiping in one direction
		// keeps one running.
		if(m_angularVelocityC < 0){ m_BackspinTime = 0; }
		if(m_angularVelocityC > -1){ m_AdvancespinTime = 0; }
		// A timer passing 1.5 s steps the background back or forward over indices 0..m_BgRelease;
		// nothing happens while m_BgRelease is 0.
		if(m_BackspinTime > 0){
			m_BackspinTime = m_BackspinTime + Time.smoothDeltaTime;
			if(m_BackspinTime > m_BackspinCntTime){
				//前の背景( '<<' 表示に注意！)
				m_BackspinTime = 0;
				if(GameData.GetSaveLoadData().GetSystemData().m_BgRelease > 0){//背景セット
					int no = GameData.GetSaveLoadData().GetSystemData().m_BgCurrent - 1;
					// Going back from 0 wraps to m_BgRelease, e.g. 3.
					if(no < 0 ){ no = GameData.GetSaveLoadData().GetSystemData().m_BgRelease; }
					// The timer is already reset, so if a fade is running and ChangeBG returns
					// false, this step is lost.
					ChangeBG(no);
				}
			}
		}else if(m_AdvancespinTime > 0){
			m_AdvancespinTime = m_AdvancespinTime + Time.smoothDeltaTime;
			if(m_AdvancespinTime > m_BackspinCntTime){
				//次の背景('<<'表示では無い)
				m_AdvancespinTime = 0;
				if(GameData.GetSaveLoadData().GetSystemData().m_BgRelease > 0){//背景セット
					int no = GameData.GetSaveLoadData().GetSystemData().m_BgCurrent + 1;
					// Going forward past m_BgRelease wraps to 0.
					if(no > GameData.GetSaveLoadData().GetSystemData().m_BgRelease ){ no = 0; }
					ChangeBG(no);
				}
			}
		}


		//落ちているエフェクトの回転
		if(m_EffectOb00)
		{
			float cnt = -10 * Time.deltaTime;
			m_EffectOb00.transform.Rotate(new Vector3(0f, 0f, cnt) );
		}
		// m_FlashOb01 is switched on in both branches; m_FlashOb02 shows only while the circle
		// effect is 1.
		if(GameData.GetBGCircleEffect() == 1)
		{
			if(!m_FlashOb01.activeSelf)
			{
				m_FlashOb01.SetActive(true);
			}
			if(!m_FlashOb02.activeSelf)
			{
				m_FlashOb02.SetActive(true);
			}
		}else{
			if(!m_FlashOb01.activeSelf)
			{
				m_FlashOb01.SetActive(true);
			}
			if(m_FlashOb02.activeSelf)
			{
				m_FlashOb02.SetActive(false);
			}
		}
	}

	//エフェクトを止める
	public void EffectStop()
	{
		m_particle00.Stop();
		m_particle01.Stop();
		m_particle02.Stop();
	}

	//トマト出現
	public void TomatBigBang()
	{
		// Restores the state Awake sets up, so the intro can replay: scales zeroed, particles
		// stopped, ending panel hidden, only the current background enabled and transparent.
		m_EffectOb00.transform.localScale = Vector3.zero;
		m_EffectOb00.SetActive(false);
		m_particle00.Stop();
		m_particle01.Stop();
		m_particle02.Stop();
		m_FlashOb02.SetActive(false);
		m_BGColPanelObject.SetActive(false);
		foreach ( GameObject bg in m_BGObject ){
			bg.SetActive(false);
		}
		SaveLoadData save_data = GameData.GetSaveLoadData();
		m_BGObject[save_data.GetSystemData().m_BgCurrent].SetActive(true);

		this.transform.localScale = Vector3.zero;
		BGAlphaChenge(0);
		StartCoroutine( TomatBigBangIE() );
	}

	//トマトタッチ
	public bool TouchTomat()
	{
		// TomatoTapIE re-checks the flag after its first yield, so two taps in one frame both
		// return true but give one pulse and one TAP_TOMAT.
		if(m_tomatanime_fg) { return false; }
		StartCoroutine( TomatoTapIE() );
		return true;
	}


	//トマトスワイプ
	public bool SwipeTomat(float value)
	{
		// The swipe sets the spin directly, e.g. 0.05 gives 5; a positive value starts the
		// backspin timer, a negative one the advance timer.
		float speed = value * 100;
		m_angularVelocityC = speed;

		if(value > 0){ m_BackspinTime += 0.01f; }
		if(value < 0){ m_AdvancespinTime += 0.01f; }

		return true;
	}

	//エンディングの背景処理
	public void DoEndingBG()
	{
		// The panel stays at 0.85 alpha until TomatBigBang hides it.
		StartCoroutine(BgColPanelIE(2.0f));
	}

	//背景変更
	public bool ChangeBG(int no, bool fg=false)
	{
		//水平で動かした場合は強制処理したい。
		if(fg){
			// A forced call stops the running fade and clears its flag; an unforced call gives up
			// while a fade runs.
			if(m_bg_change_fg){
				StopCoroutine(m_ChangeBgIE);
				m_bg_change_fg = false;
			}
		}else{
			//処理中は処理を終わらせる。
			if(m_bg_change_fg){ return false; }
		}
		// An out-of-range no is dropped inside ChangeBgIE, although this still returns true.
		StartCoroutine(m_ChangeBgIE = ChangeBgIE(GameData.GetSaveLoadData().GetSystemData().m_BgCurrent, no));

		return true;
	}

	//トマトタップ結果の加算
	void AddTomatResult()
	{
		GameData.GetGameSceneManager().GameUpdate(GameUpdateType.TAP_TOMAT);
	}

	//ビックバング
	IEnumerator TomatBigBangIE()
	{
		GameData.SetOperationWaitTime(10); //10秒(ビックバングをスルーしない為)
		GameData.SetProductionWaitTime(10);//10秒(ビックバングをスルーしない為)
		m_particle00.Play();
		// First burst, 1.5 s, second burst, 1 s, then the BGM for the current background and the
		// growth.
		yield return new WaitForSeconds(m_BackspinCntTime);
		m_particle01.Play();

		yield return new WaitForSeconds(1f);

		SetBGM(GameData.GetSaveLoadData().GetSystemData().m_BgCurrent);
		m_EffectOb00.SetActive(true);
		this.gameObject.SetActive(true);
		// These rates reach the stored scales in 0.5 s and 0.25 s; an original x of 2 grows 4 per
		// second, about 0.067 per frame at 60 fps.
		float mvalue00 = m_ObSC.x / 0.5f;
		float mvalue01 = m_EffectObSC00.x / 0.25f;
		while(m_ObSC != this.transform.localScale)
		{
			Vector3 vec = this.transform.localScale;
			float value = mvalue00 * Time.deltaTime;
			vec.x = vec.x + value;
			vec.y = vec.y + value;
			vec.z = vec.z + value;
			// The clamp makes the scale equal m_ObSC exactly, which ends the loop.
			if(vec.x >= m_ObSC.x){ vec = m_ObSC; }
			this.transform.localScale = vec;	

			value = mvalue01 * Time.deltaTime;
			vec = m_EffectOb00.transform.localScale;
			vec.x = vec.x + value;
			vec.y = vec.y + value;
			vec.z = vec.z + value;
			// The effect is written only while it stays at or below its original size, so the
			// overshooting step is dropped and it may stop just short.
			if(m_EffectObSC00.x >= vec.x)
			{
				m_EffectOb00.transform.localScale = vec;
			}	


			yield return null;
		}
		// One pulse without adding a tap result.
		StartCoroutine( TomatoTapIE(false) );
		GameData.GetSoundCtrl().PlaySE(GameSEType.TomatApp00);
		GameData.SetOperationWaitTime(10); //10秒(ビックバングをスルーしない為)
		GameData.SetProductionWaitTime(5);//5秒(ビックバングをスルーしない為)

		yield return new WaitForSeconds(0.5f);
		// The background fades in over 0.5 s while this waits the same time before FIRSTPLAY_TEST.
		StartCoroutine(BGFadeIn(0.5f));
		yield return new WaitForSeconds(0.5f);
		GameData.GetGameSceneManager().GameUpdate(GameUpdateType.FIRSTPLAY_TEST);

		yield return null;
	}
	public void DoParticle()
	{
		m_particle02.Play();
	}

	//BGM変更
	void SetBGM(int bg_no)
	{
		GameData.SetBGM(bg_no);
	}

	//パーティクル 再生
	public void PlayParticle(float time)
	{
		chenge_pa++;
		// The counter cycles 1..8 and then 0, never -1 or 99, so the overload always picks a
		// random texture.
		if(chenge_pa >=  9){ chenge_pa = 0; }
		PlayParticle(chenge_pa, time);
	}
	public void PlayParticle(int p_id, float time)
	{
		if(p_id == -1) { return; }
		int set_no = p_id;
		// Any id but 99 becomes 0..4; ids map to materials 2, 8, 5, 6 and 7, and 99 maps to 4.
		if(p_id != 99){ p_id = UnityEngine.Random.Range(0,5); }
		switch(p_id)
		{
		case 1:  set_no = 8; break;
		case 2:  set_no = 5; break;
		case 3:  set_no = 6; break;
		case 4:  set_no = 7; break;
		case 99: set_no = 4; break;
		case 0:
		default: set_no = 2; break;
		}
		// Stopping the running swap and clearing its flag lets the new texture replace it and lets
		// PlayParticleIE's guard pass.
		if(m_ParticleChengeFg)
		{
			m_ParticleChengeFg = false;
			StopCoroutine(m_ParticleIE);
		}
		StartCoroutine( m_ParticleIE = PlayParticleIE(set_no,time) );
	}

	//パーティクル 再生
	IEnumerator PlayParticleIE(int p_id, float time)
	{
		if(m_ParticleChengeFg)
		{
			yield break;
		}
		m_ParticleChengeFg = true;
		m_particle01.Stop();
		m_particle02.Stop();
		// Restarting m_particle01 shows the copied texture with a grey half-alpha tint; after time
		// seconds the default texture and tint return.
		m_materiarls[9].mainTexture = m_materiarls[p_id].mainTexture;
		m_materiarls[9].SetColor("_TintColor" , new Color(0.5f, 0.5f, 0.5f, 0.5f));
		m_particle01.Play();
		yield return new WaitForSeconds(time);
		m_particle01.Stop();
		m_particle02.Stop();
		m_materiarls[9].mainTexture = m_ParticleTexture;
		m_materiarls[9].SetColor("_TintColor" , new Color(241 / 255f, 241 / 255f, 241 / 255f, 85 / 255f));
		m_particle01.Play();
		m_ParticleChengeFg = false;
		yield return null;
	}

	//トマトタッチコルーチン
	IEnumerator TomatoTapIE(bool add_fg = true)
	{
		yield return null;
		{
			if( !m_tomatanime_fg )
			{
				m_tomatanime_fg = true;
				float sc_data = this.transform.localScale.x;
				float sc_data_st = sc_data;
				// Pulses to 105% in 0.125 s, e.g. 2 → 2.1 at 0.8 per second, then down at the same
				// rate, clamped at both ends.
				float sc_data_ed = sc_data*1.05f;
				float offset_scale = (sc_data_ed - sc_data_st) / 0.125f;
				while(sc_data < sc_data_ed)
				{
					sc_data += offset_scale * Time.deltaTime;
					if(sc_data > sc_data_ed)
					{
						sc_data = sc_data_ed;
					}
					this.transform.localScale = new Vector3( sc_data, sc_data, sc_data );
					yield return null;
				}
				// The tap is counted at the peak, before m_particle02 bursts.
				if(add_fg){	AddTomatResult(); }
				yield return new WaitForSeconds(0.05f);
				m_particle02.Play();
				sc_data_st = sc_data;
				// Shrinks to the stored scale, not the start scale.
				sc_data_ed = m_ObSC.x;
				while(sc_data > sc_data_ed)
				{
					sc_data -= offset_scale * Time.deltaTime;
					if(sc_data < sc_data_ed)
					{
						sc_data = sc_data_ed;
					}
					this.transform.localScale = new Vector3( sc_data, sc_data, sc_data );
					yield return null;
				}
				m_tomatanime_fg = false;
			}
		}
		yield return null;
	}

	//フェードイン
	IEnumerator BGFadeIn(float interval)
	{
		float time = 0f;
		while (time <= interval)
		{
			m_fadeAlpha = Mathf.Lerp(0f, 1f, time/interval);
			time += Time.deltaTime;
			BGAlphaChenge(m_fadeAlpha);
			yield return 0;
		}
		// The last loop value can stay below 1, so full opacity is set here.
		m_fadeAlpha = 1f;
		BGAlphaChenge(m_fadeAlpha);

		yield return null;
	}

	//フェードイン
	IEnumerator ChangeBgIE(int c_no, int no)
	{
		Debug.Log("GameUpdateType.BG_CHENGE" + c_no + " - " + no );

		float interval = 1.0f;
		if(m_bg_change_fg) {yield break;}
		// Exits with nothing changed, m_BgCurrent included, when a change is running or no is
		// outside 0..GetBGImageCntMax()-1.
		if(no < 0 || no >= SaveLoadData.GetBGImageCntMax()){ yield break; }
		SaveLoadData save_data = GameData.GetSaveLoadData();
		GameObject c_bg = m_BGObject[c_no];
		GameObject n_bg = m_BGObject[no];

		m_bg_change_fg = true;
		//BGM変更
		SetBGM(no);
		//===　背景画像切り替えエフェクト処理　===

		Vector3 c_vec = c_bg.transform.localPosition;
		// The old background's local z is shifted by -1 while the new one fades in over 1 s, then
		// restored and disabled.
		c_bg.transform.localPosition = new Vector3(c_vec.x,c_vec.y,c_vec.z - 1);
		n_bg.SetActive(true);
		SetAlphaObSprite(n_bg, 0f);
		float time = 0f;
		while (time <= interval)
		{
			m_fadeAlpha2 = Mathf.Lerp(0f, 1f, time/interval);
			time += Time.deltaTime;
			SetAlphaObSprite(n_bg, m_fadeAlpha2);
			yield return 0;
		}
		c_bg.transform.localPosition = c_vec;
		c_bg.SetActive(false);
		m_fadeAlpha2 = 1f;
		SetAlphaObSprite(n_bg, m_fadeAlpha2);
		// m_BgCurrent is saved only once the fade completes.
		save_data.GetSystemData().m_BgCurrent = no;
		m_bg_change_fg = false;


		yield return null;
	}

	//フェード処理
	IEnumerator BgColPanelIE(float interval)
	{
		float st_al = 0.0f;
		// A black panel fades from 0 to 0.85 with the particles stopped.
		float ed_al = 0.85f;

		m_particle01.Stop();
		m_particle02.Stop();
		m_BGColPanelObject.SetActive(true);
		m_BGColPanelObject.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, st_al); 
		float time = 0f;
		while (time <= interval)
		{
			float alpha = Mathf.Lerp(st_al, ed_al, time/interval);
			time += Time.deltaTime;
			SetAlphaObSprite(m_BGColPanelObject, alpha);
			yield return null;
		}
		SetAlphaObSprite(m_BGColPanelObject, ed_al);

		yield return null;
	}

	//背景の透明度を設定します。
	private void BGAlphaChenge(float alpha)
	{
		// true includes inactive children, so hidden backgrounds take the alpha too.
		SpriteRenderer[] render = m_BGSetObject.transform.gameObject.GetComponentsInChildren<SpriteRenderer>(true);
		foreach( SpriteRenderer item in render )
		{
			Color c = item.color;
			c.a = alpha;
			item.color = c;
		}
	}
	private void SetAlphaObSprite(GameObject ob_data, float alpha)
	{
		SpriteRenderer[] render = ob_data.transform.gameObject.GetComponentsInChildren<SpriteRenderer>(true);
		foreach( SpriteRenderer item in render )
		{
			Color c = item.color;
			c.a = alpha;
			item.color = c;
		}
	}
}
