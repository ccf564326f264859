/*
 * One arrow of the on-screen pad. While a finger rests on it, the arrow lights up and moves the
 * MouseOrbit camera on the object named Camera in the direction that type names.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PadArrow : MonoBehaviour
{
	private GUITexture guiTex;
	public Texture2D guiTexNorm;
	public Texture2D guiTexHighlight;
	public String type;
	private MouseOrbit mouseComp;
	
	public void Start ()
	{
		GameObject mouseObj = GameObject.Find ("Camera");
		mouseComp = mouseObj.GetComponent (typeof(MouseOrbit)) as MouseOrbit;
		
		guiTex = GetComponent("GUITexture") as GUITexture;
	} 
	
	public void Update ()
	{
				// Every active touch sets the texture, so the last touch checked decides it. Each
				// touch over the arrow calls a move, so two fingers move the camera twice as fast.
				foreach (Touch finger in Input.touches)
				if(finger.phase != TouchPhase.Ended && finger.phase!=TouchPhase.Canceled) {
					if (guiTex.HitTest(finger.position)) {
				        guiTex.texture = guiTexHighlight;
						switch(type)
						{
							case "left":
								mouseComp.MoveLeft();
							break;
							case "right":
								mouseComp.MoveRight();
							break;
							case "up":
								mouseComp.MoveUp();
							break;
							case "down":
								mouseComp.MoveDown();
							break;
						}
				    } else {
				        guiTex.texture = guiTexNorm;
				    }
				 } else {
					guiTex.texture = guiTexNorm;
			}
	}
}
