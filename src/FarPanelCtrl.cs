/*
 * Manages the farm panels indexed by upgrade number: shows the saved current one at start,
 * switches on left or right input with a slide-in, and toggles the back and next buttons. Setup
 * without animation activates one panel, disables the rest and starts it; with animation,
 * ChangeFarmIE slides the new panel in from 640 units aside, then disables the old one, saves the
 * new index and starts it. Animation_fg blocks further switches during the slide.
 */
using UnityEngine;
using System.Collections;

public class FarPanelCtrl : MonoBehaviour {
	//ファームの配列、番号１に新しいやつを追加していく
	public GameObject[]	m_FarGameObject;

	//お世話UI切り替え
	public GameObject	m_ChengeBtF;
	public GameObject	m_ChengeBtN;

	/// <summary>
	/// Menu state from the last frame, so Update can spot the frame the menu closes.
	/// </summary>
	bool	m_uifg;

	//アニメーション制御フラグ
	bool Animation_fg = false;

	void Awake () {
		//アクティブに
		foreach (GameObject ob in m_FarGameObject) {
			// Activating every panel lets each one's Awake run before Setup turns the others off.
			ob.SetActive(true);
		}
	}

	// Use this for initialization
	void Start () {
		var save_data		= GameData.GetSaveLoadData();
		Setup(save_data.GetSystemData().m_UpgradeCurrent, false);

		m_uifg = GameData.IsUIMenu();
	}

	// Update is called once per frame
	void Update () {
		// Buttons are refreshed once, on the frame the UI menu closes.
		if( m_uifg == true && GameData.IsUIMenu() == false ) {
			UIStatusTest( GameData.GetSaveLoadData().GetSystemData().m_UpgradeCurrent );
		}
		m_uifg = GameData.IsUIMenu();
	}

	//ファーム番号からオブジェクトを取得
	GameObject GetFarObject(int f_no) {
		return m_FarGameObject[f_no];
	}

	//何番のファームを表示するかのセットアップを行う
	void Setup(int f_no,bool anime_fg) {
		SaveLoadData save_data	= GameData.GetSaveLoadData();
		// A locked or level-0 farm returns at once: nothing shown, buttons not refreshed.
		SaveLoadData.CUpgradeData upgrade_data = GameData.GetSaveLoadData().GetUpgradeData(f_no);
		//解放されているか
		if( upgrade_data.m_Fg == false || upgrade_data.m_Level == 0 )
		{
			return;
		}

		//アニメーションなしなら普通に変更する
		if(anime_fg == false)
		{
			GameObject fg_parent = GetFarObject(f_no);
			fg_parent.SetActive(true);
			fg_parent.transform.SetAsLastSibling();	//UIの一番最後に持っていくことで最後尾に表示する用にする。
			//現在のファームのナンバーを示す
			save_data.GetSystemData().m_UpgradeCurrent = f_no;

			for(int lop=0; lop < m_FarGameObject.Length; lop++)
			{
				if( save_data.GetSystemData().m_UpgradeCurrent == lop ) {
					//変更したい箇所は飛ばす
					continue;
				}
				//他はアクセス不可にしておく
				m_FarGameObject[lop].SetActive(false);
			}
			//ファームの制御
			fg_parent.GetComponent<FarCtrlBase>().StartFar();
		}
		else {
			// The saved index still names the old panel here; ChangeFarmIE updates it only after
			// the slide.
			StartCoroutine(ChangeFarmIE(save_data.GetSystemData().m_UpgradeCurrent, f_no));
		}

		//UIチェック
		UIStatusTest( GameData.GetSaveLoadData().GetSystemData().m_UpgradeCurrent );
	}

