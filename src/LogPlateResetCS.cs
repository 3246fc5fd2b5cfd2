using UnityEngine;

/// <summary>
/// Gives the prefab and start pose for restoring this plate.
/// </summary>
public class LogPlateResetCS : MonoBehaviour {
	public Transform myPrefab;
	private Vector3 startPos;
	private Quaternion startRot;
	
	// Use this for initialization
	void Start () {
		// Keeps the pose at Start, which the getters return however the plate moves later.
		startPos = this.gameObject.transform.position;
		startRot = this.gameObject.transform.rotation;
	}
	
	public Transform GetPrefab () {
		return myPrefab;
	}
	
	public Vector3 GetStartPos	() {
		return startPos;
	}
	
	public Quaternion GetStartRot() {
		return startRot;
	}
	
	public void EnterArea() {
	}
	
	public void LeaveArea() {
	}
}
