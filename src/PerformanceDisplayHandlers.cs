/*
 * Measures frame times in batches and writes the results, the eye render-target size and the
 * current quality and effect settings into every DisplayHandler label each frame. Keys toggle
 * SSAO, bloom and HDR on all cameras in myCam, choose a quality level with F1 to F6, and set the
 * batch size to 10^2 through 10^5 with keys 2 to 5. LateUpdate collects Time.deltaTime into a
 * sorted list until countTo samples exist, then on the next frame computes the average, the mean
 * of the slowest tenth and the maximum. Update only reads those fields, so the label always shows
 * the last completed batch.
 */
using UnityEngine;
using System.Collections;
public class PerformanceDisplayHandlers : MonoBehaviour {
	public DisplayHandler[] handler;
 	public OVRManager myManager;
	int frameNo;
	/// <summary>
	/// Running sum of the delta times in the current batch, used for the average.
	/// </summary>
	float frameInt;
	float frameAVG;
	/// <summary>
	/// Mean of the slowest tenth of the last completed batch, in seconds.
	/// </summary>
	float frameDecile;
	float frameMax;
	/// <summary>
	/// Kept sorted ascending, so the slowest frames sit at the end of the list.
	/// </summary>
	ArrayList frameTime = new ArrayList();
	public Material skyMat;
	
	/// <summary>
	/// Batch size; countPower is its exponent, copied into curCountToPower only when a batch
	/// completes.
	/// </summary>
	int countTo = 100;
	int countPower = 2;
	int curCountToPower = 2;
	int screenFrame = 100000000;
	
	bool curSSAO = true;
	bool curBloom = true;
	bool curHDR = true;
	string ssaoString = "S";
	string bloomString = "B";
	string hdrString = "H";
	public OVRCameraRig oCamCon;
	public void SetVsyncOff () {
		// Reads the HMD's enabled capability bits, sets the 4096 bit and writes them back, leaving
		// the other bits unchanged.
		uint caps = OVRManager.capiHmd.GetEnabledCaps();
		caps |= 4096;
		OVRManager.capiHmd.SetEnabledCaps(caps);
	}
	/// <summary>
	/// The number after "+Mult" in an argument sets the texture scale in tenths, e.g. "+Mult12"
	/// gives 1.2.
	/// </summary>
	void Awake () {
		string[] args = System.Environment.GetCommandLineArgs ();
		foreach (string s in args) {
			if (s.Contains("+Mult")) {
				// Everything after the marker is parsed as an integer; a non-numeric remainder
				// makes Convert.ToInt32 throw a FormatException. If several arguments match, the
				// last one wins.
				int Mult = System.Convert.ToInt32(s.Substring(s.IndexOf("+Mult")+5));
				myManager.nativeTextureScale = Mult*0.1f;
			}
		}
		
	}
	public Camera[] myCam;
	void SetSSAO(bool newSSAO)  {
		foreach (Camera cam in myCam) {
			// Every camera in myCam must carry an SSAOEffect, otherwise GetComponent returns null
			// and this line throws.
			cam.GetComponent<SSAOEffect>().enabled=newSSAO;
		}
		curSSAO = newSSAO;
	}
	void SetBloom(bool newBloom)  {
		foreach (Camera cam in myCam) {
			// All FastBloom components on a camera are switched, since one camera may carry
			// several.
			FastBloom[] blooms = cam.GetComponents<FastBloom>();
			foreach(FastBloom bloom in blooms) {
				bloom.enabled=newBloom;
			}
		}
		curBloom = newBloom;
	}
	void SetHDR(bool newHDR)  {
		foreach (Camera cam in myCam) {
			// The Tonemapping component and the camera's HDR flag are switched together, so
			// tonemapping only runs on HDR cameras.
			cam.GetComponent<Tonemapping>().enabled=newHDR;
			cam.hdr = newHDR;
		}
		curHDR = newHDR;
	}
	
