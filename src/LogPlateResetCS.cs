using UnityEngine;

/// <summary>
/// Gives the prefab and start pose for restoring this plate.
/// </summary>
public class LogPlateResetCS : MonoBehaviour {
	public Transform myPrefab;
	private Transform startTrans;
	
	// Use this for initialization
	void Start () {
		// Keeps the Transform reference, so the getters return the current pose, not the pose at
		// Start.
		startTrans = this.gameObject.transform;
	}
	
	public Transform GetPrefab () {
		return myPrefab;
	}
	
	public Vector3 GetStartPos	() {
		return startTrans.position;
	}
	
	public Quaternion GetStartRot() {
		return startTrans.rotation;
	}
	
	public void EnterArea() {
	}
	
	public void LeaveArea() {
	}
}
