/*
 * Plays a frame-by-frame texture animation on this object's renderer, loading one numbered texture
 * from Resources per Update call. Start picks the frame count, base path and blend mode from the
 * GameObject's name. BaseSetting then builds a new material and shows frame 0. AnimeStart switches
 * the state to PLAY, after which AnimeUpdate advances one frame per call and either loops or stops
 * at the count.
 */
using UnityEngine;

public class AOBase : MonoBehaviour 
{
	public enum AOType
	{
		NULL,
		WAIT,
		RESERVE,

		PLAY,

		MAX,
	};

	public int		m_FileCntMax;
	public string	m_BaseFileName = string.Empty;
	public AOType	m_AnimeFg;
	public int		m_AnmeFrm;
	public bool		m_LoopFg;
	private int		m_shader_fg;
	private Texture	m_tex;
	private Material m_materiarl;

	void Start () 
	{
		// Only the water object starts playing here, looping; the other named objects show frame 0
		// until AnimeStart is called.
		if (name == "AO_Water") 
		{
			BaseSetting(240,"Winter/Ocean/Water/Water_",0);
			AnimeStart(true);
		}
		else
		if (name == "AO_Bell") 
		{
			BaseSetting(240, "Winter/Ocean/Bell/Bell_",2);
		}
		else
		if (name == "AO_FireWork") 
		{
			BaseSetting(240, "Winter/Ocean/FireWork/FireWork_");
		}
		else
		if (name == "AO_HandRail") 
		{
			BaseSetting(240, "Winter/Ocean/HandRail/HandRail_",2);
		}
		else
		if (name == "AO_Dolphin") 
		{
			BaseSetting(174, "Winter/Ocean/Dolphin/Dolphin_",2);
		}
		else
		if (name == "AO_Meteor") 
		{
			BaseSetting(240, "Winter/Ocean/Meteor/Meteor_");
		}
		else
		if (name == "AO_HarpEffect") 
		{
			BaseSetting(72, "Winter/Ocean/HarpEffect/HarpEffect_");
		}
		else
		if (name == "AO_Whale") 
		{
			BaseSetting(116, "Winter/Ocean/Whale/Whale_");
		}
		else
		if (name == "AO_Penguin") 
		{
			BaseSetting(360, "Winter/Ocean/Penguin/Penguin_",2);
		}
		else
		if (name == "AO_Light") 
		{
			BaseSetting(240, "Winter/Ocean/Light/Light_");
		}
	}

	void Update () 
	{
		AnimeUpdate();
	}

	public void AnimeUpdate()
	{
		if (m_AnimeFg == AOType.PLAY)
		{
			m_AnmeFrm++;
			
			// With a count of 240, frames 1 to 239 are shown; reaching 240 restarts a looping run
			// at frame 0, while a one-shot run returns and keeps frame 239 on screen.
			if (m_AnmeFrm >= m_FileCntMax)
			{
				AnimeReSet();
				if (m_LoopFg)
				{
					AnimeStart(true);
				}
				else
				{
					return;
				}
			}

			ChangeTexture(m_AnmeFrm);
		}
	}

	private void ChangeTexture(int frm)
	{
		string texname;

		// D5 pads to five digits, so frame 7 of the water sequence loads
		// Winter/Ocean/Water/Water_00007.
		texname = m_BaseFileName + frm.ToString("D5");

		// The previously shown frame is released before the next one is loaded.
		if (m_tex) {
			Resources.UnloadAsset (m_tex);
		}
		m_tex = Resources.Load (texname) as Texture;

		this.GetComponent<Renderer>().material.mainTexture = m_tex;
	}

	/*-----------------------------------------------*/
	public void BaseSetting(int max_cnt, string pathname)
	{
		BaseSetting (max_cnt, pathname, 1);
	}

	/*-----------------------------------------------*/
	public void BaseSetting(int max_cnt, string pathname,int shader_fg)
	{
		m_FileCntMax = max_cnt;
		m_BaseFileName = pathname;
		m_shader_fg = shader_fg;
		AnimeReSet();

		// The two-argument overload passes 1, so additive blending is the default; 2 gives alpha
		// blending and any other value, such as the water's 0, uses Diffuse.
		if (m_shader_fg == 1) {
			m_materiarl = new Material (Shader.Find ("Particles/Additive"));
		} else if (m_shader_fg == 2) {
			m_materiarl = new Material (Shader.Find ("Particles/Alpha Blended"));
		} else {
			m_materiarl = new Material (Shader.Find ("Diffuse"));
		}
		this.GetComponent<Renderer>().material = m_materiarl;

		ChangeTexture(m_AnmeFrm);
	}

	/*-----------------------------------------------*/
	public void AnimeReSet()
	{
		m_AnimeFg = AOType.NULL;
		m_AnmeFrm = 0;
	}

	/*-----------------------------------------------*/
	public bool AnimeStart()
	{
		return AnimeStart (false);
	}

	/*-----------------------------------------------*/
	public bool AnimeStart(bool fg)
	{
		/* もし、アニメーション中なら */
		if ( DoAnime() )
		{
			// A call while already playing leaves the loop flag as it was.
			return false;
		}

		m_LoopFg = fg;
		m_AnimeFg = AOType.PLAY;

		return true;
	}

	/*-----------------------------------------------*/
	public bool DoAnime()
	{
		/* もし、アニメーション中なら */
		if (m_AnimeFg == AOType.PLAY)
		{
			return true;
		}

		return false;
	}
}
