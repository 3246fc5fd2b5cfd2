/*
 * Plays the assigned particle system along with the audio source on its game object.
 */
using UnityEngine;

public class FireParticleCS : MonoBehaviour {

	public ParticleSystem myParticle;
	
	public void Fire(){
		myParticle.Play();
		myParticle.audio.Play();
	}
}
