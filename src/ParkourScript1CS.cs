/*
 * Records which of three rings were activated. While inMyArea is set through EnterArea and
 * LeaveArea, it draws three toggles at the top centre of the screen that show them.
 */
using UnityEngine;

public class ParkourScript1CS : MonoBehaviour {
	public bool[] toggleVal = new bool[3];
	public bool inMyArea;
	public GUISkin mySkin;

	/// <summary>
	/// ringNo must be 0, 1 or 2, because other values throw IndexOutOfRangeException.
	/// </summary>
	public void RingActive(int ringNo) {
		toggleVal[ringNo] = true;
	}

	void FixedUpdate () {
	}
	
	void OnGUI () {
		if (inMyArea) {
			GUI.skin = mySkin;
			float screenWidth = Screen.width;
			float screenHeight = Screen.height;
			// GUI.Toggle's return value is discarded, so clicking a toggle does not change
			// toggleVal.
			GUI.Toggle(new Rect(screenWidth*0.5f-60,screenHeight*0.02f,screenWidth*0.02f,screenWidth*0.02f),toggleVal[0],string.Empty);
			GUI.Toggle(new Rect(screenWidth*0.5f,screenHeight*0.02f,screenWidth*0.02f,screenWidth*0.02f),toggleVal[1],string.Empty);
			GUI.Toggle(new Rect(screenWidth*0.5f+60,screenHeight*0.02f,screenWidth*0.02f,screenWidth*0.02f),toggleVal[2],string.Empty);
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void EnterArea () {
		inMyArea = true;
	}
	
	void LeaveArea () {
		inMyArea = false;
	}
	
}
