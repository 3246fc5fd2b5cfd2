/*
 * Saves a screenshot every frame at double resolution, named by the level name plus a counter
 * space-padded to seven characters.
 */
using UnityEngine;

public class CaptureScreensCS : MonoBehaviour {

	private int screenNo = 0;
	
	void Start () {
		
	}
	
	void LateUpdate() {
		string numStr = screenNo.ToString();
		while(numStr.Length<7){
			numStr=" "+numStr;
		}
		numStr=Application.loadedLevelName+numStr;
		Application.CaptureScreenshot(numStr+".png", 2);
        screenNo++;
	}
}
