/*
 * Shared fruit-spawning logic for the background scenes. StartFar sets a start flag and launches a
 * coroutine that, at a level-dependent interval, turns reserved slots of this scene's upgrade data
 * into fruit objects. ChangeFar clears every fruit and reserves a catch-up count based on the time
 * since the last harvest, and Update spawns that count once GameData reports operation. Slot
 * states live in the saved upgrade data looked up by m_FarID, which each subclass sets in Start,
 * and each spawned FruitCtrl gets its slot index so it can update that same data.
 */
using UnityEngine;
using System;
using System.Collections;

public class FarCtrlBase : MonoBehaviour {
	[System.NonSerialized]
	public int m_FarID;
	private Camera m_Camera;
	private bool m_StartFg;
	/// <summary>
	/// Next index into GameParameter.m_FAPPosVec for a new fruit's position; it wraps to 0 and is
	/// reset when all fruit are cleared.
	/// </summary>
	private int m_pos_no;
	/// <summary>
	/// Catch-up fruit count reserved by ChangeFar; 0 means nothing is pending.
	/// </summary>
	private int m_CreateReservFg;

	public virtual void OnDestory(){
	}

	public virtual void Awake(){
	}

	public virtual void Start(){
		this.m_Camera = GameData.GetMainCamera ().GetComponent<Camera> ();
	}
	
	public virtual void Update(){
		if (this.m_StartFg == false) {return;}
		if (this.m_CreateReservFg > 0) {
			if (GameData.IsOperation () == true) {
				this.CreateTomatFruit (this.m_CreateReservFg, false);
				this.m_CreateReservFg = 0;
			}
		}
	}

	public virtual void FormatFar(){
	}

	public virtual void StartFar(){
		this.m_StartFg = true;
		StartCoroutine (FruitCreateIE ());
	}

	public void ChangeFar(){
		AllDeleteFruit (true);
		SaveLoadData save_data = GameData.GetSaveLoadData ();
		SaveLoadData.CUpgradeData up_data = save_data.GetUpgradeData (this.m_FarID);
		TimeSpan ts = DateTime.Now - up_data.m_HarvestTime;
		float ae = (float)ts.TotalSeconds;
		// Whole cycles elapsed since the last harvest, plus the harvest counter, capped at the
		// slot count. For example, 90 s with a 30 s cycle and a counter of 2 gives 5, cut to 4 if
		// there are only 4 slots.
		int vc = (int)(ae / GameParameter.GetFAPCycleTime (this.m_FarID, up_data.m_Level));
		vc += up_data.m_LastHarvestCnt;
		if (vc > up_data.m_TomatoStatus.Length) {vc = up_data.m_TomatoStatus.Length;}
		this.m_CreateReservFg = vc;
		if (up_data.m_TomatoTime.Length - 1 < up_data.m_LastHarvestCnt) {up_data.m_LastHarvestCnt = up_data.m_TomatoTime.Length - 1;}
	}

	private IEnumerator FruitCreateIE(){
		while(true){
			if (this.CreateTomatFruit (1,true)){
			}
			SaveLoadData save_data = GameData.GetSaveLoadData ();
			SaveLoadData.CUpgradeData up_data = save_data.GetUpgradeData (this.m_FarID);
			// The wait is read again on each pass, so a level change alters the next interval.
			yield return new WaitForSeconds( GameParameter.GetFAPWait (this.m_FarID, up_data.m_Level) );
		}
	}

