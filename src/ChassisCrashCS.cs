/*
 * Plays the first crash clip when a non-wheel collider hits harder than crashMag, after
 * registering slot 3 with CrashRegisterCS.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class ChassisCrashCS : MonoBehaviour {
	
	public AudioClip[] myCrash;
	public float volumeMult = 0.3f;
	public float maxVolume = 3;
	public float randMult = 1;
	public float crashMag = 1;
	private int crashNo = 3;
	
	void Start () {
		CrashRegisterCS.Register(crashNo);
	}
	
	void OnCollisionEnter(Collision curColl) {
		// Each non-wheel contact is tested on its own, so one collision can play the clip more
		// than once.
		foreach (ContactPoint contact in curColl.contacts) {
	    	if(contact.thisCollider.CompareTag("Wheel")){
				continue;
			} 
			// The value from GetSound is taken as a time; the gap must exceed a random 0.05 to 0.1
			// seconds, and volume is capped at maxVolume.
			if(curColl.relativeVelocity.magnitude > crashMag && Time.time-CrashRegisterCS.GetSound(crashNo) > 0.05*Random.value+0.05){
				audio.PlayOneShot(myCrash[0], Mathf.Min(maxVolume, curColl.relativeVelocity.magnitude*volumeMult));
			}
		}
	}
}
