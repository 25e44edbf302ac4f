using UnityEngine;

public class RotateObject : MonoBehaviour {

	public enum RotateAngle{
		zRight,
		zLeft,
	};

	public RotateAngle rotateAngle;
	public float rotateSpeed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns by rotateSpeed degrees on every frame, so the speed depends on frame rate; zRight
		// uses a negative Z step, which turns clockwise on screen.
		switch (rotateAngle) {
		case RotateAngle.zRight :
			this.transform.Rotate(new Vector3 (0f, 0f, -1f * rotateSpeed));
			break;
		case RotateAngle.zLeft :
			this.transform.Rotate(new Vector3 (0f, 0f, 1f * rotateSpeed));
			break;
		default:
			break;
		}
	}
}
