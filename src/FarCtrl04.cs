/*
 * Animates one background scene once StartFar runs, on top of the fruit spawning that the base
 * class starts. One coroutine slides a cloud along a 20-second looping path, one spins two objects
 * about z, and one swaps two pairs of smoke objects every half second. Each coroutine returns at
 * once if its objects are unassigned. Awake records the cloud's starting local position so
 * FormatFar can put it back.
 */
using UnityEngine;
using System.Collections;

public class FarCtrl04 : FarCtrlBase {
	public GameObject m_kumo = null;
	public GameObject m_kemuri00 = null;
	public GameObject m_kemuri01 = null;
	public GameObject m_kemuri10 = null;
	public GameObject m_kemuri11 = null;
	public GameObject m_fusha00 = null;
	public GameObject m_fusha01 = null;

	/// <summary>
	/// Cloud local position captured in Awake, before any animation has moved it.
	/// </summary>
	private Vector3 m_kumo_Vec;

	void Awake(){
		base.Awake ();
		this.m_kumo_Vec = this.m_kumo.transform.localPosition;
	}

	// Use this for initialization
	void Start () {
		base.Start ();
		// Set after base.Start; the base class uses this ID to look up this scene's upgrade data.
		this.m_FarID = 3;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void FormatFar(){
		this.m_kumo.transform.localPosition = this.m_kumo_Vec;
	}

	public override void StartFar(){
		base.StartFar ();
		StopCoroutine (KumoAnime ());
		StopCoroutine (FushaAnime ());
		StopCoroutine (KemuriAnime ());

		StartCoroutine (KumoAnime ());
		StartCoroutine (FushaAnime ());
		StartCoroutine (KemuriAnime ());
	}

	private IEnumerator KumoAnime(){
		if (this.m_kumo == null) {yield break;}
		float add_Time = 0f;
		Vector3 st_vec = new Vector3 (-330.8f, -187f, 0f);
		Vector3 ed_vec = new Vector3 (0f, 179f, 0f);
		float time =20f;
		float offset_speed = 1f / time;
		while (true) {
			add_Time += Time.deltaTime;
			Vector3 vec = this.m_kumo.transform.localPosition;
			// Lerp clamps its fraction to 0..1, so at 10 s the fraction is 0.5 and the cloud sits
			// halfway, at (-165.4, -4, 0).
			this.m_kumo.transform.localPosition = Vector3.Lerp (st_vec, ed_vec, add_Time * offset_speed );
			// Past 20 s the timer and the position restart, so the path loops.
			if (add_Time > time) {
				add_Time = 0f;
				this.m_kumo.transform.localPosition = st_vec;
			}
			yield return null;
		}
	}

	private IEnumerator FushaAnime(){
		if (this.m_fusha00 == null || this.m_fusha01 == null) {yield break;}
		while( true ){
			// Scaled by frame time, so both objects turn 50 degrees per second whatever the frame
			// rate.
			float rot = Time.deltaTime * 50f;
			this.m_fusha00.transform.Rotate( new Vector3( 0f, 0f, rot ) );
			this.m_fusha01.transform.Rotate( new Vector3( 0f, 0f, rot ) );
			yield return null;
		}
	}

	private IEnumerator KemuriAnime(){
		if (this.m_kemuri00 == null || this.m_kemuri01 == null) {yield break;}
		if (this.m_kemuri10 == null || this.m_kemuri11 == null) {yield break;}
		float wait_time = 0.5f;
		float time = 0f;
		bool draw_fg = true;
		while (true) {
			time += Time.deltaTime;
			// Flips the shown pair every 0.5 s: 00 and 10 show in one phase, 01 and 11 in the
			// other.
			if (time > wait_time) {
				time = 0f;
				draw_fg = !draw_fg;
			}
			if (draw_fg) {
				this.m_kemuri00.SetActive (true);
				this.m_kemuri01.SetActive (false);
				this.m_kemuri10.SetActive (true);
				this.m_kemuri11.SetActive (false);
			} else {
				this.m_kemuri00.SetActive (false);
				this.m_kemuri01.SetActive (true);
				this.m_kemuri10.SetActive (false);
				this.m_kemuri11.SetActive (true);
			}
			yield return null;
		}
	}
}
