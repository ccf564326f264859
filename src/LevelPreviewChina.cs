/*
 * Shows the Cross Keys briefing with a preview image, a back button and a Play button. Play stores
 * "china" as the level name, which the in-game HUD maps to its restart scene and next mission.
 */
using UnityEngine;

public class LevelPreviewChina : MonoBehaviour {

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
		GUI.Label(new Rect(Screen.width/2-200, Screen.height/2-160, 0, 0), "Battle of Cross Keys", textStyle);
		GUI.Label(new Rect(Screen.width/2+10, Screen.height/2-125, 0, 0), " Frequent artillery\n engagements and fierce\n close quarters fighting\n makes for an epic battle\n in this rolling landscape. ", HudStyle);
		
		if (GUI.Button(new Rect(Screen.width/2-90, Screen.height - 50, 180, 48), "back")) 
		{
			Application.LoadLevel(1);
		}
		
		if (GUI.Button(new Rect(Screen.width/2-140, Screen.height/2+200, 280, 48), "Play")) 
		{
			PlayerPrefs.SetString("level", "china");
			Application.LoadLevel(9);
		}
	}
}
