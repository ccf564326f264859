/*
 * Shows the Bridge briefing over a background, with a preview image, a back button and a Play
 * button. Play stores "valley" as the level name. The in-game HUD later reads that name to choose
 * its restart scene and the next mission.
 */
using UnityEngine;

public class LevelPreviewBridge : MonoBehaviour {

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
		GUI.Label(new Rect(Screen.width/2-410, Screen.height/2-160, 0, 0), "Bridge", textStyle);
		GUI.Label(new Rect(Screen.width/2+10, Screen.height/2-125, 0, 0), " The last remaining crossing\n over the river.\n The Bridge has seen some\n fierce fighting throughout\n this conflict.\n\n The General has been\n very clear in saying \n 'we must not lose this foot\n hold'.", HudStyle);
		
		if (GUI.Button(new Rect(Screen.width/2-90, Screen.height - 50, 180, 48), "back")) 
		{
			Application.LoadLevel(1);
		}
		
		if (GUI.Button(new Rect(Screen.width/2-140, Screen.height/2+200, 280, 48), "Play")) 
		{
			Application.LoadLevel(8);
			PlayerPrefs.SetString("level", "valley");
		}
	}

}
