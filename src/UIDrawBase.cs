/*
 * Provides OnGUI helpers that place textures and text by screen anchors and screen fractions,
 * scaled from a 1136x640 design size, plus a five-wide grid of layout buttons. Prop must run
 * before drawing, since DrawTextureTRS and DrawText read the scale it stores. Draws with scale or
 * rotation change GUI.matrix around the rect center and reset it afterwards.
 */
using UnityEngine;

public class UIDrawBase : MonoBehaviour {

	//デザインサイズ
	private Vector2 m_FrameSize = new Vector2(1136,640);

	//現在サイズスケール
	private Vector2 m_ScreenSc;

	private GUIStyle m_GuiStyle;
	private GUIStyleState m_styleState;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Prop () {	
		
		// Only the height ratio is used, as a uniform scale: on 1920x1080 it is 1080/640 = 1.6875,
		// so a 100-pixel texture draws 168.75 pixels wide.
		float sc_w = Screen.width/m_FrameSize.x;
		float sc_h = Screen.height/m_FrameSize.y;
		float sc = sc_h;
		m_ScreenSc = new Vector2(sc,sc);
	}

	/// <summary>
	/// TRS指定テクスチャ描画
	/// </summary>
	public Rect DrawTextureTRS(Texture inTex, int fg_x, int fg_y, float alpha)
	{
		return DrawTextureTRS(inTex, new Vector2(1.0f,1.0f), 0.0f, new Vector2(0,0),
		                      fg_x, fg_y, alpha);
	}

	public Rect DrawTextureTRS(Texture inTex, Vector2 inTran,int fg_x, int fg_y, float alpha)
	{	
		return DrawTextureTRS(inTex, new Vector2(1.0f,1.0f), 0.0f, inTran,
		                      fg_x, fg_y,alpha);
	}
	
	public Rect DrawTextureTRS(Texture inTex, float inRot, Vector2 inTran, int fg_x, int fg_y, float alpha)
	{
		return DrawTextureTRS(inTex, new Vector2(1.0f,1.0f), inRot, inTran,
		                      fg_x, fg_y,alpha);
	}
	
	public Rect DrawTextureTRS(Texture inTex,float inRot, int fg_x, int fg_y, float alpha)
	{
		return DrawTextureTRS(inTex, new Vector2(1.0f,1.0f), inRot, new Vector2(0,0),
		                      fg_x, fg_y,alpha);
	}
	
	public Rect DrawTextureTRS(Texture inTex,Vector2 inSC , float inRot, Vector2 inTran, int fg_x, int fg_y, float alpha)
	{
		// Codes 1, 2 and 3 align left, center and right (top, middle, bottom for fg_y); any other
		// code leaves the edge at 0. inTran then shifts by a screen fraction, so 0.5 moves half
		// the screen.
		Rect rect = new Rect( 0, 0, inTex.width * m_ScreenSc.x, inTex.height * m_ScreenSc.y);

		if(fg_x == 1)
		{
			rect.x = 0;
		}
		else if(fg_x == 2)
		{
			rect.x = Screen.width/2f - rect.width/2;
		}
		else if(fg_x == 3)
		{
			rect.x = Screen.width - rect.width;
		}
		
		if(fg_y == 1)
		{
			rect.y = 0;
		}
		else if(fg_y == 2)
		{
			rect.y = Screen.height/2f - rect.height/2;
		}
		else if(fg_y == 3)
		{
			rect.y = Screen.height - rect.height;
		}
		
		rect.x += (Screen.width*inTran.x);
		rect.y += (Screen.height*inTran.y);
		// A zero scale on either axis returns the rect without drawing.
		if(inSC.x == 0 || inSC.y == 0) return rect;
		
		if((inSC.x != 1.0f )||( inSC.y != 1.0f ))
		{
			GUIUtility.ScaleAroundPivot( inSC,rect.center);
		}
		if(inRot != 0)
		{
			GUIUtility.RotateAroundPivot( inRot ,rect.center);
		}
		
        Color color = new Color(1, 1, 1, alpha);
        GUI.color = color;
		GUI.DrawTexture(rect, inTex);
		// Resetting the matrix keeps this scale and rotation out of later GUI draws.
		GUI.matrix = Matrix4x4.identity;
		return rect;
	}

	public Rect DrawTextureTRS_Vec2(Texture inTex, Vector2 inSC , float inRot, Vector2 inTran, float alpha)
	{
		// Centres the texture on inTran in pixels at its own size, without the design-size scale.
		Rect rect = new Rect( inTran.x - inTex.width/2f, inTran.y - inTex.height/2f, inTex.width, inTex.height);
		
		return DrawTextureTRS_Rec( inTex, rect, inSC, inRot, alpha );
	}
	
