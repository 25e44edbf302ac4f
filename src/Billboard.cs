/*
 * Each frame, points the forward axis against the main camera's view direction, keeping the
 * camera's up.
 */
using UnityEngine;

public class Billboard : MonoBehaviour 
{
	private GameObject		m_CObject;

	void Start () 
	{
		m_CObject = GameData.GetMainCameraObject ();
	}

	void Update () 
	{
		transform.LookAt(transform.position + m_CObject.transform.rotation * Vector3.back,m_CObject.transform.rotation * Vector3.up * 270);
	}
}
