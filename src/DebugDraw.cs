using UnityEngine;

/// <summary>
/// Debug display on the GameSceneManager object; the game only turns it on and off (enabled).
/// </summary>
public class DebugDraw : MonoBehaviour {
}
