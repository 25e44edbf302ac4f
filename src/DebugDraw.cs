using UnityEngine;

/// <summary>
/// Debug display on the GameSceneManager object; the game only turns it on and off (enabled).
/// </summary>
public class DebugDraw : MonoBehaviour {
	void OnEnable () { Debug.Log ("DebugDraw on"); }
	void OnDisable () { Debug.Log ("DebugDraw off"); }
}
