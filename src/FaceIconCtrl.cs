/*
 * Each frame, matches the Image sprite to the saved face index m_FaceFg and steps a four-state
 * face machine. Taps counted in GameData.m_FaceTapCnt move the face up one state (5, 10, 15 taps),
 * while time since m_FaceChengeTime moves it back down (120, 90, 60 s). The state lives in the
 * save system data, not in this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class FaceIconCtrl : MonoBehaviour {
	public Sprite[]		m_Sprite;
	/// <summary>
	/// Starts at 0, so a saved face of 0 sets no sprite here and the Image keeps its own; m_Sprite
	/// needs one entry per face 0 to 3.
	/// </summary>
	int 				m_ImageNo;

	public virtual void Awake () {
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		//切り替えておく
		if( GameData.GetSaveLoadData().GetSystemData().m_FaceFg != m_ImageNo ) {
			m_ImageNo = GameData.GetSaveLoadData().GetSystemData().m_FaceFg;
			// A change made by the switch below shows on the next frame, since this check runs
			// first.
			GetComponent<UnityEngine.UI.Image>().sprite = m_Sprite[m_ImageNo];
		}

		//顔切り替え
		switch( m_ImageNo ) {
		case 0:	//1に移行
			if( GameData.m_FaceTapCnt >= 5 ) {
				GameData.m_FaceTapCnt = 0;
				GameData.GetSaveLoadData().GetSystemData().m_FaceFg = 1;
				GameData.GetSaveLoadData().GetSystemData().m_FaceChengeTime = GameData.GetNowDayTime();
			}
			break;
		case 1:	//0か2に移行
			// The timeout is checked before the tap count, so after 120 s face 1 drops to 0
			// whatever the taps.
			if( GameData.GetSaveLoadData().GetSystemData().m_FaceChengeTime.AddSeconds( 120.0f ) < GameData.GetNowDayTime() ) {
				GameData.m_FaceTapCnt = 0;
				GameData.GetSaveLoadData().GetSystemData().m_FaceFg = 0;
				GameData.GetSaveLoadData().GetSystemData().m_FaceChengeTime = GameData.GetNowDayTime();
			}
			else if( GameData.m_FaceTapCnt >= 10 ) {
				GameData.m_FaceTapCnt = 0;
				GameData.GetSaveLoadData().GetSystemData().m_FaceFg = 2;
				GameData.GetSaveLoadData().GetSystemData().m_FaceChengeTime = GameData.GetNowDayTime();
			}
			break;
		case 2:	//1か3に移行
			if( GameData.GetSaveLoadData().GetSystemData().m_FaceChengeTime.AddSeconds( 90.0f ) < GameData.GetNowDayTime() ) {
				GameData.m_FaceTapCnt = 0;
				GameData.GetSaveLoadData().GetSystemData().m_FaceFg = 1;
				GameData.GetSaveLoadData().GetSystemData().m_FaceChengeTime = GameData.GetNowDayTime();
			}
			else if( GameData.m_FaceTapCnt >= 15 ) {
				GameData.m_FaceTapCnt = 0;
				GameData.GetSaveLoadData().GetSystemData().m_FaceFg = 3;
				GameData.GetSaveLoadData().GetSystemData().m_FaceChengeTime = GameData.GetNowDayTime();
			}
			break;
		case 3:	//2に戻る
			// Face 3 has no higher state: any tap clears the count and restarts the 60 s timer, so
			// steady tapping keeps it.
			if( GameData.GetSaveLoadData().GetSystemData().m_FaceChengeTime.AddSeconds( 60.0f ) < GameData.GetNowDayTime() ) {
				GameData.m_FaceTapCnt = 0;
				GameData.GetSaveLoadData().GetSystemData().m_FaceFg = 2;
				GameData.GetSaveLoadData().GetSystemData().m_FaceChengeTime = GameData.GetNowDayTime();
			}
			else if( GameData.m_FaceTapCnt > 0 ) {
				GameData.m_FaceTapCnt = 0;
				GameData.GetSaveLoadData().GetSystemData().m_FaceChengeTime = GameData.GetNowDayTime();
			}
			break;
		}
	}
}
