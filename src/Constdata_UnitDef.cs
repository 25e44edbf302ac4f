using UnityEngine;

//BGM類
public enum GameBGMType
{
	NULL = 0,
	BGM_01,
	BGM_02,
	BGM_03,
}

//効果音類
public enum GameSEType
{
	/// <summary>
	/// Members take implicit sequential values, so inserting one shifts every later value.
	/// </summary>
	NULL = 0,
	OK,
	CANCEL,//キャンセル
	SEL,//選択
	NG,//警告
	CLOSE,
	HIT,
	CAMERA,//カメラ
	No04,
	No05,
	No06,
	TomatTap,
	TomatApp00,//出現
	TomatApp01,//出現
	TomatGet00,
	TomatGet01,
	No12,
	No13,
	No14,
	No15,
	No16,
	No17,
	No18,
	No19,
	No20,
	No21,
	No22,
	No23,
	MenuOpen,
	NEWS,
	ChengeFarm,
	ChengeBG,
	DoBuy,
	UpgradeFarm,
	UnlockFarm,
	StatsChenge,
	UISelectNew,
	OmenBonus,
	GetBonus00,
	GetBonus01,
}

//シーン種類
public enum GameSceneType
{
	NULL = 0,
	INIT,
	TITLE,
	FIELD,
	SCORE,
}

//ゲーム更新種類
public enum GameUpdateType
{
	/// <summary>
	/// The fruit sends TAP_TOMAT on each scoring bounce and FIRSTPLAY_TEST after its appearance.
	/// </summary>
	NULL = 0,
	FORMAT,
	START,
	SCORE,
	GAME,
	ENDING,
	TAP_TOMAT,
	TAP_BONUS,
	FARM_LEVELUP,
	BG_CHENGE,
	CHARA_CHENGE,
	ItemPurchase,
	ItemPurchaseM,
	SNSFEED,
	MASSAGE_EFFECT,
	FIRSTPLAY_TEST,
	HOME,
	URL,
	TEST,
	TEST2,
}

//画像種類定義
//Unity上で画像に、この表記のあるものを取得できるようにします。
/*Ex
	[アイテム]の言葉はUnity上の表示尾物です。
	執拗プロジェクトでは、食べ物なので、[食物]にしています。
			Name: [アイテム]_「アイテム名 記号」
				◆添え字 定義
				_icon : アイコンデータ
				_001	: 画像データ001

			
	------ Unity ------
	texture_data:	食物
					食物_tomat
						食物_tomat_icon
						食物_tomat_001
					食物_hamu
						食物_tomat_icon
						食物_tomat_001
*/
public enum IMAGEFTYPE
{
	/// <summary>
	/// NULL is -1 so real types start at 0 and MAX equals their count, 2.
	/// </summary>
	NULL = -1,
	TEXTURE = 0,
	SPRITE,
	MAX,
}

//プレハブオブジェクトの種類
/*Ex
	[オブジェクト]の言葉はUnity上の表示尾物です。
	執拗プロジェクトでは、食べ物なので、[食物]にしています。
	[練習] : 説明
	[オブジェクト] : 何オブジェクトか
	[5 Dir] : 8方向か4方向 か
	
		Name: [オブジェクト]_「オブジェクト名」_[5 Dir]_Prefab
	
	
	------ Unity ------
	Prefab:	食物
					食物_tomat_5 Dir_Prefab
					食物_hamu_5 Dir_Prefab
*/
public enum PREFABTYPE
{
	NULL = 0,
	BACKGOROUND,	//背景
	UNIT,			//ユニット
	CHARA,			//キャラ
	ENEMY,			//敵
	ITEM,			//アイテム
	BLOCK,			//ブロック
	BLOCK_SLOOP,	//斜めブロック
	GIMIC,			//ギミック
	GIMIC_HIT,		//叩かれるギミック
	EFFECT,			//エフェクト
	EFFECT_CURSOR,	//エフェクトカーソル
	FRUIT_TOMAT,	//フルーツトマト
	VALUE_EFFECT,	//+エフェクト
	VALUE_EFFECT2,	//+エフェクト
	BONUS_CHARA,	//食物で出るBONUSキャラ
	/// <summary>
	/// MAX is 16, one past the last member.
	/// </summary>
	MAX
}

//パーティクルタイプ 定義
public enum PTTYPE
{
	NULL = -1,
	/// <summary>
	/// MAX of 0 means no types are defined.
	/// </summary>
	MAX = 0
}

//パーティクルシステムタイプ 定義
//あんまり使う予定無いので。
//生成しないモノは、　※ 残置 で表記
public enum PSTYPE
{
	NULL = -1,
	GU_HAM_RADER_WAIT = 0,	//レーダー待機[ハム]0
	GU_HAM_RADER_FIND,		//レーダー発見[ハム]1
	CH_HAM_WAIT,			//(歩いてる)[ハム]2
	CH_HAM_WALK,			//(歩いてる)[ハム]3
	CH_HITUZI_WAIT,			//(歩いてる)[ひつじ]4
	CH_HITUZI_WALK,			//(歩いてる)[ひつじ]5
	CH_BHITUZI_WAIT,		//(歩いてる)[ビッグひつじ]6
	CH_BHITUZI_WALK,		//(歩いてる)[ビッグひつじ]7
	CH_SANKO_WAIT,			//(歩いてる)[サンコウちゃん]8
	CH_SANKO_WALK,			//(歩いてる)[サンコウちゃん]9
	EF_TOUCH_POINT,			//(歩いてる)[エフェクト　タッチ部分]10
	EF_MAP_CURSOR,			//(歩いてる)[エフェクト	地面カーソル]11

	/// <summary>
	/// MAX is 12, the number of entries from 0.
	/// </summary>
	MAX
}

//カテゴリータイプ定義
public enum PMTYPE
{
	NULL = -1,
	GRASSLAND = 0,		//草原
	CAVE,				//洞窟
	SNOW,				//雪原
	GLASS,				//ガラス
	UNIVERSE,			//宇宙
	GIMIC,				//ギミック
	CHARA,				//キャラ
	SETITEM,			//マップに配置する用アイテム
	EFFECT,				//エフェクト
	/// <summary>
	/// MAX is 9, the number of categories from 0.
	/// </summary>
	MAX
}

//面タイプ 定義
public enum STAGETYPE
{
	NULL = -1,
	MAX = 0
}

//ユニット消滅タイプの定義
public enum UNITDESTROYTYPE
{
	NULL = 0,
	CHARA,	//キャラが納める
	CLIC,	//クリックしてエサに変える
	ITEM,		//アイテムに変える
	DAMAGED, //ギミックに叩かれる
	MAX
}

// ユニットタイプの定義
public enum UNITTYPE
{
	NULL = 0,
	CHARA,
	CHARA_ENEMY,
	BLOCK,
	GIMMICK,
	GIMMICK_WATER,
	BACKGROUND,
	EFFECT,
	CURSOR,
	MAX
}

//ユニットの種類
public enum UNITKIND
{
	NULL = -1,
	HAMU=0,				//ハム
	EF_TOUCH_POINT,
	EF_MAP_CURSOR,
	EF_MAP_CURSOR_AF,
	/// <summary>
	/// MAX is 4, the number of kinds from 0.
	/// </summary>
	MAX
}

//行動モーションの定義
public enum MOTIONTYPE
{
	NULL = 0,
	WAIT,
	APPEA,//出現
	DEAD,
	DEAD_WAIT,//死亡待機中
	APPEA_DEAD_EFECT_A,
	MOVE,
	JAMP,
	MAX
}
