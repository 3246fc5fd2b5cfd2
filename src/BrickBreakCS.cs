/*
 * Plays a random brick-break clip on impacts faster than 1, at 0.3 times the impact speed as
 * volume.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class BrickBreakCS : MonoBehaviour {
	
	public AudioClip[] myBrickBreak;
	
	void Start () {
		
	}
	
	void OnCollisionEnter(Collision curColl) {
		if(curColl.relativeVelocity.magnitude>1){
			// The integer Random.Range excludes its upper bound, so any array index may be picked.
			int soundN=Random.Range(0,myBrickBreak.Length);
			audio.PlayOneShot(myBrickBreak[soundN], curColl.relativeVelocity.magnitude*0.3f);
		}
	}
	
}
