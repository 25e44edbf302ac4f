/*
 * Holds the setup for one texture or sprite sequence: the texture constructor sets a texture type
 * key, the sprite one a sprite type key and extra name; both set count and file name and start the
 * position at 0, leaving the lists null.
 */
using System.Collections.Generic;
using UnityEngine;

public class CTexSetupData
{
	public int			m_Cnt;
	public PTTYPE		m_TypeT;
	public PSTYPE		m_TypeS;
	public string		m_Fname;
	public string		m_Iname;

	public int			m_TexPos;
	public List<Texture>	m_textures;
	public List<Sprite>		m_sprites;

	/*-----------------------------------------------*/
	public CTexSetupData (PTTYPE type, int cnt, string fname)
	{
		m_Cnt = cnt;
		m_TypeT = type;
		m_Fname = fname;
		m_TexPos = 0;
	}

	/*-----------------------------------------------*/
	public CTexSetupData (PSTYPE type, int cnt, string fname, string iname)
	{
		m_Cnt = cnt;
		m_TypeS = type;
		m_Fname = fname;
		m_Iname = iname;
		m_TexPos = 0;
	}

	public void SetTypePos(int pos)
	{
		m_TexPos = pos;
	}
}
