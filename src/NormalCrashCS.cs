/*
 * Plays a random crash clip, with volume scaled by impact speed, when a collision's relative speed
 * exceeds crashMag.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]

public class NormalCrashCS : MonoBehaviour {
	public AudioClip [] myCrash;
	public float volumeMult = 0.3f;
	public float randMult = 2.0f;
	public float crashMag = 3.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnCollisionEnter(Collision curColl) {
		if (curColl.relativeVelocity.magnitude > crashMag) {
			// With randMult 2, soundN falls past the array about half the time, and those hits
			// stay silent.
			var soundN = (int)Mathf.Floor(Random.value * myCrash.Length * randMult);
			if (soundN < myCrash.Length) {
				audio.PlayOneShot (myCrash[soundN],curColl.relativeVelocity.magnitude*volumeMult);
			}
		}
	}
}
