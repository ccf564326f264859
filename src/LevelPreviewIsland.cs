/*
 * Draws one level's preview screen, with a background, a preview image, a title and a description,
 * laid out around the screen centre.
 */
using UnityEngine;

public class LevelPreviewIsland : MonoBehaviour {

	public GUISkin customGuiSkin;
	public Texture SkirmishBackground;
	public Texture preview;

	
	public void OnGUI()
	{
		GUI.skin = customGuiSkin;
		GUIStyle menuSkin = GUI.skin.FindStyle("MenuSkin");
		GUIStyle HudSkin = GUI.skin.FindStyle("Hud");

		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), SkirmishBackground);
		// The 512x288 preview spans from centre minus 500 to centre plus 12, so it sits left of
		// centre.
		GUI.DrawTexture(new Rect((Screen.width/2)-500,(Screen.height/2)-128,512,288), preview);

		GUI.Label (new Rect ((Screen.width/2)-320, (Screen.height/2)-160, 0, 0), "Fort Sumter", menuSkin);

		GUI.Label (new Rect ((Screen.width/2)+10, (Screen.height/2)-125, 0, 0), " Under constant\n bombardment from\n the attacking\n ships Fort Sumter\n stands strong in\n the mist of the\n Civil War.", HudSkin);


		if(GUI.Button(new Rect ((Screen.width/2)-90, Screen.height - 50, 180, 48), "back"))
		{
			Application.LoadLevel(1);
		}
		if(GUI.Button(new Rect ((Screen.width/2)-140, (Screen.height/2)+200, 280, 48), "Play"))
		{
			// Stores "shark" under "level", the same prefix ScoreBoard uses in this level's score
			// keys, then loads scene 11.
			PlayerPrefs.SetString("level","shark");
			Application.LoadLevel(11);
		}
	}
}
