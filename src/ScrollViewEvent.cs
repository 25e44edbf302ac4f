using UnityEngine;

public class ScrollViewEvent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetPosition()
	{
		// Moves the content back to the top while keeping its horizontal scroll.
		GetComponent<RectTransform> ().anchoredPosition = new Vector2( GetComponent<RectTransform> ().anchoredPosition.x , 0);
	}


}
