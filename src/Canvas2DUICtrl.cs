/*
 * Controls one UI canvas: its draw order, whether it takes clicks, and timed alpha fades, and it
 * hands focus between canvases and popups. A fade coroutine writes m_fadeAlpha and m_isFading, and
 * LateUpdate copies that value into the CanvasGroup each frame. When a fade ends, the coroutine
 * applies the final alpha itself and then any sort order queued through SetResSortOder. FadeOut
 * raises alpha from 0 to 1 and leaves the canvas in FILLING, the only state in which it accepts
 * events; FadeIn lowers alpha to 0. The static m_ActiveCanbas and m_PopUpID are shared by every
 * canvas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Canvas2DUICtrl : MonoBehaviour
{
    public enum AnimeType : int
    {
        NULL = 0,
        Alpha = 1,
    }

    public enum FadeStatus : int
    {
        NULL = 0,
        IN = 1,
        OUT = 2,
        FILLING = 3,
    }
    
    /// <summary>
    /// Each value is written straight into Canvas.sortingOrder, so a larger value draws above a
    /// smaller one; NULL and NotDisp also deactivate the object.
    /// </summary>
    public enum SortOder : int{
        NULL = -1,
	    NotDisp =0,
	    BackGroundImage = 1,
	    NonActive = 4,
	    Active = 5,
	    Smoke = 6,
	    PopUp = 7,
	    PopUpMenu = 8,
	    PopUpText = 9,
		Advertisement = 10,
    }
    const string YesNoCanvasStr = "YesNoPopUpCanvas";
	const string TextMessagePopupCanvasStr = "TextMessagePopupCanvas";

    private static List<Canvas2DUICtrl> targets = new List<Canvas2DUICtrl>();

	//ポップアップの対象ID
    public static int m_PopUpID = -1;
	/// <summary>
	/// Set to the caller by DispPopUpCanvas and to the new canvas by ChangeCanvasCT, then read by
	/// HiddenPopUp to give clicks back to that canvas.
	/// </summary>
	public static GameObject	m_ActiveCanbas = null;
    
    private AnimeType m_AnimeType;
    private float m_fadeAlpha;
    private FadeStatus m_isFading;
    private float m_WindowWaitTime = 0.25f;
    private bool m_NonActiveRes = false;

    /// <summary>
    /// Lets the first LateUpdate apply m_fadeAlpha even when it rests at 0 or 1 with no fade
    /// running.
    /// </summary>
    private bool m_FirstFg = true;

    #region 標準パラメータ

    private bool	m_pOparationFg = true;

	private SortOder m_ResSortOder = SortOder.NULL;
    #endregion

    public void Awake()
    {
        targets.Add(this);
    }

    // Use this for initialization
    public void Start()
    {
		CanvasItemAlphaChenge(m_fadeAlpha);
    }
    
    // Update is called once per frame
    public void Update()
    {
    }
    
    public void LateUpdate()
    {
        if(m_isFading == FadeStatus.FILLING){
            return;
        }
        
        // When idle at exactly 0 or 1, the CanvasGroup already holds that value, so only the first
        // frame writes it. A value such as 0.4 set while idle is written every frame.
        if(m_isFading == FadeStatus.NULL && (m_fadeAlpha == 0.0f || m_fadeAlpha == 1.0f)){
            if(!m_FirstFg)
                return;
        }

        CanvasItemAlphaChenge(m_fadeAlpha);
        
        m_FirstFg = false;
    }
    
    public void FixedUpdate()
    {
        
    }
    
    public void OnGUI()
    {
    }
    

	public void CanvasItemAlphaChenge(float alpha){
		GetComponent<CanvasGroup>().alpha = alpha;
	}
	
	public void SetupCanvasData(bool ope_fg, SortOder s_oder){
        ChangeSortOder(s_oder);
	    SetOparationFg(ope_fg);
	}

	public void SetupCanvasData(bool ope_fg, SortOder s_oder, float def_alpha){
        ChangeSortOder(s_oder);
		m_fadeAlpha = def_alpha;
		SetOparationFg(ope_fg);
	}

    public void ChangeSortOder(SortOder s_oder){
	    GetComponent<Canvas>().sortingOrder = (int)s_oder;
				
		
		if(
			s_oder == SortOder.NULL
			|| s_oder == SortOder.NotDisp
		){
			gameObject.SetActive(false);
		}else{
			gameObject.SetActive(true);
		}
	}
	
	public void SetResSortOder(SortOder s_oder){
		m_ResSortOder = s_oder;
	}
	
	public bool GetOparationFg(){
	    // Clicks are accepted only after a FadeOut has finished. During a fade, after a FadeIn, or
	    // before any fade, this returns false whatever m_pOparationFg holds.
	    if(m_isFading != FadeStatus.FILLING){
	        return false;
	    }
	    
	    return m_pOparationFg;
	}
	
	public void SetOparationFg(bool fg){
		
		m_pOparationFg = fg;
		
	    GraphicRaycaster myRaycaster = this.GetComponent<GraphicRaycaster>();
	    myRaycaster.enabled = fg;
	
	}
	
	public bool DoFade(AnimeType type, FadeStatus status, float interval)
    {
        // A running IN or OUT fade is never interrupted and the call returns false; FILLING and
        // NULL allow a new fade.
        if(IsFade()){
            return false;
        }
        
        m_AnimeType = type;
        
		// A status of NULL or FILLING starts nothing but still returns true.
		if(status == FadeStatus.IN){
			StartCoroutine(FadeIn(interval));
		}
		
		if(status == FadeStatus.OUT){
			StartCoroutine(FadeOut(interval));
		}
		
		return true;
    }

    public bool IsFade(){
        if(m_isFading == FadeStatus.IN || m_isFading == FadeStatus.OUT){
            return true;
        }
        
        return false;
    }
	
	///<summary>イベントが受け付けられるか</summary>    
    public bool isEvent(){
        if(!GetOparationFg()){
            return false;
        }
        
        return true;
    }
    
    
    
    public void ChangeCanvas(GameObject ob_data)
    {
		if(!isEvent()){
			return;
		}
    
		StartCoroutine(ChangeCanvasCT(ob_data));
    }
    
    private void ChangeCanvas(string str)
    {
		if(!isEvent()){
			return;
		}
	
		StartCoroutine(ChangeCanvasCT(GameObject.Find(str)));
    }
    
	#region ポップアップ処理関連
	public void DispPopUpCanvas(GameObject ob_data){
        
		//一つ前のキャンバスとして呼び出し側を格納しておく
		m_ActiveCanbas = gameObject;
	
		// The caller stays visible at full alpha but drops to NonActive order with its raycaster
		// off. The popup starts transparent at PopUp order and fades up over m_WindowWaitTime.
		SetupCanvasData(false, SortOder.NonActive, 1.0f);
		Canvas2DUICtrl c_ctrl = ob_data.GetComponent<Canvas2DUICtrl>();
		c_ctrl.SetupCanvasData(true, SortOder.PopUp, 0.0f);
		c_ctrl.DoFade(AnimeType.Alpha, FadeStatus.OUT, m_WindowWaitTime);
	}


	public void DispYesNoPopUpCanvas(int id){
	
		m_PopUpID = id;

		//アクティブ周りを調整
		GameObject YesNoPopUpCanvas = GameObject.Find(YesNoCanvasStr);
		
		if(!YesNoPopUpCanvas){
			Debug.Log("!!!! キャンバスオブジェクト " + YesNoCanvasStr.ToString() + " が存在しません");
			return;
		}

        Canvas2DUICtrl yesno_ctrl = YesNoPopUpCanvas.GetComponent<Canvas2DUICtrl>();
        yesno_ctrl.SetupCanvasData(true, SortOder.PopUpMenu, 0.0f);
        yesno_ctrl.DoFade(AnimeType.Alpha, FadeStatus.OUT, m_WindowWaitTime);
	}
	
	public void YesNoBtEvent(bool fg){
		if(!isEvent()){
			return;
		}

		// Runs on the popup canvas itself: the stored id is passed to the overridable PopUpIDEvent
		// before being reset to -1, so an override must read the id from its argument.
		PopUpIDEvent(fg, m_PopUpID);

		m_PopUpID = -1;
		
		//ポップアップしたやつを隠す	
		HiddenPopUp();
	}


	public void PopUpCloseEvent(int id){
		if(!isEvent()){
			return;
		}
		
		PopUpIDEvent(true, id);

		m_PopUpID = -1;
		
		//ポップアップしたやつを隠す
		HiddenPopUp();
	}

	public virtual void PopUpIDEvent(bool fg, int id){
		
	}
	
	public void DispTextMessagePopUpCanvas(string text){
		//アクティブ周りを調整
		GameObject PopUpCanvas = GameObject.Find(TextMessagePopupCanvasStr);
		
		if(PopUpCanvas == null){
			Debug.Log("!!!! キャンバスオブジェクト " + TextMessagePopupCanvasStr.ToString() + " が存在しません");
			return;
		}
		
		Text[] text_datas = PopUpCanvas.GetComponentsInChildren<Text>(true);
		foreach(Text m_text in text_datas){
            if (m_text.gameObject.tag != "MassageText" )
            {
			    continue;
            }      
			
            
			m_text.text = text;
		}
		
		Canvas2DUICtrl c_ctrl = PopUpCanvas.GetComponent<Canvas2DUICtrl>();
		c_ctrl.SetupCanvasData(true, SortOder.PopUpMenu, 0.0f);
		c_ctrl.DoFade(AnimeType.Alpha, FadeStatus.OUT, m_WindowWaitTime);
	}
	
	//ポップアップされたキャンバスを隠す
	public void HiddenPopUp(){
		//アクティブを自分に
		Canvas2DUICtrl c_ctrl = m_ActiveCanbas.GetComponent<Canvas2DUICtrl>();
		// m_ActiveCanbas must already be set by DispPopUpCanvas or ChangeCanvasCT. DispPopUpCanvas
		// leaves that canvas's fade state untouched, so it can still be in FILLING and accept
		// events again.
		c_ctrl.SetOparationFg(true);
		
		
		SetOparationFg(false);
		
		SetResSortOder(SortOder.NotDisp);
		DoFade(AnimeType.Alpha, FadeStatus.IN, m_WindowWaitTime);
	}	
    #endregion

    private IEnumerator FadeOut(float interval)
    {
        m_isFading = FadeStatus.OUT;

        float time = 0.0f;
        // Alpha follows elapsed time: with interval 0.25 and 0.125 s elapsed, time / interval is
        // 0.5, so alpha is 0.5. The last pass may stop short of 1, which is why the value is set
        // explicitly after the loop.
        while ( time <= interval ) {
            m_fadeAlpha= Mathf.Lerp(0.0f, 1.0f, time / interval );
            
            time += Time.deltaTime;
            yield return 0;
        }

	    m_isFading = FadeStatus.FILLING;
	    m_fadeAlpha = 1.0f;
	    CanvasItemAlphaChenge(m_fadeAlpha);

		if(m_ResSortOder != SortOder.NULL){
			ChangeSortOder(m_ResSortOder);
			m_ResSortOder = SortOder.NULL;
		}
		
        yield return null;
    }

    private IEnumerator FadeIn(float interval)
    {
        m_NonActiveRes = true;

        m_isFading = FadeStatus.IN;

        float time = 0.0f;
        while ( time <= interval ) {
            m_fadeAlpha = Mathf.Lerp( 1.0f, 0.0f, time / interval );
            
            time += Time.deltaTime;
            yield return 0;
        }
        
        // The state returns to NULL, not FILLING, so the hidden canvas refuses events until it is
        // faded up again.
        m_isFading = FadeStatus.NULL;
	    m_fadeAlpha = 0.0f;
	    CanvasItemAlphaChenge(m_fadeAlpha);
        
		if(m_ResSortOder != SortOder.NULL){
			ChangeSortOder(m_ResSortOder);
			m_ResSortOder = SortOder.NULL;
		}
		
		yield return null;
    }
    
    private IEnumerator ChangeCanvasCT(GameObject ob_data){
        
        SetOparationFg(false);
        SetResSortOder(SortOder.NotDisp);
        DoFade(AnimeType.Alpha, FadeStatus.IN, m_WindowWaitTime);
        yield return new WaitForSeconds( m_WindowWaitTime);
        
        m_ActiveCanbas = ob_data;
        Canvas2DUICtrl canvas_data = m_ActiveCanbas.GetComponent<Canvas2DUICtrl>();
        // Operation is enabled here, but isEvent on the new canvas stays false until its FadeOut
        // reaches FILLING.
        canvas_data.SetupCanvasData(true, SortOder.Active, 0.0f);
        canvas_data.DoFade(Canvas2DUICtrl.AnimeType.Alpha, FadeStatus.OUT, m_WindowWaitTime);
        yield return null;
    }
}
