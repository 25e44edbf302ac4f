using UnityEngine;

/// <summary>
/// Looks up the child objects ha00, ha01 and kan, and fails in Awake if any one is missing.
/// </summary>
public class Far01HatiueAnime : MonoBehaviour {

	GameObject[]	m_object;
	void Awake () {
		m_object = new GameObject[3];
		m_object[0] = gameObject.transform.FindChild("ha00").gameObject;
		m_object[1] = gameObject.transform.FindChild("ha01").gameObject;
		m_object[2] = gameObject.transform.FindChild("kan").gameObject;

	}

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
}
