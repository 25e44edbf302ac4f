/*
 * Holds the game's body parameter tables on one ScriptableObject asset: each public List field is
 * one table, and each element is one row of the nested class of the matching type. Unity
 * serializes the public fields and the [System.Serializable] row classes by field name, so
 * renaming a list or a column leaves that data behind in an asset that already exists. Six row
 * types extend ParamBase and add their own columns. The other four are plain rows with no shared
 * base.
 */
using UnityEngine;
using System.Collections.Generic;

// 本体パラメータ表 (Resources/PramData/ExcelData_BodyParam)
public class ExcelData_BodyParam : ScriptableObject
{
	public List<ItemParam>			Itemlist		= new List<ItemParam>();
	public List<AccountingParam>	Accountinglist	= new List<AccountingParam>();
	public List<AchievementParam>	Achievementlist	= new List<AchievementParam>();
	public List<PetsParam>			Petslist		= new List<PetsParam>();
	/// <summary>
	/// FarmParam declares no fields of its own, so each Farmlist row carries only the columns that
	/// ParamBase holds.
	/// </summary>
	public List<FarmParam>			Farmlist		= new List<FarmParam>();
	public List<DaialogParam>		Daialoglist		= new List<DaialogParam>();
	public List<BackGroundParam>	BackGroundlist	= new List<BackGroundParam>();
	public List<NewsTextParam>		NewsTextlist	= new List<NewsTextParam>();
	public List<PetsTextParam>		PetsTextlist	= new List<PetsTextParam>();
	public List<PlayerTitleParam>	PlayerTitmelist	= new List<PlayerTitleParam>();

	// ショップアイテム
	[System.Serializable]
	public class ItemParam : ParamBase
	{
		public int		IconID;
		public int		ConditionLevel;		// FarmIDの畑のレベル
		public int		FarmID;
		public int		EffectContents;		// 収穫量 +%
		/// <summary>
		/// The price is a ulong, so it can go far beyond int.MaxValue (2,147,483,647). Code that
		/// compares it with a player's money needs the same width to avoid truncation.
		/// </summary>
		public ulong	RikopinValue;		// 値段
		public string	Text00;
		public string	Text01;
		public string	Text02;
	}

	// 課金・動画アイテム
	[System.Serializable]
	public class AccountingParam : ParamBase
	{
		public int		ClassID;
		public int		EffectContents;		// 行0-2 個数, 行3-5 時間, 行6-7 ボーナスキャラ数
		public string	Text00;
		public string	Text01;
		public string	Text02;
	}

	// 実績
	[System.Serializable]
	public class AchievementParam : ParamBase
	{
		public int		IconID;
		public int		ConditionID;
		public ulong	ReleaseCondition;
		public int		ParticleID;
		public string	Text00;
		public string	Text01;
		public string	Text02;
	}

	// ペット
	[System.Serializable]
	public class PetsParam : ParamBase
	{
		public int		IconID;
		public int		ReleaseCondition;	// 称号番号
		public string	Text00;
		public string	Text01;
		public string	Text02;
	}

	// 畑
	[System.Serializable]
	public class FarmParam : ParamBase
	{
	}

	// ダイアログ (Dialog.DIALOG_ID順, ボタンはDialog.BUTTON_ID)
	[System.Serializable]
	public class DaialogParam
	{
		public string	Title;
		public int		YesID;
		public int		NoID;
		public string	Text00;
		public string	Text01;
		public string	Text02;
		public string	Text03;
		public string	Text04;
	}

	// 背景
	[System.Serializable]
	public class BackGroundParam
	{
		public int		BonusCharaID;
		public int		EffectID;
		public int		BGM_ID;
	}

	// ニュース
	[System.Serializable]
	public class NewsTextParam
	{
		public string	Text;
	}

	// ペットのひとこと
	[System.Serializable]
	public class PetsTextParam
	{
		public string	Text;
	}

	// 称号
	[System.Serializable]
	public class PlayerTitleParam : ParamBase
	{
		/// <summary>
		/// This is a ulong here, while PetsParam.ReleaseCondition is an int, so the two thresholds
		/// cannot be compared or swapped without a cast.
		/// </summary>
		public ulong	ReleaseCondition;	// 総売上
	}
}
