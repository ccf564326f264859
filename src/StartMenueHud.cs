/*
 * Runs the title menu: it starts menu music once across scenes and draws store links, team choice,
 * Controls and Exit buttons. Picking a side loads scene 1 and saves the team to PlayerPrefs.
 * Controls loads scene 13, and Exit quits.
 */
using UnityEngine;

public class StartMenueHud : MonoBehaviour {
	public GUISkin customGuiSkin;
	public Texture SkirmishBackground;
	public Texture Flags;
	public GameObject music;
	public Texture google;
	public Texture appstore;
	public Texture macstore;
	public object unionLight;
	public object confedLight;

	public void Awake()
	{
	}
	
	public void Start()
	{
		Debug.Log(GameObject.Find("MenuMusic(Clone)"));
		// Instantiate adds a "(Clone)" suffix to the copy's name, so this lookup finds music kept
		// from an earlier visit and avoids starting a second copy.
		if(!GameObject.Find("MenuMusic(Clone)"))
		{
			GameObject newMusic = (GameObject)Instantiate(music,this.transform.position,this.transform.rotation);
			// Kept across loads so the music continues into later scenes.
			DontDestroyOnLoad(newMusic);
		}
	}
	
	public void OnGUI()
	{
		GUI.skin = customGuiSkin;		
		GUIStyle menuSkin = GUI.skin.FindStyle("MenuSkin");
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), SkirmishBackground);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Flags);


		// Each store badge sits at x 20 with its Buy button at x 200, in rows 65 pixels apart;
		// each button opens that store's address.
		GUI.DrawTexture(new Rect(20, 20, 172, 60), google);
		if(GUI.Button(new Rect (200, 25, 80, 50), "Buy"))
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID");
		}
		GUI.DrawTexture(new Rect(20, 85, 172, 60), appstore);
		if(GUI.Button(new Rect (200, 90, 80, 50), "Buy"))
		{
			Application.OpenURL("http://itunes.apple.com/gb/app/american-civil-war-cannon/idYOUR_IOS_APP_ID");
		}
		GUI.DrawTexture(new Rect(20, 150, 172, 52), macstore);
		if(GUI.Button(new Rect (200, 155, 80, 50), "Buy"))
		{
			Application.OpenURL("http://itunes.apple.com/app/idYOUR_MAC_APP_ID?mt=12");
		}



		// Both team buttons are 280 wide and sit 290 pixels above the bottom, 55 pixels either
		// side of centre.
		if(GUI.Button(new Rect ((Screen.width/2)-335, Screen.height - 290, 280, 48), "confederate"))
		{
			Application.LoadLevel(1);
			PlayerPrefs.SetString("team","confederate");
		}
		if(GUI.Button(new Rect ((Screen.width/2)+55, Screen.height - 290, 280, 48), "Union"))
		{
			Application.LoadLevel(1);
			PlayerPrefs.SetString("team","union");
		}
	// allegiance text prompt
		 GUI.Label (new Rect (Screen.width/2, Screen.height - 180, 0, 0), "choose your allegiance", menuSkin);
		
		if(GUI.Button(new Rect ((Screen.width/2)-60, Screen.height - 90, 120, 50), "EXIT"))
		{
			Application.Quit();
		}
		if(GUI.Button(new Rect ((Screen.width/2)-150, Screen.height - 150, 300, 50), "Controls"))
		{
			Application.LoadLevel(13);
		}
	}
	
}
