using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps, for each crash number, when its sound was last asked for, so objects sharing a number
/// can hold back a second sound that follows too closely.
/// </summary>
public static class CrashRegisterCS {
	
	static Dictionary<int, float> lastSound = new Dictionary<int, float>();
	
	/// <summary>
	/// Gives crashNo a slot; its first GetSound returns a time long past, so that sound plays.
	/// </summary>
	public static void Register(int crashNo) {
		lastSound[crashNo] = float.NegativeInfinity;
	}
	
	/// <summary>
	/// Returns the time of crashNo's previous GetSound call and stamps the current one.
	/// </summary>
	public static float GetSound(int crashNo) {
		float last = lastSound[crashNo];
		lastSound[crashNo] = Time.time;
		return last;
	}
}
