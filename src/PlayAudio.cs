/*
 * Plays a random clip from myClip through an AudioSource and avoids picking the same clip twice in
 * a row when more than one exists. Play and Stop set shouldPlay; while it is true, Update starts a
 * freshly drawn clip whenever the source goes quiet. Next switches the clip at once and restarts
 * playback only if playing.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour {
	
	public AudioSource mySource;
	public AudioClip[] myClip;
	bool shouldPlay = false;
	int oldClip = -1;
	// Use this for initialization
	void Start () {
		mySource = gameObject.audio;
	}
	
	// Update is called once per frame
	public void Update () {
		if(mySource.clip == null) {
			int curClip = oldClip;
			// With a single clip, the loop runs only while curClip is -1, so that clip repeats.
			while(curClip == oldClip && (myClip.Length > 1 || curClip < 0)) {
				curClip = Random.Range(0,myClip.Length);
			}
			mySource.clip=myClip[curClip];
			oldClip= curClip;
		}
		if(shouldPlay) {
		if(!mySource.isPlaying) {
			int curClip = oldClip;
			while(curClip == oldClip && (myClip.Length > 1 || curClip < 0)) {
				curClip = Random.Range(0,myClip.Length);
			}
			mySource.clip=myClip[curClip];
			oldClip= curClip;
			mySource.Play();
		}
		}
	}
	public void Stop() {
		mySource.Stop();
		shouldPlay = false;
	}
	public void Play() {
		mySource.Play ();
		shouldPlay = true;
		
	}
	public void Next() {
		int curClip = oldClip;
		while(curClip == oldClip && (myClip.Length > 1 || curClip < 0)) {
			curClip = Random.Range(0,myClip.Length);
		}
		mySource.clip=myClip[curClip];
		oldClip= curClip;
		if(shouldPlay) {
			mySource.Play ();
		}
	}
}
