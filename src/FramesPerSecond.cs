using UnityEngine;

/// <summary>
/// Shows the average frame rate over each updateInterval of real time in the attached GUIText.
/// </summary>
[System.Serializable]
public class FramesPerSecond : MonoBehaviour {
    public float updateInterval = 0.5f;
	private float accum = 0;
	private int frames = 0;
	private float timeleft = 0;

	public virtual void Start() {
		if(!guiText) {
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}
	public virtual void Update() {
		timeleft -= Time.deltaTime;
		// Sums each frame's instantaneous rate, scaled by timeScale. Dividing by frames gives the
		// mean, so 30 frames at 60 each shows 60.00.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 ) {
			// display two fractional digits (f2 format)
			guiText.text = "" + (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
