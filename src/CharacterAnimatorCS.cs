/*
 * Wraps a Unity Animator: forwards the "blend" and "Lean" float parameters, pulses the "HeadGrab"
 * bool briefly, and reports whether the current state hash on layer 0 equals one of two fixed
 * integers.
 */
using UnityEngine;
using System.Collections;

public class CharacterAnimatorCS : MonoBehaviour {
	public Animator myAnim;
	double startTime;
	static public int DownState = Animator.StringToHash("VincentControllerDown");
	public int curState=0;
	public int dState=0;
	public float myLean =0;
	bool rising = true;
	void Start () {
		startTime = Time.time;
	}
	public void  SetBlend(ref float nuBlend){
		myAnim.SetFloat("blend", nuBlend);

	}
	public void DoHeadGrab(){
		StartCoroutine (PulseHeadGrab ());
	}
	
	/// <summary>
	/// Holds HeadGrab true for 0.1 seconds of scaled time, then clears it.
	/// </summary>
	IEnumerator PulseHeadGrab() {
		myAnim.SetBool("HeadGrab", true);
		yield return new WaitForSeconds(0.1f);
		myAnim.SetBool("HeadGrab", false);
	}
	
	public void SetLean(float nuLean){
		myAnim.SetFloat("Lean", nuLean);
		
	}
	public float GetLean(){
		return myAnim.GetFloat("Lean");
		
	}
	
	public bool ControllerDown(){
		// Both state checks refresh curState with the layer 0 hash before comparing it.
		curState = myAnim.GetCurrentAnimatorStateInfo(0).nameHash;
		dState = CharacterAnimatorCS.DownState;
		return -874323421 == curState;
		
		
	}
	public bool LeanState(){
		curState = myAnim.GetCurrentAnimatorStateInfo(0).nameHash;
		dState = CharacterAnimatorCS.DownState;
		return -740709447 == curState;
		
	}
	void Update () {

	}
}
