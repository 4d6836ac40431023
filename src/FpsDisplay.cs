/*
 * Counts frames and turns the count into an FPS reading at each interval. The reading is drawn
 * only when GameMgr.instance.openFps is set.
 */
using UnityEngine;

public class FpsDisplay : MonoBehaviour
{
	public float updateInterval = 0.5f;

	private double lastInterval; // Last interval end time
	private int frames = 0; // Frames over current interval 
	private float fps;
	 // Current FPS 

	void Start () {
	   // Real time is used, so time scale and pauses do not skew the reading.
	   lastInterval = Time.realtimeSinceStartup;
	   frames = 0;
	}

	void Update () {
	   ++frames;
	   double timeNow = Time.realtimeSinceStartup;
	   if (timeNow > lastInterval + updateInterval) {
	      // For example, 30 frames over 0.5 seconds gives 60.
	      fps = (float)(frames / (timeNow - lastInterval));
	      frames = 0;
	      lastInterval = timeNow;
	   }
	}
	void OnGUI()
	{
		if(!GameMgr.instance.openFps) return;
		GUI.Label(new Rect(0,0,100,20),"Fps "+Mathf.Round(fps)+"帧");
	}
}
