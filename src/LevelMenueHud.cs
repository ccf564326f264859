/*
 * Draws the mission-select menu: a full-screen background, one button per mission that loads its
 * scene, and buttons for scores and for going back. The buttons for missions three to five appear
 * only when their PlayerPrefs unlock flags equal 1, but their titles are always drawn. After
 * skirmunlock is set, a toggle shows up that writes the gamemode preference.
 */
using UnityEngine;

public class LevelMenueHud : MonoBehaviour {

	public GUISkin customGuiSkin;
	public Texture Background;
	bool skirmToggle;

	public void Awake()
	{
		// Matches the stored gamemode: 1 means skirmish on. Any other value means off, including
		// an unset key, for which GetInt returns 0.
		if(PlayerPrefs.GetInt("gamemode") == 1) {
			skirmToggle = true;
		} else {
			skirmToggle = false;
		}
	}

	
	public void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Background);
		GUI.skin = customGuiSkin;
		GUIStyle textStyle = GUI.skin.FindStyle("MenuSkin");
		GUIStyle HudStyle = GUI.skin.FindStyle("Hud");

		if (GUI.Button(new Rect(Screen.width/2-350, Screen.height/2-180, 128, 128), "1", "Toggle")) 
		{ //Level 1
			Application.LoadLevel(2);
		}
		GUI.Label(new Rect(Screen.width/2-280, Screen.height/2-200, 0, 0), "Mine Entrance", "textfield");

		if (GUI.Button(new Rect(Screen.width/2-200, Screen.height/2-70, 128, 128), "2", "Toggle")) 
		{ //Level 2
			Application.LoadLevel(3);
		}
		GUI.Label(new Rect(Screen.width/2-132, Screen.height/2+90, 0, 0), "Bridge", "textfield");

		// The unlock flags are read from PlayerPrefs on every GUI event, so a flag set elsewhere
		// takes effect without reloading this scene.
		if(PlayerPrefs.GetInt("chinalock") == 1) {
			if (GUI.Button(new Rect(Screen.width/2-64, Screen.height/2-180, 128, 128), "3", "Toggle")) 
			{ //Level 3
				Application.LoadLevel(4);
			}
		}
		GUI.Label(new Rect(Screen.width/2, Screen.height/2-200, 0, 0), "Cross Keys", "textfield");

		if(PlayerPrefs.GetInt("harblock") == 1) {
			if (GUI.Button(new Rect(Screen.width/2+100, Screen.height/2-70, 128, 128), "4", "Toggle")) 
			{ //Level 4
				Application.LoadLevel(5);
			}
		}
		GUI.Label(new Rect(Screen.width/2+175, Screen.height/2+90, 0, 0), "Harbour", "textfield");

		if(PlayerPrefs.GetInt("sharklock") == 1) {
			if (GUI.Button(new Rect(Screen.width/2+250, Screen.height/2-180, 128, 128), "5", "Toggle")) 
			{ //Level 5
				Application.LoadLevel(6);
			}
		}
		GUI.Label(new Rect(Screen.width/2+320, Screen.height/2-200, 0, 0), "Fort Sumter", "textfield");

		// This unbraced if covers the whole if/else below it, so neither toggle label is drawn
		// until skirmunlock is 1. Clicking flips both the field and the stored gamemode.
		if(PlayerPrefs.GetInt("skirmunlock") == 1)
		if(skirmToggle) {
			if (GUI.Button(new Rect(Screen.width/2-225, Screen.height/2+210, 450, 50), "Skirmish Mode: On")) {
				skirmToggle = false;
				PlayerPrefs.SetInt("gamemode",0);
			}
		} else if (GUI.Button(new Rect(Screen.width/2-225, Screen.height/2+210, 450, 50), "Skirmish Mode: Off")) {
			PlayerPrefs.SetInt("gamemode",1);
			skirmToggle = true;
		}

		if (GUI.Button(new Rect(Screen.width/2-125, Screen.height/2+150, 250, 50), "Scores")) 
		{ //Highscores
			Application.LoadLevel(14);
		}

		GUI.Label(new Rect(Screen.width/2, Screen.height - 80, 0, 0), "choose your mission", textStyle);
		
		if (GUI.Button(new Rect(Screen.width/2-90, Screen.height - 50, 180, 48), "back")) 
		{
			Application.LoadLevel(0);
		}
	}

}