	//左右が押されたら、ファームアップしていく番号が押された場合配列分をオーバーしていなければ起動する
	public void ChangePanel(int next_fg) {
		//アニメーション中でなければ
		if( GameData.IsPause() == true
		||	GameData.IsProduction() == true
		||	GameData.IsOperation() == false
		) {
			return;
		}

		SaveLoadData save_data	= GameData.GetSaveLoadData();
		// next_fg is the step from the current farm, such as -1 or +1.
		int next_no = save_data.GetSystemData().m_UpgradeCurrent + next_fg;
		//移動先が最大配列の範囲に収まっているか
		if( next_no < 0 || next_no >= m_FarGameObject.Length )
		{
			return;
		}

		//アニメーション中では無かったら
		if( Animation_fg == false )
		{
			GameData.GetSoundCtrl().PlaySE(GameSEType.ChengeFarm);
			Setup(next_no, true);

			// Buttons are set for the target at once and set again when the slide ends.
			UIStatusTest( next_no );
		}
	}

	public void UIStatusTest( int test_ca )
	{
		//つぎへ
		int now_ca = test_ca;

		//-----------------------------
		int back_ca = now_ca - 1;
		if( back_ca < 0 )
		{
			m_ChengeBtF.SetActive(false);
		}
		else
		{
			m_ChengeBtF.SetActive(true);
		}

		//-----------------------------
		int next_ca = now_ca + 1;
		if( next_ca >= m_FarGameObject.Length )
		{
			m_ChengeBtN.SetActive(false);
		}
		//--------------------
		else if( GameData.GetSaveLoadData().GetUpgradeData(next_ca).m_Fg == false
		||		GameData.GetSaveLoadData().GetUpgradeData(next_ca).m_Level == 0 )
		{
			m_ChengeBtN.SetActive(false);
		}
		else
		{
			m_ChengeBtN.SetActive(true);
		}

	}

	//アニメーションさせて畑を切り替える。
	IEnumerator ChangeFarmIE(int now_no, int next_no) {
		Animation_fg = true;
		GameData.SetOperationWaitTime(0.5f);

		var now_ob	= GetFarObject(now_no);
		var next_ob	= GetFarObject(next_no);

		//----------------------
		//表示だけさせる
		next_ob.SetActive(true);
		// The incoming panel is cleared and reset before it is seen; for farm 2 this puts the
		// train back home.
		next_ob.GetComponent<FarCtrlBase>().AllDeleteFruit(false);
		next_ob.GetComponent<FarCtrlBase>().FormatFar();
		next_ob.transform.SetAsLastSibling();	//UIの一番最後に持っていくことで最後尾に表示する用にする。

		//ターゲットの位置と初期位置を割り出す
		Vector3 target_vec = next_ob.transform.localPosition;
		Vector3 pos_vec = target_vec;
		// Going to a lower index slides in from the left, a higher one from the right.
		if( now_no > next_no ) {
			pos_vec.x -= 640;	//どう考えても640
		} else {
			pos_vec.x += 640;
		}
		//割り出した初期値を反映させておく
		next_ob.transform.localPosition = pos_vec;

		//飛ぶのにかかる時間の間、Lerp使って移動し続けるIE
		while( pos_vec != target_vec )
		{
			float offset_speed = Time.deltaTime* 20.0f;
			// Each frame halves the gap: 640, 320, 160, and after 10 frames 0.625 is under 1 and
			// snaps to the target.
			pos_vec = Vector3.Lerp( pos_vec , target_vec , 0.5f );
			if( 1 > Mathf.Abs(Vector3.Distance( pos_vec, target_vec )) ) {
				pos_vec = target_vec;
			}
			next_ob.transform.localPosition = pos_vec;
			yield return null;
		}

		//少し時間を空けて入れ替えると動作的に見分けが付きやすい
		yield return new WaitForSeconds(0.1f);

		//現在のファーム停止
		now_ob.SetActive(false);

		//-----------------------------------------
		//入れ替え終了。他のファームは見えないように
		SaveLoadData	save_data	= GameData.GetSaveLoadData();
		//ファームの制御
		save_data.GetSystemData().m_UpgradeCurrent = next_no;
		// The new index is saved before ChangeFar and StartFar run.
		next_ob.GetComponent<FarCtrlBase>().ChangeFar();
		next_ob.GetComponent<FarCtrlBase>().StartFar();

		//UIチェック
		UIStatusTest( next_no );

		// Switching is allowed again only after the new panel has started.
		Animation_fg = false;
		yield return null;
	}
}
