/*
 * Deactivates its own game object on its first Update call.
 */
using UnityEngine;

public class DisableOnStartCS : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update() {
		gameObject.SetActive(false);
	}
}