	/// <summary>
	/// Returns false only when GameData is not in operation; otherwise it returns true, even if no
	/// slot matched.
	/// </summary>
	public bool CreateTomatFruit(int create_cnt, bool createtest_fg=true){
		if (GameData.IsOperation () == false) {return false;}
		SaveLoadData save_data = GameData.GetSaveLoadData ();
		SaveLoadData.CUpgradeData up_data = save_data.GetUpgradeData (this.m_FarID);

		if (create_cnt > up_data.m_TomatoStatus.Length) {create_cnt = up_data.m_TomatoStatus.Length;}

		System.DateTime st_time = GameData.GetNowDayTime ();

		bool effect_fg = false;
		int fruit_cnt = 0;
		for( int i = 0; i < up_data.m_TomatoStatus.Length; i++ ){
			// A test pass fills only slots reserved for appearance. A forced pass also reuses
			// empty and waiting slots and staggers their timestamps: with a 10 s wait the first
			// gets now, the second now-5, the third now+5 and the fourth now+15.
			if (createtest_fg == true) {
				if (up_data.m_TomatoStatus [i] != SaveLoadData.CUpgradeData.STTYPE.AppearanceReserv) {continue;}
			} else {
				if (up_data.m_TomatoStatus [i] != SaveLoadData.CUpgradeData.STTYPE.NULL &&
					up_data.m_TomatoStatus [i] != SaveLoadData.CUpgradeData.STTYPE.AppearanceReserv &&
					up_data.m_TomatoStatus [i] != SaveLoadData.CUpgradeData.STTYPE.Wait) {continue;}
				if (fruit_cnt == 1) {
					st_time = st_time.AddSeconds ( -GameParameter.GetFAPWait (this.m_FarID, up_data.m_Level) * 0.5f) ;
				} else if (fruit_cnt > 1) {
					st_time = st_time.AddSeconds (GameParameter.GetFAPWait (this.m_FarID, up_data.m_Level));
				}
			}

			up_data.m_TomatoStatus [i] = SaveLoadData.CUpgradeData.STTYPE.Appearance;
			up_data.m_TomatoTime [i] = st_time;
			up_data.m_LastHarvestCnt++;
			if (up_data.m_TomatoTime.Length - 1 < up_data.m_LastHarvestCnt) {
				up_data.m_LastHarvestCnt = up_data.m_TomatoTime.Length - 1;
			}

			UnityEngine.Object ob = Resources.Load (GameParameter.GetUnitPrefabPath (PREFABTYPE.FRUIT_TOMAT)) as GameObject;
			GameObject tm_ob = (GameObject)GameObject.Instantiate (ob, this.transform.position, Quaternion.identity);
			tm_ob.transform.parent = GameData.GetFurtsObject ().transform;
			tm_ob.transform.localScale = new Vector3 (1f, 1f, 1f);
			tm_ob.transform.localPosition = GameParameter.GetFAPPosVec (this.m_pos_no, 1);
			tm_ob.gameObject.GetComponent<FruitCtrl> ().SetData (this.m_FarID, i, GameParameter.GetFAPLifeTime (this.m_FarID, up_data.m_Level));
			effect_fg = true;

			if (++this.m_pos_no >= GameParameter.m_FAPPosVec.Length) {this.m_pos_no = 0;}
			if (++fruit_cnt >= create_cnt) {break;}
		}
		if (effect_fg == true) {
			GameData.GetSoundCtrl ().PlaySE (GameSEType.TomatApp00);
		}
		return true;
	}

	public void AllDeleteFruit(bool fg = true){
		if (fg == true) {
			this.m_pos_no = 0;
			SaveLoadData save_data = GameData.GetSaveLoadData ();
			SaveLoadData.CUpgradeData up_data = save_data.GetUpgradeData (this.m_FarID);
			for (int i = 0; i < up_data.m_TomatoStatus.Length; i++) {
				up_data.m_TomatoStatus [i] = SaveLoadData.CUpgradeData.STTYPE.NULL;
			}
		}

		GameObject fruits = GameData.GetFurtsObject ();
		Transform fruits_tr = fruits.transform;
		// Includes inactive children and every fruit under the shared container, whatever its
		// m_FarID.
		FruitCtrl[] fr_array = fruits_tr.GetComponentsInChildren<FruitCtrl> (true);
		foreach(FruitCtrl fr_data in fr_array){
			fr_data.CompulsionDeleteFruit (fg);
		}
	}
}
