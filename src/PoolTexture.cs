/*
 * Loads the sprites for each PSTYPE once in Awake, along with the ten digit sprites. They are kept
 * in static tables indexed by the enum's int value and served by type and frame. Multi-frame
 * entries build sprite names by appending a two-digit frame number, and a name with no matching
 * sprite leaves a null in the list. The texture table follows the same scheme but is empty here.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PoolTexture : MonoBehaviour {
	public List<Sprite> m_sprites;
	public List<Sprite> m_no_sprites;

    private static CTexSetupData[] m_texdatas = { };

	/// <summary>
	/// Entries are read by position as m_spritedatas[(int)type], so each entry must sit at the
	/// index of the PSTYPE value it serves.
	/// </summary>
	private static CTexSetupData[] m_spritedatas = {
		new CTexSetupData(PSTYPE.GU_HAM_RADER_WAIT, 2, "chara/hamuanime", "hamu_r_"),
		new CTexSetupData(PSTYPE.GU_HAM_RADER_FIND, 2, "chara/hamuanime", "hamu_f_"),
		new CTexSetupData(PSTYPE.CH_HAM_WAIT, 2, "Chara/hamu", "hamu_walk"),
		new CTexSetupData(PSTYPE.CH_HAM_WAIT, 2, "Chara/hamu", "hamu_walk"),
		new CTexSetupData(PSTYPE.CH_HITUZI_WAIT, 2, "Chara/player", "hituzi_walk"),
		new CTexSetupData(PSTYPE.CH_HITUZI_WALK, 2, "Chara/player", "hituzi_walk"),
		new CTexSetupData(PSTYPE.CH_BHITUZI_WAIT, 2, "Chara/Enemy", "hituzi_e"),
		new CTexSetupData(PSTYPE.CH_BHITUZI_WALK, 2, "Chara/Enemy", "hituzi_e"),
		new CTexSetupData(PSTYPE.CH_SANKO_WAIT, 2, "Chara/Enemy", "sannko_w"),
		new CTexSetupData(PSTYPE.CH_SANKO_WALK, 2, "Chara/Enemy", "sannko_w"),
		new CTexSetupData(PSTYPE.EF_TOUCH_POINT, 1, "Sprite/UI_Pac02", "goal_point_eff"),
		new CTexSetupData(PSTYPE.EF_MAP_CURSOR, 1, "Sprite/UI_Pac02", "map_cursor"),
	};

	#region Unity Function
    private void Awake()
    {
		foreach(var data in m_texdatas){
			data.m_textures = new List<Texture>(); 

			if(data.m_Cnt == 1){
				data.m_textures.Add(LoadTexture(data.m_Fname));
			}else{
				for(int lop = 0; lop < data.m_Cnt; lop++){
					data.m_textures.Add(LoadTexture(GetTexFileName(data.m_TypeT, lop)));
				}
			}
		}

		Sprite[] allSprite = Resources.LoadAll<Sprite>("Image/");

		foreach(var data in m_spritedatas){
			data.m_sprites = new List<Sprite>();

			for(int lop = 0; lop < data.m_Cnt; lop++){
				// Array.Find returns null when no sprite has the name, so a missing frame becomes
				// a null element rather than an error. For example, an m_Cnt of 2 looks up m_Iname
				// + "00" and m_Iname + "01".
				data.m_sprites.Add(Array.Find(allSprite, sprite => sprite.name.Equals(GetSpriteName(data.m_TypeS, lop))));
			}
		}

        m_no_sprites = new List<Sprite>();

		for (int lop = 0; lop < 10; ++lop) {
			// Fills slots 0 to 9 with the sprites named "num00" through "num09", the order
			// GetNumTex relies on.
			m_no_sprites.Add(Array.Find(allSprite, sprite => sprite.name.Equals("num" + lop.ToString("D2"))));
		}

        //フリー 使ってないアセットを整理してくれる
        Resources.UnloadUnusedAssets();
    }

    private void Start(){}
    private void Update(){}
	#endregion

	public static string GetTexFileName(PTTYPE type, int pos)
	{
		CTexSetupData data = m_texdatas[(int)type];

		if(data.m_Cnt == 1){
			return data.m_Fname;
		}else{
			return data.m_Fname + pos.ToString("D2");
		}		
	}

	public static string GetSpriteFileName(PSTYPE type)
	{
		CTexSetupData data = m_spritedatas[(int)type];
		
		return data.m_Fname;	
	}

	public static string GetSpriteName(PSTYPE type, int pos)
	{
		CTexSetupData data = m_spritedatas[(int)type];
		
		if(data.m_Cnt == 1){
			return data.m_Iname;
		}else{
			return data.m_Iname + pos.ToString("D2");
		}		
	}

    private Texture LoadTexture(string fname)
    {
        return Resources.Load(fname) as Texture;
    }

	private Sprite LoadSprite(string fname)
	{
		return Resources.Load<Sprite>(fname);
	}

	/// <summary>
	/// アセットのロードの仕方が違うので暫定的に
	/// 同じ名前の画像があるとエラーになるため注意
	/// </summary>
	public static Sprite LoadSpritePac(string fileName, string spriteName){

		Sprite[] allSprite = Resources.LoadAll<Sprite>(fileName);

		return Array.Find(allSprite, sprite => sprite.name.Equals(spriteName));
	}

	#region 外部取得メソッド
	
	public Texture GetTexture(PTTYPE type, int frm){
        // Only the type is range-checked; frm must lie between 0 and GetTexFrmMax(type) - 1, or
        // the list indexer throws.
        if ( m_texdatas.GetLength(0)<= (int)type || type == PTTYPE.NULL)
        {
            return null;
        }
        
        return m_texdatas[(int)type].m_textures[frm];
	}

	public Sprite GetSprite(PSTYPE type, int frm){
        if ( m_spritedatas.GetLength(0)<= (int)type || type == PSTYPE.NULL)
        {
            return null;
        }
        
        return m_spritedatas[(int)type].m_sprites[frm];
	}

	public Texture GetSpriteInTexture(PSTYPE type, int frm){
		Sprite ttt = GetSprite(type, frm);
		if (ttt == null)
			return null;
		// Returns the whole texture behind the sprite, which for a packed sheet holds more than
		// this sprite.
		return ttt.texture;
	}

	public int GetTexFrmMax(PTTYPE type)
	{
        if ( m_texdatas.GetLength(0)<= (int)type || type == PTTYPE.NULL)
        {
            return 0;
        }
        
        return m_texdatas[(int)type].m_Cnt;
	}

	public int GetSpriteFrmMax(PSTYPE type)
	{
        if ( m_spritedatas.GetLength(0)<= (int)type || type == PSTYPE.NULL)
        {
            return 0;
        }
        
        return m_spritedatas[(int)type].m_Cnt;
	}

	/// <summary>
	/// Splits a number into decimal digits, least significant first: 305 gives [5, 0, 3] and 0
	/// gives [0]. For a negative input the C# remainder keeps the sign, so -12 gives [-2, -1],
	/// which GetNumTex turns into null.
	/// </summary>
	public List<int> SutiKetaBunri(int set_value)
	{
		List<int> result = new List<int>();

		int amari = set_value;
		
		for(;;){
			int bunri = amari % 10;
			amari = amari / 10;
			result.Add(bunri);
			if(amari == 0){
				break;
			}
		}

		return result;
	}

	public Sprite GetNumTex(int num){
		if (num < 0 || num >= 10)
			return null;

		return m_no_sprites [num];
	}

	/// <summary>
	/// Forces the sign of x while keeping its size: (2, 1, 1) gives (-2, 1, 1) with fg true and (2,
	/// 1, 1) with fg false; y and z are untouched.
	/// </summary>
	public Vector3 GetReverseSCVec(Vector3 VecSC, bool fg){
		Vector3 result = VecSC;
		if (fg) {
			result.x = -1.0f * Mathf.Abs (result.x);
		} else {
			result.x = 1.0f * Mathf.Abs (result.x);
		}
		
		return result;
	}

	#endregion

}
