/*
 * Weakens this object's joint while it stays in contact at a relative speed above 2, shrinking
 * break force and torque on every contact step.
 */
using UnityEngine;

public class BreakForceDecreaseCS : MonoBehaviour {

	public float factor = 0.005f;
	
	Joint myJoint;
	
	void Start () {
		myJoint = gameObject.GetComponent<Joint>();
	}
	
	void OnCollisionStay(Collision collisionInfo) {
		if(collisionInfo.relativeVelocity.magnitude>2 && myJoint){
			// At speed 10 and factor 0.005, both limits are multiplied by 0.95 per call.
			myJoint.breakForce = myJoint.breakForce*(1-collisionInfo.relativeVelocity.magnitude*factor);
			myJoint.breakTorque = myJoint.breakTorque*(1-collisionInfo.relativeVelocity.magnitude*factor);
		}
	}
}
