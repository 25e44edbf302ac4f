/*
 * Loops a background object. Each cycle places it at x 1.5, y -1, waits a random 1 to 5 s, then
 * slides it left at 0.5 units per second until 30 s after the cycle began, and then starts the
 * next cycle.
 */
using UnityEngine;
using System.Collections;

public class TomatoBgCtrl : MonoBehaviour {
	private GameObject[] m_object;

	void Awake () {
		this.m_object = new GameObject[1];
		this.m_object[0] = this.transform.FindChild ("GmicPlane").gameObject;
	}

	// Use this for initialization
	void Start () {
		StartCoroutine (WaitIE ());
	}
	
	// Update is called once per frame
	void Update () {
	}

	private IEnumerator WaitIE(){
		if (this.m_object [0] == null) {yield break;}
		float StartTime = Time.time;
		float m_EndTime = StartTime + 30f;
		this.m_object [0].transform.localPosition = new Vector3 (1.5f, -1f, this.m_object [0].transform.localPosition.z);

		yield return new WaitForSeconds (UnityEngine.Random.Range(1f,5f));

		float offset_speed = 0.5f;
		bool sc_fg = true;

		// The 30 s includes the random wait, so a 3 s wait leaves 27 s of travel, or 13.5 units.
		while( m_EndTime > Time.time ){
			Vector3 vec = this.m_object [0].transform.localPosition;
			vec.x -= offset_speed * Time.deltaTime;
			this.m_object [0].transform.localPosition = vec;
			yield return null;
		}

		StartCoroutine (WaitIE ());

		yield return null;
	}
}
