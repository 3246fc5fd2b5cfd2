using UnityEngine;

/// <summary>
/// Relays this trigger's contacts to the shared fork controller, tagged with triggerNo.
/// </summary>
public class ForkLockCS : MonoBehaviour {
	public ForkBothControllerCS forkController;
	public int triggerNo;
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Entry sends 1 once; staying inside sends -1 on every physics step after that.
	/// </summary>
	void OnTriggerEnter () {
		forkController.ForkLock(triggerNo, 1);
	}
	
	void OnTriggerStay () {
		forkController.ForkLock(triggerNo, -1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