	void Start () {
		skyMat.SetFloat("_Emission",1.5f);
		SetVsyncOff();
	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyUp makes each key release toggle the effect exactly once.
		if(Input.GetKeyUp(KeyCode.S)) {
			SetSSAO(!curSSAO);
		}
		if(Input.GetKeyUp(KeyCode.B)) {
			SetBloom(!curBloom);
		}
		if(Input.GetKeyUp(KeyCode.H)) {
			SetHDR(!curHDR);
		}
		// F1 to F6 select quality indices 0 to 5.
		if(Input.GetKeyDown(KeyCode.F1)) {
			QualitySettings.SetQualityLevel(0);
		}
		if(Input.GetKeyDown(KeyCode.F2)) {
			QualitySettings.SetQualityLevel(1);
		}
		if(Input.GetKeyDown(KeyCode.F3)) {
			QualitySettings.SetQualityLevel(2);
		}
		if(Input.GetKeyDown(KeyCode.F4)) {
			QualitySettings.SetQualityLevel(3);
		}
		if(Input.GetKeyDown(KeyCode.F5)) {
			QualitySettings.SetQualityLevel(4);
		}
		if(Input.GetKeyDown(KeyCode.F6)) {
			QualitySettings.SetQualityLevel(5);
		}
		
		
		
		// A new batch size takes effect at once. If the list already holds more samples than the
		// new countTo, LateUpdate discards them.
		if(Input.GetKeyDown(KeyCode.Alpha2)) {
			countTo = 100;
			countPower = 2;
		} 
		if(Input.GetKeyDown(KeyCode.Alpha3)) {
			countTo = 1000;
			countPower = 3;
		} 
		if(Input.GetKeyDown(KeyCode.Alpha4)) {
			countTo = 10000;
			countPower = 4;
		}
		if(Input.GetKeyDown(KeyCode.Alpha5)) {
			countTo = 100000;
			countPower = 5;
		}
		
		
		foreach (DisplayHandler handler1 in handler) {
			// Times are seconds multiplied by 1000 and shown in milliseconds. The size is the left
			// eye's resolution times nativeTextureScale, truncated; for example, 1182 × 1.2 gives
			// 1418.
			handler1.textLabel.text = "Avg.ft." + (1000*frameAVG).ToString("0.00") + "/ ftud " + (1000*frameDecile).ToString("0.00") + "/ max.ft" + (frameMax*1000).ToString("0.00") + "ms RTsize" + (int)(OVRManager.display.GetEyeRenderDesc(OVREye.Left).resolution.x*myManager.nativeTextureScale) + "X" + (int)(OVRManager.display.GetEyeRenderDesc(OVREye.Left).resolution.y*myManager.nativeTextureScale) + "px/eye 10Pow" + curCountToPower.ToString() + " samples " + "Q" + QualitySettings.GetQualityLevel().ToString() + " " + (curSSAO ? "S" : " ") + " " + (curBloom ? "B" : " ") + " " + (curHDR ? "H" : " ");
		}	
	}
	
	void LateUpdate () {
			// Keep countTo frame times, calculate the statistics once full and clear the counter
			if(frameTime.Count < countTo) {
				frameTime.Add(Time.deltaTime);
				// Sorting after every insert keeps the list ordered, which the statistics branch
				// needs to read the slowest tenth and the maximum by index.
				frameTime.Sort();
				frameInt += Time.deltaTime;
			} else if(frameTime.Count > screenFrame + 2 || frameTime.Count > countTo) {
				frameNo = 0;
				frameTime.Clear();
				frameInt = 0;
                screenFrame = 100000000;
			} else {
				// Runs on the frame after the list reaches exactly countTo samples; that frame's
				// own delta time is not recorded.
				frameAVG = frameInt/frameTime.Count;
				frameInt = 0;
                // With countTo at 100, countToPart is 10, so indices 90 to 99 (the ten slowest
                // frames) are averaged.
                int countToPart = (int)(countTo*0.1);
				frameDecile = 0;
				for(int i = countTo - countToPart; i < countTo; i++) {	
					frameDecile += (float)frameTime[i];
				}
                frameMax = (float)frameTime[countTo-1];
				frameDecile = frameDecile/countToPart;
				frameNo=0;
				frameInt=0;
				frameTime.Clear();
				curCountToPower = countPower;
			}
		}
}
