/*
 * Drives a progress display with a text label, a bar whose width and position follow a progress
 * value from 0 to 1, and three medal icons. SetLimits places the icons along the bar at their
 * limit fractions, and SetMedal shows each icon as one quarter of its texture.
 */
using UnityEngine;

public class DisplayHandler : MonoBehaviour {
	
	
	public UILabel textLabel;
	public Transform progressBar;
	private float maxProgress;
	public UITexture[] mELabel;
	public float[] limit = new float[] {0.2f, 0.5f, 0.8f};
	
	public bool doMedal = true;
	
	public void SetText(string nuText){
		textLabel.text = nuText;		
	}
	
	public void SetLimits(float bronzeLimit, float silverLimit, float goldLimit){
		limit[0] = bronzeLimit;
		limit[1] = silverLimit;
		limit[2] = goldLimit;
		
		// mELabel needs at least as many entries as limit, which holds three.
		for(int i = 0; i < limit.Length; i++){
			// Maps a limit from 0..1 to x from -130 to 130, so 0.5 lands at 0.
			mELabel[i].transform.localPosition = new Vector3(-130f+260f*limit[i], mELabel[i].transform.localPosition.y, mELabel[i].transform.localPosition.z);
		}
	}
	
	void Start () {
		if(doMedal)
			SetMedal(0);	
	}
	
	/// <summary>
	/// Case 0 resets every icon to the quarter at u 0, v 0.5. Cases 1 to 3 switch only icon 0, 1 or
	/// 2 to its own quarter, and other values change nothing.
	/// </summary>
	public void SetMedal(int mNo){
		switch (mNo){
		case 0:
			foreach (UITexture medalLabel in mELabel){
				medalLabel.uvRect = new Rect(0.0f, 0.5f, 0.5f, 0.5f);
			}
			break;
		case 1:
			mELabel[0].uvRect = new Rect(0.5f, 0.5f, 0.5f, 0.5f);
			break;
		case 2:
			mELabel[1].uvRect = new Rect(0.0f, 0.0f, 0.5f, 0.5f);
			break;
		case 3:
			 mELabel[2].uvRect = new Rect(0.5f, 0.0f, 0.5f, 0.5f);
			break;
		}
	}
	
	public void SetProgress(float progress){
		progress = Mathf.Clamp01(progress);
		// Progress 0.5 gives x = -66.25 and width 132.5, and progress 1 gives x = 0 and width 265.
		progressBar.localPosition = new Vector3(-130.0f*(1.0f-progress) - 2.5f*(1.0f-progress), progressBar.localPosition.y, progressBar.localPosition.z);
		progressBar.localScale = new Vector3(265f*progress, progressBar.localScale.y, progressBar.localScale.z);
	}
}
