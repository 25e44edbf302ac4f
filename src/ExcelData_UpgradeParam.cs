/*
 * Holds the farm level table on one ScriptableObject asset as thirteen parallel lists that share
 * one serializable row type. The lists are separate named fields, not an array, so code that picks
 * a farm by number has to map that number onto one of them.
 */
using UnityEngine;
using System.Collections.Generic;

// 畑のレベル表 (Resources/PramData/ExcelData_UpgradeParam): list00..list12 = 畑, 行 = レベル-1
public class ExcelData_UpgradeParam : ScriptableObject
{
	public List<Param> list00 = new List<Param>();
	public List<Param> list01 = new List<Param>();
	public List<Param> list02 = new List<Param>();
	public List<Param> list03 = new List<Param>();
	public List<Param> list04 = new List<Param>();
	public List<Param> list05 = new List<Param>();
	public List<Param> list06 = new List<Param>();
	public List<Param> list07 = new List<Param>();
	public List<Param> list08 = new List<Param>();
	public List<Param> list09 = new List<Param>();
	public List<Param> list10 = new List<Param>();
	public List<Param> list11 = new List<Param>();
	public List<Param> list12 = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public float	NextWaitA;			// 出現間隔 (秒)
		public float	NextWaitB;
		public float	APLifeTimeA;		// 生存時間 (秒)
		public float	APLifeTimeB;
		/// <summary>
		/// TapHarvestValue is a ulong but HarvestValue is an int, so a per-second yield above
		/// int.MaxValue (2,147,483,647) cannot be stored in a row.
		/// </summary>
		public ulong	TapHarvestValue;	// list00のみ: タップ1回の収穫量
		public int		HarvestValue;		// 毎秒・1個あたりの収穫量
		public ulong	RikopinValue;		// この行のレベルにする値段 (行0 = 畑の解放)
	}
}
