/*
 * Plays a random crash clip on impacts above crashMag, after registering crashNo with
 * CrashRegisterCS.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class CrashCS : MonoBehaviour {
	
	public AudioClip[] myCrash;
	public int crashNo = 0;
	public float volumeMult = 0.3f;
	public float randMult = 2;
	public float crashMag = 3;
	
	
	void Start () {
		CrashRegisterCS.Register(crashNo);
	}
	
	void OnCollisionEnter(Collision curColl) {
		if(curColl.relativeVelocity.magnitude>crashMag){
			// With four clips and randMult 2, soundN spans 0 to 8, and values from 4 up play
			// nothing, so about half of qualifying impacts stay silent.
			int soundN=(int)Mathf.Floor(Random.value*myCrash.Length*randMult);
			if(soundN<myCrash.Length && Time.time-CrashRegisterCS.GetSound(crashNo) > 0.1*Random.value){
				audio.PlayOneShot(myCrash[soundN], curColl.relativeVelocity.magnitude*volumeMult);
			}
		}
	}
}
