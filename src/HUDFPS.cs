using UnityEngine;

public class HUDFPS : MonoBehaviour
{
	public float updateInterval = 0.5F;
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	
	public static string displayFPS;
	public static float FPS;
	
	void  Start ()
	{
		timeleft = updateInterval;	
	}

	void  Update ()
	{
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		frames++;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			FPS = accum/frames;
			displayFPS = string.Format("{0:F2} FPS",FPS);
			timeleft = updateInterval;
			accum = 0f;
			frames = 0;
		}
	}
	
	void OnGUI () {
		GUI.Label(new Rect(10, Screen.height - 50, 300, 100), displayFPS);
	}
}
