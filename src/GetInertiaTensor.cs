using UnityEngine;

public class GetInertiaTensor : MonoBehaviour {
	public Vector3 myInertiaTensor;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the attached Rigidbody's tensor each frame so it can be read in the inspector.
		myInertiaTensor = this.rigidbody.inertiaTensor;
	}
}
