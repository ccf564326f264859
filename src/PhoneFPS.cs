/*
 * Shows a frame-rate figure near the lower-right corner, either by counting frames over each
 * scaled second or by estimating it from one frame's time.
 */
using UnityEngine;

[System.Serializable]
public class PhoneFPS : MonoBehaviour
{
	public option PerSecond = option.PerSecond;
	private int fps;
	private int fpsCount;
	private float sec;
	public float duration = 0.1f;
	private float lastTime;
	
	public void Update ()
	{
		if (PerSecond == option.PerSecond) {
			sec += Time.deltaTime;
	    	if (sec>=1*Time.timeScale) {
				sec = 0;
				fps = fpsCount;
				fpsCount=0;
			}
		   	fpsCount++;
		} else
		if (lastTime >= duration)
		{
			fpsCount=0;
			sec=0;
			// Estimate: with deltaTime 0.02 and timeScale 1 the loop runs 50 times, so fps shows
			// 50; the figure refreshes every duration seconds.
			while (sec<1*Time.timeScale) {
				 sec += Time.deltaTime;
				 fpsCount++;
		   }
			fps = fpsCount;
			lastTime = 0;
		} else lastTime+=Time.deltaTime;


	}
	
	public void OnGUI ()
	{
		int left = Screen.width - 100;
		int top = Screen.height - 100;
		GUI.Label (new Rect (left, top, 100, 100), "fps: " + fps);
	}
}
