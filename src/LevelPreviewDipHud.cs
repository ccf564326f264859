/*
 * Draws the mine mission's preview on every IMGUI pass: a full-screen background, the preview
 * image, a title and the briefing text, then two buttons. Back loads scene 1, and Play saves the
 * mission key, then loads the mission scene.
 */
using UnityEngine;

/// <summary>
/// Preview screen for the mine mission, the first in the chain.
/// </summary>
public class LevelPreviewDipHud : MonoBehaviour {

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
		// Labels use zero-size rects, so the text is placed by its top-left point and the style
		// decides how it overflows.
		GUI.Label(new Rect(Screen.width/2-290, Screen.height/2-160, 0, 0), "Mine Entrance", textStyle);
		GUI.Label(new Rect(Screen.width/2+10, Screen.height/2-125, 0, 0), " Known to the regulars as\n 'the dip'. The camp is\n located at the entrance\n to a mine by the source \n of a river.\n\n Due to the low aspect\n possibly the least\n defendable position\n you're ever likely to\n encounter.", HudStyle);
		
		if (GUI.Button(new Rect(Screen.width/2-90, Screen.height - 50, 180, 48), "back")) 
		{
			Application.LoadLevel(1);
		}
		
		if (GUI.Button(new Rect(Screen.width/2-140, Screen.height/2+200, 280, 48), "Play")) 
		{
			// Saving "mine" starts the mission chain that the HUD's Continue advances.
			PlayerPrefs.SetString("level", "mine");
			// Scene 7 is the same index the HUD's Restart and Replay load for the key "mine", so
			// both routes start the same mission.
			Application.LoadLevel(7);
		}
	}

}
