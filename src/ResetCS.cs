/*
 * Records the rigidbody's position and rotation at Start and moves the body back there whenever
 * EnterArea or LeaveArea is called. curPos mirrors the position each frame so it can be inspected.
 */
using UnityEngine;

public class ResetCS : MonoBehaviour {
	Vector3 startPos;
	Quaternion startRot;
	public Vector3 curPos;
	// Use this for initialization
	void Start () {
		startPos = rigidbody.position;
		startRot = rigidbody.rotation;
	}
	
	public Vector3 GetStartPos() {
		return startPos;
	}
	
	public Quaternion GetStartRot() {
		return startRot;
	}
	public void SetRot(Quaternion newRot) {
		rigidbody.rotation = newRot;
	}
	public void SetPos(Vector3 newPos) {
		rigidbody.position = newPos;
	}
	// Update is called once per frame
	void Update () {
		curPos = rigidbody.position;
	}
	
	public void EnterArea() {
		rigidbody.position = startPos;
		rigidbody.rotation = startRot;
	}
	public void LeaveArea() {
		rigidbody.position = startPos;
		rigidbody.rotation = startRot;
	}
}
