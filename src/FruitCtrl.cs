/*
 * Drives one fruit object through appear, idle and vanish animations and writes its slot state
 * back into the saved upgrade data. SetData stores the scene ID and slot index, then starts
 * AppearanceIE, which hands off to WaitIE. WaitIE ends either when TouchFruit stops it or when the
 * slot's saved status becomes DisappearReserv, and both paths run DisappearIE, which records the
 * result and destroys the object. Animation values are percentages, which SetScale and
 * SetColorAlpha divide by 100.
 */
using UnityEngine;
using System.Collections;

public class FruitCtrl : MonoBehaviour {
	public enum MotionType{
		NULL		=0,
		Appearance	=1,
		Wait		=2,
		GetDisappear=3,
		Disappear	=4,

		MAX = 5,
	};

	/// <summary>
	/// Child images found in Awake by name, indexed 0 to 5.
	/// </summary>
	private GameObject[] m_object;

	public MotionType m_Motion;
	public float m_StartTime;
	public float m_LifeTime;
	public float m_EndTime;
	public int m_FarID;
	/// <summary>
	/// Index of this fruit's slot in the upgrade data's status array, as passed by the spawner.
	/// </summary>
	public int m_SetPos;

	void Awake(){
		this.m_object = new GameObject[6];

		this.m_object [0] = this.transform.FindChild ("tom_upg_00_flo").gameObject;
		this.m_object [1] = this.transform.FindChild ("tom_upg_01_tom0").gameObject;
		this.m_object [2] = this.transform.FindChild ("tom_upg_02_tom1").gameObject;
		this.m_object [3] = this.transform.FindChild ("tom_upg_03_eff").gameObject;
		this.m_object [4] = this.transform.FindChild ("tom_upg_04_tom0").gameObject;
		this.m_object [5] = this.transform.FindChild ("tom_upg_05_tom1").gameObject;

		// Every child starts invisible; the animations raise alpha as each part appears.
		foreach (GameObject ob_data in this.m_object) {
			UnityEngine.UI.Image im = ob_data.GetComponent<UnityEngine.UI.Image> ();
			Color cl = im.color;
			cl.a = 0f;
			im.color = cl;
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void EventRangeIn(){
		TouchFruit ();
	}

	public void SetData( int FarID, int SetPos, float life_time ){
		this.m_FarID = FarID;
		this.m_SetPos = SetPos;
		this.m_LifeTime = life_time;
		StartCoroutine (AppearanceIE ());
	}

	public bool TouchFruit(){
		if (this.m_Motion != MotionType.Wait) {return false;}

		// Stopping by name works only because WaitIE is also started by name.
		StopCoroutine ("WaitIE");
		this.m_Motion = MotionType.GetDisappear;
		StartCoroutine (DisappearIE ());
		return true;
	}

	public void Result( bool fg ){
		SaveLoadData save_data = GameData.GetSaveLoadData ();
		SaveLoadData.CUpgradeData up_data = save_data.GetUpgradeData (this.m_FarID);
		// false marks an automatic (timed-out) result, true a touched one.
		if (fg == false) {
			up_data.m_TomatoStatus [this.m_SetPos] = SaveLoadData.CUpgradeData.STTYPE.AutoResult;
		} else {
			up_data.m_TomatoStatus [this.m_SetPos] = SaveLoadData.CUpgradeData.STTYPE.GetResult;
		}
	}

	private IEnumerator AppearanceIE(){
		this.m_Motion = MotionType.Appearance;

		// アニメーション
		float sc_data = 77f;
		// First stage: object 0 grows from 77% to 100% over 0.3 s, then shrinks to 54% over 0.1 s.
		// Each step is capped so the loop ends exactly on its target.
		float al_data = 100f;
		this.SetColorAlpha( this.m_object [0], al_data );
		this.SetScale ( this.m_object [0], (float)sc_data );
		float sc_data_st = sc_data;
		float sc_data_ed = 100f;
		float offset_scale = ( sc_data_ed - sc_data_st ) / 0.3f;
		while (sc_data < sc_data_ed) {
			sc_data += offset_scale * Time.deltaTime;
			if (sc_data > sc_data_ed) {sc_data = sc_data_ed;}
			this.SetScale ( this.m_object [0], (float)sc_data );
			yield return null;
		}
		sc_data_st = sc_data;
		sc_data_ed = 54f;
		offset_scale = ( sc_data_ed - sc_data_st ) / 0.1f;
		while (sc_data > sc_data_ed) {
			sc_data += offset_scale * Time.deltaTime;
			if (sc_data < sc_data_ed) {sc_data = sc_data_ed;}
			this.SetScale ( this.m_object [0], (float)sc_data );
			yield return null;
		}

		sc_data = 33f;
		// Object 1 then grows from 33% to 114.5% over 0.2 s.
		this.SetColorAlpha( this.m_object [1], al_data );
		this.SetScale ( this.m_object [1], (float)sc_data );
		sc_data_st = sc_data;
		sc_data_ed = 114.5f;
		offset_scale = ( sc_data_ed - sc_data_st ) / 0.2f;
		while (sc_data < sc_data_ed) {
			sc_data += offset_scale * Time.deltaTime;
			if (sc_data > sc_data_ed) {sc_data = sc_data_ed;}
			this.SetScale ( this.m_object [1], (float)sc_data );
			yield return null;
		}

		al_data = 20f;
		// Object 2 appears at 20% alpha and the same 114.5% size. Both objects then settle to 100%
		// while object 2 fades in fully over 0.1 s.
		this.SetColorAlpha ( this.m_object [2], al_data );
		this.SetScale ( this.m_object [2], (float)sc_data );
		yield return null;
		sc_data_st = sc_data;
		sc_data_ed = 100f;
		float al_data_st = al_data;
		float al_data_ed = 100f;
		offset_scale = ( sc_data_ed - sc_data_st ) / 0.1f;
		float offset_alpha = (al_data_ed - al_data_st) / 0.1f;
		while (sc_data > sc_data_ed) {
			sc_data += offset_scale * Time.deltaTime;
			if (sc_data < sc_data_ed) {sc_data = sc_data_ed;}
			al_data += offset_alpha * Time.deltaTime;
			if (al_data > al_data_ed) {al_data = al_data_ed;}
			this.SetScale ( this.m_object [1], (float)sc_data );
			this.SetScale ( this.m_object [2], (float)sc_data );
			this.SetColorAlpha ( this.m_object [2], al_data );
			yield return null;
		}

		yield return new WaitForSeconds(0.2f);

		// After a 0.2 s pause the fruit becomes touchable.
		StartCoroutine ("WaitIE");
	}

	private IEnumerator WaitIE(){
		this.m_StartTime = Time.time;
		this.m_EndTime = this.m_StartTime + this.m_LifeTime;
		this.m_Motion = MotionType.Wait;
		this.SetColorAlpha ( this.m_object [0], 0f );
		this.SetColorAlpha ( this.m_object [1], 0f );
		float sc_data = 100f;
		float sc_data_st = sc_data;
		float sc_data_ed = 114f;
		float offset_scale = ( sc_data_ed - sc_data_st ) / 1f;
		bool sc_fg = true;
		SaveLoadData save_data = GameData.GetSaveLoadData ();
		SaveLoadData.CUpgradeData up_data = save_data.GetUpgradeData (this.m_FarID);
		// Marks the slot as idle in the saved data; the loop below watches this same slot for a
		// change.
		up_data.m_TomatoStatus [this.m_SetPos] = SaveLoadData.CUpgradeData.STTYPE.Wait;
		while( true ){
			if (sc_fg == true) {
				// Object 2 pulses between 100% and 114% at 14% per second, reversing when it
				// crosses either bound.
				sc_data += offset_scale * Time.deltaTime;
			} else {
				sc_data -= offset_scale * Time.deltaTime;
			}
			if (sc_data > sc_data_ed) {
				sc_fg = false;
			} else if (sc_data < sc_data_st) {
				sc_fg = true;
			}
			this.SetScale ( this.m_object [2], (float)sc_data );

			if (up_data.m_TomatoStatus [this.m_SetPos] == SaveLoadData.CUpgradeData.STTYPE.DisappearReserv) {break;}
			yield return null;
		}
		// Leaving through the saved status rather than a touch sets Disappear, so DisappearIE
		// records an automatic result.
		this.m_Motion = MotionType.Disappear;
		StartCoroutine (DisappearIE ());

		yield return null;
	}

	private IEnumerator DisappearIE(){
		float total_time = 1;
		// アニメーション
		float sc_data = 100f;
		float sc_data_st = sc_data;
		float sc_data_ed = 0f;
		float offset_scale = ( sc_data_ed - sc_data_st ) / total_time;

		float al_data = 100f;
		float al_data_st = al_data;
		float al_data_ed = 0f;
		// Object 2's alpha fades over 0.2 s, while the rotation step and the effect's scale and
		// alpha change over 0.5 s.
		float offset_alpha = ( al_data_ed - al_data_st ) / (total_time/5f);

		float rt_data = 0f;
		float rt_data_st = rt_data;
		float rt_data_ed = 4f;
		float offset_rot = ( rt_data_ed - rt_data_st ) / (total_time/2f);

		int ef_fg = 0;


		float sc_data_ef = 50f;
		float sc_data_ef_st = sc_data_ef;
		float sc_data_ef_ed = 140f;
		float offset_ef_scale = ( sc_data_ef_ed - sc_data_ef_st ) / (total_time/2f);

		float al_data_ef = 100f;
		float al_data_ef_st = al_data;
		float al_data_ef_ed = 0f;
		float offset_ef_alpha = ( al_data_ef_ed - al_data_ef_st ) / (total_time/2f);

		float movespeed = 5f;
		float st_time =0f;

		GameData.GetSoundCtrl().PlaySE (GameSEType.TomatGet00);
		GameData.GetSoundCtrl().PlaySE (GameSEType.TomatGet01);


		// 状態を保存
		{
			SaveLoadData save_data = GameData.GetSaveLoadData ();
			SaveLoadData.CUpgradeData up_data = save_data.GetUpgradeData (this.m_FarID);
			// Disappear is stored first and then replaced by Result: AutoResult when the fruit
			// timed out (Disappear), GetResult when it was touched (GetDisappear).
			up_data.m_TomatoStatus [this.m_SetPos] = SaveLoadData.CUpgradeData.STTYPE.Disappear;
			if (this.m_Motion == MotionType.Disappear) {
				this.Result (false);
			} else {
				this.Result (true);
			}
		}

		st_time = Time.time;
		while( st_time + total_time > Time.time ){
			// rt_data is a per-frame rotation step, not an angle. Because Rotate is relative, the
			// step grows at 8 per second up to a cap of 4 degrees per frame, so the spin speeds
			// up.
			rt_data += offset_rot * Time.deltaTime;
			if (rt_data > rt_data_ed) {rt_data = rt_data_ed;}

			this.m_object [1].transform.Rotate (new Vector3 (0f, 0f, rt_data));
			this.m_object [2].transform.Rotate (new Vector3 (0f, 0f, rt_data));
			this.m_object [3].transform.Rotate (new Vector3 (0f, 0f, rt_data));

			// Phases follow the step. Past 1 (about 0.125 s) the effect fades and grows from 50%
			// to 140%. Past 2 (about 0.25 s) objects 2 and 3 also shrink toward 0 at 100% per
			// second and the fruit rises.
			if (rt_data > 2f) {
				ef_fg = 2;
			} else if (rt_data > 1f) {
				ef_fg = 1;
				this.SetColorAlpha ( this.m_object [3], 100f );
				this.SetColorAlpha ( this.m_object [4], 100f );
			}

			if (ef_fg >= 1) {
				al_data += offset_alpha * Time.deltaTime;
				if (al_data < al_data_ed) {
					al_data = al_data_ed;
				}
				this.SetColorAlpha ( this.m_object [2], al_data );


				al_data_ef += offset_ef_alpha * Time.deltaTime;
				if (al_data_ef < al_data_ef_ed) {al_data_ef = al_data_ef_ed;}
				this.SetColorAlpha ( this.m_object [3], al_data_ef );
				this.SetColorAlpha ( this.m_object [4], al_data_ef );
				this.SetColorAlpha ( this.m_object [5], al_data_ef );

				sc_data_ef += offset_ef_scale * Time.deltaTime;
				if (sc_data_ef > sc_data_ef_ed) {
					sc_data_ef = sc_data_ef_ed;
				}
				this.SetScale ( this.m_object [4], sc_data_ef );
				this.SetScale ( this.m_object [5], sc_data_ef );

				if (ef_fg >= 2) {
					sc_data += offset_scale * Time.deltaTime;
					if (sc_data < sc_data_ed) {
						sc_data = sc_data_ed;
					}
					this.SetScale ( this.m_object [2], (float)sc_data );
					this.SetScale ( this.m_object [3], (float)sc_data );
					// Touched fruit rise at 10 units per second, timed-out ones at 5.
					if (this.m_Motion == MotionType.GetDisappear) {
						this.SetMoveY (this.gameObject, movespeed * 2f * Time.deltaTime);
					} else if (this.m_Motion == MotionType.Disappear) {
						this.SetMoveY (this.gameObject, movespeed * Time.deltaTime);
					}
				}
			}

			yield return null;
		}

		// The object is destroyed 0.1 s after the 1 s animation ends.
		yield return new WaitForSeconds (0.1f);

		Destroy (this.gameObject);

		yield return null;
	}

	public void CompulsionDeleteFruit( bool fg ){
		// When fg is true the saved slot is also freed; when it is false the saved state stays as
		// it is and only the object is removed.
		if (fg == true) {
			SaveLoadData save_data = GameData.GetSaveLoadData ();
			SaveLoadData.CUpgradeData up_data = save_data.GetUpgradeData (this.m_FarID);
			up_data.m_TomatoStatus [this.m_SetPos] = SaveLoadData.CUpgradeData.STTYPE.NULL;
		}
		Destroy (this.gameObject);
	}

	private void SetColorAlpha( GameObject ob_data,float alpha ){
		// Alpha is given in percent, so 50 becomes 0.5.
		float cl_alpha = alpha * 0.01f;
		UnityEngine.UI.Image im = ob_data.GetComponent<UnityEngine.UI.Image> ();
		Color cl = im.color;
		cl.a = cl_alpha;
		im.color = cl;
	}

	private void SetMoveY( GameObject ob_data, float movey ){
		// Moves the object in world space, not relative to its parent.
		Vector3 vec = ob_data.transform.position;
		vec.y += movey;
		ob_data.transform.position = vec;
	}

	private void SetScale( GameObject ob_data, float scale_ra ){
		// Scales x and y by a percentage, so 114.5 gives 1.145; z stays at 1.
		float cl_sc = scale_ra * 0.01f;
		ob_data.transform.localScale = new Vector3 (cl_sc,cl_sc,1f);
	}
	private void SetRot( GameObject ob_data, float scale_ra ){
		float cl_sc = scale_ra * 0.01f;
		ob_data.transform.localScale = new Vector3 (cl_sc,cl_sc,1f);
	}
}
