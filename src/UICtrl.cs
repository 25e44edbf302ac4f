/*
 * Draws two timed overlays: a flashing line effect and a message banner. Start methods record
 * start times, Update refreshes the base scale, and OnGUI derives alpha from elapsed time.
 */
using UnityEngine;

public class UICtrl : UIDrawBase {

	public Texture m_line_effect;

	public Texture m_massage00;
	public Texture m_massage01;
	public Texture m_massage02;

	// Use this for initialization
	void Awake () {
	}
	void Start () {
	
	}

	private bool m_DrawFg = true;
	public void SetDrawFg(bool fg)	{	m_DrawFg = fg;	}
	public bool GetDrawFg()	{	return m_DrawFg;	}

	private int m_effect_fg;
	private float m_line_effect_time = 0.0f;
	private float alpha_time_effect = 0.2f;
	/// <summary>
	/// Codes 0 and 1 last 0.75 seconds, 2 lasts 0.2; any other code keeps the previous duration.
	/// </summary>
	public void StartLineEffect(int fg)
	{
		m_effect_fg = 1;
		if(fg == 0)
		{
			alpha_time_effect = 0.75f;
		}
		else if(fg == 1)
		{
			alpha_time_effect = 0.75f;
		}
		else if(fg == 2)
		{
			alpha_time_effect = 0.2f;
		}
		
		m_line_effect_time = Time.time;
	}

	private Vector2 m_line_effect_vec = Vector2.zero;
	public void StartLineEffect(Vector2 vec)
	{
		m_effect_fg = 2;
		m_line_effect_vec = vec;
		alpha_time_effect = 0.75f;
		
		m_line_effect_time = Time.time;
	}


	private int m_massege_type;
	private float m_massage_time =0;
	private float massage_time_effect = 0.2f;
	private float massage_offset;
	public void StartMassageEffect(int fg)
	{
		m_massege_type = fg;
		if(fg == -1)
		{
			m_massage_time = 0.0f;
		}
		else
		{
			m_massage_time = 5.0f;
			massage_offset = -massage_offset;
			// The start time goes into massage_time_effect, while m_massage_time holds the
			// 5-second hold length.
			massage_time_effect = Time.time;
		}
	}

	void Update () {
		Prop();
	}
	
	void OnGUI()
	{
		if(m_DrawFg == true)
		{
			DrawUI();		
		}
	}

	/// <summary>
	/// バナー表示
	/// </summary>
	void DrawUI()
	{ 
		
		// Only the line effect is skipped while GameData.IsPause() is true.
		if(GameData.IsPause() == false)
		{
			if(m_line_effect_time > 0.0f)
			{
				if( m_line_effect_time + alpha_time_effect > Time.time)
				{
					
					// Alpha falls linearly: 0.3 s into a 0.75 s effect gives 1 - 0.3/0.75 = 0.6. A
					// new random angle each OnGUI call makes the lines jitter.
					float alpha = 1.0f - (Time.time - m_line_effect_time) * (1.0f/alpha_time_effect);
					
					if(m_effect_fg == 1)
					{
						DrawTextureTRS( m_line_effect, new Vector2(3, 3), Random.Range(0.0f,359.0f), new Vector2(0, 0),
						               2,2,alpha);
					}
					else if(m_effect_fg == 2)
					{
						DrawTextureTRS_Vec2( m_line_effect, new Vector2(2.5f, 2.5f), Random.Range(0.0f,359.0f), new Vector2(m_line_effect_vec.x, m_line_effect_vec.y),
						                    alpha);
					}
				}
				else
				{
					m_line_effect_time = 0;
				}
			}
		}
		
		
		if(m_massage_time > 0.0f)
		{
			
			float display_time = 1.0f;
			// The banner holds full alpha for 5 seconds and fades over the sixth: at 5.5 s alpha
			// is 1 + (5 - 5.5) = 0.5; earlier values above 1 are clamped.
			if(m_massage_time + massage_time_effect + display_time > Time.time)
			{
				
				float alpha = 1.0f;
				
				if(m_massage_time + massage_time_effect < (Time.time + display_time))
				{
					alpha +=  m_massage_time + massage_time_effect - Time.time;
				}
				
				
				if(alpha > 1.0f) alpha = 1.0f;
				
				Texture texm = m_massage01;
				// Any type other than 0 shows the second texture.
				if( m_massege_type == 0) texm = m_massage00;
				else if( m_massege_type == 1) texm = m_massage01;
				
				DrawTextureTRS(texm, new Vector2(0.0f, -0.02f), 2,3, alpha);		
			}
			else
			{
				m_massage_time = 0.0f;
			}
		}
	}
}
