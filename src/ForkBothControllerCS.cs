/*
 * Sets the spacing of a pair of forks. The ForkWidth axis widens or narrows forkDist by 0.1 per
 * second within 0.15 to 0.68, and the colliders are mirrored to plus or minus forkDist.
 * OnCollisionStay stamps fork contact times into forkCollision, and ForkLock stamps trigger times
 * into forkTrigger. A movement direction is blocked while its two triggers or one side's trigger
 * and contact are recent.
 */
using UnityEngine;

public class ForkBothControllerCS : MonoBehaviour {

    public float forkPos = -0.56f;
	public float forkDist = 0.3f;
    public float forkRot = 0;
	private float oldRot = 0;
	private float oldPos;
	private float oldDist;
	private Vector3 massCenter = new Vector3(0,-0.2f,0);
	private float signChange = 1;
	
	public Collider leftCollider;
	public Collider rightCollider;
	public GameObject leftWallCollider;
	public GameObject rightWallCollider;	
	
	public bool forkCollisionFree = false;
	public bool forkTriggerFree = false;
	
	private double forkInLock = 0;
	private double forkOutLock = 0;
	
	/// <summary>
	/// Latest contact time per slot. Slot 0 collider names contain both 'l' and 'i', slot 1 only
	/// 'i', slot 2 only 'l', and slot 3 neither.
	/// </summary>
	public double[] forkCollision = new double[4];
	/// <summary>
	/// Latest ForkLock time per slot, indexed like forkCollision.
	/// </summary>
	public double[] forkTrigger = new double[4];
	
	private ConfigurableJoint curJoint;
	private HingeJoint hJoint;
	
	public float ForkDist {
		get {
			return forkDist;
		}
	}
	
	void Start () {

	}
	
	public void ForkLock(int triggerNo, int change){
		forkTrigger[triggerNo]=Time.time;
	}
	
	void OnCollisionStay (Collision collisionInfo) {
		foreach (ContactPoint contact in collisionInfo.contacts) {
	    	if(contact.thisCollider.CompareTag("Fork")){
				// Fork collider names need at least two characters, or Substring throws.
				string nuStr = contact.thisCollider.name.Substring(0, 2);
				if(nuStr.Contains("l")){
					 if(nuStr.Contains("i")){
						forkCollision[0] = Time.time;
					 } else {
						forkCollision[2] = Time.time;
					 }
				} else{
					if(nuStr.Contains("i")){
						forkCollision[1] = Time.time;
					} else{
						forkCollision[3] = Time.time;
					}
				}
			}
		}
	}

	public void PressWithdraw(){
		// "Recent" means within 0.1 seconds. Widening stops if slots 2 and 3 both triggered
		// recently, or one of them has both a recent trigger and a recent contact. A recent
		// trigger on 2 with a recent contact only on 3 still allows it.
		bool triggerLock = forkTrigger[2]<Time.time-0.1 && (forkCollision[3]<Time.time-0.1 || forkTrigger[3]<Time.time-0.1) || forkTrigger[3]<Time.time-0.1 && (forkCollision[2]<Time.time-0.1 || forkTrigger[2]<Time.time-0.1);
		if(forkCollision[2]<Time.time+0.01 || forkCollision[3]<Time.time+0.01){
			if(triggerLock){
				forkDist+=0.1f*Time.deltaTime;
			}
		}
	}
	
	public void PressApproach() {
		// Uses the same rule on slots 0 and 1 for narrowing.
		bool triggerLock = forkTrigger[0]<Time.time-0.1 && (forkCollision[1]<Time.time-0.1 || forkTrigger[1]<Time.time-0.1) || forkTrigger[1]<Time.time-0.1 && (forkCollision[0]<Time.time-0.1 || forkTrigger[0]<Time.time-0.1);
		if(forkCollision[0]<Time.time+0.01 || forkCollision[1]<Time.time+0.01){
			if(triggerLock){
				forkDist-=0.1f*Time.deltaTime;
			}
		}
	}
	
	void FixedUpdate () {
		if(Input.GetAxis("ForkWidth")>0){
			PressWithdraw();
		}
		if(Input.GetAxis("ForkWidth")<0){
			PressApproach();
		}		
		
		// Clamping runs after input and also catches out-of-range values passed to SetDist.
		forkDist = Mathf.Max(0.15f, Mathf.Min(0.68f, forkDist));
		
		// oldDist starts at 0 and the clamped distance is at least 0.15, so the first step always
		// places the colliders.
		if(oldDist!=forkDist){	
			Vector3 nuPos = leftWallCollider.transform.localPosition;
			nuPos.x = -forkDist;
			leftWallCollider.transform.localPosition=nuPos;

			nuPos = rightWallCollider.transform.localPosition;
			nuPos.x = forkDist;
			rightWallCollider.transform.localPosition=nuPos;

			nuPos = leftCollider.transform.localPosition;
			nuPos.x = -forkDist;
			leftCollider.transform.localPosition=nuPos;

			nuPos = rightCollider.transform.localPosition;
			nuPos.x = forkDist;
			rightCollider.transform.localPosition=nuPos;
		}
		
		oldDist=forkDist;
	}

	public float GetDist(){
		return forkDist;
	}
	
	public void SetDist (float newDist) {
		forkDist = newDist;
	}

	public void ForkOutLock(){
		forkOutLock=Time.time;
	}

	public void ForkInLock(){
		forkInLock=Time.time;
	}
}
