/*
 * Shows a score table for five levels, with a best score and a best skirmish score for each. Both
 * scores are read from PlayerPrefs integer keys built from a level prefix. They are drawn in two
 * columns on either side of the screen centre, with a level name on each row.
 */
using UnityEngine;

public class ScoreBoard : MonoBehaviour {
	public GUISkin customGuiSkin;
	public Texture Background;
	private bool skirmToggle;

	public void Awake()
	{
		// A stored gamemode of 1 sets the skirmish flag; any other value, including 0 returned for
		// a missing key, clears it.
		if(PlayerPrefs.GetInt("gamemode") == 1)
		{
			skirmToggle = true;
		}
		else
		{
			skirmToggle = false;
		}
	}
	
	public void OnGUI()
	{
		// Drawn first so every label and button paints over it.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Background);

		GUI.skin = customGuiSkin;
		GUIStyle menuSkin = GUI.skin.FindStyle("MenuSkin");
		GUIStyle HudSkin = GUI.skin.FindStyle("Hud");

		// Rows run down from centre minus 150 at offsets -150, -110, -65, -20 and +20. The
		// best-score column sits at centre minus 80, and level names sit at centre minus 280.
		GUI.Label (new Rect (Screen.width/2-130, (Screen.height/2-200), 460, 60), "Best Score", HudSkin);
		
		// GetInt returns 0 for a key never saved, so an unplayed level shows 0.
		string score1 = PlayerPrefs.GetInt("minecurrentscore").ToString();
		if(!System.String.IsNullOrEmpty(score1))
		{
			GUI.Label (new Rect (Screen.width/2-80, (Screen.height/2)-150, 460, 60), score1, HudSkin);
		}
		
		// Each level name sits slightly below its score row. For example, the "dip" score is at
		// -150 and "Mine Entrance" is at -137. Keys follow "<level>currentscore".
		GUI.Label (new Rect (((Screen.width/2)-280), (Screen.height/2)-137, 0, 0), "Mine Entrance", GUI.skin.FindStyle("textfield"));
		
		string score2 = PlayerPrefs.GetInt("valleycurrentscore").ToString();
		if(!System.String.IsNullOrEmpty(score2))
		{
			GUI.Label (new Rect (Screen.width/2-80, (Screen.height/2)-110, 460, 60), score2, HudSkin);
		}
		
		GUI.Label (new Rect ((Screen.width/2)-280, (Screen.height/2)-98, 0, 0), "Bridge", GUI.skin.FindStyle("textfield"));
		
		string score3 = PlayerPrefs.GetInt("chinacurrentscore").ToString();
		if(!System.String.IsNullOrEmpty(score3))
		{
			GUI.Label (new Rect (Screen.width/2-80, (Screen.height/2)-65, 460, 60), score3, HudSkin);
		}
		
		GUI.Label (new Rect ((Screen.width/2)-280, (Screen.height/2)-55, 0, 0), "Cross Keys", GUI.skin.FindStyle("textfield"));
		
		string score4 = PlayerPrefs.GetInt("harbourcurrentscore").ToString();
		if(!System.String.IsNullOrEmpty(score4))
		{
			GUI.Label (new Rect (Screen.width/2-80, (Screen.height/2)-20, 460, 60), score4, HudSkin);
		}
		
		GUI.Label (new Rect ((Screen.width/2)-280, (Screen.height/2)-10, 0, 0), "Harbour", GUI.skin.FindStyle("textfield"));
		
		string score5 = PlayerPrefs.GetInt("sharkcurrentscore").ToString();
		if(!System.String.IsNullOrEmpty(score5))
		{
			GUI.Label (new Rect (Screen.width/2-80, (Screen.height/2)+20, 460, 60), score5, HudSkin);
		}
		
		GUI.Label (new Rect ((Screen.width/2)-280, (Screen.height/2)+35, 0, 0), "Fort Sumter", GUI.skin.FindStyle("textfield"));
		
		// The skirmish column reuses the same row offsets at centre plus 220, so each row reads as
		// name, best score, then skirmish score.
		GUI.Label (new Rect ((Screen.width/2)+150, (Screen.height/2)-200, 460, 60), "Best Skirmish", HudSkin);
		
		string score1b = PlayerPrefs.GetInt("dipskirmhighscore").ToString();
		if(!System.String.IsNullOrEmpty(score1b))
		{
			GUI.Label (new Rect (Screen.width/2+220, (Screen.height/2)-150, 460, 60), score1b, HudSkin);
		}
		
		string score2b = PlayerPrefs.GetInt("valleyskirmhighscore").ToString();
		if(!System.String.IsNullOrEmpty(score2b))
		{
			GUI.Label (new Rect (Screen.width/2+220, (Screen.height/2)-110, 460, 60), score2b, HudSkin);
		}
		
		string score3b = PlayerPrefs.GetInt("chinaskirmhighscore").ToString();
		if(!System.String.IsNullOrEmpty(score3b))
		{
			GUI.Label (new Rect (Screen.width/2+220, (Screen.height/2)-65, 460, 60), score3b, HudSkin);
		}
		
		string score4b = PlayerPrefs.GetInt("harbourskirmhighscore").ToString();
		if(!System.String.IsNullOrEmpty(score4b))
		{
			GUI.Label (new Rect (Screen.width/2+220, (Screen.height/2)-20, 460, 60), score4b, HudSkin);
		}
		
		string score5b = PlayerPrefs.GetInt("sharkskirmhighscore").ToString();
		if(!System.String.IsNullOrEmpty(score5b))
		{
			GUI.Label (new Rect (Screen.width/2+220, (Screen.height/2)+20, 460, 60), score5b, HudSkin);
		}
		// Back loads scene 1, the same target as the level preview's back button.
		if(GUI.Button(new Rect ((Screen.width/2)-90, Screen.height - 50, 180, 48), "back"))
		{
			Application.LoadLevel(1);
		}
	}
}
