using UnityEngine;

public class OsDeleteObject : MonoBehaviour {

	public enum OStype{
		Android,
		iOS,
	}
	public OStype canUseOs;

	// Use this for initialization
	void Start () {
		DeleteObject ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void DeleteObject()
	{
		Debug.Log(canUseOs);
		// Only iOS removes the object; an object set to Android always stays, whatever platform is
		// running.
		switch (canUseOs) {
		case OStype.Android:
			break;
		case OStype.iOS:
			Destroy(this.gameObject);
			break;
		default:
			break;
		}
	}
}
