/*
 * Every frame, each listed body below y = 0 gets a drag and angular drag of 0.9.
 */
using UnityEngine;
using System.Collections.Generic;

public class BridgeSkriptCS : MonoBehaviour {
	public List<Transform> allTrans;
	
	void Start () {
		
	}
	
	void Update () {
		foreach (Transform curTrans in allTrans) {
			if (curTrans.position.y<0){
				curTrans.rigidbody.drag = 0.9f;
				curTrans.rigidbody.angularDrag = 0.9f;
				
			}
		}
	}
}
