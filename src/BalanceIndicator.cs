/*
 * Holds a balance transform reference; its Start and Update methods are empty.
 */
using UnityEngine;

public class BalanceIndicator : MonoBehaviour {
	public Transform balance;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
