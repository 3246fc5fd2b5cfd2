using UnityEngine;

/// <summary>
/// Shows the average FPS over each updateInterval in a GUIText, coloured by speed.
/// </summary>
public class HUDFPS : MonoBehaviour 
{
	public float updateInterval = 0.5f;
	public float maxFrameTime;
	public float lastFrames;
	
    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    private static bool showGUI = false;
	
    void Start()
    {
        // Without a GUIText this component disables itself, so Update never runs.
        if (!GetComponent<GUIText>())
        {
            Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }
        timeleft = updateInterval;
		
        if (!showGUI)
        {
        }
    }
 
    void Update()
    {
		// Holds the longest frame time seen since the last reset.
		maxFrameTime = Mathf.Max(Time.deltaTime, maxFrameTime);
        timeleft -= Time.deltaTime;
        // Sums per-frame FPS scaled by timeScale; at timeScale 1, a 0.02 s frame adds 50.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;
 
        // Interval ended - update GUI text and start new interval
        if( timeleft <= 0.0 )
        {
			maxFrameTime = 0f;
            // display two fractional digits (f2 format)
			float fps = accum/frames;
			lastFrames = fps;
            string format = System.String.Format("{0:F2} FPS",fps);
            GetComponent<GUIText>().text = format;
 
            // Below 10 FPS is red, 10 up to 30 is yellow, 30 and above is green.
            if (fps < 10){
                GetComponent<GUIText>().material.color = Color.red;
			}else {
				if (fps < 30){
	                GetComponent<GUIText>().material.color = Color.yellow;
				}else {
					GetComponent<GUIText>().material.color = Color.green;
				}
			}
            
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
