/*
 * Computes sizes and positions for a web view against a 640 by 1136 reference layout and a
 * reference density of 132 dpi. initWebView must run before SetPosition, which scales by the
 * ratios initWebView sets.
 */
using UnityEngine;

public class WebViewCustomAsset : MonoBehaviour { WebViewObject webViewObject;
	public string url = "http://";
	
	public float defaultW = 640;
	public float defaultH = 1136;
	
	private float defaultDpi = 132;
	
	private float screenW;
	private float screenH;
	
	private float ratioW;
	private float ratioH;
	
	public Vector2 size;
	
	public float x;
	
	public float y;
	
	public Vector2 pivot;
	
	private float Dpi;
	
	public bool IsAwakeVisible;
	
	// Use this for initialization
    void Start () {
		Init();
    }  

	public void Init()
	{
	}
	
	public void initWebView()
	{
		screenW = Screen.width;
		screenH = Screen.height;
		
		// Example: a 264-dpi screen gives a factor of 2, so a size of 100 by 50 becomes 200 by
		// 100. Since size is overwritten, a second call scales it again.
		Dpi = Screen.dpi/defaultDpi;
		
		ratioW = screenW/defaultW;
		ratioH = screenH/defaultH;
		
		float scaleX = size.x*Dpi;
		float scaleY = size.y*Dpi;
		size = new Vector2(scaleX,scaleY);
	}
	
	
	
	public void SetPosition(float inX, float inY)
	{
		x = inX;
		y = inY;
		
		x = x * ratioW;
		// Both coordinates use the width ratio: on a screen 1280 pixels wide, ratioW is 2 and y =
		// 300 becomes 600.
		y = y * ratioW;
		
		int left = (int)(x - size.x*pivot.x);
		int top = (int)(y - size.y*(1-pivot.y));
		
		int right = (int)(screenW - x - size.x*(1-pivot.x));
		int bottom = (int)(screenH - y - size.y*pivot.y);
		
	}
	
	public void SetVisibilyty(bool type)
	{
	}
}
