/*
 * Runs the ticker bar and the counters at the top of the screen. MassageCountIE loops forever,
 * easing the displayed stock total and per-second value toward the save data and writing them to
 * three Text objects. MassageTxtAnime scrolls the message text from right to left; each pass that
 * leaves the left edge falls back to news, and between passes it takes up the reservation flags
 * that DoNewsMassage sets. ChengeMassageTxt picks text, color and sound for each type and stores
 * m_MassageID, which sets scroll speed and whether a reservation may interrupt.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
//---------------------------------------------

public class DispTextCtrl : MonoBehaviour {
	/// <summary>
	/// The order of values matters: the reservation scan takes the lowest set index first, values
	/// up to News count as interruptible, and MAX sizes the flag array.
	/// </summary>
	public enum MassageType {
		NULL = 0,		//ない
		News,			//デフォルトのニュース
		PetMassage,		//ペットのメッセージ
		PlayerTitale,	//称号をかくとく
		Pet,			//ペットを獲得
		Item,			//ショップに新しいアイテム
		Farm,			//新しいファームが追加
		Achievement,	//新しいアチーブメント
		Ending,			//エンディング
		MAX,
	};

	/// <summary>
	/// Type now on the ticker; decides scroll speed, interruptibility and whether a finished pass
	/// ends everything.
	/// </summary>
	MassageType 		m_MassageID;
	/// <summary>
	/// Counts news rotations; reaching m_NewsTextRa resets it and swaps in a pet message, so every
	/// fourth rotation is a pet line.
	/// </summary>
	int 				m_NewsTextCount;

	const int 			m_NewsTextRa	= 4;
	/// <summary>
	/// Entries per block in the text lists: 27 news lines per farm, 5 pet lines per pet index.
	/// </summary>
	const int 			m_set_cnt_news	= 27;
	const int 			m_set_cnt_pet	= 5;

	public GameObject	m_MassageTxtObj;

	public GameObject	m_TotalValueObj00;		//PARのとなりのとろまと総数
	public GameObject	m_TotalValueObj01;		//URAのとなりのとろまと総数
	public GameObject	m_TSECValueObj;			//T：SEC
	public GameObject	m_PlayerTitleObj;		//プレイヤータイトル

	//予約フラグ
	bool[]				m_TextReservationFg	= new bool[(int)MassageType.MAX];

	/// <summary>
	/// Set by DoNewsMassage and used and cleared to -1 by the Achievement case; a later call before
	/// that overwrites it.
	/// </summary>
	int					m_ParticleID = -1;

	//数字を飛ばすための
	ulong				m_disp_rikopin_value;
	/// <summary>
	/// Eased display values; both are ulong, and the easing steps never go past the target, so the
	/// subtraction cannot wrap.
	/// </summary>
	ulong				m_disp_sec_value;

	//----------------------------------------------------------
	//	AWAKE
	//----------------------------------------------------------
	public virtual void Awake () {
		//ここでも予約状況をりせっと
		for( int lop=0; lop<(int)MassageType.MAX; lop++) {
			// Clears every reservation so no message is pending before the ticker starts.
			m_TextReservationFg[lop] = false;
		}
	}

	void Start () {
		//全体のとろまと総数を表示する
		StartCoroutine( MassageCountIE() );

		//画面上を右から左にメッセージ文字が流れる
		StartCoroutine( MassageTxtAnime() );
	}

	void Update () {}

	//----------------------------------------------------------
	//	フラグのみ。リセットは一定周期で流れるIEにて流れる。
	//----------------------------------------------------------
	public bool DoNewsMassage( MassageType type , int p_id = -1 ) {
		// Only raises a flag; two calls of one type before it plays merge into one message.
		m_TextReservationFg[(int)type] = true;
		m_ParticleID = p_id;
		return true;
	}

	//文字リセットのみ行う
	public void ReSetMassage() {
		// Clears the text only; position and m_MassageID stay, so scrolling goes on with a blank
		// line.
		m_MassageTxtObj.GetComponent<Text>().text = string.Empty;
	}

	IEnumerator MassageCountIE() {
		while(true) {
			//ここで秒単位の取得数を更新
			m_disp_sec_value = GameData.GetSECTotalTomatoValue();

//--------------------------------------------------------------------------------------------------

			yield return new WaitForSeconds( 1.0f / 60.0f );
			// Counters freeze while paused; the loop still yields every frame.
			if( GameData.IsPause() == false ) {
				SaveLoadData save_data	= GameData.GetSaveLoadData();
				SaveLoadData.CCountData count_data = save_data.GetCountData();
				//素材表示を1以上差分なら徐々に増やす
				//素材表示
				if( count_data.GetStorageTomat() > m_disp_rikopin_value ) {
					// Each step closes half the gap plus one, so a gap of 1 still closes; from 0
					// toward 100: 51, 76, 89, 95, 98, 100, never past the target.
					m_disp_rikopin_value += (count_data.GetStorageTomat() - m_disp_rikopin_value)/2+1;
				}
				else if( count_data.GetStorageTomat() < m_disp_rikopin_value ) {
					m_disp_rikopin_value -= (m_disp_rikopin_value - count_data.GetStorageTomat())/2+1;
				}
				//秒間表示
				if( count_data.GetSecTomatValue() > m_disp_sec_value ) {
					// The loop reset m_disp_sec_value from GetSECTotalTomatoValue before the wait,
					// so this eases from that value, not from the last frame's display.
					m_disp_sec_value += (count_data.GetSecTomatValue() - m_disp_sec_value)/2+1;
				}
				else if( count_data.GetSecTomatValue() < m_disp_sec_value ) {
					m_disp_sec_value -= (m_disp_sec_value - count_data.GetSecTomatValue())/2+1;
				}
				//素材表示数
				Text text_ob00 = m_TotalValueObj00.GetComponent<Text>();
				Text text_ob01 = m_TotalValueObj01.GetComponent<Text>();
				// "#,0" groups thousands, so 1234567 shows as "1,234,567".
				var value_str = m_disp_rikopin_value.ToString("#,0");	//普通に表示する
				text_ob00.text = value_str;
				text_ob01.text = value_str;
				//一秒間獲得リコピン表示数
				Text text_ob03 = m_TSECValueObj.GetComponent<Text>();
				text_ob03.text = m_disp_sec_value.ToString("#,0");	//普通に表示する
				//一秒間獲得リコピン表示数
				if( GameData.GetGameSceneManager().GetEndingFg() == true ) {
					// During the ending the per-second counter shows a dash in place of the number
					// written just above.
					text_ob03.text = "ー";
				}
			}
			yield return null;
		}
	}

	//画面上を右から左にメッセージ文字が流れる
	IEnumerator MassageTxtAnime() {
		var startTime = Time.time;
		//ここでデフォルトでつける
		ChengeMassageTxt(MassageType.News);
		ChengePlayerTitle();

		if( m_MassageTxtObj == null ) {
			yield break;
		}

		float offset_speed = 3.7124999f;
		// Scrolling starts 2.5 s after Start.
		yield return new WaitForSeconds( 0.5f * 5 );

		// Text enters at x 700 and wraps once x falls below -1400, a 2100-unit pass.
		float side_r = 640 + 60;	//右サイド
		float side_l = 1280 + 120;	//左サイド
		var vec = m_MassageTxtObj.transform.localPosition;
		vec.x = side_r;
		m_MassageTxtObj.transform.localPosition = vec;
		while(true) {
			if(		GameData.IsPause() == false
			&&		GameData.IsProduction() == false ) {
				// About 50 units per second for news and pet lines (a 42 s pass) and 75 for
				// notices (28 s).
				offset_speed = Time.smoothDeltaTime * 50;
				if(	m_MassageID !=MassageType.News
				&&	m_MassageID !=MassageType.PetMassage ) {
					offset_speed = Time.smoothDeltaTime * 75;
				}
				vec = m_MassageTxtObj.transform.localPosition;
				vec.x -= offset_speed;
				if( vec.x < -side_l ) {
					//エンディングメッセージならここで終了
					if( m_MassageID == MassageType.Ending ) {
						// An ending message stops the coroutine after one pass, so the ticker no
						// longer moves or takes reservations.
						yield break;
					}
					// ニュースに戻す
					ChengeMassageTxt(MassageType.News);
					vec.x = side_r;
				}
				//エンディングが来たら、ニュース中でもかかわらず変更OR画面外に行った場合
				if( m_TextReservationFg[(int)MassageType.Ending] == true ) {
					vec.x = side_r;
					ChengeMassageTxt(MassageType.Ending);
					m_TextReservationFg[(int)MassageType.Ending] = false;
				}
				//ニュース情報が来たかな？
				//ポーズじゃなく、リザルト画面でなく、
				else if( GameData.IsUIMenu() == false ) {
					//ニュース中なら新しいニュースの挿入はしない
					if( (int)m_MassageID <= (int)MassageType.News
						|| m_MassageID == MassageType.PetMassage ) {
						//一度流れたテキストは予約から消す
						for( int lop=0; lop<(int)MassageType.MAX; lop++) {
							if( m_TextReservationFg[lop] == true ) {
								m_TextReservationFg[lop] = false;
								vec.x = side_r;
								// One reservation starts per frame; any others stay set and start
								// on later frames once the new one is interruptible again.
								ChengeMassageTxt((MassageType)lop);
								break;
							}
						}
					}
				}
				//ここで設定を行う
				m_MassageTxtObj.transform.localPosition = vec;
			}
			yield return null;
		}
	}
	//-------------------------------------------------
	//	プレイヤータイトルの更新
	//-------------------------------------------------
	public void ChengePlayerTitle()
	{
		//セーブデータから読み込み
		m_PlayerTitleObj.GetComponent<Text>().text = GameData.CurrentPlayerTitleName();
	}

	//流れる文字を変更
	void ChengeMassageTxt(MassageType massage_id) {
		// A type with no case leaves empty text in orange and m_MassageID unchanged.
		string		text = string.Empty;
		Color 		text_c	= new Color( (float)(128.0f/255.0f),
										(float)(214.0f/255.0f),
										(float)(248.0f/255.0f),
										1.0f);
		Color 		text_r	= new Color( (float)(244.0f/255.0f),
										(float)(140.0f/255.0f),
										(float)(140.0f/255.0f),
										1.0f);
		Color 		text_o	= new Color( (float)(236.0f/255.0f),
										(float)(152.0f/255.0f),
										(float)(75.0f/255.0f),
										1.0f);
		Color 		text_co	= text_o;

		switch( massage_id ) {
		case MassageType.Ending:
			// The ending uses the last entry of NewsTextlist.
			text = GameParameter.m_BodyParam.NewsTextlist[GameParameter.m_BodyParam.NewsTextlist.Count-1].Text;
			m_MassageID = massage_id;
			break;
		case MassageType.News:
		case MassageType.PetMassage:
			m_MassageID = MassageType.News;
			m_NewsTextCount += 1;
			// Example: the count goes from 3 to 4, resets to 0 and this call becomes a pet message
			// in red.
			if( m_NewsTextCount >= m_NewsTextRa ) {
				m_NewsTextCount = 0;
				m_MassageID = MassageType.PetMassage;
			}

			if( m_MassageID == MassageType.News ) {
				text_co = text_o;
				int 	farm_cnt	= GameData.ReleaseFarmCount() -1;
				// Random.Range with ints excludes the max, so with two released farms farm_cnt is
				// 1 and the index is 27 to 53.
				int 	text_no		= Random.Range(farm_cnt*m_set_cnt_news, farm_cnt*m_set_cnt_news+m_set_cnt_news);
				text = GameParameter.m_BodyParam.NewsTextlist[text_no].Text;
			}
			else {
				text_co = text_r;
				int 	pet_cnt		= GameData.GetSaveLoadData().GetSystemData().m_SpecialCurrent;
				// With m_SpecialCurrent 2 the index is 10 to 14.
				int 	text_no		= Random.Range(pet_cnt*m_set_cnt_pet, pet_cnt*m_set_cnt_pet+m_set_cnt_pet);
				text = GameParameter.m_BodyParam.PetsTextlist[text_no].Text;
			}
			break;

		//----------------------------------------
		//各アチーブでログ切り替えはここで。
		case MassageType.PlayerTitale:
			text_co = text_c;
			GameData.GetSoundCtrl().PlaySE( GameSEType.NEWS );
			text = @"ニュース速報：新しい称号を得ました";
			// Refreshes the title shown next to the ticker along with the notice.
			ChengePlayerTitle();
			m_MassageID = massage_id;
			break;
		case MassageType.Pet:
			text_co = text_c;
			GameData.GetSoundCtrl().PlaySE( GameSEType.NEWS );
			text = @"ニュース速報：新しいペットが増えました";
			m_MassageID = massage_id;
			break;
		case MassageType.Item:
			text_co = text_c;
			GameData.GetSoundCtrl().PlaySE( GameSEType.NEWS );
			text = @"ニュース速報：ショップに新しいアイテムが入荷しました";
			m_MassageID = massage_id;
			break;
		case MassageType.Farm:
			text_co = text_c;
			GameData.GetSoundCtrl().PlaySE( GameSEType.NEWS );
			text = @"ニュース速報：新しいファームが追加されました";
			m_MassageID = massage_id;
			break;
		case MassageType.Achievement:
			text_co = text_c;
			GameData.GetSoundCtrl().PlaySE( GameSEType.NEWS );
			// Plays the stored particle id and clears it, so a later achievement without an id
			// passes -1.
			GameData.PlayParticle(m_ParticleID);
			m_ParticleID = -1;
			text = @"ニュース速報：アチーブメントを獲得しました！";
			m_MassageID = massage_id;
			break;
		default:
			break;
		}

		m_MassageTxtObj.GetComponent<Text>().text = text;
		m_MassageTxtObj.GetComponent<Text>().color = text_co;
	}
}
