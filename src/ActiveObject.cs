using UnityEngine;

/// <summary>
/// Shows or hides targetObject from UI events. targetObject must be assigned before either call.
/// </summary>
public class ActiveObject : MonoBehaviour {
    public GameObject targetObject;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void ShowObject()
    {
        targetObject.SetActive(true);
    }

    public void HideObject()
    {
        targetObject.SetActive(false);
    }
}
