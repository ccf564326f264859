/*
 * Sets the row clip to loop at a tenth of normal speed and stops it, plays it from an on-screen
 * button, and logs each frame whether it is playing.
 */
using System;
using UnityEngine;
[Serializable]
public class testoaranim : MonoBehaviour
{
	public virtual void Start()
	{
		GetComponent<Animation>()["row"].wrapMode = WrapMode.Loop;
		GetComponent<Animation>()["row"].speed = 0.1f;
		GetComponent<Animation>().Stop();
	}
	public virtual void Update()
	{
		Debug.Log(GetComponent<Animation>().isPlaying);
	}
	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(10f, 10f, 100f, 100f), "Play"))
		{
			GetComponent<Animation>().Play("row");
		}
	}
	public virtual void Main()
	{
	}
}
