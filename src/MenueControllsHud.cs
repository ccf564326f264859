/*
 * Steps through four full-screen control help images. A Next button is hidden on the last image,
 * and an Exit button loads scene 0. Two logos are drawn over every page.
 */
using UnityEngine;

public class MenueControllsHud : MonoBehaviour {
	public Texture mouseControllScreen;
	public Texture mouseControllScreen2;
	public Texture fireControllScreen;
	public Texture gameControllScreen;
	public Texture calnotixLogo;
	public Texture tinyLogo;
	public GUISkin customGuiSkin;
	/// <summary>
	/// Starts at 1 and only rises, so it stays within the switch's cases 1 to 4.
	/// </summary>
	private int screenNum = 1;
	
	public void OnGUI()
	{
		GUI.skin = customGuiSkin;
		GUIStyle menuSkin = GUI.skin.FindStyle("MenuSkin");
		switch(screenNum)
		{
		case 1:
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mouseControllScreen);
			break;
		case 2:
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mouseControllScreen2);
			break;
		case 3:
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fireControllScreen);
			break;
		case 4:
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), gameControllScreen);
			break;
		}
		if(screenNum != 4 && GUI.Button(new Rect((Screen.width/2)+60, Screen.height - 90, 120, 50), "Next"))
		{
			screenNum ++;
		}
		if(GUI.Button(new Rect((Screen.width/2)-180, Screen.height - 90, 120, 50), "Exit"))
		{
			Application.LoadLevel(0);
		}
		// Logos are anchored 20 pixels from the bottom corners; on a 768-pixel-high screen the
		// left logo's top is at 492.
		GUI.DrawTexture(new Rect(20, Screen.height-256-20, 256, 256), calnotixLogo);
		GUI.DrawTexture(new Rect(Screen.width-256-20, Screen.height-136-20, 256, 136), tinyLogo);
	}
}
