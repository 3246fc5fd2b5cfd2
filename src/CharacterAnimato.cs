/*
 * Wraps the Animator found in Start, exposing a Lean float and a HeadGrab bool that is pulsed
 * briefly.
 */
using UnityEngine;
using System.Collections;

public class CharacterAnimato : MonoBehaviour {
	
	Animator anim;
	
	void Start () {
		// anim stays null until Start runs, so the public methods need Start first.
		anim = GetComponent<Animator>();
	}

	public void DoHeadGrab(){
		StartCoroutine(PulseHeadGrab());		
	}
	
	/// <summary>
	/// Sets HeadGrab, waits 0.1 seconds, then clears it.
	/// </summary>
	IEnumerator PulseHeadGrab() {
		anim.SetBool("HeadGrab", true);
		yield return new WaitForSeconds(0.1f);
		anim.SetBool("HeadGrab", false);
	}

	public void SetLean(float nuLean){
		anim.SetFloat("Lean", nuLean);
	}
	
	public float GetLean(){
		return anim.GetFloat("Lean");
	}
}
