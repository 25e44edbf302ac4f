/*
 * Holds the game's fixed tuning values and lookups: numeric limits, spawn offsets with random
 * jitter, per-level upgrade rows loaded from spreadsheet assets, background stage selection, and a
 * static map-unit table with prefab and parent-path mappings. XLSParamSetup has to run before any
 * upgrade getter, because those getters read m_UpgradeParam directly. The upgrade getters share
 * one convention: level 1 reads row 0, so each turns a level into the row index level-1. The
 * exception is GetFarNextLevelValue, which reads row level, the row for the next level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameParameter
{
	//  -- 値Max ------------------------------------
	private const ulong		m_ValueMax		    = 999999999999999;		//   999-999-999-999-999
	//  -- 増加個体Max ------------------------------
	private const float			m_SleepWaitMax  	= 6 * 60 * 60;			//  6H
	/// <summary>
	/// The const offsets are usable inside the static array initializer below.
	/// </summary>
	private const float 		offsety    = 50.0f;
	private const float 		offsetx    = 100.0f;
	//  -- バナナパラメータ -------------------------
	public static ExcelData_UpgradeParam	m_UpgradeParam;
	// --- ボディ個体パラメータ ---------------------
	public static ExcelData_BodyParam		m_BodyParam;

	// 生成場所
	public static Vector3[] m_FAPPosVec = new Vector3[]{
		new Vector3( 0, 0, 0),
		new Vector3( offsetx + 0,  offsety + 0, 0),
		new Vector3( offsetx+  0, -offsety - 0, 0),
		new Vector3( offsetx*2 + 0,  offsety + 0, 0),
		new Vector3( offsetx*2 + 0, -offsety - 0, 0),
		new Vector3(-offsetx - 0,  offsety + 0, 0),
		new Vector3(-offsetx - 0, -offsety - 0, 0),
		new Vector3(-offsetx*2 - 0,  offsety + 0, 0),
		new Vector3(-offsetx*2 - 0, -offsety - 0, 0),
		new Vector3( 0,  offsety, 0),
		new Vector3( 0, -offsety, 0),
	};
	// マス間を定数化
	public static float MAP_INTER_DIST = 10.0f;

	// マップパラメータ
	private static CUnitParamData[]			m_UnitParamList = new CUnitParamData[]{
			new CUnitParamData( PMTYPE.CHARA,			"CH ", UNITTYPE.CHARA,		UNITKIND.HAMU,					PREFABTYPE.CHARA,			PSTYPE.CH_HAM_WAIT,		
								false,	false,	false,	false,	UNITDESTROYTYPE.CHARA, 10),// プレイヤーハム
			new CUnitParamData( PMTYPE.EFFECT,			"EFF タッチ", UNITTYPE.EFFECT,		UNITKIND.EF_TOUCH_POINT,		PREFABTYPE.EFFECT,			PSTYPE.EF_TOUCH_POINT,
								false,	true,	true,	false,	UNITDESTROYTYPE.NULL, 10),// タッチ演出
			new CUnitParamData( PMTYPE.EFFECT,			"EFF カーソル", UNITTYPE.CURSOR,		UNITKIND.EF_MAP_CURSOR,			PREFABTYPE.EFFECT_CURSOR,		PSTYPE.EF_MAP_CURSOR,
								false,	true,	true,	false,	UNITDESTROYTYPE.NULL, 10),// プレイヤーカーソル演
			new CUnitParamData( PMTYPE.EFFECT,			"EFF カーソルAF", UNITTYPE.CURSOR,		UNITKIND.EF_MAP_CURSOR_AF,		PREFABTYPE.EFFECT_CURSOR,		PSTYPE.EF_MAP_CURSOR,
								false,	true,	true,	false,	UNITDESTROYTYPE.NULL, 10),// プレイヤーカーソル演（自動探索）
	};

	//=============================================================================
	//	パラメータ設定
	//=============================================================================
	public static void XLSParamSetup()
	{
		// エクセルデータ
		if( m_UpgradeParam == null){
			// Loading only when the field is null lets repeated setup calls reuse the already
			// loaded asset.
			m_UpgradeParam = Resources.Load<ExcelData_UpgradeParam>("PramData/ExcelData_UpgradeParam");
		}

		// エクセルデータ
		if( m_BodyParam == null){
			m_BodyParam = Resources.Load<ExcelData_BodyParam>("PramData/ExcelData_BodyParam");
		}
	}

	//=============================================================================
	// 値取得
	//=============================================================================
	// ゲームパラメータ
	public static ulong GetValueMax()				{		return GameParameter.m_ValueMax;		}
	public static float GetSleepWaitMax()			{		return GameParameter.m_SleepWaitMax;	}
	public static ulong GetBonusRa()				{		return 1;								}	// テスト用で、レア個体ボーナスを1に変更
	public static int GetBonusCntMax()				{		return 3;								}//最大3個体ゲット

	public static float GetParticleTime()	{		return 180.0f;                                                                     }
	/// <summary>
	/// Copies anchor pos and adds random jitter of 0 to 16 on x and 0 to 15 on y. For example, pos
	/// 3 has anchor (200, 50, 0), so the result has x between 200 and 216 and y between 50 and 65.
	/// pos has to be 0 to 10, or the array index throws.
	/// </summary>
	public static Vector3 GetFAPPosVec( int pos, int fg = 1 )
    {
        float ay = 16;
        float by = 15;

        int ff_pos = pos;
        Vector3 pos_vec = new Vector3( m_FAPPosVec[ff_pos].x, m_FAPPosVec[ff_pos].y, m_FAPPosVec[ff_pos].z );
        float rx        = UnityEngine.Random.Range( 0, ay );
        float ry        = UnityEngine.Random.Range( 0, by );
        return new Vector3( pos_vec.x + rx, pos_vec.y + ry, pos_vec.z );
    }

	// 背景取得
	public static int GetBgChengeNo(int farm_cnt){
		int no = 0;

		if( farm_cnt > 12){
			no = 6;
		}else
		if( farm_cnt > 10){
			no = 5;
		}else
		if( farm_cnt > 7){
			no = 4;
		}else
		if( farm_cnt > 5){
			no = 3;
		}else
		if( farm_cnt > 3){
			no = 2;
		}else
		if( farm_cnt > 1){
			no = 1;
		}

		return no;
	}

	//=============================================================================
	// ボーナス取得
	//=============================================================================
	// 表情アイコン取得
	public static int FaceIconBonusRate( int face ){
		int rate = 0;
		switch( face ){ 
		case 0: rate =  0; break;	//  -  - 0倍
		case 1: rate = 20; break;	// \(^o^)/ - 20%
		case 2: rate = 50; break;	// ♪(^∇^*) - 50%
		case 3: rate = 70; break;	// Oh!!  - 70%
		}
		return rate ;	
	}

	//=============================================================================
	// バナナ個体パラメータ取得
	//=============================================================================
	// リスト情報
	public static List<ExcelData_UpgradeParam.Param> GetUpgradeParamList( int f_id ){
		switch( f_id ){
		case 0: return m_UpgradeParam.list00; 
		case 1: return m_UpgradeParam.list01; 
		case 2: return m_UpgradeParam.list02; 
		case 3: return m_UpgradeParam.list03; 
		case 4: return m_UpgradeParam.list04; 
		case 5: return m_UpgradeParam.list05; 
		case 6: return m_UpgradeParam.list06; 
		case 7: return m_UpgradeParam.list07; 
		case 8: return m_UpgradeParam.list08; 
		case 9: return m_UpgradeParam.list09; 
		case 10: return m_UpgradeParam.list10; 
		case 11: return m_UpgradeParam.list11; 
		case 12: return m_UpgradeParam.list12; 
		default: return null;
		}
	}

    // 待ち時間乱数 - アップグレード数値
    public static float GetFAPWait( int f_no, int level){
		// Level 0 means not upgraded, so no row is read.
		if( level == 0){ return 0.0f; }
		level--;

		List<ExcelData_UpgradeParam.Param> prm = GameParameter.GetUpgradeParamList( f_no );
        // Picks a random wait between the row's two bounds. For example, level 3 reads row 2.
        return UnityEngine.Random.Range( prm[level].NextWaitA, prm[level].NextWaitB);
	}

    // 生存時間乱数 - アップグレード数値
    public static float GetFAPLifeTime( int f_no, int level){
		if( level == 0){ return 0.0f; }
		level--;

		List<ExcelData_UpgradeParam.Param> prm = GameParameter.GetUpgradeParamList( f_no );
		// The same row lookup as GetFAPWait, but with the life-time bounds.
		return UnityEngine.Random.Range( prm[level].APLifeTimeA, prm[level].APLifeTimeB);
	}

    // サイクル時間
    public static float GetFAPCycleTime( int f_no, int level){
		if( level == 0){ return 0.0f; }

		// Both callees turn the level into the spreadsheet row themselves.
		return GameParameter.GetFAPWait( f_no, level) + GameParameter.GetFAPLifeTime( f_no, level);
	}

    // 収穫量
    public static ulong GetFarTapTomatoValue(int level){
		// Level 0 or below yields nothing without touching the list.
		if( level <= 0){ return 0; }

		// Tap harvest always comes from list 0, whatever the farm.
		List<ExcelData_UpgradeParam.Param> prm = GameParameter.GetUpgradeParamList( 0 );
		return (ulong) prm[level-1].TapHarvestValue;
    }
    // 収穫量
    public static int GetFarSECTomatoValue( int f_no, int level){
		if( level <= 0){ return 0; }

		List<ExcelData_UpgradeParam.Param> prm = GameParameter.GetUpgradeParamList( f_no );
		// The cast to int narrows the spreadsheet value.
		return (int) prm[level-1].HarvestValue;
	}

    public static ulong GetFarGetTomatoValue(int f_no, int level)
    {
        // Widens the int harvest to ulong; level 0 or below still gives 0.
        return (ulong) GetFarSECTomatoValue(f_no, level);
    }

    // 次レベルアップ値
    public static ulong GetFarNextLevelValue( int f_no, int level){
	    // Unlike the other getters, level 0 is valid here, because prm[level] is the cost of
	    // reaching the next level.
	    if( level < 0){ return 0; }

		List<ExcelData_UpgradeParam.Param> prm = GameParameter.GetUpgradeParamList( f_no );
		// Past the last row there is no next level, so the largest ulong is returned as a cost
		// that can never be met. For example, with 5 rows, level 5 returns ulong.MaxValue.
		if( prm.Count <= level){ return ulong.MaxValue; }
		return prm[level].RikopinValue;
	}

	//=============================================================================
	// マップユニット
	//=============================================================================
	// マップユニットテーブル取得
	public static CUnitParamData GetUnitParamData(UNITKIND kind){
		if( kind == UNITKIND.NULL){
			return null;
		}
		// Only NULL is turned away; any other kind indexes the table directly.
		return m_UnitParamList[(int)kind];
	}
	/// <summary>
	/// A linear scan that returns the first exact label match, trailing spaces included ("CH "
	/// needs its space), or null when nothing matches.
	/// </summary>
	public static CUnitParamData GetUnitParamDataLabel( string label ){
		foreach( CUnitParamData  itm in GameParameter.m_UnitParamList ){
			if( itm.m_Label == label ){
				return itm;
			}
		}
		return null;
	}

	// 個体タイプ取得
	public static UNITTYPE GetUnitType(UNITKIND kind){
		// Going through GetUnitParamData means a NULL kind yields UNITTYPE.NULL rather than an
		// index into the table.
		CUnitParamData data = GetUnitParamData(kind);
		if( data != null){
			return data.m_Type;
		}

		return UNITTYPE.NULL;
	}

	// プレハブ取得
	public static string GetUnitPrefabPath( PREFABTYPE type ){
		// Paths are relative to a Resources folder; several types share a prefab, and any type not
		// listed falls back to MapUnitObject.
		string path = string.Empty;
		switch( type ){
		case PREFABTYPE.BACKGOROUND:	path = "Prefabs/MapBKObject";			break;
		case PREFABTYPE.CHARA:			path = "Prefabs/CHBBSprite";				break;
		case PREFABTYPE.ENEMY:			path = "Prefabs/MapCharaEnemyObject";	break;
		case PREFABTYPE.ITEM:			path = "Prefabs/MapItemObject";			break;
		case PREFABTYPE.BLOCK:			path = "Prefabs/MapBlockObject";		break;
		case PREFABTYPE.BLOCK_SLOOP:	path = "Prefabs/MapBlockSloopObject";	break;
		case PREFABTYPE.EFFECT:			path = "Prefabs/MapEffectObject";		break;
		case PREFABTYPE.EFFECT_CURSOR:	path = "Prefabs/MapEffectCursor";		break;
		case PREFABTYPE.GIMIC:			path = "Prefabs/MapItemObject";			break;	// 仮置き
		case PREFABTYPE.GIMIC_HIT:		path = "Prefabs/MapUnitObject";			break;	// 仮置き.
		case PREFABTYPE.FRUIT_TOMAT:	path = "Prefabs/FruitPanel";			break;	// 図鑑のふだ
		case PREFABTYPE.VALUE_EFFECT:	path = "Prefabs/ValueTextEffect";		break;
		case PREFABTYPE.VALUE_EFFECT2:	path = "Prefabs/ValueTextEffect2";		break;
        case PREFABTYPE.BONUS_CHARA:    path = "Prefabs/BonusChara";            break;	// ボーナス時のハムスター
		default:						path = "Prefabs/MapUnitObject";			break;
		}

		return path;
	}

	// 親Objパス取得
	public static string GetUnitSetPath( UNITKIND kind ){
		string path = string.Empty;
		// The parent path depends on the unit's type, not its kind, so kinds of the same type
		// share a parent. For example, GIMMICK and GIMMICK_WATER both map to /Field/Gimic.
		UNITTYPE type = GetUnitType( kind );
		switch( type ){
		case UNITTYPE.BLOCK: 			path = "/Field/MapObje";		break;
		case UNITTYPE.GIMMICK:
		case UNITTYPE.GIMMICK_WATER:	path = "/Field/Gimic";	break;
		case UNITTYPE.CHARA:
		case UNITTYPE.CHARA_ENEMY:		path = "/Field/Chara";	break;
		case UNITTYPE.CURSOR:				path = "/Field/Cursor";	break;
		case UNITTYPE.EFFECT:			path = "/Field/Effect";	break;
		case UNITTYPE.BACKGROUND:		path = "/Field/MapObjeBack"; break;
		case UNITTYPE.NULL:				path = "Field";					break;
		default:						path = "/Field";				break;
		}
		return path;
	}
}

// ステージパラメータ
public class CStageParamData{
	// ラベル
	public string m_Label;
	public STAGETYPE m_type;

	public CStageParamData( string label, STAGETYPE type){
		this.m_Label = label;
		this.m_type = type;
	}
}

//=============================================================================
//	マップユニットパラメータ
//=============================================================================
// 穴掘り情報
public class CUnitChangeParamData{
	/// <summary>
	/// The default 10 is overwritten by every SetupData call.
	/// </summary>
	public int m_Hp = 10;
	public float m_EffectArea;
	public int m_AIPattern;
}

// ユニット
public class CUnitParamData{
	// ラベル
	public string m_Label;
	public UNITTYPE m_Type;
	// プレハブ
	public PREFABTYPE m_PrefabType;
	// 反転フラグ
	public bool m_ReverseFg;
	// マップ上空での設定
	public bool m_MapAirSetFg;
	// マップ上空での生性位置
	public bool m_MapCharaPilFg;
	// PM
	public PMTYPE m_PMType = PMTYPE.NULL;
	// 種類
	public UNITKIND m_Kind = UNITKIND.NULL;
	// パーティクル
	public PSTYPE m_PType = PSTYPE.NULL;
	// Kinematic
	public bool m_Kinematic = true;
	/// <summary>
	/// These defaults are replaced by the constructor, which always calls SetupData.
	/// </summary>
	public UNITDESTROYTYPE m_DestroyFg = UNITDESTROYTYPE.ITEM;
	// 変化情報
	public CUnitChangeParamData m_ChangePram = new CUnitChangeParamData();

	// コンストラクタ
	public CUnitParamData( PMTYPE pm_data, string label, UNITTYPE type, UNITKIND kind, PREFABTYPE pretype, PSTYPE ptype, 
								bool reverse_fg,  bool mapairset_fg, bool mapcharapil_fg, bool kinematic, 
								UNITDESTROYTYPE destory_fg, int hp ){
		// The constructor delegates to SetupData, so an existing entry can be refilled through the
		// same path.
		this.SetupData( pm_data, label, type, kind, pretype, ptype,
								reverse_fg,  mapairset_fg, mapcharapil_fg, kinematic, 
								destory_fg, hp );
	}

	// データ設定
	public void SetupData(PMTYPE pm_data, string label, UNITTYPE type, UNITKIND kind, PREFABTYPE pretype, PSTYPE ptype, 
					bool reverse_fg,  bool mapairset_fg, bool mapcharapil_fg, bool kinematic, 
					UNITDESTROYTYPE destory_fg, int hp ){
		this.m_PMType = pm_data;
		this.m_Label = label;
		this.m_Type = type;
		this.m_Kind = kind;
		this.m_PrefabType = pretype;
		this.m_PType = ptype;
		this.m_Kinematic = kinematic;
		this.m_ReverseFg = reverse_fg;
		this.m_MapAirSetFg = mapairset_fg;
		this.m_MapCharaPilFg = mapcharapil_fg;
		this.m_DestroyFg = destory_fg;
		// hp goes into the shared change-data object rather than into a field of this class.
		this.m_ChangePram.m_Hp = hp;
	}
}

//=============================================================================
//	スクリプト化されたオブジェクトデータ
//=============================================================================
//	[基礎型]
public class ParamBase
{
	public int    ID;
	public string Name;
}
