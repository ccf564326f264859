/*
 * Shows the Harbour briefing with a preview image, a back button and a Play button. Play stores
 * "harbour" as the level name. When this level is won, the HUD moves on only if the chinadone flag
 * is set.
 */
using UnityEngine;

public class LevelPreviewHarbour : MonoBehaviour {

	public GUISkin customGuiSkin;
	public Texture SkirmishBackground;
	public Texture preview;

	public void OnGUI()
	{
		GUI.skin = customGuiSkin;
		GUIStyle textStyle = GUI.skin.FindStyle("MenuSkin");
		GUIStyle HudStyle = GUI.skin.FindStyle("Hud");

		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), SkirmishBackground);
		GUI.DrawTexture(new Rect(Screen.width/2-500, Screen.height/2-128, 512, 288), preview);
		GUI.Label(new Rect(Screen.width/2-380, Screen.height/2-160, 0, 0), "Harbour", textStyle);
		GUI.Label(new Rect(Screen.width/2+10, Screen.height/2-125, 0, 0), " This Harbour is the life\n blood of our war effort.\n\n Its strategic importance \n is invaluable.\n\n A victory here \n could mean we can \n all go home.", HudStyle);
		
		if (GUI.Button(new Rect(Screen.width/2-90, Screen.height - 50, 180, 48), "back")) 
		{
			Application.LoadLevel(1);
		}
		
		if (GUI.Button(new Rect(Screen.width/2-140, Screen.height/2+200, 280, 48), "Play")) 
		{
			PlayerPrefs.SetString("level", "harbour");
			Application.LoadLevel(10);
		}
	}

}
