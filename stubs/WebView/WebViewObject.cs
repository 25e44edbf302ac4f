// Stand-in for the web view plugin (global WebViewObject) as MenuCanvas.cs uses it. There is no
// browser: the view keeps its URL and visibility (margins place nothing) and prints the URL it
// loads and each change of visibility.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	string m_Url;
	bool m_Visible;

	public void Init() { }

	public void LoadURL(string url)
	{
		m_Url = url;
		EngineHost.Output("webview load " + url);
	}

	public void SetMargins(int left, int top, int right, int bottom) { }

	public void SetVisibility(bool visible)
	{
		if (visible != m_Visible) EngineHost.Output("webview " + (visible ? "shown " : "hidden ") + m_Url);
		m_Visible = visible;
	}
}
