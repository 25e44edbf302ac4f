using UnityEngine;

public class FarCtrl11 : FarCtrlBase {
	void Awake(){
		base.Awake ();
	}

	// Use this for initialization
	void Start () {
		base.Start ();
		// Zero-based field index into the upgrade data, one less than the class number.
		this.m_FarID = 10;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void FormatFar(){
	}

	public override void StartFar(){
		base.StartFar ();
	}
}