	public Rect DrawTextureTRS_Rec(Texture inTex, Rect inRec, Vector2 inSC , float inRot, float alpha)
	{
		Rect rect = inRec;
		
		if(inSC.x == 0 || inSC.y == 0) return rect;
		
		if(inSC.x != 1.0f || inSC.y != 1.0f)
		{
			GUIUtility.ScaleAroundPivot( inSC,rect.center);
		}
		if(inRot != 0)
		{
			GUIUtility.RotateAroundPivot( inRot ,rect.center);
		}
		Color color = new Color(1, 1, 1, alpha);
        GUI.color = color;
		GUI.DrawTexture(rect, inTex);
		GUI.matrix = Matrix4x4.identity;
		
		
		return rect;	
	}

	
	public Rect DrawTextureTRS_P(Texture inTex, Vector2 inSC , float inRot, Vector2 inTran, int fg_x, int fg_y, float alpha)
	{
		// Unlike DrawTextureTRS, the rect keeps the texture's own pixel size.
		Rect rect = new Rect( 0, 0, inTex.width, inTex.height);

		
		if(fg_x == 1)
		{
			rect.x = 0;
		}
		else if(fg_x == 2)
		{
			rect.x = Screen.width/2f - rect.width/2;
		}
		else if(fg_x == 3)
		{
			rect.x = Screen.width - rect.width;
		}
		
		if(fg_y == 1)
		{
			rect.y = 0;
		}
		else if(fg_y == 2)
		{
			rect.y = Screen.height/2f - rect.height/2;
		}
		else if(fg_y == 3)
		{
			rect.y = Screen.height - rect.height;
		}
		
		rect.x += (Screen.width*inTran.x);
		rect.y += (Screen.height*inTran.y);
		
		
		// Code 4 centres on inTran as a pixel position, replacing the fraction offset: x 300 with
		// width 100 gives 250.
		if(fg_x == 4)
		{
			rect.x = inTran.x - rect.width/2;
		}
		if(fg_y == 4)
		{
			rect.y = inTran.y - rect.height/2;
		}
		
		
		if(inSC.x == 0 || inSC.y == 0) return rect;
		
		if(inSC.x != 1.0f || inSC.y != 1.0f)
		{
			GUIUtility.ScaleAroundPivot( inSC,rect.center);
		}
		if(inRot != 0)
		{
			GUIUtility.RotateAroundPivot( inRot ,rect.center);
		}
		Color color = new Color(1, 1, 1, alpha);
        GUI.color = color;
		GUI.DrawTexture(rect, inTex);
		GUI.matrix = Matrix4x4.identity;
		return rect;
	}

	
	public Rect DrawTextureBG_Tip(Texture inTex,float alpha)
	{
		float sc_w = (float)Screen.width / (float)inTex.width;
		float sc_h = (float)Screen.height / (float)inTex.height;
		float sc = sc_w;
		// The larger ratio makes the texture cover the screen, cropping one axis: 1024x1024 on
		// 1920x1080 scales by 1.875 and overflows vertically.
		if(sc_h > sc_w){ sc = sc_h; }

		sc *= 1.2f;

		return DrawTextureTRS_P(inTex, new Vector2(sc,sc), 0.0f, new Vector2(0,0),
		                        2, 2,alpha);

	}
	public Rect DrawTextureBG(Texture inTex,float alpha)
	{
		float sc_w = (float)Screen.width / (float)inTex.width;
		float sc_h = (float)Screen.height / (float)inTex.height;
		float sc = sc_w;
		if(sc_h > sc_w){ sc = sc_h; }

		return DrawTextureTRS_P(inTex, new Vector2(sc,sc), 0.0f, new Vector2(0,0),
		                        2, 2,alpha);
	}

	public void DrawText(Vector2 pos, string str, int text_size, Color col)
	{
		DrawText( pos, str, text_size, col, 2 );
	}

	public void DrawText(Vector2 pos, string str, int text_size, Color col, int fg)
	{
		// One style and state are reused, so each call overwrites size and colour.
		if(m_GuiStyle == null)
		{
			m_GuiStyle = new GUIStyle();			
		}
		if(m_styleState == null)
		{
			m_styleState = new GUIStyleState();	
		}

		float x = Screen.width * pos.x;
		float y = Screen.height * pos.y;
		
		Rect recC = new Rect();
		// fg 2 below centres the text on x by half its measured width, 3 right-aligns it, any
		// other code leaves it left-aligned.
		recC.Set( x, y, Screen.width, Screen.height );
		
		m_GuiStyle.fontSize = (int)( text_size * m_ScreenSc.x );
		m_styleState.textColor = col;
		m_GuiStyle.normal = m_styleState;
		
		Vector2 s = m_GuiStyle.CalcSize(new GUIContent(str));
		if(fg == 2)
		{ 
			recC.x -= (s.x/2.0f); 
		}
		else if(fg == 3)
		{
			recC.x -= s.x; 
		}
		
		GUI.Label(recC, str, m_GuiStyle);
	}

	public static int layoutW;
	public static int layoutH;
	public static int buttonW;
	public static int buttonH = 70;
	public static int buttonCnt =0;
	/// <summary>
	/// Computed once from the initial buttonH; later changes to buttonH do not update it.
	/// </summary>
	public static int menuH = (buttonH)*5;
	public static bool isHorizontal;
	public bool MakeButton(string label)
	{
		try
		{
			buttonCnt++;
			// Rows of five: a row opens on counts 1, 6, 11 and closes on 5, 10, 15. The counters
			// are static, so all instances share one grid.
			if ( buttonCnt % 5 == 1 ) // 縦５になったら
			{
				GUILayout.BeginHorizontal(); //横並び作成開始
				isHorizontal=true;
			}
			GUILayout.Space(15.0f);
			bool res=GUILayout.Button( label, GUILayout.MinWidth( buttonW ) , GUILayout.MaxWidth( buttonW ) , GUILayout.MaxHeight( buttonH ) ); //ボタン作成
			if(res)
			{
				Debug.Log("Cliecked "+label);
			}
			if ( buttonCnt % 5 == 0 && isHorizontal) // 縦５になったら
			{
				GUILayout.EndHorizontal(); // 横並び終了
				isHorizontal = false;
			}
			return res;
		}
		catch( System.Exception  )
		{
			// Any layout exception reads as not clicked.
			return false;
		}
	}

	public void ClearButtonLine()
	{
		// Call after the last button each GUI pass: it restarts the count and closes a partial
		// row, such as the two left open after seven buttons, keeping Begin and End paired.
		UIDrawBase.buttonCnt =0;
		if ( isHorizontal )
		{
			GUILayout.EndHorizontal(); // 横並び終了
			isHorizontal = false;
		}
	}



}
